/* Stand-in for the parts of user32, shell32 and gdi32 that the mini window calls, for Mono on
   Linux. PtInRect computes for real and RegisterWindowMessage gives one id per name; the others
   succeed and draw nothing. */
#include <string.h>
#include <stdlib.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

int PtInRect(const RECT *r, POINT p)
{
    return p.x >= r->left && p.x < r->right && p.y >= r->top && p.y < r->bottom;
}

static char *names[256];
static int nameCount;

int RegisterWindowMessage(const char *name)
{
    int i;
    for (i = 0; i < nameCount; i++)
        if (strcmp(names[i], name) == 0)
            return 0xC000 + i;
    if (nameCount == 256)
        return 0;
    names[nameCount] = strdup(name);
    return 0xC000 + nameCount++;
}

void *GetActiveWindow(void) { return 0; }
int RegisterHotKey(void *hWnd, int id, int mods, int vk) { return 1; }
int UnregisterHotKey(void *hWnd, int id) { return 1; }
int SetWindowPos(void *hWnd, int after, int x, int y, int cx, int cy, int flags) { return 1; }
int GetWindow(int hWnd, int cmd) { return 0; }
int ShowWindow(int hWnd, int cmd) { return 1; }
int ReleaseCapture(void) { return 1; }
unsigned int SHAppBarMessage(int msg, void *data) { return 1; }

void *GetDC(void *hWnd) { return (void *)1; }
int ReleaseDC(void *hWnd, void *hDC) { return 1; }
void *CreateCompatibleDC(void *hDC) { return (void *)1; }
int DeleteDC(void *hDC) { return 1; }
void *SelectObject(void *hDC, void *obj) { return (void *)1; }
int DeleteObject(void *obj) { return 1; }
int UpdateLayeredWindow(void *hWnd, void *dst, void *pt, void *size, void *src, void *srcPt,
                        int key, void *blend, int flags) { return 1; }

// Stand-in for the class that hides the program's own strings. It decodes nothing: it returns a
// key made from the number alone, so what is written under a number reads back under it.
namespace X4vckRISblwYfhcLu1
{
    public class yMs8kGHnxK8u8PsnAJ
    {
        public static string D75ygOBQH(int id)
        {
            return "s" + id.ToString("x");
        }
    }
}

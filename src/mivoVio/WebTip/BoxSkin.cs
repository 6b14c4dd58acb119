/*
 * Holds shared text-drawing settings for the tip box as static fields, and turns configuration
 * strings into colors, points and rectangles. Each converter splits its input on commas and needs
 * an exact field count. On a wrong count or any parse exception it returns the caller's default,
 * so bad or missing values never throw.
 */
namespace mivoVio.WebTip {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class BoxSkin {
        public static Color TextColor = Color.White;
        public static Color HighLightTextColor = Color.Red;
        public static RectangleF TextRect;
        public static int FontSize = 9;

        /// <summary>
        /// ColorConverter accepts known color names such as "White" and hex forms such as
        /// "#FF0000". Any exception, including one from a null or unrecognized string, falls
        /// through to defColor.
        /// </summary>
        public static Color StrToColor(string colorStr, Color defColor) {
            try {
                ColorConverter converter = new ColorConverter();
                return (Color) converter.ConvertFromString(colorStr);
            }
            catch {
                return defColor;
            }
        }

        public static Point StrToPoint(string point, Point defPoint) {
            // Null is treated as empty, and splitting "" gives one element, so the count check
            // fails and the default is returned. For example, "10,20" gives (10,20) but "10,20,30"
            // gives defPoint.
            string[] strArray = (point ?? "").Split(new char[] { ',' });
            if (strArray.Length == 2) {
                try {
                    return new Point(Convert.ToInt32(strArray[0]), Convert.ToInt32(strArray[1]));
                }
                catch {
                    return defPoint;
                }
            }
            return defPoint;
        }

        public static PointF StrToPointF(string point, PointF defPoint) {
            string[] strArray = (point ?? "").Split(new char[] { ',' });
            if (strArray.Length == 2) {
                try {
                    // Convert.ToSingle parses with the current culture's number format.
                    return new PointF(Convert.ToSingle(strArray[0]), Convert.ToSingle(strArray[1]));
                }
                catch {
                    return defPoint;
                }
            }
            return defPoint;
        }

        public static Rectangle StrToRectangle(string point, Rectangle defPoint) {
            string[] strArray = (point ?? "").Split(new char[] { ',' });
            // The fields are x, y, width, height in that order, so "0,0,100,50" gives a 100 by 50
            // rectangle at the origin.
            if (strArray.Length == 4) {
                try {
                    return new Rectangle(Convert.ToInt32(strArray[0]), Convert.ToInt32(strArray[1]), Convert.ToInt32(strArray[2]), Convert.ToInt32(strArray[3]));
                }
                catch {
                    return defPoint;
                }
            }
            return defPoint;
        }

        public static RectangleF StrToRectangleF(string point, RectangleF defPoint) {
            string[] strArray = (point ?? "").Split(new char[] { ',' });
            if (strArray.Length == 4) {
                try {
                    return new RectangleF(Convert.ToSingle(strArray[0]), Convert.ToSingle(strArray[1]), Convert.ToSingle(strArray[2]), Convert.ToSingle(strArray[3]));
                }
                catch {
                    return defPoint;
                }
            }
            return defPoint;
        }
    }
}

// Stands in for the host (AutoCAD): what the style parts call besides the styles: true and
// colour-book colours compared by value.

namespace Autodesk.AutoCAD.Colors
{
    public partial class Color
    {
        private byte red, green, blue;
        private string colorName;

        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, 0) { red = red, green = green, blue = blue };
        /// <summary>
        /// This stub reads no colour book and keeps only the names, so RGB stays 0,0,0; AutoCAD
        /// takes the book colour's RGB.
        /// </summary>
        public static Color FromNames(string colorName, string bookName) => new Color(ColorMethod.ByColor, 0) { colorName = colorName, BookName = bookName };
        public string BookName { get; private set; }
        public string ColorNameForDisplay => BookName != null ? colorName : ColorMethod == ColorMethod.ByColor ? red + "," + green + "," + blue : ToString();

        public override bool Equals(object obj) =>
            obj is Color other && other.ColorMethod == ColorMethod && other.ColorIndex == ColorIndex && other.red == red && other.green == green && other.blue == blue
            && other.colorName == colorName && other.BookName == BookName;

        public override int GetHashCode() => ColorNameForDisplay.GetHashCode();
    }
}

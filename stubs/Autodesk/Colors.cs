// Stands in for the host (AutoCAD): its colour type, with only the members the project calls.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer, ByBlock, ByAci, ByColor }

    public partial class Color
    {
        private Color(ColorMethod colorMethod, short colorIndex) { ColorMethod = colorMethod; ColorIndex = colorIndex; }
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(colorMethod, colorIndex);
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public override string ToString() => ColorMethod == ColorMethod.ByAci ? ColorIndex.ToString() : ColorMethod.ToString();
    }
}

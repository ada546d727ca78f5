// Stands in for the host (Civil 3D): the point style members the project sets; a point style is
// its own COM face (AeccPointStyle).
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum PointMarkerDisplayType { UseSymbol }

    public enum MarkerSizeType { UseDrawingScale }

    public partial class PointStyle : AeccPointStyle
    {
        public PointMarkerDisplayType MarkerType { get; set; }
        public MarkerSizeType SizeType { get; set; }
        public double MarkerSize { get; set; }
    }
}

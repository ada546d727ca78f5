// Stands in for the host (Civil 3D): what PrivaNex.EvdeTix calls of COGO points through COM: a point's layer and
// its label's rotation.
namespace Autodesk.AECC.Interop.Land
{
    public partial interface AeccPoint
    {
        string Layer { get; set; }
        double LabelRotation { get; set; }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class CogoPoint
    {
        public double LabelRotation { get; set; }
    }
}

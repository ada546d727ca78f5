// Stands in for the host (Civil 3D): its COM interop interfaces (base, land, survey), with only the
// members the project calls. The stand-in's own objects implement them (ApplicationServices.cs).
// IAeccApplication and AeccApplication are not here: PrivaNex.Civil3D.COM embeds them.
namespace Autodesk.AEC.Interop.UIBase
{
    public partial interface IAecBaseApplication { }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument { }
}

namespace Autodesk.AECC.Interop.UiSurvey
{
    public partial interface AeccSurveyApplication
    {
        Autodesk.AutoCAD.Interop.AcadDocument ActiveDocument { get; }
    }

    public partial interface AeccSurveyDocument { }
}

// Stands in for the host (Civil 3D): the root of the drawing's styles and its branches, with only
// the collections the project reads. A collection is known by its path from the root; a new
// drawing holds a "Standard" style in every collection.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        internal readonly Dictionary<string, object> LabelStyleDefaults = new Dictionary<string, object>();
        public StylesRoot Styles => StylesRoot.Of(Database);
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public abstract partial class StylesRootBase
    {
        internal Database Database;
        internal string Path;

        internal T Root<T>([CallerMemberName] string name = null) where T : StylesRootBase, new() => new T { Database = Database, Path = Path + name + "." };
        internal StyleCollectionBase Styles(Func<StyleBase> make, [CallerMemberName] string name = null) => new StyleCollectionBase(Database, Path + name, make);
        internal StyleCollectionBase Plain([CallerMemberName] string name = null) => Styles(() => new StyleBase(), name);
        internal StyleCollectionBase Labels([CallerMemberName] string name = null) => Styles(() => new LabelStyle(), name);
        internal TableStyleCollection Tables([CallerMemberName] string name = null) => new TableStyleCollection(Database, Path + name);
    }

    public partial class StylesRoot : StylesRootBase
    {
        internal static StylesRoot Of(Database database) => new StylesRoot { Database = database, Path = "" };

        /// <summary>Puts a "Standard" style in every collection of a new drawing (marker styles first: others use them).</summary>
        internal static void AddStandardStyles(Database database) => addStandard(Of(database));

        private static void addStandard(StylesRootBase root)
        {
            foreach (var property in root.GetType().GetProperties())
            {
                object value = property.GetValue(root);
                if (value is StyleCollectionBase collection) collection.Add("Standard");
                else if (value is StylesRootBase branch) addStandard(branch);
            }
        }

        public StyleCollectionBase MarkerStyles => Styles(() => new MarkerStyle());
        public StyleCollectionBase PointStyles => Styles(() => new PointStyle());
        public StyleCollectionBase IntersectionStyles => Styles(() => new IntersectionStyle());
        public StyleCollectionBase AssemblyStyles => Styles(() => new AssemblyStyle());
        public StyleCollectionBase SlopePatternStyles => Styles(() => new SlopePatternStyle());
        public StyleCollectionBase MassHaulViewStyles => Styles(() => new MassHaulViewStyle());
        public TableStyleCollection PipeTableStyles => Tables();
        public TableStyleCollection StructureTableStyles => Tables();
        public StyleCollectionBase FeatureLineStyles => Plain();
        public StyleCollectionBase ProjectionStyles => Plain();
        public StyleCollectionBase CodeSetStyles => Plain();
        public StyleCollectionBase LinkStyles => Plain();
        public StyleCollectionBase ShapeStyles => Plain();
        public StyleCollectionBase PointCloudStyles => Plain();
        public StyleCollectionBase SurfaceStyles => Plain();
        public StyleCollectionBase ParcelStyles => Plain();
        public StyleCollectionBase GradingStyles => Plain();
        public StyleCollectionBase GradingCriteriaSets => Plain();
        public StyleCollectionBase AlignmentStyles => Plain();
        public StyleCollectionBase AlignmentDesignCheckSets => Plain();
        public StyleCollectionBase ProfileStyles => Plain();
        public StyleCollectionBase ProfileDesignCheckSets => Plain();
        public StyleCollectionBase ProfileViewStyles => Styles(() => new ProfileViewStyle());
        public StyleCollectionBase ProfileViewBandSetStyles => Plain();
        public StyleCollectionBase SuperelevationViewStyles => Plain();
        public StyleCollectionBase CantViewStyles => Plain();
        public StyleCollectionBase SampleLineStyles => Plain();
        public StyleCollectionBase SectionStyles => Plain();
        public StyleCollectionBase SectionViewStyles => Plain();
        public StyleCollectionBase GroupPlotStyles => Plain();
        public StyleCollectionBase SheetStyles => Plain();
        public StyleCollectionBase SectionViewBandSetStyles => Plain();
        public StyleCollectionBase MassHaulLineStyles => Plain();
        public StyleCollectionBase CatchmentStyles => Plain();
        public StyleCollectionBase PartsListSet => Plain();
        public StyleCollectionBase InterferenceStyles => Plain();
        public StyleCollectionBase PipeStyles => Plain();
        public StyleCollectionBase PipeRuleSetStyles => Plain();
        public StyleCollectionBase StructureStyles => Plain();
        public StyleCollectionBase StructureRuleSetStyles => Plain();
        public StyleCollectionBase CorridorStyles => Plain();
        public StyleCollectionBase QuantityTakeoffCriterias => Plain();
        public StyleCollectionBase SurveyNetworkStyles => Plain();
        public StyleCollectionBase SurveyFigureStyles => Plain();
        public StyleCollectionBase ViewFrameStyles => Plain();
        public StyleCollectionBase MatchLineStyles => Plain();
        public StyleCollectionBase BuildingSiteStyles => Plain();
        public BandStylesRoot BandStyles => Root<BandStylesRoot>();
        public LabelStylesRoot LabelStyles => Root<LabelStylesRoot>();
        public LabelSetStylesRoot LabelSetStyles => Root<LabelSetStylesRoot>();
        public TableStylesRoot TableStyles => Root<TableStylesRoot>();
    }

    public partial class BandStylesRoot : StylesRootBase
    {
        public StyleCollectionBase ProfileViewProfileDataBandStyles => Plain();
        public StyleCollectionBase ProfileViewVerticalGeometryBandStyles => Plain();
        public StyleCollectionBase ProfileViewHorizontalGeometryBandStyles => Plain();
        public StyleCollectionBase ProfileViewSuperElevationBandStyles => Plain();
        public StyleCollectionBase ProfileViewSectionalDataBandStyles => Plain();
        public StyleCollectionBase ProfileViewPipeNetworkBandStyles => Plain();
        public StyleCollectionBase SectionViewSectionDataBandStyles => Plain();
        public StyleCollectionBase SectionViewSegmentsBandStyles => Plain();
    }

    public partial class LabelSetStylesRoot : StylesRootBase
    {
        public StyleCollectionBase AlignmentLabelSetStyles => Plain();
        public StyleCollectionBase ProfileLabelSetStyles => Plain();
        public StyleCollectionBase SectionLabelSetStyles => Plain();
    }

    public partial class TableStylesRoot : StylesRootBase
    {
        public TableStyleCollection PointTableStyles => Tables();
        public TableStyleCollection SurfaceDirectionTableStyles => Tables();
        public TableStyleCollection SurfaceElevationTableStyles => Tables();
        public TableStyleCollection SurfaceSlopeTableStyles => Tables();
        public TableStyleCollection SurfaceSlopeArrowContourTableStyles => Tables();
        public TableStyleCollection SurfaceContourTableStyles => Tables();
        public TableStyleCollection SurfaceWatershedTableStyles => Tables();
        public TableStyleCollection SurfaceUserDefinedContourTableStyles => Tables();
        public TableStyleCollection ParcelLineTableStyles => Tables();
        public TableStyleCollection ParcelCurveTableStyles => Tables();
        public TableStyleCollection ParcelSegmentTableStyles => Tables();
        public TableStyleCollection ParcelAreaTableStyles => Tables();
        public TableStyleCollection AlignmentLineTableStyles => Tables();
        public TableStyleCollection AlignmentCurveTableStyles => Tables();
        public TableStyleCollection AlignmentSpiralTableStyles => Tables();
        public TableStyleCollection AlignmentSegmentTableStyles => Tables();
        public TableStyleCollection SectionViewTotalVolumeTableStyles => Tables();
        public TableStyleCollection SectionViewMaterialTableStyles => Tables();
        public TableStyleCollection QuantityTakeoffTotalVolumeTableStyles => Tables();
        public TableStyleCollection QuantityTakeoffMaterialTableStyles => Tables();
    }

    /// <summary>The label styles, and the defaults new label styles take (kept with the civil document).</summary>
    public partial class LabelStylesRoot : StylesRootBase
    {
        public LabelStyleDefaults LabelStyleDefaults => StyleValues.Make<LabelStyleDefaults>(null, CivilDocument.GetCivilDocument(Database).LabelStyleDefaults, "");
        public LabelStylesAlignmentRoot AlignmentLabelStyles => Root<LabelStylesAlignmentRoot>();
        public StyleCollectionBase GeneralNoteLabelStyles => Labels();
        public StyleCollectionBase GeneralLineLabelStyles => Labels();
        public StyleCollectionBase GeneralCurveLabelStyles => Labels();
        public StyleCollectionBase GeneralMarkerLabelStyles => Labels();
        public StyleCollectionBase GeneralLinkLabelStyles => Labels();
        public StyleCollectionBase GeneralShapeLabelStyles => Labels();
        public LabelStylesPointRoot PointLabelStyles => Root<LabelStylesPointRoot>();
        public LabelStylesSurfaceRoot SurfaceLabelStyles => Root<LabelStylesSurfaceRoot>();
        public LabelStylesParcelRoot ParcelLabelStyles => Root<LabelStylesParcelRoot>();
        public LabelStylesProfileRoot ProfileLabelStyles => Root<LabelStylesProfileRoot>();
        public LabelStylesProfileViewRoot ProfileViewLabelStyles => Root<LabelStylesProfileViewRoot>();
        public LabelStylesProjectionRoot ProjectionLabelStyles => Root<LabelStylesProjectionRoot>();
        public LabelStylesSampleLineRoot SampleLineLabelStyles => Root<LabelStylesSampleLineRoot>();
        public LabelStylesSectionRoot SectionLabelStyles => Root<LabelStylesSectionRoot>();
        public LabelStylesSectionViewRoot SectionViewLabelStyles => Root<LabelStylesSectionViewRoot>();
        public LabelStylesCatchmentRoot CatchmentLabelStyles => Root<LabelStylesCatchmentRoot>();
        public LabelStylesPipeRoot PipeLabelStyles => Root<LabelStylesPipeRoot>();
        public LabelStylesStructureRoot StructureLabelStyles => Root<LabelStylesStructureRoot>();
        public LabelStylesIntersectionRoot IntersectionLabelStyles => Root<LabelStylesIntersectionRoot>();
        public LabelStylesViewFrameRoot ViewFrameLabelStyles => Root<LabelStylesViewFrameRoot>();
        public LabelStylesMatchLineRoot MatchLineLabelStyles => Root<LabelStylesMatchLineRoot>();
    }

    public partial class LabelStyleDefaults : StyleValues
    {
        public PropertyLayer Layer => Group<PropertyLayer>("0");
        public PropertyString TextStyle => Group<PropertyString>("Standard");
    }

    public partial class LabelStylesAlignmentRoot : StylesRootBase
    {
        public StyleCollectionBase MajorStationLabelStyles => Labels();
        public StyleCollectionBase MinorStationLabelStyles => Labels();
        public StyleCollectionBase GeometryPointLabelStyles => Labels();
        public StyleCollectionBase VerticalGeometryPointLabelStyles => Labels();
        public StyleCollectionBase StationEquationLabelStyles => Labels();
        public StyleCollectionBase DesignSpeedLabelStyles => Labels();
        public StyleCollectionBase SuperelevationCriticalPointsLabelStyles => Labels();
        public StyleCollectionBase StationOffsetLabelStyles => Labels();
        public StyleCollectionBase LineLabelStyles => Labels();
        public StyleCollectionBase CurveLabelStyles => Labels();
        public StyleCollectionBase SpiralLabelStyles => Labels();
        public StyleCollectionBase TangentIntersectionLabelStyles => Labels();
        public StyleCollectionBase PointOfIntersectionLabelStyles => Labels();
    }

    public partial class LabelStylesPointRoot : StylesRootBase
    {
        public StyleCollectionBase LabelStyles => Labels();
    }

    public partial class LabelStylesSurfaceRoot : StylesRootBase
    {
        public StyleCollectionBase ContourLabelStyles => Labels();
        public StyleCollectionBase SlopeLabelStyles => Labels();
        public StyleCollectionBase SpotElevationLabelStyles => Labels();
        public StyleCollectionBase WatershedLabelStyles => Labels();
    }

    public partial class LabelStylesParcelRoot : StylesRootBase
    {
        public StyleCollectionBase AreaLabelStyles => Labels();
        public StyleCollectionBase LineLabelStyles => Labels();
        public StyleCollectionBase CurveLabelStyles => Labels();
    }

    public partial class LabelStylesProfileRoot : StylesRootBase
    {
        public StyleCollectionBase MajorStationLabelStyles => Labels();
        public StyleCollectionBase MinorStationLabelStyles => Labels();
        public StyleCollectionBase HorizontalGeometryPointLabelStyles => Labels();
        public StyleCollectionBase GradeBreakLabelStyles => Labels();
        public StyleCollectionBase LineLabelStyles => Labels();
        public StyleCollectionBase CurveLabelStyles => Labels();
    }

    public partial class LabelStylesProfileViewRoot : StylesRootBase
    {
        public StyleCollectionBase StationElevationLabelStyles => Labels();
        public StyleCollectionBase DepthLabelStyles => Labels();
    }

    public partial class LabelStylesProjectionRoot : StylesRootBase
    {
        public StyleCollectionBase ProfileViewProjectionLabelStyles => Labels();
        public StyleCollectionBase SectionViewProjectionLabelStyles => Labels();
    }

    public partial class LabelStylesSampleLineRoot : StylesRootBase
    {
        public StyleCollectionBase LabelStyles => Labels();
    }

    public partial class LabelStylesSectionRoot : StylesRootBase
    {
        public StyleCollectionBase MajorOffsetLabelStyles => Labels();
        public StyleCollectionBase MinorOffsetLabelStyles => Labels();
        public StyleCollectionBase GradeBreakLabelStyles => Labels();
        public StyleCollectionBase SegmentLabelStyles => Labels();
    }

    public partial class LabelStylesSectionViewRoot : StylesRootBase
    {
        public StyleCollectionBase OffsetElevationLabelStyles => Labels();
        public StyleCollectionBase GradeLabelStyles => Labels();
    }

    public partial class LabelStylesCatchmentRoot : StylesRootBase
    {
        public StyleCollectionBase AreaLabelStyles => Labels();
        public StyleCollectionBase FlowSegmentLabelStyles => Labels();
    }

    public partial class LabelStylesPipeRoot : StylesRootBase
    {
        public StyleCollectionBase PlanProfileLabelStyles => Labels();
        public StyleCollectionBase CrossSectionLabelStyles => Labels();
    }

    public partial class LabelStylesStructureRoot : StylesRootBase
    {
        public StyleCollectionBase LabelStyles => Labels();
    }

    public partial class LabelStylesIntersectionRoot : StylesRootBase
    {
        public StyleCollectionBase LocationLabelStyles => Labels();
    }

    public partial class LabelStylesViewFrameRoot : StylesRootBase
    {
        public StyleCollectionBase LabelStyles => Labels();
    }

    public partial class LabelStylesMatchLineRoot : StylesRootBase
    {
        public StyleCollectionBase LeftLabelStyles => Labels();
        public StyleCollectionBase RightLabelStyles => Labels();
    }
}

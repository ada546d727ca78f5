/*
 * Builds a fixed tree of Civil 3D style categories and links each leaf to a style collection of
 * the drawing. The constructor adds top-level categories to the list itself, then nests groups and
 * leaves under them through addCategory overloads that find parents by Name, so a parent must
 * already exist before any child that names it. Leaves go through addCategoryWithStyles, which
 * builds a Collection from the AutoCAD document or falls back to a null collection. Once the tree
 * is complete, walkCategory fills Flattened and StyleCount in one depth-first pass. With
 * StyleType.Table, leaves whose collection is not a TableStyleCollection are left out.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.Styles.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using Category = PrivaNex.Civil3D.Styles.Data.Category;

namespace PrivaNex.Civil3D.Styles.Data
{
    /// <summary>
    /// The list's own items are only the top-level categories; groups and leaves live in their
    /// Children lists, down to three levels below a top-level entry.
    /// </summary>
    public class Categories : List<Category>
    {
        /// <summary>
        /// Passed into every Collection built by addCategoryWithStyles, so it has to be assigned
        /// before the first leaf is added.
        /// </summary>
        public Document AcadDocument { get; protected set; }
        /// <summary>
        /// Supplies the Styles root that every style collection in the tree is read from.
        /// </summary>
        public CivilDocument CivilDocument { get; protected set; }
        /// <summary>
        /// Stays null until the constructor has finished building the tree, then holds only
        /// categories that have a StyleCollection, in depth-first order with each parent before its
        /// children.
        /// </summary>
        public List<Category> Flattened { get; protected set; }
        /// <summary>
        /// Sum of StyleCollection.Count over every category in Flattened; for example, two such
        /// categories holding 3 and 5 styles give 8.
        /// </summary>
        public int StyleCount { get; protected set; }
        /// <summary>
        /// Read by every leaf overload of addCategory; only StyleType.Table changes behaviour, and
        /// any other value keeps all leaves.
        /// </summary>
        public StyleType StyleType { get; protected set; }

        /// <summary>
        /// Delegates with StyleType.All, so no leaf is filtered out by collection type.
        /// </summary>
        public Categories(Document acadDocument, CivilDocument civilDocument) : this(acadDocument, civilDocument, StyleType.All)
        {
        }

        /// <summary>
        /// Every lookup in the calls below matches on Name, which acts as the key, while the
        /// description is the display text; the Name values here are unique among their siblings,
        /// so each Find lands on the intended parent.
        /// </summary>
        public Categories(Document acadDocument, CivilDocument civilDocument, StyleType styleType)
        {
            // Set before any addCategory call because the leaf overloads test it to decide whether
            // to skip a collection.
            StyleType = styleType;

            CivilDocument = civilDocument;
            AcadDocument = acadDocument;
            // walkCategory only adds to this value, so it starts from zero here.
            StyleCount = 0;
            // Each style collection below is read from these roots while the call's arguments are
            // evaluated, before addCategory runs, so an exception thrown by one of these property
            // reads escapes the constructor rather than reaching the try in addCategoryWithStyles.
            StylesRoot stylesRoot = CivilDocument.Styles;
            LabelStylesRoot labelStylesRoot = stylesRoot.LabelStyles;
            LabelSetStylesRoot labelSetStylesRoot = stylesRoot.LabelSetStyles;
            // Cached because the alignment label-style leaves below all read from this same
            // sub-root.
            LabelStylesAlignmentRoot alignmentLabelStylesRoot = labelStylesRoot.AlignmentLabelStyles;
            TableStylesRoot tableStylesRoot = stylesRoot.TableStyles;

            // A top-level category has to be added before any call that names it as a parent;
            // otherwise this.Find returns null and the next line of that overload throws
            // NullReferenceException.
            addCategory("General");
            // Groups like this carry no collection, so they stay in the tree even in Table mode
            // when every leaf beneath them is skipped.
            addCategory("General", "MultipurposeStyles", "Multipurpose Styles");
            // Goes through the overload that takes a parent, a group and a collection: it finds
            // General among the top-level items, then MultipurposeStyles among its children, and
            // adds the Marker Styles leaf there.
            addCategory("General", "MultipurposeStyles", "MarkerStyles", "Marker Styles", stylesRoot.MarkerStyles);
            addCategory("General", "MultipurposeStyles", "FeatureLineStyles", "Feature Line Styles", stylesRoot.FeatureLineStyles);
            addCategory("General", "MultipurposeStyles", "SlopePatternStyles", "Slope Pattern Styles", stylesRoot.SlopePatternStyles);
            addCategory("General", "MultipurposeStyles", "ProjectionStyles", "Projection Styles", stylesRoot.ProjectionStyles);
            addCategory("General", "MultipurposeStyles", "CodeSetStyles", "Code Set Styles", stylesRoot.CodeSetStyles);
            addCategory("General", "MultipurposeStyles", "LinkStyles", "Link Styles", stylesRoot.LinkStyles);
            addCategory("General", "MultipurposeStyles", "ShapeStyles", "Shape Styles", stylesRoot.ShapeStyles);
            // Many groups share the description Label Styles, but their Names differ, which keeps
            // each parent lookup unambiguous.
            addCategory("General", "GeneralLabelStyles", "Label Styles");
            addCategory("General", "GeneralLabelStyles", "GeneralNoteLabelStyles", "Note", labelStylesRoot.GeneralNoteLabelStyles);
            addCategory("General", "GeneralLabelStyles", "GeneralLineLabelStyles", "Line", labelStylesRoot.GeneralLineLabelStyles);
            addCategory("General", "GeneralLabelStyles", "GeneralCurveLabelStyles", "Curve", labelStylesRoot.GeneralCurveLabelStyles);
            addCategory("General", "GeneralLabelStyles", "GeneralMarkerLabelStyles", "Marker", labelStylesRoot.GeneralMarkerLabelStyles);
            addCategory("General", "GeneralLabelStyles", "GeneralLinkLabelStyles", "Link", labelStylesRoot.GeneralLinkLabelStyles);
            addCategory("General", "GeneralLabelStyles", "GeneralShapeLabelStyles", "Shape", labelStylesRoot.GeneralShapeLabelStyles);

            addCategory("Point");
            // A leaf added directly under a top-level category, without an intermediate group.
            addCategory("Point", "PointStyles", "Point Styles", stylesRoot.PointStyles);
            addCategory("Point", "PointLabelStyles", "Label Styles", labelStylesRoot.PointLabelStyles.LabelStyles);
            addCategory("Point", "PointTableStyles", "Table Styles", tableStylesRoot.PointTableStyles);

            // Uses the two-argument overload so the top-level category gets a spaced display text
            // separate from its Name.
            addCategory("PointCloud", "Point Cloud");
            addCategory("PointCloud", "PointCloudStyles", "Point Cloud Styles", stylesRoot.PointCloudStyles);

            addCategory("Surface");
            addCategory("Surface", "SurfaceStyles", "Surface Styles", stylesRoot.SurfaceStyles);
            // In Table mode this group stays even if all four contour, slope, spot elevation and
            // watershed leaves below it are skipped, because the group overload has no type
            // filter.
            addCategory("Surface", "SurfaceLabelStyles", "Label Styles");
            addCategory("Surface", "SurfaceLabelStyles", "SurfaceContourLabelStyles", "Contour", labelStylesRoot.SurfaceLabelStyles.ContourLabelStyles);
            addCategory("Surface", "SurfaceLabelStyles", "SurfaceSlopeLabelStyles", "Slope", labelStylesRoot.SurfaceLabelStyles.SlopeLabelStyles);
            addCategory("Surface", "SurfaceLabelStyles", "SurfaceSpotElevationLabelStyles", "Spot Elevation", labelStylesRoot.SurfaceLabelStyles.SpotElevationLabelStyles);
            addCategory("Surface", "SurfaceLabelStyles", "SurfaceWatershedLabelStyles", "Watershed", labelStylesRoot.SurfaceLabelStyles.WatershedLabelStyles);
            // Table groups are created here, before their leaves; a leaf that names a missing
            // group would get null from Find and throw.
            addCategory("Surface", "SurfaceTableStyles", "Table Styles");
            addCategory("Surface", "SurfaceTableStyles", "SurfaceDirectionTableStyles", "Direction", tableStylesRoot.SurfaceDirectionTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceElevationTableStyles", "Elevation", tableStylesRoot.SurfaceElevationTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceSlopeTableStyles", "Slope", tableStylesRoot.SurfaceSlopeTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceSlopeArrowContourTableStyles", "Slope Arrow", tableStylesRoot.SurfaceSlopeArrowContourTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceContourTableStyles", "Contour", tableStylesRoot.SurfaceContourTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceWatershedTableStyles", "Watershed", tableStylesRoot.SurfaceWatershedTableStyles);
            addCategory("Surface", "SurfaceTableStyles", "SurfaceUserDefinedContourTableStyles", "User-Defined Contour", tableStylesRoot.SurfaceUserDefinedContourTableStyles);

            addCategory("Parcel");
            addCategory("Parcel", "ParcelStyles", "Parcel Styles", stylesRoot.ParcelStyles);
            addCategory("Parcel", "ParcelLabelStyles", "Label Styles");
            addCategory("Parcel", "ParcelLabelStyles", "ParcelAreaLabelStyles", "Area", labelStylesRoot.ParcelLabelStyles.AreaLabelStyles);
            addCategory("Parcel", "ParcelLabelStyles", "ParcelLineLabelStyles", "Line", labelStylesRoot.ParcelLabelStyles.LineLabelStyles);
            addCategory("Parcel", "ParcelLabelStyles", "ParcelCurveLabelStyles", "Curve", labelStylesRoot.ParcelLabelStyles.CurveLabelStyles);
            addCategory("Parcel", "ParcelTableStyles", "Table Styles");
            addCategory("Parcel", "ParcelTableStyles", "ParcelLineTableStyles", "Line", tableStylesRoot.ParcelLineTableStyles);
            addCategory("Parcel", "ParcelTableStyles", "ParcelCurveTableStyles", "Curve", tableStylesRoot.ParcelCurveTableStyles);
            addCategory("Parcel", "ParcelTableStyles", "ParcelSegmentTableStyles", "Segment", tableStylesRoot.ParcelSegmentTableStyles);
            addCategory("Parcel", "ParcelTableStyles", "ParcelAreaTableStyles", "Area", tableStylesRoot.ParcelAreaTableStyles);

            addCategory("Grading");
            addCategory("Grading", "GradingStyles", "Grading Styles", stylesRoot.GradingStyles);
            addCategory("Grading", "GradingCriteriaSets", "Grading Criteria Sets", stylesRoot.GradingCriteriaSets);

            addCategory("Alignment");
            addCategory("Alignment", "AlignmentStyles", "Alignment Styles", stylesRoot.AlignmentStyles);
            // A group holding a single leaf, which adds one level between Alignment and the design
            // check sets.
            addCategory("Alignment", "AlignmentDesignChecks", "Design Checks");
            addCategory("Alignment", "AlignmentDesignChecks", "AlignmentDesignCheckSets", "Design Checks Sets", stylesRoot.AlignmentDesignCheckSets);
            addCategory("Alignment", "AlignmentLabelStyles", "Label Styles");
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentLabelSetStyles", "Label Sets", labelSetStylesRoot.AlignmentLabelSetStyles);
            // A group at the third level, under Alignment and then AlignmentLabelStyles; the
            // six-argument calls that follow need all three levels to exist.
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "Station");
            // Walks three levels by Name: Alignment among the top-level items,
            // AlignmentLabelStyles among its children, AlignmentStation among those, then adds the
            // Major Station leaf under it.
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentMajorStationLabelStyles", "Major Station", alignmentLabelStylesRoot.MajorStationLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentMinorStationLabelStyles", "Minor Station", alignmentLabelStylesRoot.MinorStationLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentGeometryPointLabelStyles", "Geometry Point", alignmentLabelStylesRoot.GeometryPointLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentVerticalGeometryPointLabelStyles", "Profile Geometry Point", alignmentLabelStylesRoot.VerticalGeometryPointLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentStationEquationLabelStyles", "Station Equation", alignmentLabelStylesRoot.StationEquationLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentDesignSpeedLabelStyles", "Design Speed", alignmentLabelStylesRoot.DesignSpeedLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStation", "AlignmentSuperelevationCriticalPointsLabelStyles", "Superelevation Critical Points", alignmentLabelStylesRoot.SuperelevationCriticalPointsLabelStyles);
            // Back to the five-argument overload, so this leaf sits beside the Station group
            // rather than inside it.
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentStationOffsetLabelStyles", "Station Offset", alignmentLabelStylesRoot.StationOffsetLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentLineLabelStyles", "Line", alignmentLabelStylesRoot.LineLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentCurveLabelStyles", "Curve", alignmentLabelStylesRoot.CurveLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentSpiralLabelStyles", "Spiral", alignmentLabelStylesRoot.SpiralLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentTangentIntersectionLabelStyles", "Tangent Intersection", alignmentLabelStylesRoot.TangentIntersectionLabelStyles);
            addCategory("Alignment", "AlignmentLabelStyles", "AlignmentPointOfIntersectionLabelStyles", "Point of Intersection", alignmentLabelStylesRoot.PointOfIntersectionLabelStyles);
            addCategory("Alignment", "AlignmentTableStyles", "Table Styles");
            addCategory("Alignment", "AlignmentTableStyles", "AlignmentLineTableStyles", "Line", tableStylesRoot.AlignmentLineTableStyles);
            addCategory("Alignment", "AlignmentTableStyles", "AlignmentCurveTableStyles", "Curve", tableStylesRoot.AlignmentCurveTableStyles);
            addCategory("Alignment", "AlignmentTableStyles", "AlignmentSprialTableStyles", "Spiral", tableStylesRoot.AlignmentSpiralTableStyles);
            addCategory("Alignment", "AlignmentTableStyles", "AlignmentSegmentTableStyles", "Segment", tableStylesRoot.AlignmentSegmentTableStyles);

            addCategory("Profile");
            addCategory("Profile", "ProfileStyles", "Profile Styles", stylesRoot.ProfileStyles);
            addCategory("Profile", "ProfileDesignChecks", "Design Checks");
            addCategory("Profile", "ProfileDesignChecks", "ProfileDesignCheckSets", "Design Checks Sets", stylesRoot.ProfileDesignCheckSets);
            addCategory("Profile", "ProfileLabelStyles", "Label Styles");
            addCategory("Profile", "ProfileLabelStyles", "ProfileLabelSetStyles", "Label Sets", labelSetStylesRoot.ProfileLabelSetStyles);
            // Profile repeats the Alignment layout, with a Station group at the third level for
            // its station-based label leaves.
            addCategory("Profile", "ProfileLabelStyles", "ProfileStation", "Station");
            addCategory("Profile", "ProfileLabelStyles", "ProfileStation", "ProfileMajorStationLabelStyles", "Major Station", labelStylesRoot.ProfileLabelStyles.MajorStationLabelStyles);
            addCategory("Profile", "ProfileLabelStyles", "ProfileStation", "ProfileMinorStationLabelStyles", "Minor Station", labelStylesRoot.ProfileLabelStyles.MinorStationLabelStyles);
            addCategory("Profile", "ProfileLabelStyles", "ProfileStation", "ProfileHorizontalGeometryPointLabelStyles", "Horizontal Geometry Point", labelStylesRoot.ProfileLabelStyles.HorizontalGeometryPointLabelStyles);
            addCategory("Profile", "ProfileLabelStyles", "ProfileGradeBreaksLabelStyles", "Grade Breaks", labelStylesRoot.ProfileLabelStyles.GradeBreakLabelStyles);
            addCategory("Profile", "ProfileLabelStyles", "ProfileLineLabelStyles", "Line", labelStylesRoot.ProfileLabelStyles.LineLabelStyles);
            addCategory("Profile", "ProfileLabelStyles", "ProfileCurveLabelStyles", "Curve", labelStylesRoot.ProfileLabelStyles.CurveLabelStyles);

            addCategory("ProfileView", "Profile View");
            addCategory("ProfileView", "ProfileViewStyles", "Profile View Styles", stylesRoot.ProfileViewStyles);
            addCategory("ProfileView", "ProfileViewLabelStyles", "Label Styles");
            addCategory("ProfileView", "ProfileViewLabelStyles", "ProfileViewStationElevationLabelStyles", "Station Elevation", labelStylesRoot.ProfileViewLabelStyles.StationElevationLabelStyles);
            addCategory("ProfileView", "ProfileViewLabelStyles", "ProfileViewDepthLabelStyles", "Depth", labelStylesRoot.ProfileViewLabelStyles.DepthLabelStyles);
            // Read from the ProjectionLabelStyles root rather than the ProfileViewLabelStyles root
            // that the two leaves above use.
            addCategory("ProfileView", "ProfileViewLabelStyles", "ProfileViewProjectionLabelStyles", "Projection", labelStylesRoot.ProjectionLabelStyles.ProfileViewProjectionLabelStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "Band Styles");
            // Band sets come from a root of their own, while the band-style leaves below all come
            // from stylesRoot.BandStyles.
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewBandSetStyles", "Band Sets", stylesRoot.ProfileViewBandSetStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewProfileDataBandStyles", "Profile Data", stylesRoot.BandStyles.ProfileViewProfileDataBandStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewVerticalGeometryBandStyles", "Vertical Geometry", stylesRoot.BandStyles.ProfileViewVerticalGeometryBandStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewHorizontalGeometryBandStyles", "Horizontal Geometry", stylesRoot.BandStyles.ProfileViewHorizontalGeometryBandStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewSuperElevationBandStyles", "Superelevation Data", stylesRoot.BandStyles.ProfileViewSuperElevationBandStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewSectionalDataBandStyles", "Sectional Data", stylesRoot.BandStyles.ProfileViewSectionalDataBandStyles);
            addCategory("ProfileView", "ProfileViewBandStyles", "ProfileViewPipeNetworkBandStyles", "Pipe Network", stylesRoot.BandStyles.ProfileViewPipeNetworkBandStyles);


            addCategory("SuperelevationView", "Superelevation View");
            addCategory("SuperelevationView", "SuperelevationViewStyles", "Superelevation View Styles", stylesRoot.SuperelevationViewStyles);

            addCategory("CantView", "Cant View");
            addCategory("CantView", "CantViewStyles", "Cant View Styles", stylesRoot.CantViewStyles);


            addCategory("SampleLine", "Sample Line");
            addCategory("SampleLine", "SampleLineStyles", "Sample Line Styles", stylesRoot.SampleLineStyles);
            // The label styles are reached through the LabelStyles member of the SampleLine label
            // root, as for Point, Structure and ViewFrame.
            addCategory("SampleLine", "SampleLineLabelStyles", "Label Styles", labelStylesRoot.SampleLineLabelStyles.LabelStyles);

            addCategory("Section");
            addCategory("Section", "SectionStyles", "Section Styles", stylesRoot.SectionStyles);
            addCategory("Section", "SectionLabelStyles", "Label Styles");
            addCategory("Section", "SectionLabelStyles", "SectionLabelSetStyles", "Label Sets", labelSetStylesRoot.SectionLabelSetStyles);
            addCategory("Section", "SectionLabelStyles", "SectionMajorOffsetLabelStyles", "Major Offset", labelStylesRoot.SectionLabelStyles.MajorOffsetLabelStyles);
            addCategory("Section", "SectionLabelStyles", "SectionMinorOffsetLabelStyles", "Minor Offset", labelStylesRoot.SectionLabelStyles.MinorOffsetLabelStyles);
            addCategory("Section", "SectionLabelStyles", "SectionGradeBreakLabelStyles", "Grade Break", labelStylesRoot.SectionLabelStyles.GradeBreakLabelStyles);
            addCategory("Section", "SectionLabelStyles", "SectionSegmentLabelStyles", "Segment", labelStylesRoot.SectionLabelStyles.SegmentLabelStyles);

            addCategory("SectionView", "Section View");
            addCategory("SectionView", "SectionViewStyles", "Section View Styles", stylesRoot.SectionViewStyles);
            addCategory("SectionView", "SectionViewGroupPlotStyles", "Group Plot Styles", stylesRoot.GroupPlotStyles);
            addCategory("SectionView", "SectionViewSheetStyles", "Sheet Styles", stylesRoot.SheetStyles);
            addCategory("SectionView", "SectionViewLabelStyles", "Label Styles");
            addCategory("SectionView", "SectionViewLabelStyles", "SectionViewOffsetElevationLabelStyles", "Offset Elevation", labelStylesRoot.SectionViewLabelStyles.OffsetElevationLabelStyles);
            addCategory("SectionView", "SectionViewLabelStyles", "SectionViewGradeLabelStyles", "Grade", labelStylesRoot.SectionViewLabelStyles.GradeLabelStyles);
            // Like the profile view projection leaf, this reads from ProjectionLabelStyles, here
            // its section view member.
            addCategory("SectionView", "SectionViewLabelStyles", "SectionViewProjectionLabelStyles", "Projection", labelStylesRoot.ProjectionLabelStyles.SectionViewProjectionLabelStyles);
            addCategory("SectionView", "SectionViewBandStyles", "Band Styles");
            addCategory("SectionView", "SectionViewBandStyles", "SectionViewBandSetStyles", "Band Sets", stylesRoot.SectionViewBandSetStyles);
            addCategory("SectionView", "SectionViewBandStyles", "SectionViewSectionDataBandStyles", "Section Data", stylesRoot.BandStyles.SectionViewSectionDataBandStyles);
            addCategory("SectionView", "SectionViewBandStyles", "SectionViewSegmentsBandStyles", "Section Segment", stylesRoot.BandStyles.SectionViewSegmentsBandStyles);

            addCategory("SectionView", "SectionViewTableStyles", "Table Styles");
            addCategory("SectionView", "SectionViewTableStyles", "SectionViewTotalVolumeTableStyles", "Total Volume", tableStylesRoot.SectionViewTotalVolumeTableStyles);
            addCategory("SectionView", "SectionViewTableStyles", "SectionViewMaterialTableStyles", "Material", tableStylesRoot.SectionViewMaterialTableStyles);

            addCategory("MassHaulLine", "Mass Haul Line");
            addCategory("MassHaulLine", "MassHaulLineStyles", "Mass Haul Line Styles", stylesRoot.MassHaulLineStyles);

            addCategory("MassHaulView", "Mass Haul View");
            addCategory("MassHaulView", "MassHaulViewStyles", "Mass Haul View Styles", stylesRoot.MassHaulViewStyles);

            addCategory("Catchment");
            addCategory("Catchment", "CatchmentStyles", "Catchment Styles", stylesRoot.CatchmentStyles);
            addCategory("Catchment", "CatchmentLabelStyles", "Label Styles");
            addCategory("Catchment", "CatchmentLabelStyles", "AreaLabelStyles", "Area Label Styles", labelStylesRoot.CatchmentLabelStyles.AreaLabelStyles);
            addCategory("Catchment", "CatchmentLabelStyles", "FlowSegmentLabelStyles", "Flow Segment Label Styles", labelStylesRoot.CatchmentLabelStyles.FlowSegmentLabelStyles);

            addCategory("PipeNetwork", "Pipe Network");
            // Any StyleCollectionBase can back a leaf; this one is a parts list set rather than a
            // style collection proper.
            addCategory("PipeNetwork", "PartsListSet", "Parts Lists", stylesRoot.PartsListSet);
            addCategory("PipeNetwork", "InterferenceStyles", "Interference Styles", stylesRoot.InterferenceStyles);

            addCategory("Pipe");
            addCategory("Pipe", "PipeStyles", "Pipe Styles", stylesRoot.PipeStyles);
            addCategory("Pipe", "PipeRuleSetStyles", "Pipe Rule Set", stylesRoot.PipeRuleSetStyles);
            addCategory("Pipe", "PipeLabelStyles", "Label Styles");
            addCategory("Pipe", "PipeLabelStyles", "PipePlanProfileLabelStyles", "Plan Profile", labelStylesRoot.PipeLabelStyles.PlanProfileLabelStyles);
            addCategory("Pipe", "PipeLabelStyles", "PipeCrossSectionLabelStyles", "Crossing Section", labelStylesRoot.PipeLabelStyles.CrossSectionLabelStyles);
            addCategory("Pipe", "PipeTableStyles", "Table Styles", stylesRoot.PipeTableStyles);

            addCategory("Structure");
            addCategory("Structure", "StructureStyles", "Structure Styles", stylesRoot.StructureStyles);
            addCategory("Structure", "StructureRuleSetStyles", "Structure Rule Set", stylesRoot.StructureRuleSetStyles);
            addCategory("Structure", "StructureLabelStyles", "Label Styles", labelStylesRoot.StructureLabelStyles.LabelStyles);
            addCategory("Structure", "StructureTableStyles", "Table Styles", stylesRoot.StructureTableStyles);

            // These top-level categories get no children in this constructor, so they appear in
            // the list but add nothing to Flattened or StyleCount.
            addCategory("PressureNetwork", "Pressure Network");
            addCategory("PressurePipe", "Pressure Pipe");
            addCategory("Fitting");
            addCategory("Appurtenance");

            addCategory("Corridor");
            addCategory("Corridor", "CorridorStyles", "Corridor Styles", stylesRoot.CorridorStyles);

            addCategory("Intersection");
            addCategory("Intersection", "IntersectionStyles", "Intersection Styles", stylesRoot.IntersectionStyles);
            addCategory("Intersection", "IntersectionLabelStyles", "Label Styles");
            addCategory("Intersection", "IntersectionLabelStyles", "IntersectionLocationLabelStyles", "Intersection Location Labels", labelStylesRoot.IntersectionLabelStyles.LocationLabelStyles);

            addCategory("Assembly");
            addCategory("Assembly", "AssemblyStyles", "Assembly Styles", stylesRoot.AssemblyStyles);

            // Another top-level category with no children.
            addCategory("Subassembly");

            addCategory("QuantityTakeoff", "Quantity Takeoff");
            addCategory("QuantityTakeoff", "QuantityTakeoffCriterias", "Quantity Takeoff Criteria", stylesRoot.QuantityTakeoffCriterias);
            addCategory("QuantityTakeoff", "QuantityTakeoffTableStyles", "Table Styles");
            addCategory("QuantityTakeoff", "QuantityTakeoffTableStyles", "QuantityTakeoffTotalVolumeTableStyles", "Total Volume", tableStylesRoot.QuantityTakeoffTotalVolumeTableStyles);
            addCategory("QuantityTakeoff", "QuantityTakeoffTableStyles", "QuantityTakeoffMaterialTableStyles", "Material", tableStylesRoot.QuantityTakeoffMaterialTableStyles);

            addCategory("Survey");
            addCategory("Survey", "SurveyNetworkStyles", "Network Styles", stylesRoot.SurveyNetworkStyles);
            addCategory("Survey", "SurveyFigureStyles", "Figure Styles", stylesRoot.SurveyFigureStyles);

            // No children are added under this top-level category; the view frame styles go under
            // the separate ViewFrame category added next.
            addCategory("ViewFrameGroup", "View Frame Group");
            addCategory("ViewFrame", "View Frame");
            addCategory("ViewFrame", "ViewFrameStyles", "View Frame Styles", stylesRoot.ViewFrameStyles);
            addCategory("ViewFrame", "ViewFrameLabelStyles", "Label Styles");
            // The leaf's Name differs from its group's Name, so lookups by Name never confuse the
            // two.
            addCategory("ViewFrame", "ViewFrameLabelStyles", "ViewFrameLabelStylesAgain", "View Frame", labelStylesRoot.ViewFrameLabelStyles.LabelStyles);

            addCategory("MatchLine", "Match Line");
            addCategory("MatchLine", "MatchLineStyles", "Match Line Styles", stylesRoot.MatchLineStyles);
            addCategory("MatchLine", "MatchLineLabelStyles", "Label Styles");
            addCategory("MatchLine", "MatchLineLabelStyles", "MatchLineLeftLabelStyles", "Match Line Left", labelStylesRoot.MatchLineLabelStyles.LeftLabelStyles);
            addCategory("MatchLine", "MatchLineLabelStyles", "MatchLineRightLabelStyles", "Match Line Right", labelStylesRoot.MatchLineLabelStyles.RightLabelStyles);

            addCategory("BuildingSite", "Building Site");
            addCategory("BuildingSite", "BuildingSiteStyles", "Building Site Styles", stylesRoot.BuildingSiteStyles);

            // Created only after every addCategory call, so that the walk below sees the finished
            // tree.
            Flattened = new List<Category>();

            // Visiting the top-level items in the order they were added makes Flattened follow the
            // order of the calls above.
            foreach (Category category in this)
            {
                walkCategory(category);
            }
        }

        /// <summary>
        /// Depth-first pre-order walk: the category is handled before its children, and only
        /// categories with a StyleCollection are recorded.
        /// </summary>
        private void walkCategory(Category category)
        {
            // Group categories and top-level categories built without a collection fail this test,
            // so they never reach Flattened or StyleCount.
            if (category.StyleCollection != null)
            {
                Flattened.Add(category);
                // Accumulates onto the total that the constructor reset to zero.
                StyleCount += category.StyleCollection.Count;
            }

            // Recursion continues below every category, whether or not it has a collection, so
            // leaves nested under groups are reached.
            foreach (Category childCategory in category.Children)
            {
                walkCategory(childCategory);
            }
        }

        /// <summary>
        /// Adds a top-level category that has only a Name; it relies on Category's one-argument
        /// constructor.
        /// </summary>
        private void addCategory(string name)
        {
            this.Add(new Category(name));
        }

        /// <summary>
        /// Adds a top-level category with separate display text.
        /// </summary>
        private void addCategory(string name, string description)
        {
            this.Add(new Category(name, description));
        }

        /// <summary>
        /// Adds a group one level below a top-level category; no collection is attached and no type
        /// filter applies.
        /// </summary>
        private void addCategory(string parentName, string name, string description)
        {
            // List.Find returns the first item whose Name matches, or null when none does, in
            // which case the next line throws NullReferenceException.
            Category parentGroup = this.Find(c => c.Name == parentName);
            parentGroup.Children.Add(new Category(name, description));
        }

        /// <summary>
        /// Adds a leaf with a collection directly under a top-level category.
        /// </summary>
        private void addCategory(string parentName, string name, string description, StyleCollectionBase styleCollectionBase)
        {
            // In Table mode the leaf is dropped unless the collection is a TableStyleCollection; a
            // null collection also fails the is test, so it is dropped as well.
            if (StyleType == StyleType.Table)
            {
                if (!(styleCollectionBase is TableStyleCollection))
                    return;
            }

            // Looked up only after the filter, so a skipped leaf never requires its parent to
            // exist.
            Category parentGroup = this.Find(c => c.Name == parentName);
            addCategoryWithStyles(parentGroup, name, description, styleCollectionBase);
        }

        /// <summary>
        /// Adds a group two levels down, such as a Station group under a Label Styles group; both
        /// ancestors must already exist.
        /// </summary>
        private void addCategory(string grandParentName, string parentName, string name, string description)
        {
            Category grandParentGroup = this.Find(c => c.Name == grandParentName);
            // Searches only the children of the top-level category, so equal Names under different
            // top-level categories do not collide.
            Category parentGroup = grandParentGroup.Children.Find(c => c.Name == parentName);
            parentGroup.Children.Add(new Category(name, description));
        }
        /// <summary>
        /// Adds a leaf with a collection under a group that sits one level below a top-level
        /// category.
        /// </summary>
        private void addCategory(string grandParentName, string parentName, string name, string description, StyleCollectionBase styleCollectionBase)
        {
            // Same Table-mode filter as the other leaf overloads; a null or non-table collection
            // returns before any lookup.
            if (StyleType == StyleType.Table)
            {
                if (!(styleCollectionBase is TableStyleCollection))
                    return;
            }

            // The lookup chain reaches the group in two steps, and a null at either step throws
            // NullReferenceException.
            Category grandParentGroup = this.Find(c => c.Name == grandParentName);
            Category parentGroup = grandParentGroup.Children.Find(c => c.Name == parentName);
            addCategoryWithStyles(parentGroup, name, description, styleCollectionBase);
        }

        /// <summary>
        /// Adds a leaf three levels below a top-level category, which is the deepest nesting this
        /// class builds.
        /// </summary>
        private void addCategory(string greatGrandParentName, string grandParentName, string parentName, string name, string description, StyleCollectionBase styleCollectionBase)
        {
            // Same Table-mode filter; returning here means none of the three ancestors is searched
            // for.
            if (StyleType == StyleType.Table)
            {
                if (!(styleCollectionBase is TableStyleCollection))
                    return;
            }

            // Each step searches only the Children of the step before it, so the three Names must
            // form an existing path added earlier in the constructor.
            Category greatGrandParentGroup = this.Find(c => c.Name == greatGrandParentName);
            Category grandParentGroup = greatGrandParentGroup.Children.Find(c => c.Name == grandParentName);
            Category parentGroup = grandParentGroup.Children.Find(c => c.Name == parentName);
            addCategoryWithStyles(parentGroup, name, description, styleCollectionBase);
        }

        /// <summary>
        /// Attaches a leaf to parentGroup; any failure while reading the collection or building its
        /// Collection still yields a leaf, just one with a null collection.
        /// </summary>
        private void addCategoryWithStyles(Category parentGroup, string name, string description, StyleCollectionBase styleCollectionBase)
        {
            try
            {
                // Count is read first, inside the try, so a null styleCollectionBase or a
                // collection that throws on access ends in the catch instead of escaping the
                // constructor.
                long count = styleCollectionBase.Count;
                // The Collection is built from the AutoCAD document and the style collection; an
                // exception from its constructor also falls to the catch.
                parentGroup.Children.Add(new Category(name, description, new Collection(AcadDocument, styleCollectionBase)));
            }
            catch (Exception)
            {
                // Keeps the leaf in the tree with a null collection, and walkCategory leaves it
                // out of Flattened and StyleCount if its StyleCollection ends up null.
                parentGroup.Children.Add(new Category(name, description, null));
            }
        }
    }
}

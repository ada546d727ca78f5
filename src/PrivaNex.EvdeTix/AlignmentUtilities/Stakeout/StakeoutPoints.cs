/*
 * Builds stakeout candidates along an alignment and, when given one, its profile, then places them
 * as drawing points. The constructor gathers points from each source the Settings enable:
 * alignment geometry points, evenly spaced stations on tangents, arcs and spirals, profile PVI and
 * vertical-curve points, and curve high or low points. It then sorts the points and drops those
 * outside the requested station range. SetPoints is a separate, later call. For each kept point it
 * finds centre, left and right positions, adjusts the elevation, fills the description template
 * and creates the point through the COM document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.AutoCAD;
using static PrivaNex.AutoCAD.Active;
using static PrivaNex.Civil3D.COM.COM;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout {
    /// <summary>
    /// Builds the sorted candidate points for the chosen options and places them as drawing points.
    /// </summary>
    public class StakeoutPoints : List<StakeoutPoint> {
        /// <summary>
        /// May be null. The constructor then skips the profile sources, and ElevationAt turns every
        /// lookup into the sentinel value.
        /// </summary>
        private readonly AlignmentBase AlignmentBase;
        private readonly ProfileBase   ProfileBase;
        /// <summary>
        /// Built once from the alignment in the constructor. The feature and increment passes both
        /// read entity stations and types from it.
        /// </summary>
        public AlignmentEntities AlignmentEntities { get; set; }

        /// <summary>
        /// Taken from the document that is active when the object is created. SetPoints writes
        /// per-point placement failures here.
        /// </summary>
        private readonly Autodesk.AutoCAD.EditorInput.Editor ed =
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

        private readonly Autodesk.AutoCAD.DatabaseServices.Database db =
            Application.DocumentManager.MdiActiveDocument.Database;

        public StakeoutPoints( AlignmentBase alignmentBase,
                               ProfileBase   profileBase,
                               double        startStation,
                               double        endStation,
                               Settings      settings ) {

            AlignmentBase = alignmentBase;
            ProfileBase = profileBase;
            // This must exist before any source method runs, since the alignment passes index into
            // it.
            AlignmentEntities = new AlignmentEntities( AlignmentBase );

            if( settings.AlignFeature )
                AddRange( AlignmentFeatureStakeoutPoints( ) );

            if( settings.Tangents )
                AddRange( AlignmentIncrementStakeoutPoints( settings.TangentInc,
                                                            Autodesk.Civil.DatabaseServices.AlignmentEntityType.Line ) );

            // Arcs and spirals share the curve flag and increment but run as two passes. Each pass
            // walks the same station grid and keeps only the stations that land on its own entity
            // type.
            if( settings.Curves )
                AddRange( AlignmentIncrementStakeoutPoints( settings.CurveInc,
                                                            Autodesk.Civil.DatabaseServices.AlignmentEntityType
                                                                     .Arc ) );
            if( settings.Curves )
                AddRange( AlignmentIncrementStakeoutPoints( settings.CurveInc,
                                                            Autodesk.Civil.DatabaseServices.AlignmentEntityType
                                                                     .Spiral ) );

            // Without a profile, only alignment points are produced, and their elevations are all
            // the -99999 sentinel.
            if( ProfileBase != null ) {
                if( settings.ProfileFeature )
                    AddRange( ProfileFeatureStakeoutPoints( settings.ExcludePVI ) );

                if( settings.HPLP )
                    AddRange( ProfileHPLPStakeoutPoints( ) );
            }

            // Sorting comes before trimming so the kept points stay in station order; points at
            // the same station from different sources are all kept.
            Sort( );

            // Points are generated over the whole alignment and only then trimmed to the range,
            // inclusive at both ends.
            List<StakeoutPoint> toRemove =
                this.Where( stakeoutPoint => stakeoutPoint.Station < startStation
                                          || stakeoutPoint.Station > endStation ).ToList( );

            // Removal happens after the Where query has been copied to a list, so the list being
            // enumerated is not changed mid-scan.
            foreach( StakeoutPoint remove in toRemove ) {
                Remove( remove );
            }
        }

        /// <summary>
        /// Returns -99999 when there is no profile or the station lies outside it, so
        /// alignment-only staking still works.
        /// </summary>
        private double ElevationAt( double station ) {
            // Any exception from the lookup becomes the sentinel, not only a station past the
            // profile's ends. A null ProfileBase throws inside the try and lands here as well.
            try {
                return ProfileBase.Profile.ElevationAt( station );
            } catch {
                return -99999.0;
            }
        }

        /// <summary>
        /// Adds the start of every entity, plus the end of the last one only, since each inner end
        /// is the next entity's start.
        /// </summary>
        private IEnumerable<StakeoutPoint> AlignmentFeatureStakeoutPoints( ) {
            List<StakeoutPoint> stakeoutPoints = new List<StakeoutPoint>( );

            // Three entities A, B and C give A.start, B.start, C.start and C.end, which is four
            // points. An empty entity list gives none.
            for( int i = 0; i < AlignmentEntities.Count; i++ ) {
                AlignmentEntity entity      = AlignmentEntities[ i ];
                string          description = entity.BeginGeometryPointDescription;
                double          elevation   = ElevationAt( entity.StartStation );
                string          feature     = entity.BeginGeometryPointCode;
                double          station     = entity.StartStation;

                stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                       station,
                                                       feature,
                                                       description,
                                                       elevation ) );

                if( i == AlignmentEntities.Count - 1 ) {
                    description = entity.EndGeometryPointDescription;
                    elevation   = ElevationAt( entity.EndStation );
                    feature     = entity.EndGeometryPointCode;
                    station     = entity.EndStation;

                    stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                           station,
                                                           feature,
                                                           description,
                                                           elevation ) );
                }
            }

            return stakeoutPoints;
        }

        /// <summary>
        /// Stations are multiples of inc measured from station zero, not from each entity's own
        /// start. A curve from 1230 to 1380 with inc 100 therefore gets only 1300. The whole
        /// alignment is walked once per call, whatever the entity type.
        /// </summary>
        private IEnumerable<StakeoutPoint> AlignmentIncrementStakeoutPoints( double inc,
                                                                   Autodesk.Civil.DatabaseServices.AlignmentEntityType entityType ) {
            List<StakeoutPoint> stakeoutPoints = new List<StakeoutPoint>( );

            // First multiple of inc at or after the starting station: with start 1230 and inc 100,
            // 12.3 rounds to 12, which is below 12.3, so the loop begins at 1300. A zero increment
            // makes the loop below never end.
            double station = ( Math.Round( AlignmentBase.Alignment.StartingStation / inc, 0 )
                             < AlignmentBase.Alignment.StartingStation / inc )
                               ? ( Math.Round( AlignmentBase.Alignment.StartingStation / inc, 0 ) + 1 ) * inc
                               : Math.Round( AlignmentBase.Alignment.StartingStation / inc, 0 ) * inc;

            while( station <= AlignmentBase.Alignment.EndingStation ) {
                // The entity found at a station shared by two entities decides which increment
                // type it counts toward.
                AlignmentEntity entity = AlignmentEntities.GetEntityAtStation( station );

                if( entity.EntityType == entityType ) {
                    // Increment points have no feature code; the description names the entity
                    // type.
                    string description = entityType + " Increment";
                    double elevation = ElevationAt( station );

                    stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                           station,
                                                           null,
                                                           description,
                                                           elevation ) );
                }

                station += inc;
            }

            return stakeoutPoints;
        }

        /// <summary>
        /// Converts each PVI into profile feature points. Codes come from the drawing's profile
        /// abbreviation settings and descriptions from the enum names. Elevations are read from the
        /// PVI or its curve rather than through ElevationAt.
        /// </summary>
        private IEnumerable<StakeoutPoint> ProfileFeatureStakeoutPoints( bool excludePVI ) {
            List<StakeoutPoint> stakeoutPoints = new List<StakeoutPoint>( );

            Autodesk.Civil.Settings.SettingsAbbreviationProfile abbr = CivilApplication.ActiveDocument.Settings
                                                                        .DrawingSettings.AbbreviationsSettings.Profile;

            // PVIs are visited in the profile's own order; the constructor's sort settles the
            // final order.
            foreach( Autodesk.Civil.DatabaseServices.ProfilePVI pvi in ProfileBase.Profile.PVIs ) {
                // PVIs within 0.0001 of the profile ends are labelled PVC and PVT instead of PVI.
                if( Math.Abs( pvi.Station - ProfileBase.Profile.StartingStation ) < 0.0001 ) {
                    string description = Autodesk.Civil.Settings.AbbreviationProfileType.PVC.ToString( );
                    double elevation = pvi.Elevation;
                    string feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType
                                                                                .PVC );
                    double station = pvi.Station;

                    stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                           station,
                                                           feature,
                                                           description,
                                                           elevation ) );
                } else if( Math.Abs( pvi.Station - ProfileBase.Profile.EndingStation ) < 0.0001 ) {
                    string description = Autodesk.Civil.Settings.AbbreviationProfileType.PVT.ToString( );
                    double elevation = pvi.Elevation;
                    string feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType
                                                                                .PVT );
                    double station = pvi.Station;

                    stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                           station,
                                                           feature,
                                                           description,
                                                           elevation ) );
                } else {
                    // A PVI with a vertical curve is staked at the curve's start and end; its own
                    // PVI point is added only when excludePVI is false.
                    Autodesk.Civil.DatabaseServices.ProfileEntity ve = pvi.VerticalCurve;
                    if( ve != null ) {
                        // Every curve start is named and coded as BVCDecelerating, whatever kind
                        // of curve it is.
                        string description = Autodesk.Civil.Settings.AbbreviationProfileType.BVCDecelerating.ToString( );
                        double elevation = ve.StartElevation;
                        string feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings
                                                                                   .AbbreviationProfileType
                                                                                   .BVCDecelerating );
                        double station = ve.StartStation;

                        stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                               station,
                                                               feature,
                                                               description,
                                                               elevation ) );

                        description = Autodesk.Civil.Settings.AbbreviationProfileType.EVC.ToString( );
                        elevation   = ve.EndElevation;

                        feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType.EVC );
                        station = ve.EndStation;

                        stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                               station,
                                                               feature,
                                                               description,
                                                               elevation ) );

                        // With excludePVI set, a curved PVI contributes only its curve start and
                        // end.
                        if( !excludePVI ) {
                            description = Autodesk.Civil.Settings.AbbreviationProfileType.PVI.ToString( );
                            elevation   = pvi.Elevation;

                            feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType.PVI );
                            station = pvi.Station;

                            stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                                   station,
                                                                   feature,
                                                                   description,
                                                                   elevation ) );
                        }
                    } else {
                        // A PVI with no vertical curve always gets its own PVI point, even when
                        // excludePVI is true.
                        string description = Autodesk.Civil.Settings.AbbreviationProfileType.PVI.ToString( );
                        double elevation = pvi.Elevation;
                        string feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType
                                                                                    .PVI );
                        double station = pvi.Station;

                        stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                               station,
                                                               feature,
                                                               description,
                                                               elevation ) );
                    }
                }
            }

            return stakeoutPoints;
        }

        /// <summary>
        /// Adds at most one point per vertical curve, taken from the curve's own high/low station
        /// and elevation.
        /// </summary>
        private IEnumerable<StakeoutPoint> ProfileHPLPStakeoutPoints( ) {
            List<StakeoutPoint> stakeoutPoints = new List<StakeoutPoint>( );

            Autodesk.Civil.Settings.SettingsAbbreviationProfile abbr = CivilApplication.ActiveDocument.Settings
                                                                        .DrawingSettings.AbbreviationsSettings.Profile;

            double hpElevation = 0.0,
                   hpStation   = 0.0;

            // Values persist between loop passes, so a curve of a type the switch does not handle
            // reuses the previous curve's point.
            Autodesk.Civil.DatabaseServices.VerticalCurveType hpType = Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest;

            foreach( Autodesk.Civil.DatabaseServices.ProfilePVI pvi in ProfileBase.Profile.PVIs ) {
                Autodesk.Civil.DatabaseServices.ProfileEntity ve = pvi.VerticalCurve;
                // PVIs without a vertical curve contribute nothing here.
                if( ve == null )
                    continue;

                switch( ve.EntityType ) {
                    case Autodesk.Civil.DatabaseServices.ProfileEntityType.Circular:
                        hpElevation = ( (Autodesk.Civil.DatabaseServices.ProfileCircular)ve ).HighLowPointElevation;
                        hpStation = ( (Autodesk.Civil.DatabaseServices.ProfileCircular)ve ).HighLowPointStation;
                        hpType = ( (Autodesk.Civil.DatabaseServices.ProfileCircular)ve ).CurveType;
                        break;
                    case Autodesk.Civil.DatabaseServices.ProfileEntityType.ParabolaAsymmetric:
                        hpElevation = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaAsymmetric)ve ).HighLowPointElevation;
                        hpStation = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaAsymmetric)ve ).HighLowPointStation;
                        hpType = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaAsymmetric)ve ).CurveType;
                        break;
                    case Autodesk.Civil.DatabaseServices.ProfileEntityType.ParabolaSymmetric:
                        hpElevation = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaSymmetric)ve ).HighLowPointElevation;
                        hpStation = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaSymmetric)ve ).HighLowPointStation;
                        hpType = ( (Autodesk.Civil.DatabaseServices.ProfileParabolaSymmetric)ve ).CurveType;
                        break;
                }

                double elevation = hpElevation;
                double station   = hpStation;

                string feature,
                       description;

                // Only a Crest curve gives a high point; every other curve type is treated as a
                // low point.
                if( hpType == Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest ) {
                    description = Autodesk.Civil.Settings.AbbreviationProfileType.HighPoint.ToString( );
                    feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType.HighPoint );
                } else {
                    description = Autodesk.Civil.Settings.AbbreviationProfileType.LowPoint.ToString( );
                    feature = abbr.GetProfileAbbreviation( Autodesk.Civil.Settings.AbbreviationProfileType.LowPoint );
                }

                // High or low points lying on a curve end are skipped because those stations
                // already get BVC or EVC points.
                if( Math.Abs( station - ve.StartStation ) > 0.0001
                 && Math.Abs( station - ve.EndStation ) > 0.0001 )
                    stakeoutPoints.Add( new StakeoutPoint( AlignmentBase,
                                                           station,
                                                           feature,
                                                           description,
                                                           elevation ) );
            }

            return stakeoutPoints;
        }

        /// <summary>
        /// Places up to three points per station (centre, left, right); a station off the alignment
        /// at one offset only skips that point.
        /// </summary>
        public void SetPoints( Settings settings ) {
            // x and y are reused and overwritten by each PointLocation call, for every offset and
            // station.
            double        x = 0,
                          y = 0;
            double        elevation;
            string        description;
            // The meter advances once per stakeout point, not once per placed point.
            ProgressMeter pm = new ProgressMeter();
            pm.SetLimit( this.Count );
            pm.Start( "Setting Points" );
            // Only PointNotOnEntityException is caught for each offset. Any other exception leaves
            // the loop before the meter is stopped.
            foreach( StakeoutPoint pt in this ) {
                if( settings.AtCenter ) {
                    try {
                        // The centre position uses only CenterSoffset. It passes offset 0 to the
                        // adjustment and description so that both treat it as centre.
                        AlignmentBase.Alignment.PointLocation( pt.Station,
                                                               settings.CenterSoffset,
                                                               ref x,
                                                               ref y );
                        // The centre point gets an adjustment only when ApplyCenterDiff is set.
                        elevation = pt.Elevation + getElevationAdjustment( 0, settings );
                        description = getPointDescription( pt.Station, 0.0, elevation, pt.Feature, settings );
                        // The location is given at zero height; the elevation is set on the point
                        // afterward.
                        setPoint( new double[3] { x, y, 0.0 }, elevation, description );
                    } catch( Autodesk.Civil.PointNotOnEntityException ex ) {
                        ed.WriteMessage( "\nPoint at station " + pt.Station + " could not be set: " + ex.Message );
                    }
                }

                if( settings.AtLeft ) {
                    try {
                        // The position uses LeftOffset plus LeftSOffset, but the adjustment and
                        // description see LeftOffset alone. With 12 and 0.5, the point is located
                        // at 12.5 but graded and described as 12.
                        AlignmentBase.Alignment.PointLocation( pt.Station,
                                                               settings.LeftOffset + settings.LeftSOffset,
                                                               ref x,
                                                               ref y );
                        elevation = pt.Elevation + getElevationAdjustment( settings.LeftOffset, settings );
                        description = getPointDescription( pt.Station,
                                                           settings.LeftOffset,
                                                           elevation,
                                                           pt.Feature,
                                                           settings );
                        setPoint( new double[3] { x, y, 0.0 }, elevation, description );
                    } catch( Autodesk.Civil.PointNotOnEntityException ex ) {
                        ed.WriteMessage( "\nPoint station " + pt.Station + " could not be set: " + ex.Message );
                    }
                }

                if( settings.AtRight ) {
                    try {
                        AlignmentBase.Alignment.PointLocation( pt.Station,
                                                               settings.RightOffset + settings.RightSOffset,
                                                               ref x,
                                                               ref y );

                        // Same split as the left side: RightSOffset moves the point but does not
                        // change its elevation or description.
                        elevation = pt.Elevation + getElevationAdjustment( settings.RightOffset, settings );
                        description = getPointDescription( pt.Station,
                                                           settings.RightOffset,
                                                           elevation,
                                                           pt.Feature,
                                                           settings );
                        setPoint( new double[3] { x, y, 0.0 }, elevation, description );
                    } catch( Autodesk.Civil.PointNotOnEntityException ex ) {
                        ed.WriteMessage( "\nPoint at station " + pt.Station + " could not be set: " + ex.Message );
                    }
                }

                pm.MeterProgress( );
            }

            pm.Stop( );
            pm.Dispose();
        }

        /// <summary>
        /// Creates the point through the COM document; any failure is reported and the remaining
        /// points still get placed.
        /// </summary>
        private void setPoint( object  pt,
                               double  elev,
                               string  desc ) {
            // If Add succeeds and setting Elevation or RawDescription then fails, the point stays
            // in the drawing, still reported as a problem.
            try {
                AeccPoints points = C3D_Doc.Points;
                // The coordinate array is passed to COM as an object. Elevation and description
                // are set on the returned point afterward.
                AeccPoint  point  = points.Add( pt );
                point.Elevation = elev;
                point.RawDescription = desc;
            } catch {
                WriteMessage( "\nProblem in trying to create a point." );
            }
        }

        /// <summary>
        /// Centre with ApplyCenterDiff off gives 0. With ApplyCenterDiff on, grade mode gives only
        /// ElevDiff1, because the offset term is zero, and flat mode gives ElevDiff2.
        /// </summary>
        private double getElevationAdjustment( double   offset,
                                               Settings settings ) {
            // Offsets within 0.0001 of zero count as centre.
            if( Math.Abs( offset ) < 0.0001 && !settings.ApplyCenterDiff )
                return 0;

            // Grade mode drops by offset size, not side: 2 percent at 24 gives 0.48 plus ElevDiff1
            // on either side.
            return settings.Grade
                       ? settings.GradeValue * 0.01 * Math.Abs( offset ) + settings.ElevDiff1
                       : settings.ElevDiff2;
        }

        /// <summary>
        /// Fills the point description template for one placed point. The station text includes
        /// station equations, and the elevation and unsigned offset use the drawing's precisions.
        /// The side placeholders are chosen by the offset's sign, and the feature code is inserted.
        /// </summary>
        private string getPointDescription( double   station,
                                            double   offset,
                                            double   elevation,
                                            string   feature,
                                            Settings settings ) {
            int distancePrecision = (int)CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Distance.Precision.Value;
            int elevationPrecision = (int)CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Elevation.Precision.Value;

            // The offset is written without sign; the side comes from the {+/-} and side-word
            // placeholders.
            string offsetFormat = EvdeTixUtil.FormatNumber( Math.Abs( offset ), distancePrecision );
            string elevationFormat = EvdeTixUtil.FormatNumber( elevation, elevationPrecision );
            string stationFormat = AlignmentBase.Alignment.GetStationStringWithEquations( station );

            // Upper-casing makes placeholders case-insensitive and also upper-cases literal text
            // in the template.
            string temp = settings.PointDescription.ToUpper( );
            // Placeholders not handled below stay in the text as typed, upper-cased.
            temp = temp.Replace( "{STATION}", stationFormat );
            temp = temp.Replace( "{ELEVATION}", elevationFormat );

            // Uses the same 0.0001 centre tolerance as getElevationAdjustment, so a point graded
            // as centre is also described as centre.
            if( Math.Abs( offset - 0 ) > 0.0001 ) {
                temp = temp.Replace( "{OFFSET}", offsetFormat );
                // Negative offsets read as left and positive as right, so a left point reads LEFT
                // only when LeftOffset is negative.
                if( offset > 0 ) {
                    temp = temp.Replace( "{+/-}", "+" );
                    temp = temp.Replace( "{RIGHT/LEFT}", "RIGHT" );
                    temp = temp.Replace( "{RT/LT}", "RT" );
                    temp = temp.Replace( "{R/L}", "R" );
                } else {
                    temp = temp.Replace( "{+/-}", "-" );
                    temp = temp.Replace( "{RIGHT/LEFT}", "LEFT" );
                    temp = temp.Replace( "{RT/LT}", "LT" );
                    temp = temp.Replace( "{R/L}", "L" );
                }
            } else {
                // Placeholders followed by a space go first, so centre points don't leave double
                // spaces.
                temp = temp.Replace( "{OFFSET} ", "" );
                temp = temp.Replace( "{+/-} ", "" );
                temp = temp.Replace( "{RIGHT/LEFT} ", "" );
                temp = temp.Replace( "{RT/LT} ", "" );
                temp = temp.Replace( "{R/L} ", "" );
                temp = temp.Replace( "{OFFSET}", "" );
                temp = temp.Replace( "{+/-}", "" );
                temp = temp.Replace( "{RIGHT/LEFT}", "" );
                temp = temp.Replace( "{RT/LT}", "" );
                temp = temp.Replace( "{R/L}", "" );
            }

            // An empty feature removes the placeholder with the space after it, if any; increment
            // points pass null, which Replace treats as empty.
            temp = feature == "" ? temp.Replace( "{FEATURE} ", "" ).Replace( "{FEATURE}", "" ) : temp.Replace( "{FEATURE}", feature );

            // Trim clears the space left by a placeholder removed at the end. At centre with an
            // empty feature, "{STATION} {FEATURE} {OFFSET}" is reduced to the station text plus
            // one trailing space before this call.
            temp = temp.Trim( );

            return temp;
        }
    }
}

/*
 * Holds the stakeout options as public fields with defaults: which offset lines to stake (center,
 * left at -24, right at 24), the tangent and curve increments, the feature and grade or
 * elevation-difference choices, and a point description template. The class is marked
 * Serializable, but its OnDeserializing hook assigns nothing.
 */
using System;
using System.Runtime.Serialization;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout {
    [Serializable]
    public class Settings {
        public bool   AtCenter          = true,
                      AtLeft            = false,
                      AtRight           = false;
        public double CenterSoffset     = 0.0;
        public double LeftOffset        = -24.0;
        public double RightOffset       =  24.0;
        public double RightSOffset      = 0.0;
        public double LeftSOffset       = 0.0;
        public bool   Tangents          = false,
                      Curves            = false,
                      AlignFeature      = true,
                      ProfileFeature    = true,
                      ExcludePVI        = true,
                      HPLP              = true;
        /// <summary>
        /// The default spacing is 100 along tangents and a tighter 25 along curves.
        /// </summary>
        public double TangentInc        = 100.0;
        public double CurveInc          = 25.0;
        public bool   Grade             = true,
                      ElevationDiff     = false;
        public double GradeValue        = 0.0,
                      ElevDiff1         = 0.0,
                      ElevDiff2         = 0.0;
        public bool   ApplyCenterDiff   = false;
        /// <summary>
        /// The braced names are placeholders for a point's feature and station.
        /// </summary>
        public string PointDescription  = "{Feature} {Station}";

        public Settings( ) {
            PointDescription = "{Feature} {Station}";
        }

        /// <summary>
        /// Runs before stored fields are read back during deserialization. Because its body is
        /// empty, fields missing from older data keep the type defaults rather than these
        /// initializers.
        /// </summary>
        [OnDeserializing]
        public void SetOptionalFieldDefaults( StreamingContext context ) {
        }
    }
}

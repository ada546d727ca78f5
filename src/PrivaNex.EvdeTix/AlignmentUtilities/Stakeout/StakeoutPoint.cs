/*
 * Represents one stakeout point: its station, feature, description and elevation, plus the
 * alignment it came from. That alignment is used only to format the station with station
 * equations. Points sort by raw station through CompareTo.
 */
using System;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout {
    public class StakeoutPoint : IComparable<StakeoutPoint> {
        public double Station { get; set; }
        public string Feature { get; set; }
        public string Description { get; set; }
        public double Elevation { get; set; }

        private readonly AlignmentBase _alignmentBase;
        public string GetStationStringWithEquations => _alignmentBase.Alignment.GetStationStringWithEquations( Station );

        public StakeoutPoint( AlignmentBase alignmentBase,
                              double        station,
                              string        feature,
                              string        description,
                              double        elevation ) {
            _alignmentBase = alignmentBase;
            Station = station;
            Feature = feature;
            Description = description;
            Elevation = elevation;
        }

        /// <summary>
        /// Throws NullReferenceException when other is null. Equal stations compare as 0, so the
        /// sort does not fix their relative order.
        /// </summary>
        public int CompareTo( StakeoutPoint other ) => Station.CompareTo( other.Station );
    }
}

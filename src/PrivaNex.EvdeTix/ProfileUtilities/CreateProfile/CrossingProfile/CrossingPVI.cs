/*
 * Describes one candidate PVI at a given point, tied to a chosen alignment and a master alignment.
 * The constructor projects the point onto both alignments to get a station on each. When the
 * master has FG profiles, it also takes the master's first profile. Elevation then reads that
 * profile at the master station. Instances order and compare by station on the chosen alignment,
 * and ToString shows that station with equations.
 */
using Autodesk.AutoCAD.Geometry;
using PrivaNex.Civil3D.Objects;
using System;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile
{
  /// <summary>
  /// POINT OF VERTICAL INTERSECTION CROSSINGS
  /// Holds values for PVI's that are created based on user selction
  /// </summary>
  public class CrossingPVI :
    IEquatable<CrossingPVI>, IComparable<CrossingPVI>
  {
		#region Properties

		/// <summary>
		/// Decides whether this PVI goes into the new profile; the constructor sets it true only
		/// when the master alignment has FG profiles.
		/// </summary>
		public bool Create { get; set; }

    public Point3d Point3d { get; protected set; }

    public AlignmentBase AlignmentBase { get; protected set; }

    public AlignmentBase MasterAlignmentBase { get; protected set; }

    public double AlignmentStation { get; protected set; }

    public string StationWithEquations
    { get { return AlignmentBase.Alignment.GetStationStringWithEquations(AlignmentStation); } }

    public double MasterAlignmentStation { get; protected set; }

    public double Elevation
    {
      get
      {
        try
        {
          // Any failure, including a null MasterProfileBase when the master had no FG profiles,
          // yields -99999.0 instead of an exception.
          return MasterProfileBase.Profile.ElevationAt(this.MasterAlignmentStation);
        }
        catch
        { return -99999.0; }
      }
    }

    public ProfileBase MasterProfileBase { get; set; }

    #endregion Properties

    public CrossingPVI(AlignmentBase alignment, AlignmentBase masterAlignment, Point3d point)
    {
      this.AlignmentBase = alignment;
      this.MasterAlignmentBase = masterAlignment;
      this.Point3d = point;
      // get station of alignment
      double sta = 0.0;
      double off = 0.0;
      // The offset is discarded and only the station along each alignment is kept; an exception
      // from StationOffset is not caught here and leaves the constructor.
      AlignmentBase.Alignment.StationOffset(this.Point3d.X, this.Point3d.Y, ref sta, ref off);
      this.AlignmentStation = sta;

      // get station of master alignment
      double staM = 0.0;
      double offM = 0.0;
      MasterAlignmentBase.Alignment.StationOffset(this.Point3d.X, this.Point3d.Y, ref staM, ref offM);
      this.MasterAlignmentStation = staM;

      if (masterAlignment.ContainsFGProfiles())
      {
        var masterProfiles = new Profiles(masterAlignment);
        // The first entry of the master's profile list is the default profile for this PVI.
        MasterProfileBase = masterProfiles[0];
        this.Create = true;
      }
      else
      {
        this.Create = false;
      }
    }

    /// <summary>
    /// Sorts the CrossingPVIs by their Alignment Station
    /// </summary>
    public int CompareTo(CrossingPVI other)
    {
      return AlignmentStation.CompareTo(other.AlignmentStation);
    }

    #region IEquatable<CrossingPVI> Members

    /// <summary>
    /// Equalitys the CrossingPVI by its Alignment Station
    /// </summary>
    public bool Equals(CrossingPVI other)
    {
      if (other == null)
        return false;

      // Stations are compared with exact double equality, so two stations differing only by
      // rounding are not equal.
      if(this.AlignmentStation == other.AlignmentStation)
      {
        return true;
      }
      return false;

    }

    #endregion IEquatable<CrossingPVI> Members

    public override string ToString()
    { return StationWithEquations; }
  }
}

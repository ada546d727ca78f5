/*
 * Describes one candidate PVI at a station on a base alignment, linked to an offset alignment and
 * its profile. The constructor finds the XY point at that station on the base alignment and picks
 * the nearest other alignment with FG profiles as the offset alignment. The linking properties
 * project that point onto the offset alignment each time they are read. Elevation adds a grade
 * term and a fixed adjustment to the offset profile's elevation there. Failures in those reads
 * come back as -99999.0.
 */
using Autodesk.AutoCAD.Geometry;
using PrivaNex.Civil3D.Objects;
using System;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  /// <summary>
  /// POINT OF VERTICAL INTERSECTION OFFSET
  /// Holds values for PVI's that are created based on user selction
  /// </summary>
  public class OffsetPVI :
    IEquatable<OffsetPVI>, IComparable<OffsetPVI>
  {
    #region Properties

    private AlignmentBase _offsetAlignmentBase;

    public bool Create { get; set; }

    public double Station { get; protected set; }

    /// <summary>
    /// Recomputed on every read; a null offset alignment or a failed projection gives -99999.0.
    /// </summary>
    public double StationLinking
    {
      get
      {
        try
        {
          double sta = 0.0;
          double off = 0.0;
          OffsetAlignmentBase.Alignment.StationOffset(Easting, Northing, ref sta, ref off);
          return sta;
        }
        catch
        {
          return -99999.0;
        }
      }
    }

    public double OffsetLinking
    {
      get
      {
        try
        {
          double sta = 0.0;
          double off = 0.0;
          OffsetAlignmentBase.Alignment.StationOffset(Easting, Northing, ref sta, ref off);
          return off;
        }
        catch
        {
          return -99999.0;
        }
      }
    }

    public double ElevationLinking
    {
      get
      {
        try
        { return OffsetProfileBase.Profile.ElevationAt(StationLinking); }
        catch
        { return -99999.0; }
      }
    }

    public double Northing { get; protected set; }

    public double Easting { get; protected set; }

    public AlignmentBase AlignmentBase { get; protected set; }

    public AlignmentBase OffsetAlignmentBase
    {
      get { return _offsetAlignmentBase; }
      set
      {
        if (value == _offsetAlignmentBase) return;
        _offsetAlignmentBase = value;
        if (value == null) return;
        var profiles = new Profiles(value);
        // Choosing an alignment resets the profile to its first one, or null if it has none;
        // setting null keeps the previous profile.
        OffsetProfileBase = profiles.Count == 0 ? null : profiles[0];
      }
    }

    public ProfileBase OffsetProfileBase { get; set; }

    public string StationWithEquations
    { get { return AlignmentBase.Alignment.GetStationStringWithEquations(Station); } }

    public double GradeAdjustment { get; set; }

    public double ElevationAdjustment { get; set; }

    public double Elevation
    {
      get
      {
        // E.g. the defaults -2.0 and 0.5 with an offset of 10 give -2.0 × 0.01 × 10 + 0.5 = 0.3,
        // so a linking elevation of 100.0 becomes 100.3. The offset's sign is dropped, so both
        // sides slope the same way.
        double off = this.GradeAdjustment * .01 * Math.Abs(this.OffsetLinking) + this.ElevationAdjustment;
        return this.ElevationLinking + off;
      }
    }

    #endregion Properties

    public OffsetPVI(AlignmentBase alignmentBase, double station)
    {
      this.AlignmentBase = alignmentBase;
      this.Station = station;
      this.GradeAdjustment = -2.0;
      this.ElevationAdjustment = 0.5;
      this.getClosestAlignment();
      // A PVI for which no offset alignment was found starts unchecked.
      this.Create = this.OffsetAlignmentBase != null;
    }

    private void getClosestAlignment()
    {
      var alignments = new Alignments(true);
      double easting = 0.0;
      double northing = 0.0;
      // The point at zero offset on the base alignment; all linking values are measured from here.
      this.AlignmentBase.Alignment.PointLocation(this.Station, 0.0, ref easting, ref northing);
      this.Easting = easting;
      this.Northing = northing;
      double station = 0.0;
      double alignmentOffset = 0.0;
      // Only alignments closer than this can be chosen. The failure value 1000001.0 below is
      // always above it, so an alignment the point does not project onto is never picked. The
      // strict < keeps the first of equal offsets.
      double minOffset = 1000000.0;
      foreach (var align in alignments)
      {
        if (this.AlignmentBase.ObjectId == align.ObjectId)
        { continue; }

        if (!align.ContainsFGProfiles())
        { continue; }
        try
        {
          align.Alignment.StationOffset(easting, northing, ref station, ref alignmentOffset);
        }
        catch (Autodesk.Civil.PointNotOnEntityException)
        {
          alignmentOffset = 1000001.0;
        }

        if (Math.Abs(alignmentOffset) < minOffset)
        {
          minOffset = Math.Abs(alignmentOffset);
          this.OffsetAlignmentBase = align;
        }
      }
    }

    public override string ToString()
    { return this.StationWithEquations; }

    /// <summary>
    /// Equalitys PVI by its station value
    /// </summary>
    public bool Equals(OffsetPVI other)
    {
      if (other == null)
        return false;
      if (this.Station == other.Station)
        return true;
      return false;
    }

    /// <summary>
    /// Sorts the PVIs by station
    /// </summary>
    public int CompareTo(OffsetPVI other)
    {
      return this.Station.CompareTo(other.Station);
    }
  }
}

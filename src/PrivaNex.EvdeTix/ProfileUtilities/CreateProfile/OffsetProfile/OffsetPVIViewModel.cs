/*
 * Wraps one OffsetPVI for the grid. Each editable property reads and writes straight through to
 * the wrapped PVI and raises a notification only when the value actually changes. Grid edits
 * therefore land in the same OffsetPVI that createProfile later reads.
 */
using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  // this provides an interface between the OffsetPVI and the GUI so that properties can be edited
  public class OffsetPVIViewModel : ViewModelBase
  {
    public readonly OffsetPVI OffsetPVI;

    public bool Create
    {
      get { return this.OffsetPVI.Create; }
      set
      {
        if (value == this.OffsetPVI.Create)
        { return; }
        // Create is what createProfile checks to keep or skip this PVI.
        this.OffsetPVI.Create = value;
        OnPropertyChanged("Create");
      }
    }

    public AlignmentBase AlignmentBase
    {
      get { return this.OffsetPVI.AlignmentBase; }
    }

    public AlignmentBase OffsetAlignmentBase
    {
      get { return this.OffsetPVI.OffsetAlignmentBase; }
      set
      {
        if ((value == this.OffsetPVI.OffsetAlignmentBase))
        { return; }
        // Changing the alignment does not update Create; only the OffsetPVI constructor sets
        // Create, from whether an alignment was found.
        this.OffsetPVI.OffsetAlignmentBase = value;
        // OffsetPVI's setter also replaces OffsetProfileBase with the new alignment's first
        // profile, so both notifications are needed to refresh the profile column.
        OnPropertyChanged("OffsetAlignmentBase");
        OnPropertyChanged("OffsetProfileBase");
      }
    }

    public ProfileBase OffsetProfileBase
    {
      get { return this.OffsetPVI.OffsetProfileBase; }
      set
      {
        if ((value == this.OffsetPVI.OffsetProfileBase))
        { return; }
        this.OffsetPVI.OffsetProfileBase = value;
        OnPropertyChanged("OffsetProfileBase");
      }
    }

    public double GradeAdjustment
    {
      get { return this.OffsetPVI.GradeAdjustment; }
      set
      {
        if (value == this.OffsetPVI.GradeAdjustment)
        { return; }
        this.OffsetPVI.GradeAdjustment = value;
        OnPropertyChanged("GradeAdjustment");
      }
    }
    
    public double ElevationAdjustment
    {
      get { return this.OffsetPVI.ElevationAdjustment; }
      set
      {
        if (value == this.OffsetPVI.ElevationAdjustment)
        { return; }
        this.OffsetPVI.ElevationAdjustment = value;
        OnPropertyChanged("ElevationAdjustment");
      }
    }

    public string StationWithEquations
    { get { return this.OffsetPVI.StationWithEquations; } }

    public OffsetPVIViewModel(OffsetPVI offsetPVI)
    {
      this.OffsetPVI = offsetPVI;
    }
  }
}

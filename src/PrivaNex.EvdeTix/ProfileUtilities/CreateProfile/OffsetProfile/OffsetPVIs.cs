/*
 * Creates the offset PVIs for an alignment: one at each entity's start station, plus one at the
 * last entity's end station.
 */
using System.Collections.ObjectModel;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  public class OffsetPVIs : ObservableCollection<OffsetPVI>
  {
    public AlignmentBase AlignmentBase { get; protected set; }

    // constructor
    public OffsetPVIs(AlignmentBase alignmentBase)
    {
      // E.g. three entities give four PVIs, and an alignment with no entities gives none; each new
      // PVI searches all alignments for its offset alignment.
      this.AlignmentBase = alignmentBase;
      var alignEntities = new AlignmentEntities(AlignmentBase);
      for (int i = 0; i < alignEntities.Count; i++)
      {
        var entity = alignEntities[i];
        var station = entity.StartStation;
        this.Add(new OffsetPVI(this.AlignmentBase, station));
        if (i == alignEntities.Count - 1) // last one
        {
          station = entity.EndStation;
          this.Add(new OffsetPVI(this.AlignmentBase, station));
        }
      }
    }
  }
}

/*
 * Builds one view model per OffsetPVI, in the same order, and keeps the source collection that
 * createProfile reads.
 */
using System.Collections.ObjectModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  
public class OffsetPVIViewModels : ObservableCollection<OffsetPVIViewModel>
  {
    public OffsetPVIs OffsetPVIs { get; protected set; }

    public OffsetPVIViewModels(OffsetPVIs offsetPVIs)
    {
      this.OffsetPVIs = offsetPVIs;
      foreach (var offsetPVI in offsetPVIs)
      {
        this.Add(new OffsetPVIViewModel(offsetPVI));
      }
    }
  }
}

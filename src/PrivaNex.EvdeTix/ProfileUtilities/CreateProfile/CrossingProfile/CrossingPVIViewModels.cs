/*
 * Builds one row view model per CrossingPVI, in the collection's order, and keeps the source
 * collection, so rows and points stay in step.
 */
using System.Collections.ObjectModel;

using PrivaNex;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile {
   public class CrossingPVIViewModels : ObservableCollection<CrossingPVIViewModel> {
      public CrossingPVIs CrossingPVIs { get; protected set; }

      public CrossingPVIViewModels( CrossingPVIs crossingPVIs ) {
         this.CrossingPVIs = crossingPVIs;
         foreach ( var crossingPVI in crossingPVIs ) {
            Add( new CrossingPVIViewModel( crossingPVI ) );
         }
      }
   }
}

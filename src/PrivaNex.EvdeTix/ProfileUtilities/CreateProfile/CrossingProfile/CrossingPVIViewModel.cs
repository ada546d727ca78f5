/*
 * Wraps one CrossingPVI for a grid row, passing Create and the master alignment and profile
 * through to it while keeping its own copy of Elevation. Changing the master profile re-reads the
 * elevation from the CrossingPVI, and an elevation of -99999 clears Create.
 */
using PrivaNex;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile {
   public class CrossingPVIViewModel : ViewModelBase {
      public readonly CrossingPVI CrossingPVI = null;

      /// <summary>
      /// This copy is what the grid edits, and the setter does not write it back to CrossingPVI.
      /// </summary>
      private double _elevation = 0;

      public bool Create {
         get { return CrossingPVI.Create; }
         set {
            if ( value == CrossingPVI.Create )
               return;
            CrossingPVI.Create = value;
            OnPropertyChanged( "Create" );
         }
      }

      public string StationWithEquations {
         get { return CrossingPVI.StationWithEquations; }
      }

      public double Elevation {
         get { return _elevation; }
         set {
            if ( value == _elevation )
               return;
            _elevation = value;
            OnPropertyChanged( "Elevation" );
            if ( _elevation == -99999 )
               Create = false;
         }
      }

      public AlignmentBase MasterAlignmentBase { get { return CrossingPVI.MasterAlignmentBase; } }

      public ProfileBase MasterProfileBase {
         get { return CrossingPVI.MasterProfileBase; }
         set {
            if ( value == CrossingPVI.MasterProfileBase )
               return;
            CrossingPVI.MasterProfileBase = value;
            OnPropertyChanged( "MasterProfileBase" );
            // Assigning through the property raises the Elevation notification and applies the
            // -99999 check.
            Elevation = CrossingPVI.Elevation;
         }
      }

      public CrossingPVIViewModel( CrossingPVI crossingPVI ) {
         this.CrossingPVI = crossingPVI;
         Elevation = CrossingPVI.Elevation;
      }
   }
}

/*
 * Wraps one Assembly as a grid row, reading Include and Name from it and writing Include back to
 * it.
 */
using PrivaNex;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.CorridorUtilities {
   public class AssemblyViewModel : ViewModelBase {
      public readonly Assembly Assembly = null;

      public bool Include {
         get { return Assembly.Include; }
         set {
            if ( value == Assembly.Include )
               return;
            // Later command code reads this flag from the Assembly itself, not from the view
            // model.
            Assembly.Include = value;
            OnPropertyChanged( "Include" );
         }
      }
      public string Name {
         get { return Assembly.Name; }
      }

      public AssemblyViewModel( Assembly assembly ) {
         this.Assembly = assembly;
      }
   }
}

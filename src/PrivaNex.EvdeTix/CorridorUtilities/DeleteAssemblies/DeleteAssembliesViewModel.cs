/*
 * Backs the delete dialog by exposing the assembly rows for the grid and two commands that tick or
 * untick rows. The view refills SelectedAssemblyViewModels on every selection change, and the
 * commands act on that list, so they touch only highlighted rows. Setting Include there writes
 * through to the Assembly objects that the delete step reads afterwards.
 */
using System.Collections.ObjectModel;

using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.CorridorUtilities.DeleteAssemblies {
   internal class DeleteAssembliesViewModel : ViewModelBase {
      private RelayCommand _checkAllCommand;
      private RelayCommand _checkNoneCommand;

      public AssemblyViewModels AssemblyViewModels { get; set; }
      /// <summary>
      /// Filled by the view with the grid's selected rows, so Check All and Check None change only
      /// the selected assemblies.
      /// </summary>
      public ObservableCollection<AssemblyViewModel> SelectedAssemblyViewModels { get; set; }

      public RelayCommand CheckAllCommand {
         get { return _checkAllCommand; }
         // Raising the notification lets a bound button pick up a replaced command.
         set {
            _checkAllCommand = value;
            OnPropertyChanged( "CheckAllCommand" );
         }
      }
      public RelayCommand CheckNoneCommand {
         get { return _checkNoneCommand; }
         set {
            _checkNoneCommand = value;
            OnPropertyChanged( "CheckNoneCommand" );
         }
      }

      public DeleteAssembliesViewModel( AssemblyViewModels assemblyViewModels ) {
         SelectedAssemblyViewModels = new ObservableCollection<AssemblyViewModel>();
         this.AssemblyViewModels = assemblyViewModels;

         // The command parameter is ignored; with no rows selected, either command changes
         // nothing.
         CheckAllCommand = new RelayCommand( ( param ) => checkAll() );
         CheckNoneCommand = new RelayCommand( ( param ) => checkNone() );
      }

      private void checkAll() {
         foreach ( AssemblyViewModel avm in SelectedAssemblyViewModels ) {
            avm.Include = true;
         }
      }
      private void checkNone() {
         foreach ( AssemblyViewModel avm in SelectedAssemblyViewModels ) {
            avm.Include = false;
         }
      }
   }
}

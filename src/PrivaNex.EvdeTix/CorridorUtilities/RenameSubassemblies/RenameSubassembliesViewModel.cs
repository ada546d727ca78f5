/*
 * Backs the rename dialog by exposing the assembly rows, the name mappings and commands for OK,
 * Check All and Check None. The mappings are the instance the command object holds, so
 * abbreviation changes made through bindings are the ones used for renaming and saved afterwards.
 * Check All and Check None set Include only on rows the view has placed in
 * SelectedAssemblyViewModels, and that flag writes through to the Assembly objects read during
 * renaming.
 */
using System.Collections.ObjectModel;

using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies {
   internal class RenameSubassembliesViewModel : ViewModelBase {
      private RelayCommand _okCommand;
      private RelayCommand _checkAllCommand;
      private RelayCommand _checkNoneCommand;

      public AssemblyViewModels AssemblyViewModels { get; set; }
      /// <summary>
      /// Filled by the view with the grid's selected rows, so Check All and Check None act only on
      /// the selected assemblies.
      /// </summary>
      public ObservableCollection<AssemblyViewModel> SelectedAssemblyViewModels { get; set; }

      /// <summary>
      /// This is the caller's own instance, so changes made here are seen by proceedWithRename and
      /// by the save step.
      /// </summary>
      public NameMappings NameMappings { get; set; }

      /// <summary>
      /// Each command setter raises a change notification so that a bound button follows a replaced
      /// command.
      /// </summary>
      public RelayCommand OKCommand {
         get { return _okCommand; }
         set {
            _okCommand = value;
            OnPropertyChanged( "OKCommand" );
         }
      }
      public RelayCommand CheckAllCommand {
         get { return _checkAllCommand; }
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

      public RenameSubassembliesViewModel( AssemblyViewModels assemblyViewModels, NameMappings nameMappings ) {
         SelectedAssemblyViewModels = new ObservableCollection<AssemblyViewModel>();
         this.AssemblyViewModels = assemblyViewModels;
         this.NameMappings = nameMappings;
         OKCommand = new RelayCommand( ( param ) => renameSubassemblies() );
         CheckAllCommand = new RelayCommand( ( param ) => checkAll() );
         CheckNoneCommand = new RelayCommand( ( param ) => checkNone() );
      }


      private void renameSubassemblies() {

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

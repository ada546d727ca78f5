using System.Windows;
using System.Windows.Controls;

namespace PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies {
   public partial class RenameSubassembliesView : Window {
      public RenameSubassembliesView() {
         this.InitializeComponent();
      }

      /// <summary>
      /// OK closes with true; the caller acts only on a true DialogResult.
      /// </summary>
      private void btnOK_Click( object sender, RoutedEventArgs e ) {
         this.DialogResult = true;
      }

      /// <summary>
      /// Hands the grid's selected rows to the view model, for Check All and Check None.
      /// </summary>
      private void dgAssemblies_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
         var viewModel = (RenameSubassembliesViewModel)this.DataContext;
         viewModel.SelectedAssemblyViewModels.Clear();
         foreach ( AssemblyViewModel avm in dgAssemblies.SelectedItems ) {
            viewModel.SelectedAssemblyViewModels.Add( avm );
         }
      }
   }
}

using System.Windows;
using System.Windows.Controls;

namespace PrivaNex.EvdeTix.CorridorUtilities.DeleteAssemblies {
   public partial class DeleteAssembliesView : Window {
      public DeleteAssembliesView() {
         this.InitializeComponent();
      }

      /// <summary>
      /// OK closes with true; the caller then still asks for confirmation.
      /// </summary>
      private void btnOK_Click( object sender, RoutedEventArgs e ) {
         this.DialogResult = true;
      }

      /// <summary>
      /// Hands the grid's selected rows to the view model, for Check All and Check None.
      /// </summary>
      private void dgAssemblies_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
         var viewModel = (DeleteAssembliesViewModel)this.DataContext;
         viewModel.SelectedAssemblyViewModels.Clear();
         foreach ( AssemblyViewModel avm in dgAssemblies.SelectedItems ) {
            viewModel.SelectedAssemblyViewModels.Add( avm );
         }
      }
   }
}

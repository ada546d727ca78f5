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
   }
}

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
   }
}

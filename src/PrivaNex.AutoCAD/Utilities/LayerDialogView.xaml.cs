/*
 * Code-behind for the layer picker window: the OK button and a double-click on the layer list both
 * set DialogResult to true, which closes the modal window for LayerDialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrivaNex.AutoCAD.Utilities
{
    /// <summary>
    /// Interaction logic for LayerDialogView.xaml
    /// </summary>
    public partial class LayerDialogView : Window
    {
        public LayerDialogView()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void lvLayers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DialogResult = true;
        }
    }
}

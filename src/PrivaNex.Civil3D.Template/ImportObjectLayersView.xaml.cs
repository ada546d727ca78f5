/*
 * Code-behind for the sheet-choice dialog. Clicking OK or double-clicking the sheet list sets
 * DialogResult to true, which closes the modal window and lets the import go on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace PrivaNex.Civil3D.Template
{
    /// <summary>
    /// Interaction logic for ImportObjectLayersView.xaml
    /// </summary>
    public partial class ImportObjectLayersView : Window
    {
        public ImportObjectLayersView()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void lbWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DialogResult = true;
        }
    }
}

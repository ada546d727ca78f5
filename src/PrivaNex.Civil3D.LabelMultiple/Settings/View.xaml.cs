/*
 * Code-behind for the settings window. The OK click sets DialogResult to true, which closes the
 * modal window as accepted.
 */
using System.Windows;
using PrivaNex.AutoCAD.Dictionary;

namespace PrivaNex.Civil3D.LabelMultiple.Settings
{
    /// <summary>
    /// Interaction logic for View.xaml
    /// </summary>
    public partial class View : Window
    {
        public View()
        {
            InitializeComponent();

            
        }



        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

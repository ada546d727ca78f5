/*
 * Code-behind for the style picker window. Clicking OK sets DialogResult to true, which closes the
 * modal window as accepted.
 */
using System.Windows;

namespace PrivaNex.Civil3D.LabelMultiple.SelectStyle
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

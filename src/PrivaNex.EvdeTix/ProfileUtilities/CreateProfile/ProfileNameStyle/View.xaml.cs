/*
 * Code-behind for the naming dialog. Setting DialogResult in the OK handler closes the window, and
 * GetProfileNameAndStyle reads that result.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileNameStyle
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

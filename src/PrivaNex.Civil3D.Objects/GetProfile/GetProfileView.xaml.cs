/*
 * Code-behind for the profile list window: OK and a double-click on the grid both set DialogResult
 * to true, which closes the modal window as accepted.
 */
using System.Windows;
using System.Windows.Input;

namespace PrivaNex.Civil3D.Objects.GetProfile
{
    public partial class GetProfileView
    {
        public GetProfileView()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void dataGridProfiles_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DialogResult = true;
        }
    }
}

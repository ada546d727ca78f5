/*
 * Code-behind for the master profile dialog. It closes with DialogResult true from the OK button
 * or from a double-click on a TextBlock whose data context is a ProfileBase. Other double-clicks
 * are ignored, and the picked profile is not read here.
 */
using System.Windows.Controls;
using System.Windows.Input;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.View
{
    /// <summary>
    /// Interaction logic for SelectMasterProfile.xaml
    /// </summary>
    public partial class SelectMasterProfile
    {
        public SelectMasterProfile()
        {
            InitializeComponent();
        }

        private void lvMasterProfiles_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dep = e.OriginalSource as System.Windows.DependencyObject;

            if (!(dep is TextBlock)) return;
            var masterProfile = ((TextBlock)dep).DataContext as ProfileBase;
            if (masterProfile == null) return;
            DialogResult = true;
        }

        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

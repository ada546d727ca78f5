/*
 * Code-behind for the master alignment dialog. The OK button closes it with DialogResult true, as
 * does a double-click whose original source is a TextBlock bound to a MasterAlignment; a
 * double-click anywhere else does nothing. The picked item is not read here.
 */
using System.Windows.Controls;
using System.Windows.Input;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Model;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.View
{
    /// <summary>
    /// Interaction logic for SelectMasterAlignment.xaml
    /// </summary>
    public partial class SelectMasterAlignment
    {
        public SelectMasterAlignment()
        {
            InitializeComponent();
        }
        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void lvMasterAlignments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dep = e.OriginalSource as System.Windows.DependencyObject;

            if (!(dep is TextBlock)) return;
            var masterAlignment = ((TextBlock)dep).DataContext as MasterAlignment;
            if (masterAlignment == null) return;
            DialogResult = true;
        }
    }
}

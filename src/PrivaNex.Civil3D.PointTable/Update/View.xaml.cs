/*
 * Code-behind for the update dialog; OK sets DialogResult true, which closes the modal window.
 */
using System.Windows;

namespace PrivaNex.Civil3D.PointTable.Update
{
    using System.Windows.Controls;

    public partial class View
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

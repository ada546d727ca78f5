/*
 * Code-behind for the point table dialog; both button handlers set DialogResult true, which closes
 * the modal window opened by Entry.Run.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrivaNex.Civil3D.PointTable
{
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

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

/*
 * Code-behind for the alignment list window: OK and a double-click on the grid both set
 * DialogResult to true, which closes the modal window as accepted.
 */
using System.Windows;
using System.Windows.Input;

namespace PrivaNex.Civil3D.Objects.GetAlignment
{
    public partial class GetAlignmentView
    {
        public GetAlignmentView()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void dataGridAlignments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DialogResult = true;
        }
    }
}

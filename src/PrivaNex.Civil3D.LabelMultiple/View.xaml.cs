/*
 * Code-behind for a WPF window whose layout InitializeComponent loads.
 */
using System.Windows;

namespace PrivaNex.Civil3D.LabelMultiple
{
    public partial class View : Window
    {
        public View()
        {
            InitializeComponent();
        }
    }
}

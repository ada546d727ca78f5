using System.Windows;

namespace PrivaNex.EvdeTix.Styles.TreeView
{
    /// <summary>
    /// Interaction logic for TreeViewView.xaml
    /// </summary>
    public partial class TreeViewView : Window
    {
        public TreeViewView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OKCommand writes the ticks back to the styles; this click closes the window.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Civ = Autodesk.Civil;

namespace PrivaNex.Civil3D.Styles.FindReplace
{
    public partial class View : Window
    {
        /// <summary>
        /// Data comes from the DataContext set by the caller.
        /// </summary>
        public View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataGrid.SelectedItems cannot be bound, so the rows chosen are handed to the view model
        /// here for Replace Selected.
        /// </summary>
        private void dgStyleSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel)DataContext).SelectedPropertyRecords = dgStyleSearch.SelectedItems.Cast<Records.Property>().ToList();
        }
    }
}

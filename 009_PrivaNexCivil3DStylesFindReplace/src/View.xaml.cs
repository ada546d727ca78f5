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
    }
}

/*
 * Code-behind for the settings window. OK sets DialogResult to true, which closes a window shown
 * with ShowDialog and reports acceptance to the caller.
 */
using System.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.WPF;
using PrivaNex.WPF.Services;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    public partial class SettingsView : Window
    {
        public SettingsView()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

/*
 * Code-behind for the PVI link editor window, whose DataContext is a MainWindowViewModel. It keeps
 * the list's selected row in step with keyboard focus and filters typed numeric input. Clicks on a
 * row's alignment or profile text open modal picker dialogs, and an accepted choice is written
 * back into that row's PVILinkViewModel.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Item_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus moving into a row's controls would not select that row by itself, so the
            // focused row is made the selected item here.
            this.lvPVIs.SelectedItem = ((ListViewItem)sender).DataContext;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marks disallowed input as handled so it never reaches the box. Only the incoming
            // characters are checked, so '1', '.' and '-' pass while 'a' or ',' are dropped.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9.-]+");  // regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        private void lvPVIs_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element hit. Only clicks that land directly on a
            // TextBlock are acted on, and its Name decides which picker opens.
            DependencyObject dep = e.OriginalSource as DependencyObject;
            if (dep is TextBlock)
            {
                TextBlock tb = dep as TextBlock;
                MainWindowViewModel mwVm = (MainWindowViewModel)DataContext;
                if (tb.Name == "textBlockAlignment")
                {
                    PVILinkViewModel pviLinkVm = (PVILinkViewModel)tb.DataContext;
                    SelectMasterAlignment selectMasterAlignment = new SelectMasterAlignment();

                    // The picker lists the candidates for the window's link alignment and
                    // preselects the row's current master.
                    MasterAlignmentViewModel masterAlignmentVm = new MasterAlignmentViewModel(mwVm.Vm.Alignment, pviLinkVm.MasterAlignment);
                    selectMasterAlignment.DataContext = masterAlignmentVm;
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(selectMasterAlignment);
                    // A row changes only when the dialog is accepted with a non-null choice; the
                    // MasterAlignment setter may then replace the row's master profile too.
                    if (selectMasterAlignment.DialogResult == true)
                        if (masterAlignmentVm.SelectedMasterAlignment != null)
                            pviLinkVm.MasterAlignment = masterAlignmentVm.SelectedMasterAlignment;
                }
                if (tb.Name == "textBlockProfile")
                {
                    PVILinkViewModel pviLinkVm = (PVILinkViewModel)tb.DataContext;
                    SelectMasterProfile selectMasterProfile = new SelectMasterProfile();
                    // Profiles are listed for the row's current master alignment, so the alignment
                    // has to be set first.
                    MasterProfileViewModel masterProfileVm = new MasterProfileViewModel(pviLinkVm.MasterAlignment, pviLinkVm.MasterProfile);
                    selectMasterProfile.DataContext = masterProfileVm;
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(selectMasterProfile);
                    if (selectMasterProfile.DialogResult == true)
                        if (masterProfileVm.MasterProfile != null)
                            pviLinkVm.MasterProfile = masterProfileVm.MasterProfile;
                }
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modally shown window and reports acceptance to the
            // code that opened it.
            this.DialogResult = true;
        }
    }
}

/*
 * Code-behind for the crossing-profile dialog: a click on a row's profile text opens a profile
 * picker for that row's master alignment, and OK marks the dialog accepted.
 */
using System.Windows;

using System.Windows.Controls;
using System.Windows.Input;
using PrivaNex.Civil3D.Objects.GetProfile;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile
{
  /// <summary>
  /// Interaction logic for CrossingProfileView.xaml
  /// </summary>
  public partial class CrossingProfileView
  {
    #region Constructors

    public CrossingProfileView()
    {
      this.InitializeComponent();
    }

    #endregion Constructors

    private void Item_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    private void lvPVIs_MouseUp(object sender, MouseButtonEventArgs e)
    {
      DependencyObject originalSource = e.OriginalSource as DependencyObject;
      // Only a click that lands on the TextBlock itself counts; clicks elsewhere in the row do
      // nothing.
      if (originalSource is TextBlock)
      {
        TextBlock profileColBlock = originalSource as TextBlock;

        // This name must match the TextBlock name in the XAML, or the picker never opens.
        if (profileColBlock.Name == "textBlockProfile")
        {
          var viewModel = (CrossingPVIViewModel)profileColBlock.DataContext;
          // With no profile on the master alignment there is nothing to offer, so no picker opens.
          if (!viewModel.MasterAlignmentBase.ContainsProfiles())
          {
            return;
          }
          var getProfileView = new GetProfileView();
          var getProfileViewModel = new GetProfileViewModel(viewModel.MasterAlignmentBase, viewModel.MasterProfileBase);
          getProfileView.DataContext = getProfileViewModel;
          Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(getProfileView);
          // DialogResult is a nullable bool; only an explicit true with a non-null choice replaces
          // the row's profile.
          if (getProfileView.DialogResult == true)
          {
            if (getProfileViewModel.ProfileBase != null)
            {
              viewModel.MasterProfileBase = getProfileViewModel.ProfileBase;
            }
          }
        }
      }
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }
  }
}

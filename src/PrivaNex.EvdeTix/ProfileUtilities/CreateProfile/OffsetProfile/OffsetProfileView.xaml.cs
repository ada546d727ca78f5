/*
 * Code-behind for the offset-profile grid. It copies the grid selection into the view model and
 * opens alignment or profile pickers when certain cells are clicked. It also filters typing in the
 * two adjustment columns and marks the dialog accepted on OK. Cells are told apart by column
 * header text, so the headers in the XAML must match these strings.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Objects.GetProfile;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  /// <summary>
  /// Interaction logic for OffsetProfileView.xaml
  /// </summary>
  public partial class OffsetProfileView
  {
    public OffsetProfileView()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The selected rows are the ones Check All, Check None and the adjustments act on.
    /// </summary>
    private void dgPVIs_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The list is emptied and refilled rather than patched, so it matches the grid after each
      // change; DataContext must already be an OffsetProfileViewModel.
      var viewModel = (OffsetProfileViewModel)this.DataContext;
      viewModel.SelectedOffsetPVIViewModels.Clear();
      foreach (OffsetPVIViewModel pviViewModel in dgPVIs.SelectedItems)
      { viewModel.SelectedOffsetPVIViewModels.Add(pviViewModel); }
    }

    private void dgPVIs_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      DependencyObject dep = e.OriginalSource as DependencyObject;

      // A click may land on text or a border inside a cell, so the visual tree is walked up to the
      // enclosing DataGridCell; clicks outside any cell stop here.
      while ((dep != null) && !(dep is DataGridCell))
      { dep = VisualTreeHelper.GetParent(dep); }

      if (dep == null)
      { return; }

      var cell = dep as DataGridCell;

      if (cell.Column.Header.ToString() == "Offset Alignment")
      {
        var viewModel = (OffsetPVIViewModel)cell.DataContext;

        var getAlignmentView = new GetAlignmentView();
        // The row's own base alignment is removed so it cannot be picked as its own offset
        // alignment.
        var alignments = new Alignments();
        if (alignments.Contains(viewModel.AlignmentBase))
          alignments.Remove(viewModel.AlignmentBase);
        var getAlignmentViewModel = new GetAlignmentViewModel(alignments);
        getAlignmentView.DataContext = getAlignmentViewModel;
        Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(getAlignmentView);
        if (getAlignmentView.DialogResult == true)
        {
          if (getAlignmentViewModel.AlignmentBase != null)
          {
            // Through the view model, this also switches the row to the new alignment's first
            // profile.
            viewModel.OffsetAlignmentBase = getAlignmentViewModel.AlignmentBase;
          }
        }
      }

      if (cell.Column.Header.ToString() == "Offset Profile")
      {
        var viewModel = (OffsetPVIViewModel)cell.DataContext;
        // A row without an offset alignment, or whose alignment has no profiles, gets no picker.
        if (viewModel.OffsetAlignmentBase == null)
          return;
        if (!viewModel.OffsetAlignmentBase.ContainsProfiles())
        {
          return;
        }
        var getProfileView = new GetProfileView();
        var getProfileViewModel = new GetProfileViewModel(viewModel.OffsetAlignmentBase, viewModel.OffsetProfileBase);
        getProfileView.DataContext = getProfileViewModel;
        Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(getProfileView);
        if (getProfileView.DialogResult == true)
        {
          if (getProfileViewModel.ProfileBase != null)
          {
            viewModel.OffsetProfileBase = getProfileViewModel.ProfileBase;
          }
        }
      }
    }

    private void dgPVIs_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      DependencyObject dep = e.OriginalSource as DependencyObject;

      while ((dep != null) && !(dep is DataGridCell))
      { dep = VisualTreeHelper.GetParent(dep); }

      if (dep == null)
      { return; }

      var cell = dep as DataGridCell;

      // Setting Handled drops the typed text, so only digits, '.' and '-' reach these two columns.
      if (cell.Column.Header.ToString() == "Grade Adjustment"
        || cell.Column.Header.ToString() == "Elevation Adjustment")
      { e.Handled = !IsTextAllowed(e.Text); }
    }

    private static bool IsTextAllowed(string text)
    {
      // Matches any run of characters other than digits, '.' and '-'; e.g. '-2.5' passes and '2a'
      // is rejected.
      var regex = new Regex("[^0-9.-]+"); //regex that matches disallowed text
      return !regex.IsMatch(text);
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }
  }
}

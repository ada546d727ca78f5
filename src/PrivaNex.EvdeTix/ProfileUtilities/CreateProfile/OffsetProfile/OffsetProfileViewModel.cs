/*
 * Backs the offset-profile dialog. It holds the rows, the subset the grid reports as selected, and
 * the commands. Check All, Check None and the two global adjustment setters act only on the
 * selected rows. OK builds a profile on the base alignment from each PVI marked Create.
 */
using PrivaNex.WPF;
using System.Collections.ObjectModel;
using System.Windows;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
  public class OffsetProfileViewModel : ViewModelBase
  {
    private ObservableCollection<OffsetPVIViewModel> _selectedOffsetPVIViewModels;
    private OffsetPVIViewModels _offsetPVIViewModels;
    private double _gradeAdjustmentGlobal;
    private RelayCommand _okCommand;
    private RelayCommand _checkAllCommand;
    private RelayCommand _checkNoneCommand;

    public string AlignmentName
    { get { return this.OffsetPVIViewModels.OffsetPVIs.AlignmentBase.Name; } }

    public ObservableCollection<OffsetPVIViewModel> SelectedOffsetPVIViewModels
    {
      get
      { return _selectedOffsetPVIViewModels; }
      set
      {
        _selectedOffsetPVIViewModels = value;
        OnPropertyChanged("SelectedOffsetPVIViewModels");
      }
    }

    public OffsetPVIViewModels OffsetPVIViewModels
    {
      get
      { return _offsetPVIViewModels; }
      set
      {
        _offsetPVIViewModels = value;
        OnPropertyChanged("OffsetPVIViewModels");
      }
    }

    public double? GradeAdjustmentGlobal
    {
      // The getter returns null so a bound field starts empty; setting a value copies it into
      // GradeAdjustment of each selected row, and each row raises its own notification.
      get { return null; }
      set
      {
        // A null value makes this cast throw InvalidOperationException.
        _gradeAdjustmentGlobal = (double)value;
        OnPropertyChanged("GradeAdjustmentGlobal");
        foreach (var viewModel in SelectedOffsetPVIViewModels)
        { viewModel.GradeAdjustment = _gradeAdjustmentGlobal; }
      }
    }

    public double? ElevationAdjustmentGlobal
    {
      get { return null; }
      // Works like the grade setter but keeps no stored copy and raises no notification of its
      // own; the rows raise theirs.
      set
      {
        foreach (var viewModel in SelectedOffsetPVIViewModels)
        { viewModel.ElevationAdjustment = (double)value; }
      }
    }

    public RelayCommand OKCommand
    {
      get
      { return _okCommand; }
      set
      {
        _okCommand = value;
        OnPropertyChanged("OKCommand");
      }
    }

    public RelayCommand CheckAllCommand
    {
      get
      { return _checkAllCommand; }
      set
      {
        _checkAllCommand = value;
        OnPropertyChanged("CheckAllCommand");
      }
    }

    public RelayCommand CheckNoneCommand
    {
      get
      { return _checkNoneCommand; }
      set
      {
        _checkNoneCommand = value;
        OnPropertyChanged("CheckNoneCommand");
      }
    }

    public OffsetProfileViewModel(OffsetPVIViewModels offsetPVIViewModels)
    {
      this.OffsetPVIViewModels = offsetPVIViewModels;
      // Created here, before any selection event, because the view's SelectionChanged handler
      // clears and refills this list.
      this.SelectedOffsetPVIViewModels = new ObservableCollection<OffsetPVIViewModel>();
      this.OKCommand = new RelayCommand(param => this.createProfile());
      this.CheckAllCommand = new RelayCommand(param => this.checkAll());
      this.CheckNoneCommand = new RelayCommand(param => this.checkNone());
    }

    private void createProfile()
    {
      var pvis = new System.Collections.Generic.List<PointToPVI>();

      foreach (var pvi in this.OffsetPVIViewModels.OffsetPVIs)
      {
        if (!pvi.Create)
        { continue; }

        // Northing and Easting are the point at this PVI's station on the base alignment, and
        // Elevation already includes the grade and elevation adjustments.
        pvis.Add(new PointToPVI(pvi.AlignmentBase, pvi.Northing, pvi.Easting, pvi.Elevation));
      }
      // E.g. if only one row found an offset alignment and stays checked, there is a single PVI
      // and this stops with a warning.
      if (pvis.Count < 2)
      {
        System.Windows.MessageBox.Show("Unable to create a profile with less than two PVI's", "Unable to Create Profile", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // get name and style
      string newProfileName;
      PrivaNex.Civil3D.Styles.Data.Style newProfileStyle;
      PrivaNex.Civil3D.Styles.Data.Style newProfileLabelSetStyle;

      // A false result ends without creating a profile.
      if (!Support.GetProfileNameAndStyle(this.OffsetPVIViewModels.OffsetPVIs.AlignmentBase, null, out newProfileName, out newProfileStyle, out newProfileLabelSetStyle))
        return;

      Support.CreateProfile(this.OffsetPVIViewModels.OffsetPVIs.AlignmentBase
        , pvis, newProfileName, newProfileStyle, newProfileLabelSetStyle);
    }

    private void checkAll()
    {
      // Only selected rows change; with nothing selected, neither this nor checkNone has any
      // effect.
      foreach (OffsetPVIViewModel viewModel in SelectedOffsetPVIViewModels)
      {
        viewModel.Create = true;
      }
    }

    private void checkNone()
    {
      foreach (var viewModel in SelectedOffsetPVIViewModels)
      {
        viewModel.Create = false;
      }
    }
  }
}

/*
 * Backs the crossing-profile dialog and builds the new profile when OK runs. createProfile gathers
 * each crossing PVI marked Create, using its point for position and its master-profile elevation.
 * It then asks for a name and styles and passes the list to Support.CreateProfile on the base
 * alignment. The selected row and the row collection are exposed for binding.
 */
using PrivaNex.WPF;
using System.Windows;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile
{
  public class CrossingProfileViewModel : ViewModelBase
  {
    private CrossingPVIViewModel _crossingPVIViewModel;
    private CrossingPVIViewModels _crossingPVIViewModels;
    private RelayCommand _okCommand;

    #region Properties

    public string AlignmentName
    { get { return this.CrossingPVIViewModels.CrossingPVIs.AlignmentBase.Name; } }

    public CrossingPVIViewModel CrossingPVIViewModel
    {
      get
      { return _crossingPVIViewModel; }
      set
      {
        if (value == _crossingPVIViewModel) return;
        _crossingPVIViewModel = value;
        OnPropertyChanged("CrossingPVIViewModel");
      }
    }

    public CrossingPVIViewModels CrossingPVIViewModels
    {
      get
      { return _crossingPVIViewModels; }
      set
      {
        _crossingPVIViewModels = value;
        OnPropertyChanged("CrossingPVIViewModels");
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

    #endregion Properties

    public CrossingProfileViewModel(CrossingPVIViewModels crossingPVIViewModels)
    {
      this.CrossingPVIViewModels = crossingPVIViewModels;
      this.OKCommand = new RelayCommand(param => this.createProfile());
    }

    private void createProfile()
    {
      var pvis = new System.Collections.Generic.List<PointToPVI>();

      foreach (var pvi in this.CrossingPVIViewModels.CrossingPVIs)
      {
        if (!pvi.Create)
        { continue; }
        // Point3d.Y is passed as northing and X as easting.
        pvis.Add(new PointToPVI(pvi.AlignmentBase, pvi.Point3d.Y, pvi.Point3d.X, pvi.Elevation));
      }
      // At least two PVIs are needed; e.g. three rows with only one marked Create stop here with a
      // warning.
      if (pvis.Count < 2)
      {
        MessageBox.Show("Unable to create a profile with less than two PVI's", "Unable to Create Profile", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // get name and style
      string newProfileName;
      PrivaNex.Civil3D.Styles.Data.Style newProfileStyle;
      PrivaNex.Civil3D.Styles.Data.Style newProfileLabelSetStyle;

      // A false result ends the command without creating a profile.
      if (!Support.GetProfileNameAndStyle(this.CrossingPVIViewModels.CrossingPVIs.AlignmentBase, null, out newProfileName, out newProfileStyle, out newProfileLabelSetStyle))
        return;

      Support.CreateProfile(this.CrossingPVIViewModels.CrossingPVIs.AlignmentBase
        , pvis, newProfileName, newProfileStyle, newProfileLabelSetStyle);
    }
  }
}

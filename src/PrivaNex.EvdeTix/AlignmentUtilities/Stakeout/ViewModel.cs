/*
 * Backs the stakeout dialog for one alignment and an optional profile. It loads saved settings
 * from a named settings dictionary, or falls back to defaults, and exposes them as bindable
 * properties. Whenever a property that affects the station range or point selection changes, it
 * rebuilds StakeoutPoints. Most properties read and write the one shared settings object, so edits
 * made in the UI land in the object that OK serializes back to the dictionary before
 * StakeoutPoints.SetPoints runs. The constructor's order matters: the rebuild handler is attached
 * after StartStation is set and before EndStation, so setting EndStation produces the first list
 * with both stations filled.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout
{
    public class ViewModel : ViewModelBase
    {
        /// <summary>
        /// Opened once in the constructor under the "EVDETIX_SETTINGS"/"ALIGN_STAKE_SETTINGS" keys;
        /// read there and written back in FinishUp.
        /// </summary>
        private readonly SettingsDictionary settingsDictionary;
        /// <summary>
        /// The single settings instance behind the pass-through properties; it is passed to every
        /// StakeoutPoints build and to SetPoints.
        /// </summary>
        private readonly Settings           settings;
        /// <summary>
        /// alignmentBase is dereferenced at once, so it must not be null; profileBase may be null,
        /// which turns ProfileFeature off.
        /// </summary>
        public ViewModel(AlignmentBase alignmentBase, ProfileBase profileBase)
        {
            AlignmentBase = alignmentBase;
            ProfileBase = profileBase;
            AlignmentName = alignmentBase.Name;
            // These are the tokens AddDataLabel can insert, each wrapped in braces, into
            // PointDescription.
            _dataLabels.Add("Feature");
            _dataLabels.Add("Station");
            _dataLabels.Add("Offset");
            _dataLabels.Add("Elevation");
            _dataLabels.Add("RIGHT/LEFT");
            _dataLabels.Add("RT/LT");
            _dataLabels.Add("R/L");
            _dataLabels.Add("+/-");
            settingsDictionary = new SettingsDictionary("EVDETIX_SETTINGS", "ALIGN_STAKE_SETTINGS");
            //> Deserialize any Settings
            var resultBuffer = settingsDictionary.Data;
            // With no stored data, or data that cannot be read back as settings, defaults are
            // used, and the next OK overwrites what was stored.
            if (resultBuffer != null)
            {
                try
                {
                    // If the stored data deserializes to a different type, the as cast yields null
                    // and the ?? substitutes defaults.
                    settings = Serialization.DeSerializeXrecordData(resultBuffer) as Settings ?? new Settings();
                }
                catch
                {
                    settings = new Settings();
                }
            }
            else
            {
                settings = new Settings();
            }

            //
            // Setup commands
            //
            AddDataLabelCommand = new RelayCommand(param => AddDataLabel());
            OKCommand = new RelayCommand(param => FinishUp());
            // ProfileFeature is forced off when there is no profile; the handler is not attached
            // yet, so this does not rebuild the list.
            if (ProfileBase != null) ProfileName = ProfileBase.Name;
            else ProfileFeature = false;
            // Assigned before the subscription below, so this change raises PropertyChanged
            // without building anything.
            StartStation = AlignmentBase.Alignment.StartingStation;
            PropertyChanged += BuildStakeoutList;
            // The first watched change after subscribing builds the initial StakeoutPoints, so it
            // exists before OK can call FinishUp.
            EndStation = AlignmentBase.Alignment.EndingStation;
        }

        private void BuildStakeoutList(object sender, PropertyChangedEventArgs e)
        {
            // Only these names trigger a rebuild. Offsets, side flags, grade, elevation and
            // description reach the points only through settings, which SetPoints also receives.
            // StakeoutPoints' own change notification is not in this list, so rebuilding does not
            // recurse.
            if (e.PropertyName == "StartStation" ||
                e.PropertyName == "EndStation" ||
                e.PropertyName == "Tangents" ||
                e.PropertyName == "TangentInc" ||
                e.PropertyName == "Curves" ||
                e.PropertyName == "CurveInc" ||
                e.PropertyName == "AlignFeature" ||
                e.PropertyName == "ProfileFeature" ||
                e.PropertyName == "ExcludePVI" ||
                e.PropertyName == "HPLP")
            {
                // Each rebuild creates a fresh instance from the current stations and the shared
                // settings, replacing the previous one.
                StakeoutPoints = new StakeoutPoints(AlignmentBase, ProfileBase, StartStation, EndStation, settings);
            }
        }

        private void AddDataLabel()
        {
            // With nothing selected this does nothing. For example, "Stake " with "Station"
            // selected becomes "Stake {Station}". A null description concatenates as empty, giving
            // "{Station}".
            if (SelectedDataLabel != null)
            {
                PointDescription = PointDescription + "{" + SelectedDataLabel + "}";
            }
        }
        private void FinishUp()
        {
            // Settings are saved before SetPoints runs, so the choices persist even if setting the
            // points then throws.
            settingsDictionary.Data = Serialization.SerializeXrecordData(settings);
            StakeoutPoints.SetPoints(settings);
        }

        #region Properties

        public General.Objects.UserControls.AlignmentProfileSelector.ViewModel Vm { get; set; }
        public AlignmentBase                            AlignmentBase  { get; set; }
        public ProfileBase                              ProfileBase    { get; set; }

        private string _alignmentName;
        public string AlignmentName
        {
            get => _alignmentName;
            set
            {
                // Notifies only on a real change, unlike the station setters below.
                if (value == _alignmentName) return;
                _alignmentName = value;
                OnPropertyChanged(nameof(AlignmentName));
            }
        }

        private string _profileName;
        public string ProfileName
        {
            get => _profileName;
            set
            {
                if (value == _profileName) return;
                _profileName = value;
                OnPropertyChanged(nameof(ProfileName));
            }
        }

        private StakeoutPoints _stakeoutPoints;
        public StakeoutPoints StakeoutPoints
        {
            get => _stakeoutPoints;
            set
            {
                _stakeoutPoints = value;
                OnPropertyChanged(nameof(StakeoutPoints));
            }
        }

        private double _startStation;
        public double StartStation
        {
            get => _startStation;
            set
            {
                // There is no equality check, so assigning the same value still notifies and
                // rebuilds StakeoutPoints.
                _startStation = value;
                OnPropertyChanged(nameof(StartStation));
            }
        }

        private double _endStation;
        public double EndStation
        {
            get => _endStation;
            set
            {
                _endStation = value;
                OnPropertyChanged(nameof(EndStation));
            }
        }

        /// <summary>
        /// From here on, properties keep no state of their own; they read and write the shared
        /// settings object, so an edit needs no extra step to be saved.
        /// </summary>
        public bool AtCenter
        {
            get => settings.AtCenter;
            set
            {
                settings.AtCenter = value;
                OnPropertyChanged(nameof(AtCenter));
            }
        }

        public bool AtLeft
        {
            get => settings.AtLeft;
            set
            {
                settings.AtLeft = value;
                OnPropertyChanged(nameof(AtLeft));
            }
        }

        public bool AtRight
        {
            get => settings.AtRight;
            set
            {
                settings.AtRight = value;
                OnPropertyChanged(nameof(AtRight));
            }
        }

        public double CenterSOffset
        {
            get => settings.CenterSoffset;
            set
            {
                settings.CenterSoffset = value;
                OnPropertyChanged(nameof(CenterSOffset));
            }
        }

        public double LeftOffset
        {
            get => settings.LeftOffset;
            set
            {
                settings.LeftOffset = value;
                OnPropertyChanged(nameof(LeftOffset));
            }
        }

        public double RightOffset
        {
            get => settings.RightOffset;
            set
            {
                settings.RightOffset = value;
                OnPropertyChanged(nameof(RightOffset));
            }
        }

        public double LeftSOffset
        {
            get => settings.LeftSOffset;
            set
            {
                settings.LeftSOffset = value;
                OnPropertyChanged(nameof(LeftSOffset));
            }
        }

        public double RightSOffset
        {
            get => settings.RightSOffset;
            set
            {
                settings.RightSOffset = value;
                OnPropertyChanged(nameof(RightSOffset));
            }
        }

        public bool Tangents
        {
            get => settings.Tangents;
            set
            {
                settings.Tangents = value;
                OnPropertyChanged(nameof(Tangents));
            }
        }

        public bool Curves
        {
            get => settings.Curves;
            set
            {
                settings.Curves = value;
                OnPropertyChanged(nameof(Curves));
            }
        }

        public bool AlignFeature
        {
            get => settings.AlignFeature;
            set
            {
                settings.AlignFeature = value;
                OnPropertyChanged(nameof(AlignFeature));
            }
        }
        public bool ProfileFeature
        {
            get => settings.ProfileFeature;
            set
            {
                settings.ProfileFeature = value;
                OnPropertyChanged(nameof(ProfileFeature));
            }
        }
        public bool ExcludePVI
        {
            get => settings.ExcludePVI;
            set
            {
                settings.ExcludePVI = value;
                OnPropertyChanged(nameof(ExcludePVI));
            }
        }

        public bool HPLP
        {
            get => settings.HPLP;
            set
            {
                settings.HPLP = value;
                OnPropertyChanged(nameof(HPLP));
            }
        }

        /// <summary>
        /// The increment setters have no validation; each change rebuilds the list through the
        /// watched names.
        /// </summary>
        public double TangentInc
        {
            get => settings.TangentInc;
            set
            {
                settings.TangentInc = value;  
                OnPropertyChanged(nameof(TangentInc));
            }
        }

        public double CurveInc
        {
            get => settings.CurveInc;
            set
            {
                settings.CurveInc = value;
                OnPropertyChanged(nameof(CurveInc));
            }
        }

        /// <summary>
        /// Grade and ElevationDiff are mutually exclusive. Setting Grade to true sets ElevationDiff
        /// to false, and that false setter leaves Grade alone, so the chain stops after one step.
        /// Clearing either one leaves the other unchanged, so both can be false.
        /// </summary>
        public bool Grade
        {
            get => settings.Grade;
            set
            {
                settings.Grade = value;
                OnPropertyChanged(nameof(Grade));
                if(value) ElevationDiff = false;
            }
        }
        public bool ElevationDiff
        {
            get => settings.ElevationDiff;
            set
            {
                settings.ElevationDiff = value;
                OnPropertyChanged(nameof(ElevationDiff));
                // This is the mirror of Grade's rule: turning elevation difference on switches
                // grade off.
                if(value) Grade = false;
            }
        }
        public bool ApplyCenterDiff
        {
            get => settings.ApplyCenterDiff;
            set
            {
                settings.ApplyCenterDiff = value;
                OnPropertyChanged(nameof(ApplyCenterDiff));
            }
        }

        public double GradeValue
        {
            get => settings.GradeValue;
            set
            {
                settings.GradeValue = value;
                OnPropertyChanged(nameof(GradeValue));
            }
        }

        public double ElevDiff1
        {
            get => settings.ElevDiff1;
            set
            {
                settings.ElevDiff1 = value;
                OnPropertyChanged(nameof(ElevDiff1));
            }
        }

        public double ElevDiff2
        {
            get => settings.ElevDiff2;
            set
            {
                settings.ElevDiff2 = value;
                OnPropertyChanged(nameof(ElevDiff2));
            }
        }

        /// <summary>
        /// This is the template that AddDataLabel appends brace-wrapped tokens to; it is stored in
        /// settings, so it is saved on OK.
        /// </summary>
        public string PointDescription
        {
            get => settings.PointDescription;
            set
            {
                settings.PointDescription = value;
                OnPropertyChanged(nameof(PointDescription));
            }
        }

        /// <summary>
        /// Filled once in the constructor; the collection is readonly and the property has no
        /// setter, so bindings always see the same instance.
        /// </summary>
        private readonly ObservableCollection<string> _dataLabels = new ObservableCollection<string>();
        public ObservableCollection<string> DataLabels => _dataLabels;

        private string _selectedDataLabel;
        public string SelectedDataLabel
        {
            get => _selectedDataLabel;
            set {
                _selectedDataLabel = value;
                OnPropertyChanged(nameof(SelectedDataLabel));
            }
        }

        private RelayCommand _addDataLabelCommand;
        /// <summary>
        /// Assigned in the constructor; the setter notifies so a binding made earlier still picks
        /// up the command.
        /// </summary>
        public RelayCommand AddDataLabelCommand
        {
            get => _addDataLabelCommand;
            set
            {
                _addDataLabelCommand = value;
                OnPropertyChanged(nameof(AddDataLabelCommand));
            }
        }

        private RelayCommand _okCommand;
        public RelayCommand OKCommand
        {
            get => _okCommand;
            set
            {
                _okCommand = value;
                OnPropertyChanged(nameof(OKCommand));
            }
        }

        #endregion Properties
    }
}

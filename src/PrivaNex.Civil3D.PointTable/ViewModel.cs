/*
 * Binds the point table dialog to a Model, exposing point groups, count labels, three mutually
 * exclusive alignment options, and commands for settings, on-screen selection, Excel export and
 * OK. The constructor seeds one option flag from the stored AlignmentSelection. It also subscribes
 * to each point group's PropertyChanged so that selecting groups refreshes the group count label.
 * Choosing an option writes its code into the model's CommandSettings. Export and OK save those
 * settings before running the model action.
 */
using System.ComponentModel;
using System.Linq;
using PrivaNex.Civil3D.PointTable.Objects;
using PrivaNex.WPF.ViewModel;
using WPF = PrivaNex.WPF;

namespace PrivaNex.Civil3D.PointTable
{
    using System.Windows;

    public class ViewModel : ViewModelBase
    {
        private readonly Model _model;
        /// <summary>
        /// These placeholder labels stay until a selection or a point group change replaces them.
        /// </summary>
        private string _pointCount = "0 Point(s) Selected";
        private string _pointGroupCount = "0 Point Group(s) Selected";
        private bool _singleAlignment;
        private bool _closestAlignment;
        private bool _noAlignment;

        public WPF.RelayCommand Settings
        {
            // Each read of the property builds a new RelayCommand. The settings dialog opens as
            // its own modal window on top of this one.
            get { return new WPF.RelayCommand(a => settings()); }
        }
        
        static void settings()
        {
            Entry entry = new Entry();
            entry.Settings();
        }

        public PointGroups PointGroups
        {
            get { return _model.PointGroups; }
            set
            {
                _model.PointGroups = value;
                OnPropertyChanged("PointGroups");
            }
        }

        public WPF.RelayCommand SelectOnScreen
        {
            get { return new WPF.RelayCommand(a => selectOnScreen()); }
        }
        private void selectOnScreen()
        {
            _model.SelectOnScreen();
            // When SelectionSet is null the label is left unchanged, so it keeps the previous
            // count.
            if (_model.Points.SelectionSet != null) PointCount = $"{_model.Points.SelectionSet.Count} Point(s) Selected";
        }

        public string PointCount
        {
            get { return _pointCount; }
            set
            {
                _pointCount = value;
                OnPropertyChanged("PointCount");
            }
        }
        public string PointGroupCount
        {
            get { return _pointGroupCount; }
            set
            {
                _pointGroupCount = value;
                OnPropertyChanged("PointGroupCount");
            }
        }

        /// <summary>
        /// Property Changed of the point groups
        /// </summary>
        private void PointGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the IsSelected property matters
            switch (e.PropertyName)
            {
                case "IsSelected":
                    // Update PointGroupCount
                    int selectedPointGroupCount = PointGroups.Count(pointGroup => pointGroup.IsSelected);
                    PointGroupCount = $"{selectedPointGroupCount} Point Group(s) Selected";
                    break;
            }
        }

        /// <summary>
        /// Get or set radio button for SingleAlignment
        /// </summary>
        public bool SingleAlignment
        {
            get { return _singleAlignment; }
            set
            {
                _singleAlignment = value;
                OnPropertyChanged("SingleAlignment");

                // Only a true value acts. Clearing the other two options re-enters their setters
                // with false, which just store and notify, so the recursion stops after one level.
                // For example, setting ClosestAlignment to true writes 1 and sets SingleAlignment
                // and NoAlignment to false.
                if (value)
                {
                    _model.CommandSettings.AlignmentSelection = 0;
                    ClosestAlignment = false;
                    NoAlignment = false;
                }
            }
        }
        /// <summary>
        /// Get or set radio button for ClosestAlignment
        /// </summary>
        public bool ClosestAlignment
        {
            get { return _closestAlignment; }
            set
            {
                _closestAlignment = value;
                OnPropertyChanged("ClosestAlignment");

                if (value)
                {
                    _model.CommandSettings.AlignmentSelection = 1;
                    SingleAlignment = false;
                    NoAlignment = false;
                }
            }
        }
        /// <summary>
        /// Get or set radio button for NoAlignment
        /// </summary>
        public bool NoAlignment
        {
            get { return _noAlignment; }
            set
            {
                _noAlignment = value;
                OnPropertyChanged("NoAlignment");

                if (value)
                {
                    // Model.getPointData prompts for an alignment only when this value is 0, so
                    // choosing 2 skips the pick.
                    _model.CommandSettings.AlignmentSelection = 2;
                    ClosestAlignment = false;
                    SingleAlignment = false;
                }
            }
        }

        /// <summary>
        /// Excel Button Command
        /// </summary>
        public WPF.RelayCommand ExportToExcel
        {
            get { return new WPF.RelayCommand(a => exportToExcel()); }
        }
        private void exportToExcel()
        {
            // Settings are saved first, so the chosen option persists even if the user escapes the
            // alignment pick inside ExportToExcel.
            _model.WriteSettings();
            _model.ExportToExcel();
        }

        public WPF.RelayCommand OKCommand
        {
            get { return new WPF.RelayCommand(a => ok()); }
        }
        private void ok()
        {
            _model.WriteSettings();
            _model.Proceed();
        }
      
        public ViewModel(Model model)
        {
            // Initialize the radio buttons from the Command Settings
            _model = model;
            // The backing fields are set directly, bypassing the setters, so nothing is written
            // back to the settings and no notification fires. A stored value outside 0 to 2 leaves
            // all three options unselected.
            switch (_model.CommandSettings.AlignmentSelection)
            {
                case 0:
                    _singleAlignment = true;
                    break;
                case 1:
                    _closestAlignment = true;
                    break;
                case 2:
                    _noAlignment = true;
                    break;
            }

            // Setup Property Changed Event for each Point Group
            foreach (PointGroup pointGroup in PointGroups)
            {
                // Only groups present in the model's collection at construction time are
                // subscribed.
                pointGroup.PropertyChanged += PointGroup_PropertyChanged;
            }
        }
    }
}

/*
 * Backs the update dialog's four alignment options, which are kept mutually exclusive and mapped
 * to the model's UpdateSettings.AlignmentSelection values 0 to 3: single, closest, table and none.
 * The constructor sets the matching flag from the stored value. OKCommand writes the settings and
 * then tells the model to proceed.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.PointTable.Update
{
    public class ViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the UpdateSettings that the options write into, and the WriteSettings and Proceed
        /// steps that run on OK.
        /// </summary>
        private readonly UpdateTable _model;

        #region BINDINGS

        #region ALIGNMENT

        private bool _singleAlignment;
        public bool SingleAlignment
        {
            get { return _singleAlignment; }
            set
            {
                _singleAlignment = value;
                OnPropertyChanged("SingleAlignment");
                // Only a true value writes the selection and clears the other options. Their
                // setters, called with false, only store and notify, so the calls do not loop.
                if (value)
                {
                    _model.UpdateSettings.AlignmentSelection = 0;
                    ClosestAlignment = false;
                    NoAlignment = false;
                    TableAlignment = false;
                }
            }
        }

        private bool _closestAlignment;
        public bool ClosestAlignment
        {
            get { return _closestAlignment; }
            set
            {
                _closestAlignment = value;
                OnPropertyChanged("ClosestAlignment");
                // Example: selecting this option stores 1 and sets SingleAlignment, NoAlignment
                // and TableAlignment to false.
                if (value)
                {
                    _model.UpdateSettings.AlignmentSelection = 1;
                    SingleAlignment = false;
                    NoAlignment = false;
                    TableAlignment = false;
                }
            }
        }

        private bool _tableAlignment;
        public bool TableAlignment
        {
            get { return _tableAlignment; }
            set
            {
                _tableAlignment = value;
                OnPropertyChanged("TableAlignment");
                if (value)
                {
                    _model.UpdateSettings.AlignmentSelection = 2;
                    SingleAlignment = false;
                    ClosestAlignment = false;
                    NoAlignment = false;
                }
            }
        }

        private bool _noAlignment;
        public bool NoAlignment
        {
            get { return _noAlignment; }
            set
            {
                _noAlignment = value;
                OnPropertyChanged("NoAlignment");
                if (value)
                {
                    _model.UpdateSettings.AlignmentSelection = 3;
                    ClosestAlignment = false;
                    SingleAlignment = false;
                    TableAlignment = false;
                }
            }
        }

        #endregion ALIGNMENT

        public RelayCommand OKCommand
        {
            get { return new RelayCommand(a => ok()); }
        }
        /// <summary>
        /// Writing first puts the stored choice in place before Proceed runs.
        /// </summary>
        private void ok()
        {
            _model.WriteSettings();
            _model.Proceed();
        }

        #endregion BINDINGS

        #region CONSTRUCTOR

        public ViewModel(UpdateTable model)
        {
            _model = model;
            // Backing fields are set directly, so loading neither rewrites AlignmentSelection nor
            // raises notifications. A stored value outside 0 to 3 leaves every option unchecked.
            switch (_model.UpdateSettings.AlignmentSelection)
            {
                case 0:
                    _singleAlignment = true;
                    break;
                case 1:
                    _closestAlignment = true;
                    break;
                case 2:
                    _tableAlignment = true;
                    break;
                case 3:
                    _noAlignment = true;
                    break;
            }
        }

        #endregion CONSTRUCTOR
    }
}

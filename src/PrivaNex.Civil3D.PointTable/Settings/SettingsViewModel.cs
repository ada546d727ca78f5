/*
 * Binds the settings dialog to a SettingsModel. Scalar options read and write straight through to
 * the model's Settings object, so edits change it at once, while WriteSettings, called from
 * OKCommand, stores them in the drawing. The column and cell style lists are the model's own
 * collections. The table style, layer and sort direction choice lists are built once in the
 * constructor. The column tools act on SelectedColumn and rely on Column equality by
 * SequenceNumber.
 */
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.WPF;
using PrivaNex.WPF.Services;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    public class SettingsViewModel : ViewModelBase
    {
        private readonly SettingsModel _model;


        #region PROPERTIES

        #region OPTIONS

        public string TableTitle
        {
            get { return _model.Settings.TableTitle; }
            set
            {
                if (value == _model.Settings.TableTitle) return;
                _model.Settings.TableTitle = value;
                OnPropertyChanged("TableTitle");
            }
        }

        #endregion OPTIONS

        #region COLUMNS

        /// <summary>
        /// Shares the model's collection, so adds, removes and moves made here are what
        /// WriteSettings later saves.
        /// </summary>
        public ObservableCollection<Column> Columns
        {
            get { return _model.Columns; }
            set
            {
                _model.Columns = value;
                OnPropertyChanged("Columns");
            }
        }

        #region SELECTED COLUMN

        private Column _selectedColumn;
        /// <summary>
        /// The column the tools act on; while it is null, remove, moveUp and moveDown return at
        /// once.
        /// </summary>
        public Column SelectedColumn
        {
            get { return _selectedColumn; }
            set
            {
                _selectedColumn = value;
                OnPropertyChanged("SelectedColumn");
            }
        }

        #endregion SELECTED COLUMN

        #region COLUMN TOOLS

        /// <summary>
        /// Each get builds a new RelayCommand around the matching private method.
        /// </summary>
        public RelayCommand Remove
        {
            get { return new RelayCommand(a => remove()); }
        }
        public RelayCommand MoveUp
        {
            get { return new RelayCommand(a => moveUp()); }
        }
        public RelayCommand MoveDown
        {
            get { return new RelayCommand(a => moveDown()); }
        }
        /// <summary>
        /// Removes the first column whose SequenceNumber matches the selection, since Remove goes
        /// through Column.Equals.
        /// </summary>
        private void remove()
        {
            if (SelectedColumn == null) return;
            Columns.Remove(SelectedColumn);
        }
        private void moveUp()
        {
            if (SelectedColumn == null) return;
            // IndexOf also matches by SequenceNumber. Example: with columns A, B and C and C
            // selected, index 2 moves to 1, giving A, C, B. The Move raises CollectionChanged, so
            // the model runs sequencing again.
            int currentSequence = Columns.IndexOf(SelectedColumn);
            if (currentSequence == 0) return;
            Columns.Move(currentSequence, currentSequence - 1);
        }
        private void moveDown()
        {
            if (SelectedColumn == null) return;
            int currentSequence = Columns.IndexOf(SelectedColumn);
            // The last column, at Count - 1, stays put; any other column swaps places with the
            // next one.
            if (currentSequence == Columns.Count - 1) return;
            Columns.Move(currentSequence, currentSequence + 1);
        }

        #endregion COLUMN TOOLS

        #endregion COLUMNS

        #region TABLE STYLES

        /// <summary>
        /// The choice list for the table style picker, filled by populateTableStyles.
        /// </summary>
        private ObservableCollection<string> _tableStyles;
        public ObservableCollection<string> TableStyles
        {
            get { return _tableStyles; }
            set
            {
                if (value == _tableStyles) return;
                _tableStyles = value;
                OnPropertyChanged("TableStyles");
            }
        }
        /// <summary>
        /// Holds a style name or the "*Current*" placeholder, stored in Settings.TableStyle.
        /// </summary>
        public string TableStyle
        {
            get { return _model.Settings.TableStyle; }
            set
            {
                if (value == _model.Settings.TableStyle) return;
                _model.Settings.TableStyle = value;
                OnPropertyChanged("TableStyle");
            }
        }

        #endregion TABLE STYLES

        #region LAYERS

        /// <summary>
        /// The choice list of "*Current*" plus every layer name in the drawing.
        /// </summary>
        private ObservableCollection<string> _layers;
        public ObservableCollection<string> Layers
        {
            get { return _layers; }
            set
            {
                if (value == _layers) return;
                _layers = value;
                OnPropertyChanged("Layers");
            }
        }
        /// <summary>
        /// Holds a layer name or "*Current*", stored in Settings.TableLayer.
        /// </summary>
        public string TableLayer
        {
            get { return _model.Settings.TableLayer; }
            set
            {
                if (value == _model.Settings.TableLayer) return;
                _model.Settings.TableLayer = value;
                OnPropertyChanged("TableLayer");
            }
        }

        #endregion LAYERS

        #region SORT

        /// <summary>
        /// Stored as given in Settings.SortColumn, which defaults to 1.
        /// </summary>
        public int SortColumn
        {
            get { return _model.Settings.SortColumn; }
            set
            {
                if (value == _model.Settings.SortColumn) return;
                _model.Settings.SortColumn = value;
                OnPropertyChanged("SortColumn");
            }
        }
        /// <summary>
        /// Fixed to "Ascending" and "Descending". Support.SortByPropertyName treats anything other
        /// than exactly "Ascending" as descending.
        /// </summary>
        private ObservableCollection<string> _sortDirections;
        public ObservableCollection<string> SortDirections
        {
            get { return _sortDirections; }
            set
            {
                if (value == _sortDirections) return;
                _sortDirections = value;
                OnPropertyChanged("SortDirections");
            }
        }
        public string SortDirection
        {
            get { return _model.Settings.SortDirection; }
            set
            {
                if (value == _model.Settings.SortDirection) return;
                _model.Settings.SortDirection = value;
                OnPropertyChanged("SortDirection");
            }
        }

        #endregion SORT

        #region APPLY OVERRIDES

        /// <summary>
        /// There is no equality guard, so every assignment raises PropertyChanged.
        /// </summary>
        public bool ApplyOverrides
        {
            get { return _model.Settings.ApplyOverrides; }
            set
            {
                _model.Settings.ApplyOverrides = value;
                OnPropertyChanged("ApplyOverrides");
            }
        }

        #endregion APPLY OVERRIDES

        #region CELL STYLES

        /// <summary>
        /// The model's own CellStyle collection; WriteSettings copies its items back into Settings.
        /// </summary>
        public ObservableCollection<CellStyle> CellStyles
        {
            get { return _model.CellStyles; }
            set
            {
                _model.CellStyles = value;
                OnPropertyChanged("CellStyles");
            }
        }

        #region SELECTED CELL STYLE

        private CellStyle _selectedCellStyle;
        public CellStyle SelectedCellStyle
        {
            get { return _selectedCellStyle; }
            set
            {
                _selectedCellStyle = value;
                OnPropertyChanged("SelectedCellStyle");
            }
        }

        #endregion SELECTED CELL STYLE

        #endregion CELL STYLES

        #region MARGINS

        /// <summary>
        /// Stored straight into Settings.HorizontalMargin without checks; the default is 0.04.
        /// </summary>
        public double HorizontalMargin
        {
            get { return _model.Settings.HorizontalMargin; }
            set
            {
                _model.Settings.HorizontalMargin = value;
                OnPropertyChanged("HorizontalMargin");
            }
        }
        public double VerticalMargin
        {
            get { return _model.Settings.VerticalMargin; }
            set
            {
                _model.Settings.VerticalMargin = value;
                OnPropertyChanged("VerticalMargin");
            }
        }

        #endregion MARGINS

        #region EXCEL EXPORT

        /// <summary>
        /// Read by ExportToExcel: when true, the headings go on row 1 and data starts on row 3.
        /// </summary>
        public bool ExportExcelIncludeTitleRow
        {
            get { return _model.Settings.ExportExcelIncludeTitleRow; }
            set
            {
                if (value == _model.Settings.ExportExcelIncludeTitleRow) return;
                _model.Settings.ExportExcelIncludeTitleRow = value;
                OnPropertyChanged("ExportExcelIncludeTitleRow");
            }
        }
        /// <summary>
        /// When true, ExportToExcel writes the formatted strings; when false, it writes raw values.
        /// </summary>
        public bool ExportExcelFormatData
        {
            get { return _model.Settings.ExportExcelFormatData; }
            set
            {
                if (value == _model.Settings.ExportExcelFormatData) return;
                _model.Settings.ExportExcelFormatData = value;
                OnPropertyChanged("ExportExcelFormatData");
            }
        }
        /// <summary>
        /// When true, each exported point row is followed by an empty row.
        /// </summary>
        public bool ExportExcelAddBlankRow
        {
            get { return _model.Settings.ExportExcelAddBlankRow; }
            set
            {
                if (value == _model.Settings.ExportExcelAddBlankRow) return;
                _model.Settings.ExportExcelAddBlankRow = value;
                OnPropertyChanged("ExportExcelAddBlankRow");
            }
        }

        #endregion EXCEL EXPORT

        #region OK BUTTON

        public RelayCommand OKCommand
        {
            get { return new RelayCommand(a => ok()); }
        }
        /// <summary>
        /// This method saves but does not close the window.
        /// </summary>
        private void ok()
        {
            _model.WriteSettings();
        }

        #endregion OK BUTTON

        #endregion PROPERTIES

        #region CONSTRUCTOR

        /// <summary>
        /// The populate calls need _model set first, because each one reads the model's styles,
        /// layers or Settings.
        /// </summary>
        public SettingsViewModel(SettingsModel model)
        {
            _model = model;
            populateTableStyles();
            populateLayers();
            populateSortDirections();
        }

        #endregion CONSTRUCTOR
        #region INIT

        /// <summary>
        /// Starts with "*Current*", then adds each table style name in the drawing. If the saved
        /// TableStyle is no longer among them, it is reset to "*Current*" through the setter, which
        /// also changes Settings.TableStyle.
        /// </summary>
        private void populateTableStyles()
        {
            TableStyles = new ObservableCollection<string> { "*Current*" };
            foreach (var tableStyle in _model.TableStyles)
            {
                TableStyles.Add(tableStyle.Name);
            }
            if (!TableStyles.Contains(TableStyle))
            {
                TableStyle = "*Current*";
            }
        }
        /// <summary>
        /// Follows the same pattern as populateTableStyles for layers: a saved layer that is not in
        /// the drawing falls back to "*Current*".
        /// </summary>
        private void populateLayers()
        {
            Layers = new ObservableCollection<string> { "*Current*" };
            foreach (var layer in _model.Layers)
            {
                Layers.Add(layer.Name);
            }
            if (!Layers.Contains(TableLayer))
            {
                TableLayer = "*Current*";
            }
        }
        private void populateSortDirections()
        {
            SortDirections = new ObservableCollection<string>
            {
                "Ascending",
                "Descending"
            };
        }

        #endregion INIT
    }
}

/*
 * Loads the point table settings from a named dictionary entry in the active drawing and turns
 * them into editable Column and CellStyle collections for the dialog. WriteSettings writes them
 * back. The constructor must call readSettings first, because readColumns and readCellStyles read
 * the Settings it sets. Table styles and layers are listed from the active document to supply the
 * dialog's choices.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.WPF.Services;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    public class SettingsModel
    {
        /// <summary>
        /// Kept from readSettings so that WriteSettings stores into the same entry.
        /// </summary>
        private SettingsDictionary _settingsDict;

        public Settings Settings { get; protected set; }
        public TableStyles TableStyles { get; set; }
        public Layers Layers { get; set; }
        public ObservableCollection<Column> Columns { get; set; }
        public ObservableCollection<CellStyle> CellStyles { get; set; }

        #region CONSTRUCTORS

        public SettingsModel()
        {
            readSettings();
            TableStyles = new TableStyles(PrivaNex.AutoCAD.Active.Document);
            Layers = new Layers(PrivaNex.AutoCAD.Active.Document);
            readColumns();
            readCellStyles();
        }

        #endregion CONSTRUCTORS
        #region COLUMNS

        private void readColumns()
        {
            Columns = new ObservableCollection<Column>();
            Columns.CollectionChanged += OnColumnsChanged;
            // Filling the defaults here guarantees that Settings.Columns is non-null, which
            // WriteSettings relies on when it clears the list.
            if (Settings.Columns == null) Settings.CreateColumns();
            foreach (ColumnSetting columnSetting in Settings.Columns)
            {
                Columns.Add(new Column(columnSetting));
            }
            // Sequencing runs again after all the adds, and each add has also fired
            // OnColumnsChanged.
            Columns = SequencingService.SetCollectionSequence(Columns);
        }

        #endregion COLUMNS
        #region CELL STYLES

        private void readCellStyles()
        {
            CellStyles = new ObservableCollection<CellStyle>();
            // This gives Settings.CellStyles the same non-null guarantee as the columns.
            if (Settings.CellStyles == null) Settings.CreateCellStyles();
            foreach (CellStyleSetting cellStyleSetting in Settings.CellStyles)
            {
                CellStyles.Add(new CellStyle(cellStyleSetting));
            }
        }

        #endregion CELL STYLES
        #region COLLECTION CHANGED

        /// <summary>
        /// Passes the whole collection to SequencingService on every change, whatever its kind:
        /// add, remove or move.
        /// </summary>
        public void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SequencingService.SetCollectionSequence(Columns);
        }

        #endregion COLLECTION CHANGED
        #region SETTINGS

        private void readSettings()
        {
            _settingsDict = new SettingsDictionary("EVDETIX_SETTINGS", "POINT_TABLE_SETTINGS");
            ResultBuffer resultBuffer = _settingsDict.Data;
            if (resultBuffer != null)
            {
                // Any exception while deserializing falls back to full defaults.
                try
                {
                    Settings = XMLSerialization.DeSerializeXrecordData(resultBuffer, typeof(Settings)) as Settings;
                }
                catch
                {
                    Settings = new Settings(true);
                }
            }
            else
            {
                Settings = new Settings(true);
            }
        }
        /// <summary>
        /// Rebuilds both lists from the view models in their current collection order, so a column
        /// moved in the dialog is saved in its new place. It then serializes the whole Settings
        /// object back into the dictionary entry.
        /// </summary>
        public void WriteSettings()
        {
            Settings.Columns.Clear();
            foreach (Column column in Columns)
            {
                Settings.Columns.Add(new ColumnSetting
                {
                    Contents = column.Contents,
                    Title = column.Title,
                    Justification = column.Justification,
                    Width = column.Width
                });
            }
            Settings.CellStyles.Clear();
            foreach (CellStyle cellStyle in CellStyles)
            {
                Settings.CellStyles.Add(new CellStyleSetting
                {
                    Name = cellStyle.Name,
                    TextStyle = cellStyle.TextStyle,
                    TextHeight = cellStyle.TextHeight
                });
            }
            _settingsDict.Data = XMLSerialization.SerializeXrecordData(Settings, typeof(Settings));
        }

        #endregion SETTINGS

    } // class SettingsModel
}

/*
 * Exposes an ImportSurveySettings object to a WPF window through bindable properties and commands.
 * Most properties read and write straight through to that settings object and raise change
 * notifications, while the block folder is held only in this view model until InsertBlocksCommand
 * hands it over. The constructor seeds the worksheet, key set and library selections, then wires
 * each command to one settings method. BrowseForFolder fills BlockFolder from a folder dialog so
 * that a later block insert picks it up.
 */
using System.Collections.Generic;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using WinFrm = System.Windows.Forms;

namespace PrivaNex.Civil3D.Template
{
    internal class ImportSurveySettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// This object is shared with the caller, and every data setter below except BlockFolder
        /// changes it directly, so edits made in the window are visible to whoever passed it in.
        /// </summary>
        private readonly ImportSurveySettings _importSurveySettings;
        /// <summary>
        /// Starts null and is changed only through BlockFolder; nothing here copies it into the
        /// settings object.
        /// </summary>
        public string _blockFolder;
        private RelayCommand _browseForFolderCommand;
        private RelayCommand _insertBlocksCommand;
        private RelayCommand _createPointStylesCommand;
        private RelayCommand _createDescriptionKeysCommand;
        private RelayCommand _createFigurePrefixesCommand;

        private RelayCommand _createPointsCommand;

        // ///////////////////////////////////////////////////
        // Properties
        // ///////////////////////////////////////////////////
        public string ExcelFilename
        {
            get { return _importSurveySettings.ExcelFilename; }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when a binding writes back
                // an unchanged value.
                if (value == _importSurveySettings.ExcelFilename) return;
                _importSurveySettings.ExcelFilename = value;
                OnPropertyChanged("ExcelFilename");
            }
        }

        public List<string> Worksheets
        {
            get { return _importSurveySettings.WorksheetNames; }
            set
            {
                // Unlike the other setters, this one has no equality check, so assigning the same
                // list still raises a notification.
                _importSurveySettings.WorksheetNames = value;
                OnPropertyChanged("Worksheets");
            }
        }

        public string SelectedWorksheet
        {
            get { return _importSurveySettings.WorksheetName; }
            set
            {
                if (value == _importSurveySettings.WorksheetName) return;
                _importSurveySettings.WorksheetName = value;
                OnPropertyChanged("SelectedWorksheet");
            }
        }

        public string BlockFolder
        {
            get { return _blockFolder; }
            set
            {
                if (value == _blockFolder) return;
                _blockFolder = value;
                OnPropertyChanged("BlockFolder");
            }
        }

        public string DescriptionKeySetName
        {
            get { return _importSurveySettings.DescriptionKeySetName; }
            set
            {
                if (value == _importSurveySettings.DescriptionKeySetName) return;
                _importSurveySettings.DescriptionKeySetName = value;
                OnPropertyChanged("DescriptionKeySetName");
            }
        }

        public string FigurePrefixLibraryName
        {
            get { return _importSurveySettings.FigurePrefixLibraryName; }
            set
            {
                if (value == _importSurveySettings.FigurePrefixLibraryName) return;
                _importSurveySettings.FigurePrefixLibraryName = value;
                OnPropertyChanged("FigurePrefixLibraryName");
            }
        }

        public RelayCommand BrowseForFolderCommand
        {
            get { return _browseForFolderCommand; }
            set
            {
                _browseForFolderCommand = value;
                OnPropertyChanged("BrowseForFolder");
            }
        }

        public RelayCommand InsertBlocksCommand
        {
            get { return _insertBlocksCommand; }
            set
            {
                _insertBlocksCommand = value;
                OnPropertyChanged("InsertBlocks");
            }
        }

        public RelayCommand CreatePointStylesCommand
        {
            get { return _createPointStylesCommand; }
            set
            {
                _createPointStylesCommand = value;
                OnPropertyChanged("CreatePointStyles");
            }
        }

        public RelayCommand CreateDescriptionKeysCommand
        {
            get { return _createDescriptionKeysCommand; }
            set
            {
                _createDescriptionKeysCommand = value;
                OnPropertyChanged("CreateDescriptionKeys");
            }
        }

        public RelayCommand CreateFigurePrefixesCommand
        {
            get { return _createFigurePrefixesCommand; }
            set
            {
                _createFigurePrefixesCommand = value;
                OnPropertyChanged("CreateFigurePrefixes");
            }
        }

        public RelayCommand CreatePointsCommand
        {
            get { return _createPointsCommand; }
            set
            {
                _createPointsCommand = value;
                OnPropertyChanged("CreatePoints");
            }
        }

        /// <summary>
        /// The two "CMI" assignments overwrite whatever key set and library names the settings
        /// object already carried.
        /// </summary>
        public ImportSurveySettingsViewModel(ImportSurveySettings importSurveySettings)
        {
            _importSurveySettings = importSurveySettings;
            // Worksheets must hold at least one name before construction: an empty list makes the
            // index throw, and so does a null list.
            SelectedWorksheet = Worksheets[0];
            DescriptionKeySetName = "CMI";
            FigurePrefixLibraryName = "CMI";

            // Every command ignores its parameter.
            BrowseForFolderCommand = new RelayCommand(param => BrowseForFolder());
            // The lambda reads BlockFolder when the command runs, not when it is created, so a
            // folder chosen later through BrowseForFolder is the one passed; if no folder was
            // chosen, it passes null.
            InsertBlocksCommand = new RelayCommand(param => _importSurveySettings.InsertBlocks(BlockFolder));
            CreatePointStylesCommand = new RelayCommand(param => _importSurveySettings.CreatePointStyles());
            CreateDescriptionKeysCommand =
                new RelayCommand(param => _importSurveySettings.CreateDescriptionKeys());
            CreateFigurePrefixesCommand =
                new RelayCommand(param => _importSurveySettings.CreateFigurePrefixes());
            CreatePointsCommand =
                new RelayCommand(param => _importSurveySettings.CreatePoints());
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, and the chosen path reaches the view through
        /// BlockFolder's change notification.
        /// </summary>
        private void BrowseForFolder()
        {
            using (var folderDialog = new WinFrm.FolderBrowserDialog
            {
                Description = "Select folder for Point Style Blocks",
                RootFolder = System.Environment.SpecialFolder.Desktop,
                ShowNewFolderButton = true
            })
            {
                // Only an OK result updates BlockFolder, so cancelling keeps the previous folder;
                // the using block disposes the dialog either way.
                if (folderDialog.ShowDialog() == WinFrm.DialogResult.OK)
                {
                    BlockFolder = folderDialog.SelectedPath;
                }
            }
        }
    }
}

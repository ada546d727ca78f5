/*
 * Holds the workbook name, its sheet names and the chosen sheet for the import dialog, and raises
 * a change notice from each setter.
 */
using System.Collections.Generic;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.Template
{
    public class ImportObjectLayersViewModel : ViewModelBase
    {
        private string _filename;
        private List<string> _worksheets;
        private string _selectedWorksheet;

        public string Filename
        {
            get { return _filename; }
            set
            {
                // Only Filename skips the notice when the value is unchanged. The other setters
                // always raise it.
                if (value == _filename) return;
                _filename = value;
                OnPropertyChanged("Filename");
            }
        }

        public List<string> Worksheets
        {
            get { return _worksheets; }
            set
            {
                _worksheets = value;
                OnPropertyChanged("Worksheets");
            }
        }

        public string SelectedWorksheet
        {
            get { return _selectedWorksheet; }
            set
            {
                _selectedWorksheet = value;
                OnPropertyChanged("SelectedWorksheet");
            }
        }

        public ImportObjectLayersViewModel(string filename, List<string> worksheets)
        {
            Filename = filename;
            Worksheets = worksheets;
            // Preselects the first sheet, so the list must not be empty or indexing throws.
            SelectedWorksheet = worksheets[0];
        }
    }
}

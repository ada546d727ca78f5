/*
 * Binds the settings window to one Settings object. Each property reads through Settings and
 * writes straight into its XRecord, then raises a change notification. Edits stay in memory until
 * OK runs WriteSettings. OK is enabled only when the label style resolves and the marker name is
 * one of the listed entries. The select command opens the style picker over the station-offset
 * label styles, with the current style pre-selected, and takes the picked style only when that
 * dialog returns true. The create command makes or reuses the fixed-name style through Settings.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.Civil3D.LabelMultiple.SelectStyle;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using System;
using System.Collections.ObjectModel;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Civil3D.LabelMultiple.Settings
{
    public class ViewModel : ViewModelBase
    {

        private readonly Settings _settings;
        public bool RotateLabels { get
            {
                return _settings.RotateLabels;
            } 
            set
            {
                _settings.XRecord.RotateLabels = value; OnPropertyChanged("RotateLabels");
            } 
        }
        public double CorridorWidth
        {
            get
            {
                return _settings.CorridorWidth;
            }
            set
            {
                _settings.XRecord.CorridorWidth = value; OnPropertyChanged("CorridorWidth");
            }
        }





        /// <summary>
        /// Reads go through the handle lookup in Settings, so this is whatever style the stored
        /// handle resolves to at that moment.
        /// </summary>
        public Style LabelStyle
        {
            get
            {
                return _settings.LabelStyle;
            }
            set
            {
                _settings.LabelStyle = value;
                OnPropertyChanged("LabelStyle");
            }
        }

        public ObservableCollection<string> MarkerStyles
        {
            get
            {
                return _settings.MarkerStyles;
            }
            set
            {
                _settings.MarkerStyles = value;
                OnPropertyChanged("MarkerStyles");
            }
        }

        public string MarkerStyle
        {
            get
            {
                return _settings.MarkerStyle; 
            }
            set
            {
                _settings.XRecord.MarkerStyle = value;
                OnPropertyChanged("MarkerStyle");
            }
        }

        



        /// <summary>
        /// The can-execute check calls canWrite, which searches the style tree again each time it
        /// is asked.
        /// </summary>
        public RelayCommand OKCommand
        {
            get
            {
                return new RelayCommand(param => ok(), param => canWrite());
            }
        }

        public RelayCommand SelectLabelStyleCommand
        {
            get
            {
                return new RelayCommand(e => { getLabelStyle(); });
            }
        }


        public RelayCommand CreateLabelStyleCommand
        {
            get
            {
                return new RelayCommand(e => { createLabelStyle(); });
            }
        }






        public ViewModel(Settings settings)
        {
            _settings = settings;
        }




        private void createLabelStyle()
        {
            _settings.CreateLabelStyle();
            // The style is changed inside Settings, so the notification is raised here for the
            // view to read LabelStyle again.
            OnPropertyChanged("LabelStyle");
        }

        private void getLabelStyle()
        {
            // Builds a fresh collection from the active document instead of reusing
            // Settings.LabelStyleCollection.
            var collection = new Collection(AutoCAD.Active.Document, CivilApplication.ActiveDocument.Styles.LabelStyles.AlignmentLabelStyles.StationOffsetLabelStyles);

            var vm = new SelectStyle.ViewModel(collection, LabelStyle);

            var view = new SelectStyle.View() { DataContext = vm };

            AcadApp.ShowModalWindow(view);

            // DialogResult is a nullable bool, so a window closed without OK, giving false or
            // null, counts as a cancel.
            if (view.DialogResult == true && vm.SelectedStyleViewModel != null)
            {
                LabelStyle = vm.SelectedStyleViewModel.Style;
            }
        }


        private bool canWrite()
        {
            // Blocks saving when the stored handle resolves to no style, when the marker name is
            // blank, or when the name is not among the listed marker entries.
            if (LabelStyle == null) return false;
            else if (string.IsNullOrWhiteSpace(MarkerStyle)) return false;
            else if (!MarkerStyles.Contains(MarkerStyle)) return false;


            
            else return true;
        }

        private void ok()
        {
            _settings.WriteSettings();
        }



    }
}

/*
 * The view model for one table column in the settings dialog, built from a ColumnSetting and
 * written back to one by SettingsModel.WriteSettings. Each setter raises PropertyChanged so bound
 * controls refresh. A column's identity comes from SequenceNumber, which ISequencedObject exposes
 * to the SequencingService calls in SettingsModel; Equals and CompareTo both use it.
 */
using System;
using System.Collections.ObjectModel;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.PointTable.Support;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    public class Column : ViewModelBase, ISequencedObject, IEquatable<Column>, IComparable<Column>
    {
        private int _sequenceNumber;
        public string _contents;
        private string _title;
        /// <summary>
        /// A column whose saved Justification is null keeps this "Center" value.
        /// </summary>
        private string _justification = "Center";
        private double _width;

        #region PROPERTIES
        /// <summary>
        /// Each get returns a fresh list of content choices from Support.
        /// </summary>
        public ObservableCollection<string> ContentEntries
        {
            get { return Support.Support.ContentEntries(); }
        }
        public ObservableCollection<string> Justifications
        {
            get { return Support.Support.Justifications(); }
        }
        public int SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                if (value == _sequenceNumber) return;
                _sequenceNumber = value;
                OnPropertyChanged("SequenceNumber");
            }
        }
        public string Contents
        {
            get { return _contents; }
            set
            {
                if (value == _contents) return;
                _contents = value;
                OnPropertyChanged("Contents");
            }
        }
        public string Title
        {
            get { return _title; }
            set
            {
                if (value == _title) return;
                _title = value;
                OnPropertyChanged("Title");
            }
        }
        public string Justification
        {
            get { return _justification; }
            set
            {
                if (value == _justification) return;
                _justification = value;
                OnPropertyChanged("Justification");
            }
        }
        public double Width
        {
            get { return _width; }
            set
            {
                // There is no equality check, so every assignment notifies.
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS
        public Column()
        {
        }
        public Column(ColumnSetting columnSetting)
        {
            Contents = columnSetting.Contents;
            Title = columnSetting.Title;
            if (columnSetting.Justification != null) Justification = columnSetting.Justification;
            Width = columnSetting.Width;
        }

        #endregion CONSTRUCTORS

        public override string ToString()
        {
            return Contents;
        }

        #region INTERFACES
        /// <summary>
        /// ObservableCollection.IndexOf and Remove call this method, so SettingsViewModel finds
        /// columns by SequenceNumber, not by reference. Two columns with equal numbers, such as
        /// freshly built ones still at 0, match each other.
        /// </summary>
        public bool Equals(Column other)
        {
            return other != null && SequenceNumber.Equals(other.SequenceNumber);
        }

        /// <summary>
        /// Orders by SequenceNumber; a null other throws.
        /// </summary>
        public int CompareTo(Column other)
        {
            return SequenceNumber.CompareTo(other.SequenceNumber);
        }
        #endregion INTERFACES
    } // class Column
}

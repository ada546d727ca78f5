/*
 * An editable form of one saved CellStyleSetting that raises change notifications for the settings
 * dialog. The constructor builds the text style choices from the active document, then copies the
 * name, text style and height from the setting. SettingsModel.WriteSettings copies them back.
 * Equality and ordering go by Name alone.
 */
using System;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    public class CellStyle : ViewModelBase, IEquatable<CellStyle>, IComparable<CellStyle>
    {
        #region PROPERTIES

        /// <summary>
        /// Holds "*Current*" first, then each text style name in the active document. The list is
        /// rebuilt for every instance.
        /// </summary>
        public ObservableCollection<string> TextStyles { get; protected set; }

        public string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _textStyle;
        public string TextStyle
        {
            get { return _textStyle; }
            set
            {
                if (value == _textStyle) return;
                _textStyle = value;
                OnPropertyChanged("TextStyle");
            }
        }
        private double _textHeight;
        public double TextHeight
        {
            get { return _textHeight; }
            set
            {
                // There is no equality check, so assigning the same height still raises
                // PropertyChanged.
                _textHeight = value;
                OnPropertyChanged("TextHeight");
            }
        }
        #endregion PROPERTIES

        #region CONSTRUCTOR

        public CellStyle(CellStyleSetting cellStyleSetting)
        {
            TextStyles = new ObservableCollection<string>
            {
                "*Current*"
            };
            foreach (TextStyle textStyle in new TextStyles(PrivaNex.AutoCAD.Active.Document))
            {
                TextStyles.Add(textStyle.Name);
            }
            Name = cellStyleSetting.Name;
            TextStyle = cellStyleSetting.TextStyle;
            TextHeight = cellStyleSetting.TextHeight;
        }

        #endregion CONSTRUCTOR

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Matches Name only, case-sensitively; a null other is unequal.
        /// </summary>
        public bool Equals(CellStyle other)
        {
            if (other == null) return false;
            return (Name.Equals(other.Name));
        }

        /// <summary>
        /// Ordinal comparison, so "Data" sorts before "Header" and uppercase letters before
        /// lowercase; other must not be null.
        /// </summary>
        public int CompareTo(CellStyle other)
        {
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
    } // class CellStyle
}

/*
 * Holds one point group for selection in a bound view. IsSelected and Name call OnPropertyChanged
 * only when the value actually changes. Equality is by Name, and ordering compares Name with the
 * invariant culture, so lists of groups sort alphabetically.
 */
using System;
using PrivaNex.Civil3D.COM;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.PointTable.Objects
{
    public class PointGroup : ViewModelBase, IEquatable<PointGroup>, IComparable<PointGroup>
    {
        public bool _isSelected;

        public string _name;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected) return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Equality is ordinal and case-sensitive, so groups named "Trees" and "TREES" are
        /// different.
        /// </summary>
        public bool Equals(PointGroup other)
        {
            return other != null && Name.Equals(other.Name);
        }

        public int CompareTo(PointGroup other)
        {
            return string.Compare(Name, other.Name, StringComparison.InvariantCulture);
        }
    }
}

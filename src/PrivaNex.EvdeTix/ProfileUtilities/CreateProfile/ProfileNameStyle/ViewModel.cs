/*
 * Exposes the naming dialog's Model to WPF binding. Each property reads and writes straight
 * through to the model and raises PropertyChanged only when the value changes. Validation is
 * passed to the model's IDataErrorInfo, and OK is enabled only while the model is valid. The
 * indexer also asks WPF to requery command states, so OK updates as the name is edited.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileNameStyle
{
    public class ViewModel : ViewModelBase, IDataErrorInfo
    {
        private readonly Model _model;

        public Collection LabelSets
        {
            get { return _model.LabelSets; }
            set
            {
                // The collection is compared by reference, so assigning the same instance raises
                // no notification.
                if (value == _model.LabelSets) return;
                _model.LabelSets = value;
                OnPropertyChanged("LabelSets");
            }
        } 
        
        public Collection ProfileStyles
        {
            get { return _model.ProfileStyles; }
            set
            {
                if (value == _model.ProfileStyles) return;
                _model.ProfileStyles = value;
                OnPropertyChanged("ProfileStyles");
            }
        }

        public AlignmentBase AlignmentBase
        {
            get { return _model.AlignmentBase; }
            set
            {
                if (value == _model.AlignmentBase) return;
                _model.AlignmentBase = value;
                OnPropertyChanged("AlignmentBase");
            }
        }

        public Style ProfileStyle
        {
            get { return _model.ProfileStyle; }
            set
            {
                if (value == _model.ProfileStyle) return;
                _model.ProfileStyle = value;
                OnPropertyChanged("ProfileStyle");
            }
        } 
        
        public Style LabelSet
        {
            get { return _model.LabelSet; }
            set
            {
                if (value == _model.LabelSet) return;
                _model.LabelSet = value;
                OnPropertyChanged("LabelSet");
            }
        }

        public string ProfileName
        {
            get { return _model.ProfileName; }
            set
            {
                // Strings compare by value, so retyping the same text raises no notification.
                if (value == _model.ProfileName) return;
                _model.ProfileName = value;
                OnPropertyChanged("ProfileName");
            }
        }

        public ViewModel(Model model)
        {
            _model = model;
        }

        /// <summary>
        /// Created on the first read of OKCommand and reused afterwards.
        /// </summary>
        RelayCommand _okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    _okCommand = new RelayCommand(
                        param => Finish(),
                        param => CanFinish);
                }

                return _okCommand;
            }
        }

        /// <summary>
        /// Does nothing when the model is valid and throws when it is not; closing the dialog is
        /// left to the view's click handler.
        /// </summary>
        public void Finish()
        {
            if (!_model.IsValid) throw new InvalidOperationException("Exception Cannot Finish.");
        }

        private bool CanFinish => _model.IsValid;

        /// <summary>
        /// Both members reach the model through a cast, because Model implements IDataErrorInfo
        /// explicitly.
        /// </summary>
        string IDataErrorInfo.Error => (_model as IDataErrorInfo).Error;

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                var error = (_model as IDataErrorInfo)[propertyName];
                CommandManager.InvalidateRequerySuggested(); // This forces the CommandManager to raise the RequerySuggested event.
                return error;
            }
        }

    }
}

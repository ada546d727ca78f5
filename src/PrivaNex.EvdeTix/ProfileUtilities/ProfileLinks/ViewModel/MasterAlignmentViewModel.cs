/*
 * View models for the two picker dialogs opened from the PVI link list. MasterAlignmentViewModel
 * lists candidate master alignments for a link alignment and tracks the chosen one.
 * MasterProfileViewModel lists the profiles of a master alignment. Both preselect an incoming
 * choice by looking it up by ObjectId in their own list. The selection is therefore an entry of
 * the bound list rather than the caller's instance, and it is null when no match is found.
 */
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Model;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using System.Windows;


namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel
{
    public class MasterAlignmentViewModel : ViewModelBase
    {
        private readonly PrivaNex.Civil3D.Objects.AlignmentBase _linkAlignment;


        private MasterAlignment _masterAlignment;

        public PotentialMasterAlignments MasterAlignments { get; set; }

        public MasterAlignment SelectedMasterAlignment
        {
            get { return _masterAlignment; }
            set
            {
                if (value != _masterAlignment)
                {
                    _masterAlignment = value;
                    this.OnPropertyChanged("SelectedMasterAlignment");
                }
            }

        }

        private RelayCommand _pickMasterAlignmentCommand;
        public RelayCommand PickMasterAlignmentCommand
        {
            get { return _pickMasterAlignmentCommand; }
            set
            {
                _pickMasterAlignmentCommand = value;
                this.OnPropertyChanged("PickMasterAlignmentCommand");
            }
        }


        public MasterAlignmentViewModel(PrivaNex.Civil3D.Objects.AlignmentBase linkAlignment, MasterAlignment masterAlignment)
        {
            this._linkAlignment = linkAlignment;
            MasterAlignments = new PotentialMasterAlignments(_linkAlignment);
            if (masterAlignment != null)
                this.SelectedMasterAlignment = MasterAlignments.Find(c => c.ObjectId == masterAlignment.ObjectId);

            PickMasterAlignmentCommand = new RelayCommand(param => PickAlignment());
        }


        /// <summary>
        /// Builds a MasterAlignment from the link alignment, then accepts it only if its ObjectId
        /// is among the candidates. Otherwise the selection becomes null and a warning appears, so
        /// an invalid pick also drops any earlier choice.
        /// </summary>
        private void PickAlignment()
        {
            MasterAlignment masterAlignment = new MasterAlignment(_linkAlignment);
            this.SelectedMasterAlignment = MasterAlignments.Find(c => c.ObjectId == masterAlignment.ObjectId);
            if (this.SelectedMasterAlignment==null)
                MessageBox.Show("Invalid Selection.", "Invalid Master Alignment Selection", MessageBoxButton.OK, MessageBoxImage.Warning);
            
        }

    }

    class MasterProfileViewModel : ViewModelBase
    {
        private readonly PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Model.MasterAlignment _masterAlignment;

        ProfileBase _masterProfile;
        public Profiles MasterProfiles { get; set; }

        public ProfileBase MasterProfile
        {
            get { return _masterProfile; }
            set
            {
                if (value != _masterProfile)
                {
                    _masterProfile = value;
                    this.OnPropertyChanged("MasterProfile");
                }
            }
        }



        public MasterProfileViewModel(MasterAlignment masterAlignment, ProfileBase masterProfile)
        {
            _masterAlignment = masterAlignment;
            MasterProfiles = new Profiles(_masterAlignment);
            if (masterProfile != null)
                MasterProfile = MasterProfiles.Find(c => c.ObjectId == masterProfile.ObjectId);
        }
    }
}

using PrivaNex.WPF.ViewModel;
using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF;

namespace PrivaNex.EvdeTix.General.Objects.UserControls.AlignmentProfileSelector
{
    /// <summary>
    /// View model for the alignment and profile selector
    /// </summary>
    public class ViewModel : ViewModelBase
    {
        /// <summary>
        /// The alignment, profile list and profile stay in step; setting Alignment always replaces
        /// both the profile list and the chosen profile.
        /// </summary>
        private AlignmentBase _alignment;
        private Alignments _alignments;
        private Profiles _profiles;
        private ProfileBase _profile;
        private RelayCommand _pickAlignmentCommand;

        /// <summary>The current alignment</summary>
        public AlignmentBase Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;

                // Cascade the profiles
                Profiles = new Profiles(_alignment);
                // Selects the first profile of the new alignment, or none when it has none, so the
                // profile combo box never keeps a profile from the previous alignment.
                Profile = Profiles.Count > 0 ? Profiles[0] : null;

                // Notify the view
                base.OnPropertyChanged("Alignment");
            }
        }

        /// <summary> All the alignments in the current drawing</summary>
        public Alignments Alignments
        {
            get { return _alignments; }
            set
            {
                _alignments = value;

                // Notify the view
                base.OnPropertyChanged("Alignments");
            }
        }

        /// <summary>All profiles under the current alignmnet</summary>
        public Profiles Profiles
        {
            get { return _profiles; }
            set
            {
                _profiles = value;

                // Notify the view
                base.OnPropertyChanged("Profiles");
            }
        }

        /// <summary>The current profile</summary>
        public ProfileBase Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;

                // Notify the view
                base.OnPropertyChanged("Profile");
            }
        }

        //---COMMANDS---------------------------
        /// <summary>Picks an Alignment in drawing space</summary>
        public RelayCommand PickAlignmentCommand
        {
            get { return _pickAlignmentCommand; }
            set
            {
                _pickAlignmentCommand = value;
                base.OnPropertyChanged("PickAlignmentCommand");
            }
        }

        /// <summary>
        /// Fills the backing field directly, so no Alignment change notification fires during
        /// construction.
        /// </summary>
        public ViewModel ( )
        {
            // Get alignments and current alignment
            _alignments = new Alignments(true);
            // Starts on the first alignment in the drawing, or none when the drawing has none.
            _alignment  = _alignments.Count > 0 ? _alignments[0] : null;

            // Get profiles and current profile
            Profiles = new Profiles(Alignment);
            Profile  = Profiles.Count > 0 ? Profiles[0] : null;

            // Create commands
            PickAlignmentCommand = new RelayCommand(param => this.PickAlignment());
        }

        /// <summary>
        /// Constructing an AlignmentBase here asks the user to pick an alignment; a null pick
        /// leaves the current selection unchanged.
        /// </summary>
        private void PickAlignment ( )
        {
            // Have user select an alignment
            AlignmentBase al = new AlignmentBase();

            // Continue if alignment not null
            if (!al.IsNull)
            {
                // Goes through the property setter, so the profiles cascade and the view updates.
                Alignment = al;
            }
        }
    }
}

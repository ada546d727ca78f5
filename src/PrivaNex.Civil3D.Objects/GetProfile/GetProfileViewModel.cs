/*
 * Backs the profile list window for one alignment. It loads that alignment's profiles, exposes the
 * alignment name for display, and tracks the chosen profile with change notification. The
 * constructor preselects a profile, and PickProfileCommand lets the user replace that choice by
 * selecting a profile in the drawing.
 */
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD.Selection;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.Objects.GetProfile
{
    public class GetProfileViewModel : ViewModelBase
    {
        #region Properties

        public AlignmentBase AlignmentBase { get; set; }

        public Profiles Profiles { get; set; }

        private string _alignmentName;
        public string AlignmentName
        {
            get { return _alignmentName; }
            set
            {
                if (value == _alignmentName) return;
                _alignmentName = value;
                OnPropertyChanged("AlignmentName");
            }
        }

        private ProfileBase _profileBase;
        public ProfileBase ProfileBase
        {
            get { return _profileBase; }
            set
            {
                if (value == _profileBase) return;
                _profileBase = value;
                OnPropertyChanged("ProfileBase");
            }
        }
        #endregion

        #region Relay Commands

        public RelayCommand PickProfileCommand
        {
            get { return new RelayCommand(a => { pickProfile(); }); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Preselection order: first the profile whose ObjectId matches the one passed in;
        /// otherwise the first FG profile when the alignment has any; otherwise the entry at index
        /// 0. For example, with null passed and profiles listed as a non-FG profile followed by an
        /// FG profile, the second one is chosen. With no FG profile at all, the first one is taken.
        /// </summary>
        public GetProfileViewModel(AlignmentBase alignmentBase, ProfileBase profileBase)
        {
            AlignmentBase = alignmentBase;
            AlignmentName = AlignmentBase.Name;
            Profiles = new Profiles(AlignmentBase);

            if (profileBase != null) ProfileBase = Profiles.Find(c => c.ObjectId == profileBase.ObjectId);
            else
            {
                if (AlignmentBase.ContainsFGProfiles())
                {
                    ProfileBase = Profiles.Find(c => c.ProfileType == ProfileType.FG);
                }
                else
                {
                    ProfileBase = Profiles[0];
                }
            }
        }
        #endregion

        #region Helper Methods

        void pickProfile()
        {
            var result = Selection.GetEntity(typeof(Profile), "\nSelect Profile: ", "\nThe object selected was not a Civil 3D profile.");
            // Any status other than OK keeps the current choice.
            if (result.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                ProfileBase = Profiles.Find(c => c.ObjectId == result.ObjectId);
            }
        }

        #endregion
    }
}

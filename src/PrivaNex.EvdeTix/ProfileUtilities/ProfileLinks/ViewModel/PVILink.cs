/*
 * Presents PVI links to the WPF list. PVILinks builds one PVILinkViewModel per PVI of a link
 * profile, in the profile's PVI order, each wrapping a PVILink model. Setters forward a value to
 * the model only when it differs, then raise a change notice. Each view model listens to its own
 * notices and flags its model as edited, which is the flag MainWindowViewModel checks before
 * writing.
 */
using System.Collections.ObjectModel;
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Model;
using PrivaNex.WPF.ViewModel;
using Autodesk.Civil.Settings;
using Autodesk.AutoCAD.EditorInput;
using System.ComponentModel;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Initialization;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel
{
    public class PVILinks : ObservableCollection<PVILinkViewModel>
    {
        public AlignmentBase LinkAlignment { get; set; }
        public ProfileBase LinkProfile { get; set; }

        public PVILinks(PrivaNex.Civil3D.Objects.AlignmentBase linkAlignment,
                        PrivaNex.Civil3D.Objects.ProfileBase linkProfile)
        {
            LinkAlignment = linkAlignment ;
            LinkProfile = linkProfile;

            // Reads the Civil 3D profile's PVIs, so linkProfile and its Profile must not be null.
            foreach (Autodesk.Civil.DatabaseServices.ProfilePVI pvi in linkProfile.Profile.PVIs)
            {
                PVI PVI = new PVI(pvi, linkAlignment);
                PVILink pviLink = new PVILink(PVI, linkAlignment,linkProfile);
                PVILinkViewModel pviLinkViewModel = new PVILinkViewModel(pviLink);
                this.Add(pviLinkViewModel);
            }
        }
    }

    public class PVILinkViewModel : ViewModelBase
    {

        public readonly PVILink PVILink;
        public PVILinkViewModel(PVILink pviLink)
        {
            this.PVILink = pviLink;
            // Listening to its own event means any raised change, whether from the UI or from
            // code, marks the link as edited. An assignment of an unchanged value raises nothing
            // and leaves the link unflagged.
            this.PropertyChanged += OnPVILinkEdited;
        }
       
        public bool Link
        {
            get { return PVILink.Link; }
            set
            {
                if (value != PVILink.Link)
                {
                    PVILink.Link = value;
                    this.OnPropertyChanged("Link");
                }
            }
        }

        public PVI PVI
        {
            get { return PVILink.PVI; }
            set
            {
                if (value != PVILink.PVI)
                {
                    PVILink.PVI = value;
                    this.OnPropertyChanged("PVI");
                }
            }
        }

        public MasterAlignment MasterAlignment
        {
            get { return PVILink.MasterAlignment; }
            set
            {
                if (value != PVILink.MasterAlignment)
                {
                    PVILink.MasterAlignment = value;
                    OnPropertyChanged("MasterAlignment");
                    // The notice above has already flagged the link as edited. A master profile
                    // that already belongs to the new alignment is kept; otherwise the first
                    // profile of the new alignment is taken, which raises MasterProfile as well.
                    if (MasterProfile != null)
                        if (MasterProfile.Profile.AlignmentId == PVILink.MasterAlignment.ObjectId)
                            return;
                    Profiles masterProfiles = new Profiles(PVILink.MasterAlignment);
                    // Taking the first entry requires the new master alignment to have at least
                    // one profile.
                    MasterProfile = masterProfiles[0];
                }
            }
        }

        public ProfileBase MasterProfile
        {
            get { return PVILink.MasterProfile; }
            set
            {
                if (value != PVILink.MasterProfile)
                {
                    PVILink.MasterProfile = value;
                    OnPropertyChanged("MasterProfile");
                }
            }
        }
        public double Grade
        {
            get { return PVILink.Grade; }
            set
            {
                if (value != PVILink.Grade)
                {
                    PVILink.Grade = value;
                    OnPropertyChanged("Grade");
                }
            }
        }
        public double Elevation
        {
            get { return PVILink.Elevation; }
            set
            {
                if (value != PVILink.Elevation)
                {
                    PVILink.Elevation = value;
                    OnPropertyChanged("Elevation");
                }
            }
        }

        /// <summary>
        /// The sender is always this instance, because the handler is attached only to its own
        /// event.
        /// </summary>
        private void OnPVILinkEdited(object sender, PropertyChangedEventArgs e)
        {
            ((PVILinkViewModel)sender).PVILink.Edited = true;
        }
    }

}

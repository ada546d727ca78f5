/*
 * Holds the state of the PVI link editor: an alignment/profile selector, the PVILinks set for the
 * profile being shown, and a cache of every set built so far. When the selector's profile changes,
 * the cached set for that profile is reused (matched by ObjectId) or a new one is built and
 * cached. Edits made under other profiles therefore persist across switches. WritePVILinksCommand
 * walks the whole cache and writes only the links marked as edited.
 */
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using AlignmentProfileSelectorViewModel = PrivaNex.EvdeTix.General.Objects.UserControls.AlignmentProfileSelector.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel
{
    public class MainWindowViewModel : ViewModelBase
    {

        public AlignmentProfileSelectorViewModel Vm { get; set; }

        private PVILinkViewModel _selectedPVILink;
        public PVILinkViewModel SelectedPVILink
        {
            get { return _selectedPVILink; }
            set
            {
                if (value != _selectedPVILink)
                {
                    _selectedPVILink = value;
                    this.OnPropertyChanged("SelectedPVILink");
                }
            }
        }

        /// <summary>
        /// One PVILinks per profile visited; sets are only ever added, never removed.
        /// </summary>
        readonly List<PVILinks> PVILinksList = new List<PVILinks>();

        private PVILinks _pviLinks;
        public PVILinks PVILinks
        {
            get { return _pviLinks; }
            set
            {
                _pviLinks = value;
                this.OnPropertyChanged("PVILinks");
            }
        }

        private RelayCommand _writePVILinksCommand;
        public RelayCommand WritePVILinksCommand
        {
            get { return _writePVILinksCommand; }
            set
            {
                _writePVILinksCommand = value;
                this.OnPropertyChanged("WritePVILinksCommand");
            }
        }


        public MainWindowViewModel()
        {
            Vm = new AlignmentProfileSelectorViewModel();
            Vm.PropertyChanged += OnAlignmentOrProfileVMChanged;
            
            // The first set is built from the selector's starting alignment and profile and reads
            // that profile's PVIs, so a profile must already be selected.
            PVILinks = new PVILinks(Vm.Alignment, Vm.Profile);
            PVILinksList.Add(PVILinks);
            this.WritePVILinksCommand = new RelayCommand(param => this.WritePVILinks());

        }
        private void OnAlignmentOrProfileVMChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only profile changes are handled; changing the alignment alone leaves the current
            // set in place until a profile is chosen.
            if (e.PropertyName == "Profile")
            {
                if (((AlignmentProfileSelectorViewModel)sender).Profile != null)
                {
                    bool found = false;
                    foreach (PVILinks pviLinks in PVILinksList)
                        if (pviLinks.LinkProfile.ObjectId == Vm.Profile.ObjectId)
                        {
                            PVILinks = pviLinks;
                            found = true;
                            break;
                        }
                    if (!found)
                    {
                        PVILinks = new PVILinks(Vm.Alignment, Vm.Profile);
                        PVILinksList.Add(PVILinks);
                    }
                }
            }
        }

        private void WritePVILinks()
        {
            // Covers every cached set, not just the one currently shown.
            foreach (PVILinks linkList in PVILinksList)
                foreach (PVILinkViewModel pviLink in linkList)
                {
                    if (pviLink.PVILink.Edited)
                    {
                        pviLink.PVILink.UpdateXRecord();
                    }
                }

        }

    }

    
}

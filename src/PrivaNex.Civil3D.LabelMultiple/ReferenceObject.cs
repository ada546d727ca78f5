/*
 * Holds one reference text component of a label style, its text and its referenced object type, as
 * a bindable view-model. It also holds the sorted names of drawing objects the component could
 * point to. The constructor fills Objects right away with alignment names, profile names across
 * all alignments, or surface names, depending on Type. Any other type leaves the list empty.
 * Objects and Name raise change notifications; Text and Type do not.
 */
using System.Collections.ObjectModel;
using PrivaNex.Civil3D.Objects;
using PrivaNex.WPF;
using PrivaNex.WPF.ViewModel;

namespace PrivaNex.Civil3D.LabelMultiple
{
    public class ReferenceObject : ViewModelBase
    {
        private ObservableCollection<string> _objects;
        private string _name;

        public string Text { get; set; }
        public string Type { get; set; }

        public ObservableCollection<string> Objects
        {
            get { return _objects; }
            set
            {
                _objects = value;
                OnPropertyChanged("Objects");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ReferenceObject(string text, string type)
        {
            Text = text;
            Type = type;
            getObjects();
        }

        private void getObjects()
        {
            // A new collection is assigned first, so bound views are told the list was replaced.
            Objects = new ObservableCollection<string>();

            Alignments alignments = new Alignments();
            switch (Type)
            {
                case "Alignment":
                foreach (var alignment in alignments)
                {
                    Objects.Add(alignment.Name);
                }
                    break;
                // Profiles from every alignment go into one list, so a name used on two alignments
                // appears twice.
                case "Profile":
                foreach (var alignment in alignments)
                {
                    Profiles profiles = new Profiles(alignment);
                    foreach (var profile in profiles)
                    {
                        Objects.Add(profile.Name);
                    }
                }
                    break;
                case "Surface":
                    // Reading surface names needs a locked document and a transaction, unlike the
                    // alignment and profile cases.
                    var surfaces = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.GetSurfaceIds();
                    using (AutoCAD.Active.Document.LockDocument())
                    {
                        using (var trans = AutoCAD.Active.Database.TransactionManager.StartTransaction())
                        {
                            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId surfaceId in surfaces)
                            {
                                using (var surface = (Autodesk.Civil.DatabaseServices.Surface)trans.GetObject(surfaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead))
                                {
                                    Objects.Add(surface.Name);
                                }
                            }
                            trans.Commit();
                        }
                    }
                    break;
            }
            //Sort the list alphabetically
            ListExtension.BubbleSort(Objects);
        }
    }
}

/*
 * Loads the label settings record from a named drawing dictionary entry and writes it back on
 * request. It exposes the record's values next to the live Civil 3D station-offset label styles
 * and marker styles. Construction reads the record first and then runs GetData, which needs
 * XRecord because it may reset the stored marker name. The label style is stored as handle text
 * and resolved on every read by a recursive tree search; the marker style is stored by name.
 * CreateLabelStyle either reuses the style with the fixed name or builds it with station and
 * elevation text, then reloads the collections.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.Civil3D.Styles;
using PrivaNex.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.WPF.ViewModel;
using Style = PrivaNex.Civil3D.Styles.Data.Style;

namespace PrivaNex.Civil3D.LabelMultiple.Settings
{
    public class Settings
    {
        private SettingsDictionary _settingsDict;

        /// <summary>
        /// The getter searches the whole style tree on every read, so LabelStyleId and IsNull each
        /// repeat that search. The setter dereferences value, so it needs a non-null style.
        /// </summary>
        public Style LabelStyle {
            get { return GetLabelStyle(XRecord.LabelStyle, LabelStyleCollection); }
            set { XRecord.LabelStyle = value.Handle.ToString(); }
        }

        public string MarkerStyle { get { return XRecord.MarkerStyle; } }
        public ObjectId LabelStyleId { get { return LabelStyle == null ? ObjectId.Null : LabelStyle.ObjectId; } }

        public ObjectId MarkerStyleId
        {
            // Matches by exact name and takes the first match. A name that is not in the
            // collection gives ObjectId.Null.
            get { return MarkerStyleCollection.Exists(s => s.Name == MarkerStyle) ? MarkerStyleCollection.Find(s => s.Name == MarkerStyle).ObjectId : ObjectId.Null; }
        }

        public bool RotateLabels { get { return XRecord.RotateLabels; } }
        public double CorridorWidth { get { return XRecord.CorridorWidth; } }
        /// <summary>
        /// True when the stored handle resolves to no style, or to a style whose ObjectId is null.
        /// </summary>
        public bool IsNull { get {  if (LabelStyle == null || LabelStyleId == ObjectId.Null) return true; else return false; } }

        public Collection LabelStyleCollection { get; set; }
        public Collection MarkerStyleCollection { get; set; }
        public XRecord XRecord { get; protected set; }

        /// <summary>
        /// Fixed name, used both to detect and to create this command's own label style.
        /// </summary>
        public string LabelStyleName = "CALTANOR Station Elevation";
        public ObservableCollection<string> MarkerStyles { get; set; }



        public Settings()
        {
            // This order matters: GetData reads and may overwrite XRecord.MarkerStyle, so the
            // record must be loaded first.
            readSettings();
            GetData();
        }

        public void GetData()
        {
            // Both collections are rebuilt from the active document on every call and replace the
            // earlier ones.
            LabelStyleCollection = new Collection(AutoCAD.Active.Document, CivilApplication.ActiveDocument.Styles.LabelStyles.AlignmentLabelStyles.StationOffsetLabelStyles);
            MarkerStyleCollection = new Collection(AutoCAD.Active.Document, CivilApplication.ActiveDocument.Styles.MarkerStyles);

            MarkerStyles = new ObservableCollection<string>();

            MarkerStyles.Add("<none>");

            foreach (var m in MarkerStyleCollection)
            {
                MarkerStyles.Add(m.Name);
            }

            MarkerStyles.BubbleSort();

            // If the stored marker name is no longer listed, it falls back to the entry that
            // sorted first. The record changes in memory only, until WriteSettings.
            if (!MarkerStyles.Contains(XRecord.MarkerStyle)) XRecord.MarkerStyle = MarkerStyles[0];
        }

       



        /// <summary>
        /// Depth-first: each style's handle text is compared before its children are searched, so
        /// the first match in pre-order is returned. A handle that matches nothing, including a
        /// null handle, gives null.
        /// </summary>
        public Style GetLabelStyle(string handle, List<Style> collection)
        {


            foreach (var s in collection)
            {
                if (s.Handle.ToString() == handle)
                {
                    return s;

                }

                var style = GetLabelStyle(handle, s.Children);

                if (style != null) return style;
            }

            return null;
        }






        private void readSettings()
        {
            // The entry is named by a dictionary name and a key name. The result buffer read from
            // Data is disposed once the record has been deserialized.
            _settingsDict = new SettingsDictionary("EVDETIX_SETTINGS", "LABEL_MULTIPLE_SETTINGS");

            using (var rb = _settingsDict.Data)
            {
                // A missing entry, data that fails to deserialize, and data of another type all
                // fall back to a default record.
                if (rb != null)
                {
                    try
                    {
                        // A stored object of another type also gets the defaults.
                        XRecord = Serialization.DeSerializeXrecordData(rb) as XRecord ?? new XRecord();
                    }
                    catch
                    {
                        XRecord = new XRecord();
                    }
                }
                else
                {
                    XRecord = new XRecord();
                }
            }   
        }

        public void WriteSettings()
        {
            // Replaces the stored data with the current record. Edits made through the properties
            // are kept only once this runs.
            _settingsDict.Data = Serialization.SerializeXrecordData(XRecord);
        }

        public void CreateLabelStyle()
        {
            var doc = CivilApplication.ActiveDocument;
            
            // When a style with the fixed name already exists, the user is told and that style is
            // selected instead of adding another.
            if (LabelStyleCollection.Exists(s => s.Name == LabelStyleName))
            {
                var str = string.Format("Label style '{0}' already exists.", LabelStyleName);
                MessageBox.Show(str, "Label Style Already Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                LabelStyle = LabelStyleCollection.Find(s => s.Name == LabelStyleName);

            }
            else
            {


                // If anything throws before Commit, the transaction is disposed without committing
                // and the new style is rolled back.
                using (AutoCAD.Active.Document.LockDocument())
                using (var tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
                {
                    var id = doc.Styles.LabelStyles.AlignmentLabelStyles.StationOffsetLabelStyles.Add(LabelStyleName);

                    using (var ls = tr.GetObject(id, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Styles.LabelStyle)
                    {
                        // Removes the component named "Station Offset" from the new style before
                        // the two text components are added.
                        ls.RemoveComponent("Station Offset");

                        var sid = ls.AddComponent("Station", LabelStyleComponentType.Text);
                        // The elevation text is a reference-text component, so its value is read
                        // from a profile rather than from the alignment.
                        var elid = ls.AddReferenceTextComponent("Elevation", ReferenceTextComponentSelectedType.ProfileElevation);

                        using (var station = tr.GetObject(sid, OpenMode.ForWrite) as LabelStyleTextComponent)
                        using (var elevation = tr.GetObject(elid, OpenMode.ForWrite) as LabelStyleReferenceTextComponent)
                        {
                            // Both texts share a middle-center anchor. The station text attaches
                            // at its bottom-left with a positive Y offset, and the elevation text
                            // attaches at its top-left with the negative of that offset, so the
                            // two lines sit on either side of the anchor.
                            station.General.AnchorLocation.Value = AnchorPointType.MiddleCenter;
                            station.Text.Attachment.Value = LabelTextAttachmentType.BottomLeft;
                            station.Text.XOffset.Value = 0.00833333333333333333333333333333;
                            station.Text.YOffset.Value = 0.00208333333333333333333333333333;
                            station.Text.Contents.Value = "STA <[Station Value(Uft|FS|P2|RN|AP|Sn|TP|B2|EY|W0|OF)]>";

                            elevation.General.AnchorLocation.Value = AnchorPointType.MiddleCenter;
                            elevation.Text.Attachment.Value = LabelTextAttachmentType.TopLeft;
                            elevation.Text.XOffset.Value = 0.00833333333333333333333333333333;
                            elevation.Text.YOffset.Value = -0.00208333333333333333333333333333;
                            elevation.Text.Contents.Value = "TC <[Profile Elevation(Uft|P2|RN|AP|GC|UN|Sn|OF)]>";

                        }
                    }

                    tr.Commit();
                }

                // Reloads the collections so that the new style is in LabelStyleCollection before
                // Find. This also rebuilds MarkerStyles.
                GetData();
                LabelStyle = LabelStyleCollection.Find(s => s.Name == LabelStyleName);
            }
        }
    }
}

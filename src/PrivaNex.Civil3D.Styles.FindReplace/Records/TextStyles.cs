/*
 * Collects text-style settings from the document's default label-style settings and from every
 * Civil 3D style into Property records, with the filter and replace support inherited from
 * Properties. The constructor first scans CivilDocument.Styles.LabelStyles, then walks each
 * category's styles. Each style gets its own document lock and read transaction, and child styles
 * are handled recursively. As in Blocks, the records are copied into RecordsUnfiltered at the end,
 * and the value constructors filter against that snapshot.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD;
using PrivaNex.WPF;
using Autodesk.Civil;

namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
    ///<summary>
    /// TextStyles
    ///</summary>
    public partial class TextStyles: Properties
    {
        ///<summary>
        /// Constructor
        ///</summary>
        public TextStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, CivilDocument civilDocument) : base(acadDocument, civilDocument)
        {
            ProgressMeter pm = new ProgressMeter();
            // One extra step for the default-settings pass, which runs before the style loop and
            // advances the meter once.
            pm.SetLimit(Categories.StyleCount + 1);  // Plus 1 for the Default Style
            pm.Start("Scanning Civil 3D Styles");
            // The default settings are searched with a null path, so their recorded paths begin
            // with a dot.
            LookForDefaultTextStyle(CivilDocument.Styles.LabelStyles,null);
            pm.MeterProgress();
            foreach (Data.Category category in Categories.Flattened)
            {
                foreach (Data.Style style in category.StyleCollection)
                {
                    scanStyle(style);
                    pm.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            pm.Stop();
            pm.Dispose();
            // Taken after both passes, so filtering and RemoveFilter cover the default settings as
            // well as every scanned style.
            RecordsUnfiltered = new List<Property>(this);
        }
        ///<summary>
        /// TextStyles
        ///</summary>
        public TextStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, CivilDocument civilDocument, string value) : this(acadDocument, civilDocument)
        {
            // Runs against the snapshot just taken; a null or blank value throws
            // ArgumentException.
            Filter(value);
        }
        ///<summary>
        /// 
        /// Constructor
        ///</summary>
        public TextStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument) : this(acadDocument,CivilApplication.ActiveDocument)
        {
        }
        ///<summary>
        /// Constructor
        ///</summary>
        public TextStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, string value) : this(acadDocument,CivilApplication.ActiveDocument,value)
        {

        }
        /// <summary>
        /// Same lock and transaction pattern as Blocks, but each style gets only the text-style
        /// property search, with no label-component or slope-pattern passes.
        /// </summary>
        private void scanStyle(PrivaNex.Civil3D.Styles.Data.Style style)
        {
            using (AutoCAD.Active.Document.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
            using (StyleBase styleBase = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
            {
                LookForTextStyleProperty(style,styleBase,null);
                // Child styles are scanned inside the parent's open transaction with their own
                // nested lock and transaction, and they add no progress steps.
                if (style.Children.Count > 0)
                {
                    foreach (PrivaNex.Civil3D.Styles.Data.Style childStyle in style.Children)
                    {
                        scanStyle(childStyle);
                    }
                }
                tr.Commit();
            }
        }
    }
}

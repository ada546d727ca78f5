/*
 * Collects the block-name settings found in every Civil 3D style of a document into a list of
 * Property records, which the inherited Properties members can then filter and replace. The
 * constructor walks each category's styles. For each style it opens a document lock and a read
 * transaction, and a reflection walk over the style object records properties named
 * MarkerSymbolName, SymbolBlockName, AutoCADBlockSymbolBlockName or MultiViewBlockSymbolBlockName.
 * The walk follows ObjectIds of label styles and marker styles, and label styles and slope pattern
 * styles get extra component passes. After the scan, a snapshot goes into RecordsUnfiltered, and
 * the constructors that take a value then filter against it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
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
    /// Blocks
    ///</summary>
    public class Blocks: Properties
    {
        ///<summary>
        /// Constructor
        ///</summary>
        public Blocks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, CivilDocument civilDocument) : base(acadDocument, civilDocument)
        {
            ProgressMeter pm = new ProgressMeter();
            // The meter advances once per style listed in a category's StyleCollection, so child
            // styles scanned recursively inside scanStyle add no steps beyond StyleCount.
            pm.SetLimit(Categories.StyleCount);
            pm.Start("Scanning Civil 3D Styles");
            foreach (Data.Category category in Categories.Flattened)
            {
                foreach (Data.Style style in category.StyleCollection)
                {
                    scanStyle(style);
                    pm.MeterProgress();
                    // Pumps the Windows message queue between styles so the progress meter can
                    // repaint during a long scan.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            pm.Stop();
            pm.Dispose();
            // The snapshot must be taken after scanning and before any Filter call, because Filter
            // and RemoveFilter rebuild the visible list only from RecordsUnfiltered; the value
            // constructors chain to this one first, which keeps that order.
            RecordsUnfiltered = new List<Property>(this);
        }
        ///<summary>
        /// Constructor
        ///</summary>
        public Blocks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, CivilDocument civilDocument, string value) : this(acadDocument, civilDocument)
        {
            // Each Filter call matches against the full snapshot; a null or blank value throws
            // ArgumentException.
            Filter(value);
        }
        ///<summary>
        /// 
        /// Constructor
        ///</summary>
        public Blocks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument) : this(acadDocument,CivilApplication.ActiveDocument)
        {
        }
        ///<summary>
        /// Constructor
        ///</summary>
        public Blocks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, string value) : this(acadDocument,CivilApplication.ActiveDocument,value)
        {
        }
        /// <summary>
        /// Every call takes its own document lock and transaction; a recursive call for a child
        /// style nests another lock and transaction inside the parent's, which stay open until the
        /// child returns.
        /// </summary>
        private void scanStyle(PrivaNex.Civil3D.Styles.Data.Style style)
        {
            using (AutoCAD.Active.Document.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
            using (StyleBase styleBase = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
            {
                // A null starting path makes the recorded paths begin with a dot, for example a
                // SymbolBlockName property directly on the style gets the path ".SymbolBlockName".
                LookForBlockProperty(style,styleBase,null);
                if (styleBase is Autodesk.Civil.DatabaseServices.Styles.LabelStyle)
                {
                    // The slope pattern check that follows is a separate if, so a style is tested
                    // against both kinds independently.
                    LookForComponents(style,styleBase,"BlockName");
                }if (styleBase is SlopePatternStyle)
                {
                    LookForSlopePatternComponent(style);
                }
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
        ///<summary>
        /// LookForBlockProperty
        ///</summary>
        ///<param name="data"></param>
        ///<param name="path"></param>
        private void LookForBlockProperty(PrivaNex.Civil3D.Styles.Data.Style style, object data, string path)
        {
            Type type = data.GetType();
            // GetProperties with DeclaredOnly returns only members declared on the exact type, so
            // for objects whose base type is named MarkerStyleBase or StructureStyleOptionBase the
            // base type is inspected instead.
            if (data.GetType().BaseType.Name == "MarkerStyleBase" || data.GetType().BaseType.Name == "StructureStyleOptionBase")
            {
                type = data.GetType().BaseType;
            }
            // Values that are not classes, such as enums and structs like ObjectId, end this
            // branch of the walk.
            if (!type.IsClass){return;}
            PropertyInfo[] properties = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo propertyInfo in properties)
            {
                // Regular fields
                if (propertyInfo.Name == "MarkerSymbolName" || propertyInfo.Name == "SymbolBlockName" || propertyInfo.Name == "AutoCADBlockSymbolBlockName" || propertyInfo.Name == "MultiViewBlockSymbolBlockName")
                {
                    // The matching property is recorded together with the object that owns it, so
                    // a later Replace can set it on that object; it is not descended into.
                    Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,data,propertyInfo,path + "." + propertyInfo.Name, Property.CollectionMethodEnum.Property));
                }
                else
                {
                    try
                    {
                        // Every other property is read and walked; a null value makes the
                        // recursive call throw at GetType, and that exception, like any getter
                        // failure, is swallowed so the rest of the scan goes on.
                        object childData = propertyInfo.GetValue(data, null);
                        LookForBlockProperty(style, childData, path + "." + propertyInfo.Name);
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
                // ObjectID's
                if (propertyInfo.Name.EndsWith("LabelStyleId"))
                {
                    try
                    {
                        // Properties whose names end in LabelStyleId hold an ObjectId. The label
                        // style it refers to is searched for BlockName components. A value that is
                        // not an ObjectId fails the cast and is skipped.
                        Autodesk.Civil.DatabaseServices.Styles.LabelStyle labelStyle = Utilities.GetLabelStyle((ObjectId)propertyInfo.GetValue(data,null));
                        LookForComponents(style,labelStyle,"BlockName");
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
                // Matches any name ending in MarkerStyleId and also names such as
                // MarkerStyleAtMainBaselineId, which start with MarkerStyle and end with Id.
                if (propertyInfo.Name.EndsWith("MarkerStyleId") || (propertyInfo.Name.StartsWith("MarkerStyle") && propertyInfo.Name.EndsWith("Id")))
                {
                    try
                    {
                        Autodesk.Civil.DatabaseServices.Styles.MarkerStyle markerStyle = Utilities.GetMarkerStyle((ObjectId)propertyInfo.GetValue(data, null));
                        // The referenced marker style is walked with this same method under the
                        // current path, so matching block-name fields inside it are recorded.
                        LookForBlockProperty(style, markerStyle, path + "." + propertyInfo.Name);
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
            }
        }
        ///<summary>
        /// LookForSlopePatternComponent
        ///</summary>
        ///<param name="style"></param>
        private void LookForSlopePatternComponent(PrivaNex.Civil3D.Styles.Data.Style style)
        {
            // Opens a second lock and transaction nested inside the ones scanStyle still holds for
            // the same style.
            using (AutoCAD.Active.Document.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
            using (SlopePatternStyle slopePatternStyle = tr.GetObject(style.ObjectId, OpenMode.ForRead) as SlopePatternStyle)
            {
                for (int i=0;i<slopePatternStyle.Count;i++)
                {
                    SlopePatternComponent slopePatternComponent = slopePatternStyle[i];
                    // Each component's SlopeLineSymbol is scanned only for a declared BlockName
                    // property.
                    PropertyInfo[] properties = slopePatternComponent.SlopeLineSymbol.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                    foreach (PropertyInfo propertyInfo in properties)
                    {
                        if (propertyInfo.Name == "BlockName")
                        {
                            // All components share the fixed path "SlopeLineSymbol.BlockName", so
                            // a style with three components yields three records with the same
                            // path that differ only in their Data object.
                            Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,slopePatternComponent.SlopeLineSymbol,propertyInfo,"SlopeLineSymbol.BlockName",Property.CollectionMethodEnum.SlopePatternComponent));
                        }
                    }
                }
                tr.Commit();
            }
        }
    }
}

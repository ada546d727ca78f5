/*
 * Represents one setting found in a style: the style, the object that owns the property, its
 * PropertyInfo, a dotted path and a tag saying how it was collected. Value reads the setting in
 * one of two ways. Civil 3D wrapper types, recognized by type name, give the Value of the object
 * the property returns; any other type gives the property itself, and a failed read yields null.
 * Replace first opens the style, and for intersection and assembly styles their marker styles too,
 * for write in the caller's transaction. It then either clears the wrapper's override flag and
 * sets its Value, or sets the property directly. The wrapper is fetched again through nestedData
 * on every access rather than cached.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
    ///<summary>
    /// Property
    ///</summary>
    public class Property
    {
        ///<summary>
        /// Style
        ///</summary>
        public PrivaNex.Civil3D.Styles.Data.Style 
            Style {get; protected set;}
        ///<summary>
        /// Path
        ///</summary>
        public string 
            Path {get; protected set;}
        ///<summary>
        /// Data
        ///</summary>
        public object 
            Data {get; protected set;}
        ///<summary>
        /// PropertyInfo
        ///</summary>
        public PropertyInfo 
            PropertyInfo {get; protected set;}
        ///<summary>
        /// CollectionMethod
        ///</summary>
        public CollectionMethodEnum 
            CollectionMethod {get; protected set;}
        ///<summary>
        /// Type
        ///</summary>
        public Type Type
        {
            // The runtime type of Data, not PropertyInfo.DeclaringType; every late-bound call on
            // Data goes through it.
            get {return Data.GetType();}
        }
        ///<summary>
        /// Value
        ///</summary>
        public object Value
        {
            get 
            {
                // Wrapper types are recognized by name; "PropertyEnum`1" is the runtime name of
                // the generic PropertyEnum<T>.
                if (PropertyInfo.PropertyType.Name == "PropertyString" || PropertyInfo.PropertyType.Name == "PropertyLayer" || PropertyInfo.PropertyType.Name == "PropertyColor" || PropertyInfo.PropertyType.Name == "PropertyLinetype" || PropertyInfo.PropertyType.Name == "PropertyEnum`1" || PropertyInfo.PropertyType.Name == "PropertyBoolean")
                {
                    return getValueValue();
                }
                try
                {
                    return getValue();
                }
                catch (Exception)
                {
                    return null;
                }
                
            }
        }
        ///<summary>
        /// getValueValue - Returns Value.Value
        ///</summary>
        ///<returns></returns>
        [HandleProcessCorruptedStateExceptions]
        private object getValueValue()
        {
            // The HandleProcessCorruptedStateExceptions attribute lets this catch also handle
            // corrupted-state exceptions such as access violations, so a failed read returns null
            // instead of ending the process.
            try
            {
                // nestedData invokes the property getter on Data again, and this call then reads
                // Value from the wrapper it returns.
                return nestedData.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, nestedData, null); 
            }
            catch (Exception)
            {
                return null;
            }
        }
        ///<summary>
        /// getValue - Returns PropertyInfo value
        ///</summary>
        ///<returns></returns>
        [HandleProcessCorruptedStateExceptions]
        private object getValue()
        {
            try
            {
                return Type.InvokeMember(PropertyInfo.Name, BindingFlags.GetProperty, null, Data, null);
            }
            catch (Exception)
            {
                return null;
            }
        }
        ///<summary>
        /// StyleType
        ///</summary>
        public string StyleType
        {
            get
            {
                // Records created without a style report null for both StyleType and StyleName.
                if (Style != null) return Style.Type.Name;
                return null;
               
            }
        }
        ///<summary>
        /// StyleName
        ///</summary>
        public string StyleName
        {
            get
            {
                return Style != null ? Style.Name : null;
               
            }
        }
        ///<summary>
        /// IsOverridable
        ///</summary>
        private bool IsOverridable
        {
            get
            {
                // Read by late binding; the cast to bool throws if the wrapper lacks the member or
                // returns something other than a bool.
                return (bool)nestedData.GetType().InvokeMember("IsOverridable", BindingFlags.GetProperty, null, nestedData, null);
            }
        }
        ///<summary>
        /// Overridden
        ///</summary>
        private bool Overridden
        {
            get
            {
                return (bool)nestedData.GetType().InvokeMember("Overridden", BindingFlags.GetProperty, null, nestedData, null);
            }
            set
            {
                nestedData.GetType().InvokeMember("Overridden", BindingFlags.SetProperty, null, nestedData, new object[]{value});
            }
        }
        ///<summary>
        /// nestedData
        ///</summary>
        private object nestedData
        {
            get
            {
                // Re-invokes the getter on each access, so every use in Replace works on whatever
                // object the property returns at that moment.
                return Type.InvokeMember(PropertyInfo.Name, BindingFlags.GetProperty, null, Data, null);
            }
        }
        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="style"></param>
        ///<param name="data"></param>
        ///<param name="propertyInfo"></param>
        ///<param name="path"></param>
        ///<param name="collectionMethod"></param>
        public Property(PrivaNex.Civil3D.Styles.Data.Style style, object data, PropertyInfo propertyInfo, string path, CollectionMethodEnum collectionMethod)
        {
            // Arguments are stored as given, with no checks; Value and Replace later rely on
            // PropertyInfo and Data being non-null.
            Style = style;
            Data = data;
            Path = path;
            PropertyInfo = propertyInfo;
            CollectionMethod = collectionMethod;
        }
        ///<summary>
        /// Replace
        ///</summary>
        ///<param name="transaction"></param>
        ///<param name="newValue"></param>
        public void Replace(Document acadDocument, Autodesk.AutoCAD.DatabaseServices.Transaction transaction, object newValue)
        {
            // With the style
            if (Style != null)
            {
                // Opens the owning style for write in the caller's transaction before any of its
                // settings are changed.
                openStylesForWrite(transaction);
            }
            // With the Data Object
            if (Type == typeof(Autodesk.Civil.DatabaseServices.Styles.LabelStyleBase.BaseDraggedStateComponents))
            {
                // For the dragged-state components of a label style, a replacement is dropped when
                // DisplayType is NoDisplay.
                Autodesk.Civil.PropertyEnum<Autodesk.Civil.LabelContentDisplayType> displayType = 
                    (Autodesk.Civil.PropertyEnum<Autodesk.Civil.LabelContentDisplayType>)Data.GetType().InvokeMember("DisplayType", BindingFlags.GetProperty,null,Data,null);
                if (displayType.Value == Autodesk.Civil.LabelContentDisplayType.NoDisplay) return; 
            }

            if (PropertyInfo.PropertyType.Name == "PropertyString" 
                || PropertyInfo.PropertyType.Name == "PropertyLayer" 
                || PropertyInfo.PropertyType.Name == "PropertyColor" 
                || PropertyInfo.PropertyType.Name == "PropertyLinetype" 
                || PropertyInfo.PropertyType.Name == "PropertyEnum`1"
                || PropertyInfo.PropertyType.Name == "PropertyBoolean")
            {
                // The override flag of an overridable wrapper is cleared even when the value then
                // matches and the write is skipped.
                if (IsOverridable)
                {
                    nestedData.GetType().InvokeMember("Overridden", BindingFlags.SetProperty, null, nestedData, new object[]{false});
                }
                object oldValue = nestedData.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, nestedData, null); 
                // Skips the write when the value already matches; a null stored value is written
                // over.
                if (!Equals(oldValue, newValue))
                {
                    nestedData.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, nestedData, new object[]{newValue});
                }
            }
            else
            {
                // Properties that are not wrappers are set directly on Data, and an unsuitable
                // newValue type makes this call throw back to the batch.
                Type.InvokeMember(PropertyInfo.Name, BindingFlags.SetProperty,null,Data,new object[]{newValue});
            }
        }
        ///<summary>
        /// openStylesForWrite
        ///</summary>
        ///<param name="tr"></param>
        private void openStylesForWrite(Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            // The style's kind is detected by the text of its ToString ending in IntersectionStyle
            // or AssemblyStyle.
            StyleBase styleBase = tr.GetObject(Style.ObjectId, OpenMode.ForWrite) as StyleBase;
            if (styleBase.ToString().EndsWith("IntersectionStyle"))
            {
                tr.GetObject(((IntersectionStyle)styleBase).MarkerStyleId, OpenMode.ForWrite);
            }
            if (styleBase.ToString().EndsWith("AssemblyStyle"))
            {
                // An assembly style opens five referenced marker styles for write, one for each
                // MarkerStyleAt… id.
                tr.GetObject(((AssemblyStyle)styleBase).MarkerStyleAtAssemblyOriginId, OpenMode.ForWrite);
                tr.GetObject(((AssemblyStyle)styleBase).MarkerStyleAtMainBaselineId, OpenMode.ForWrite);
                tr.GetObject(((AssemblyStyle)styleBase).MarkerStyleAtMainBaselineOriginId, OpenMode.ForWrite);
                tr.GetObject(((AssemblyStyle)styleBase).MarkerStyleAtOffsetBaselineId, OpenMode.ForWrite);
                tr.GetObject(((AssemblyStyle)styleBase).MarkerStyleAtOffsetBaselineOriginId, OpenMode.ForWrite);
            }
        }
        ///<summary>
        /// CollectionMethodEnum
        ///</summary>
        public enum CollectionMethodEnum
        {
            /// <summary>
            /// Blocks tags its records Property or SlopePatternComponent, LookForProperty always
            /// uses Property, and LookForMethod uses whatever tag its caller passes.
            /// </summary>
            BandStyleProperty,
            CommandSetting,
            LabelStyleComponent,
            LabelStyleDefault,
            LayerMethod,
            ObjectLayer,
            Property,
            SlopePatternComponent,
            ColorMethod,
            LinetypeMethod,
            PlotStyleMethod 
        }
    }
}

/*
 * Holds the Property records shared by the style scanners, along with the document, its Civil
 * document, the style categories built from them and an unfiltered snapshot of every record found.
 * Two reflection searches add records. LookForMethod calls each method returning a DisplayStyle
 * once for every enum value its parameters accept. LookForProperty walks an object's property
 * graph for one property name. The Filter overloads and RemoveFilter clear the list and refill it
 * from RecordsUnfiltered, so a subclass must set that snapshot before calling them. Replace writes
 * one new value into every record of a list inside a single transaction, committing all of the
 * writes or none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD;
using PrivaNex.WPF;
using Autodesk.Civil;

namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
    public partial class Properties : List<Property>
    {
        ///<summary>
        /// AcadDocument
        ///</summary>
        internal Document AcadDocument
        {get;set;}
        ///<summary>
        /// CivilDocument
        ///</summary>
        internal CivilDocument CivilDocument
        {get;set;}
        ///<summary>
        /// Categories
        ///</summary>
        public PrivaNex.Civil3D.Styles.Data.Categories Categories
        {get;protected set;}
        ///<summary>
        /// RecordsUnfiltered
        ///</summary>
        internal List<Property> RecordsUnfiltered
        {get;set;}
        
        ///<summary>
        /// Constructor
        ///</summary>
        public Properties(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, CivilDocument civilDocument)
        {
            AcadDocument = acadDocument;
            CivilDocument = civilDocument;
            // Built in the base constructor so that derived constructor bodies can already use
            // Categories.StyleCount and Categories.Flattened.
            Categories = new PrivaNex.Civil3D.Styles.Data.Categories(AcadDocument,CivilDocument);
        }
        ///<summary>
        /// LookForMethod
        ///</summary>
        ///<param name="style"></param>
        ///<param name="data"></param>
        ///<param name="type"></param>
        ///<param name="propertyName"></param>
        ///<param name="collectionMethod"></param>
        public void LookForMethod(PrivaNex.Civil3D.Styles.Data.Style style, object data, Type type, string propertyName, Property.CollectionMethodEnum collectionMethod)
        {
            // Only public instance methods declared on the given type itself are considered, and
            // only those whose return type is named DisplayStyle.
            MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (MethodInfo method in methods)
            {
                if (method.ReturnType.Name == "DisplayStyle")
                {
                    ParameterInfo[] parms = method.GetParameters();
                    foreach (ParameterInfo parm in method.GetParameters())
                    {
                        Type parmType = parm.ParameterType;
                        // The public static fields of a parameter type are its enum members, so
                        // the method is called once for each value the parameter can take.
                        FieldInfo[] fields = parmType.GetFields(BindingFlags.Public | BindingFlags.Static);
                        foreach (FieldInfo field in fields)
                        {
                            // For a static field the target argument is ignored, so this returns
                            // the member's value.
                            object value = field.GetValue(field);
                            // The following checks skip these named values for style types ending
                            // in HorizontalGeometryBandStyle or MassHaulViewStyle, comparing by
                            // the value's ToString text.
                            if (style.Type.Name.EndsWith("HorizontalGeometryBandStyle") && value.ToString() == "SpiralCurvature")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("HorizontalGeometryBandStyle") && value.ToString() == "CurveCurvature")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("HorizontalGeometryBandStyle") && value.ToString() == "TangentCurvature")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "GridAtSampleLineStations")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxisTicksMinor")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxisTicksMajor")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxisAnnotationMinor")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxisAnnotationMajor")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxisTitle")
                            {
                                continue;
                            }
                            if (style.Type.Name.EndsWith("MassHaulViewStyle") && value.ToString() == "MiddleAxis")
                            {
                                continue;
                            }
                            try
                            {
                                // A method Foo called with value Bar, where propertyName is Color,
                                // yields the path "Foo.Bar.Color". A failed invoke, a null result
                                // or a missing property throws inside this try, and no record is
                                // added.
                                object childData = method.Invoke(data, new object[]{value});
                                PropertyInfo childPropertyInfo = childData.GetType().GetProperty(propertyName);
                                Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,childData,childPropertyInfo,method.Name + "." + value + "." + childPropertyInfo.Name,collectionMethod));
                            }
                            catch 
                            {
                                // Can't decipher property
                            }
                        }
                    }
                    // A DisplayStyle method without parameters is called once with no arguments,
                    // except for style types ending in TableStyle. This call is outside any try,
                    // so its exceptions reach the caller, and its path has the form
                    // "Method.Property".
                    if (!parms.Any() && !style.Type.Name.EndsWith("TableStyle"))
                    {
                        object returnData = method.Invoke(data, null);
                        PropertyInfo propertyInfo = returnData.GetType().GetProperty(propertyName);
                        Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,returnData,propertyInfo,method.Name + "." + propertyInfo.Name,collectionMethod));
                    }
                }
            }
        }
        ///<summary>
        /// LookForProperty
        ///</summary>
        ///<param name="data"></param>
        ///<param name="propertyName"></param>
        public void LookForProperty(PrivaNex.Civil3D.Styles.Data.Style style, object data, string path, string propertyName)
        {
            // Works like the block-name walk in Blocks but with a name chosen by the caller. It
            // follows only LabelStyleId links, and it searches the whole referenced label style
            // with this same method.
            Type type = data.GetType();
            if (!type.IsClass){return;}
            PropertyInfo[] properties = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo propertyInfo in properties)
            {
                // A property with the searched name is recorded and not descended into; every
                // other property is read and walked, and read failures and null values end their
                // branch silently.
                if (propertyInfo.Name == propertyName)
                {
                    Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,data,propertyInfo,path + "." + propertyInfo.Name, Property.CollectionMethodEnum.Property));
                }
                else
                {
                    try
                    {
                        object childData = propertyInfo.GetValue(data, null);
                        LookForProperty(style, childData, path + "." + propertyInfo.Name, propertyName);
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
                if (propertyInfo.Name.EndsWith("LabelStyleId"))
                {
                    try
                    {
                        Autodesk.Civil.DatabaseServices.Styles.LabelStyle labelStyle = Utilities.GetLabelStyle((ObjectId)propertyInfo.GetValue(data,null));
                        LookForProperty(style, labelStyle, path + "." + propertyInfo.Name, propertyName);
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
            }
        }
        public void Filter(string filter)
        {
            // A null, empty or whitespace-only pattern throws instead of clearing the list.
            if (filter == null || filter.Trim() == "")
            {
                throw new ArgumentException("Filter cannot be null.", "filter");
            }
            else
            {
                // The pattern is matched case-insensitively against each non-null value cast to
                // string, so this overload expects string-valued records; a non-string value
                // raises InvalidCastException.
                Wildcard w = new Wildcard(filter,System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Filters never stack: each call starts from the full snapshot, not from the list
                // left by the previous call.
                Clear();
                foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property property in RecordsUnfiltered)
                {
                    if (property.Value == null)
                    {
                        continue;
                    }
                    else if (w.IsMatch((string)property.Value))
                    {
                        Add(property);
                    }
                }
            }
        }
        /// <summary>
        /// Matches by Value.Equals, so a boxed enum or bool must equal the stored value exactly; a
        /// string argument binds to the wildcard overload at compile time.
        /// </summary>
        public void Filter(object filter)
        {
            if (filter == null)
            {
                throw new ArgumentException("Filter cannot be null.", "filter");
            }
            else
            {
                Clear();
                foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property property in RecordsUnfiltered)
                {
                    if (property.Value == null)
                    {
                        continue;
                    }
                    else if (property.Value.Equals(filter))
                    {
                        Add(property);
                    }
                }
            }
        }
        ///<summary>
        /// RemoveFilter
        ///</summary>
        public void RemoveFilter()
        {
            // Restores every scanned record, undoing any filter.
            Clear();
            foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property property in RecordsUnfiltered)
            {
                Add(property);
            }
        }
        ///<summary>
        /// Replace
        ///</summary>
        ///<param name="newValue"></param>
        public void Replace(object newValue)
        {
            // Acts on the currently visible list, so only records that passed the last filter are
            // changed.
            Replace(this,newValue);
        }
        ///<summary>
        /// Replace
        ///</summary>
        ///<param name="properties"></param>
        ///<param name="newValue"></param>
        public void Replace(List<PrivaNex.Civil3D.Styles.FindReplace.Records.Property> properties, object newValue)
        {
            // One lock and one transaction cover the whole batch, so all replacements commit
            // together.
            using (AcadDocument.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = AcadDocument.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property property in properties)
                    {
                        // Each record opens its own style for write within this same transaction.
                        property.Replace(AcadDocument,tr,newValue);
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    // The first failure stops the loop and is reported on the command line. The
                    // abort then rolls back every write already made in this batch.
                    AcadDocument.Editor.WriteMessage(string.Format("\nProblem Replacing Properties: {0}", ex.Message));
                    tr.Abort();
                }
            }
        }
    }
}

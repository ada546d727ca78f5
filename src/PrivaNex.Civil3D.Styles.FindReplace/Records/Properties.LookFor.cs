using System;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
    public partial class Properties
    {
        ///<summary>
        /// LookForComponents - records the property in each group (text, border, ...) of every
        /// component of a label style; any other style gives no records.
        ///</summary>
        ///<param name="style"></param>
        ///<param name="data"></param>
        ///<param name="propertyName"></param>
        public void LookForComponents(PrivaNex.Civil3D.Styles.Data.Style style, object data, string propertyName)
        {
            LabelStyle labelStyle = data as LabelStyle;
            if (labelStyle == null){return;}
            // Runs its own nested transaction while the caller's transaction is still open.
            using (AutoCAD.Active.Document.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
            {
                foreach (LabelStyleComponentType componentType in Enum.GetValues(typeof(LabelStyleComponentType)))
                {
                    foreach (ObjectId componentId in labelStyle.GetComponents(componentType))
                    {
                        object component = tr.GetObject(componentId, OpenMode.ForRead);
                        foreach (PropertyInfo group in component.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
                        {
                            try
                            {
                                // A group without the property throws on its name below and is
                                // skipped. Components of one type share the same path text.
                                object childData = group.GetValue(component, null);
                                PropertyInfo childPropertyInfo = childData.GetType().GetProperty(propertyName);
                                Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,childData,childPropertyInfo,componentType + "." + group.Name + "." + childPropertyInfo.Name,Property.CollectionMethodEnum.LabelStyleComponent));
                            }
                            catch
                            {
                                // Can't decipher property
                            }
                        }
                    }
                }
                tr.Commit();
            }
        }
        ///<summary>
        /// LookForDefaultLayerStyle
        ///</summary>
        ///<param name="data"></param>
        ///<param name="path"></param>
        public void LookForDefaultLayerStyle(object data, string path)
        {
            LookForDefault(data, path, "Layer");
        }
        ///<summary>
        /// LookForDefault - walks the label styles root for the default label settings; the records
        /// have no style.
        ///</summary>
        ///<param name="data"></param>
        ///<param name="path"></param>
        ///<param name="propertyName"></param>
        protected void LookForDefault(object data, string path, string propertyName)
        {
            Type type = data.GetType();
            if (!type.IsClass){return;}
            PropertyInfo[] properties = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.Name == propertyName)
                {
                    Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(null,data,propertyInfo,path + "." + propertyInfo.Name, Property.CollectionMethodEnum.LabelStyleDefault));
                }
                else
                {
                    try
                    {
                        object childData = propertyInfo.GetValue(data, null);
                        LookForDefault(childData, path + "." + propertyInfo.Name, propertyName);
                    }
                    catch
                    {
                        // Can't decipher property
                    }
                }
            }
        }
    }
}

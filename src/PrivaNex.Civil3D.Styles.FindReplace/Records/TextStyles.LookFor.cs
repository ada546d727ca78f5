using System;
using System.Reflection;

namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
    public partial class TextStyles
    {
        ///<summary>
        /// LookForDefaultTextStyle
        ///</summary>
        ///<param name="data"></param>
        ///<param name="path"></param>
        public void LookForDefaultTextStyle(object data, string path)
        {
            LookForDefault(data, path, "TextStyle");
        }
        ///<summary>
        /// LookForTextStyleProperty - names ending in TextStyle (TextStyle, DataTextStyle,
        /// TitleTextStyle ...) hold a text style name; band styles record theirs as band style
        /// properties.
        ///</summary>
        ///<param name="style"></param>
        ///<param name="data"></param>
        ///<param name="path"></param>
        private void LookForTextStyleProperty(PrivaNex.Civil3D.Styles.Data.Style style, object data, string path)
        {
            Type type = data.GetType();
            if (!type.IsClass){return;}
            PropertyInfo[] properties = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.Name.EndsWith("TextStyle"))
                {
                    Add(new PrivaNex.Civil3D.Styles.FindReplace.Records.Property(style,data,propertyInfo,path + "." + propertyInfo.Name, style.Type.Name.EndsWith("BandStyle") ? Property.CollectionMethodEnum.BandStyleProperty : Property.CollectionMethodEnum.Property));
                }
                else
                {
                    try
                    {
                        object childData = propertyInfo.GetValue(data, null);
                        LookForTextStyleProperty(style, childData, path + "." + propertyInfo.Name);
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

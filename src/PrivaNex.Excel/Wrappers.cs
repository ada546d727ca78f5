using System.Reflection;

namespace PrivaNex.Excel
{
    /// <summary>
    /// Every member is reached through late binding by name, so a misspelt member name fails only
    /// at run time, when InvokeMember throws.
    /// </summary>
    public static class Wrappers
    {
        /// <summary>
        /// Sets the specified property value
        /// </summary>
        /// <param name="obj">The object to set the property string to</param>
        /// <param name="sProperty">The property to set</param>
        /// <param name="oValue">The value to set</param>
        public static void SetProperty(object obj, string sProperty, object oValue)
        {
            // The value is wrapped in a one-element array because InvokeMember takes setter
            // arguments as an array.
            obj.GetType().InvokeMember(sProperty, BindingFlags.SetProperty, null, obj, new[] { oValue });
        }

        /// <summary>
        /// Gets the specified object property
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="sProperty">The property name</param>
        /// <param name="oValue">The parameter to pass</param>
        /// <returns></returns>
        public static object GetProperty(object obj, string sProperty, object oValue)
        {
            // The single argument is passed as an indexed-property parameter, such as Item(i).
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, new[] { oValue });
        }

        /// <summary>
        /// Gets the specified object property
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="sProperty">The property name</param>
        /// <param name="oValue1">The first parameter to pass</param>
        /// <param name="oValue2">The second parameter to pass</param>
        /// <returns></returns>
        public static object GetProperty(object obj, string sProperty, object oValue1, object oValue2)
        {
            // The two arguments fill both parameters of an indexed property such as Range(cell1,
            // cell2). Missing.Value may be passed to omit the second one.
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, new[] { oValue1, oValue2 });
        }

        /// <summary>
        /// Gets the specified object property
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="sProperty">The property name</param>
        /// <returns></returns>
        public static object GetProperty(object obj, string sProperty)
        {
            // A null argument array means the property is read with no index.
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, null);
        }

        /// <summary>
        /// Calls a method from an object
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="sProperty">The property/method</param>
        /// <param name="oParam">The parameter to pass</param>
        /// <returns></returns>
        public static object InvokeMethod(object obj, string sProperty, object[] oParam)
        {
            // A null oParam calls the method with no arguments. This is the overload a literal
            // null binds to.
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam);
        }

        /// <summary>
        /// Calls a method from an object
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="sProperty">The property/method</param>
        /// <param name="oValue">The parameter to pass</param>
        /// <returns></returns>
        public static object InvokeMethod(object obj, string sProperty, object oValue)
        {
            // This always passes exactly one argument, even when oValue is null.
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, new[] { oValue });
        }
    }
}

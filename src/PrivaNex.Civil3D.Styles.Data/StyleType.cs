/*
 * Defines two style kinds, All and Table, numbered 0 and 1 by default.
 */
namespace PrivaNex.Civil3D.Styles.Data
{
    public enum StyleType
    {
        All,
        Table
    }
}

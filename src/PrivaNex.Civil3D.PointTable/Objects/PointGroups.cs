/*
 * Lists every point group in the active drawing through the COM document, each starting
 * unselected, then sorts them by name through PointGroup.CompareTo.
 */
using System.Collections.Generic;

namespace PrivaNex.Civil3D.PointTable.Objects
{
    public class PointGroups : List<PointGroup>
    {
        public PointGroups()
        {
            foreach (Autodesk.AECC.Interop.Land.AeccPointGroup pointGroup in COM.COM.C3D_Doc.PointGroups)
            {
                Add(new PointGroup
                    {
                        Name = pointGroup.Name,
                        IsSelected = false
                    });
            }

            // sort point groups by name

            Sort();
        }
    }
}

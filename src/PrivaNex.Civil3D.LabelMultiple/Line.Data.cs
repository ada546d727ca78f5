using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.LabelMultiple
{
    public partial class Line
    {
        /// <summary>
        /// Reads the ends of the line, polyline or parcel segment (each a curve), takes the angle
        /// from start to end, then picks the label end.
        /// </summary>
        private void getLineData()
        {
            using (Active.Document.LockDocument())
            {
                using (var trans = Active.Database.TransactionManager.StartTransaction())
                {
                    using (var curve = (Curve)trans.GetObject(_objectId, OpenMode.ForRead))
                    {
                        StartPoint = curve.StartPoint;
                        EndPoint = curve.EndPoint;
                        trans.Commit();
                    }
                }
            }
            _angle = angleFromX(StartPoint, EndPoint);
            getLabelPoint();
        }
    }
}

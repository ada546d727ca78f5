/*
 * Wraps one linetype record from a document's linetype table, keeping its document, record and
 * name, and copies a named linetype from one open drawing into another. Instances match and sort
 * by the name captured at construction, using ordinal comparison. Clone is static: it locks both
 * documents, opens a transaction on each, and clones the source record into the target linetype
 * table, committing only the target transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;

namespace PrivaNex.AutoCAD.Objects
{
    public class Linetype : IEquatable<Linetype>, IComparable<Linetype>
    {
        public Document Document { get; protected set; }
        public LinetypeTableRecord LinetypeTableRecord { get; protected set; }
        public string Name { get; protected set; }

        public Linetype(Document document, LinetypeTableRecord linetypeTableRecord)
        {
            Document = document;
            LinetypeTableRecord = linetypeTableRecord;
            // Read while the record is open: the list sorts after its transaction has ended.
            Name = linetypeTableRecord.Name;
        }

        /// <summary>
        /// drc decides what happens when the target already has a linetype of that name. Only
        /// AutoCAD runtime exceptions are caught and written to the active document's editor; other
        /// exception types propagate to the caller.
        /// </summary>
        public static void Clone(string linetypeName, Document fromDoc, Document toDoc, DuplicateRecordCloning drc)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            IdMapping map = new IdMapping();
            ObjectIdCollection ids = new ObjectIdCollection();

            Database fromDB = fromDoc.Database;
            Database toDB = toDoc.Database;

            try
            {
                using (fromDoc.LockDocument())
                {
                    using (toDoc.LockDocument())
                    {
                        using (Transaction fromTrans = fromDB.TransactionManager.StartTransaction())
                        {
                            using (Transaction toTrans = toDB.TransactionManager.StartTransaction())
                            {
                                LinetypeTable fromLT = (LinetypeTable)fromTrans.GetObject(fromDB.LinetypeTableId, OpenMode.ForRead, false);
                                LinetypeTableRecord fromLTR = (LinetypeTableRecord)fromTrans.GetObject(fromLT[linetypeName], OpenMode.ForRead);
                                LinetypeTable toLT = (LinetypeTable)toTrans.GetObject(toDB.LinetypeTableId, OpenMode.ForWrite, false);

                                ids.Add(fromLTR.ObjectId);
                                // Copies the record across databases with the target linetype
                                // table as its owner; map collects the source-to-target id pairs.
                                toDB.WblockCloneObjects(ids, toLT.ObjectId, map, drc, false);
                                toTrans.Commit();
                            }
                        }
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("\nProblem cloning linetype: " + ex.Message);
                return;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public bool Equals(Linetype other)
        {
            if (other == null) return false;
            return Name.Equals(other.Name);
        }

        public int CompareTo(Linetype other)
        {
            // Ordinal comparison orders by character code, so "DASHED" sorts before "center"
            // because 'D' (68) comes before 'c' (99).
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
    }
}

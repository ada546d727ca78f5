/*
 * Wraps one dimension style record from a document's dimension style table, keeping its document,
 * record and name, and copies a named dimension style from one open drawing into another.
 * Instances match and sort by the name captured at construction, using ordinal comparison. Clone
 * is static and needs no instance: it locks both documents, opens a transaction on each, reads the
 * source record, and clones it into the target dimension style table, committing only the target
 * transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;

namespace PrivaNex.AutoCAD.Objects
{
    public class DimStyle : IEquatable<DimStyle>, IComparable<DimStyle>
    {
        public Document Document { get; protected set; }
        public DimStyleTableRecord DimStyleTableRecord { get; protected set; }
        public string Name { get; protected set; }

        public DimStyle(Document document, DimStyleTableRecord dimStyleTableRecord)
        {
            Document = document;
            DimStyleTableRecord = dimStyleTableRecord;
            // Read while the record is open: the list sorts after its transaction has ended.
            Name = dimStyleTableRecord.Name;
        }

        /// <summary>
        /// drc decides what happens when the target table already has a style of that name. Any
        /// exception thrown along the way is caught, written to the active document's editor, and
        /// the method returns without rethrowing.
        /// </summary>
        public static void Clone(string dimStyleName, Document fromDoc, Document toDoc, DuplicateRecordCloning drc)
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
                                DimStyleTable fromDST = (DimStyleTable)fromTrans.GetObject(fromDB.DimStyleTableId, OpenMode.ForRead, false);
                                DimStyleTableRecord fromDSTR = (DimStyleTableRecord)fromTrans.GetObject(fromDST[dimStyleName], OpenMode.ForRead);
                                DimStyleTable toDST = (DimStyleTable)toTrans.GetObject(toDB.DimStyleTableId, OpenMode.ForWrite, false);

                                ids.Add(fromDSTR.ObjectId);
                                // Copies the record across databases with the target dimension
                                // style table as its owner; map collects the source-to-target id
                                // pairs.
                                toDB.WblockCloneObjects(ids, toDST.ObjectId, map, drc, false);
                                toTrans.Commit();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\n Problem cloning dim style: " + ex.Message);
                return;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public bool Equals(DimStyle other)
        {
            if (other == null) return false;
            // Equality is ordinal and case-sensitive, so "Standard" and "STANDARD" count as
            // different styles here, matching the ordinal order used by CompareTo.
            return this.Name.Equals(other.Name);
        }

        public int CompareTo(DimStyle other)
        {
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }




    }
}

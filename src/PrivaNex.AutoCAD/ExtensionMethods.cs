using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

using System;

namespace PrivaNex.AutoCAD
{
    /// <summary>
    /// Extension methods Class.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Delegate function declaration to broadcast transactions.
        /// </summary>
        /// <param name="tr">The transaction</param>
        public delegate void TransactionFunction(Transaction tr);

        /// <summary>
        /// Helper method to create a transaction.
        /// </summary>
        /// <param name="action">The action</param>
        public static void UsingTransaction(TransactionFunction action)
        {
            // If the action throws, Commit is skipped and disposing the transaction rolls back
            // every change the action made.
            using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
            {
                // Objects opened through tr are valid only inside the action; they must not be
                // kept after it returns.
                action(tr);
                tr.Commit();
            }
        }

        /// <summary>
        /// Helper method to create a Modelspace transaction.
        /// </summary>
        /// <param name="action">The action to be performed</param>
        public static void UsingModelspace(Action<Transaction, BlockTableRecord> action)
        {
            // Model space is handed over open for read only; the action has to upgrade it before
            // appending entities.
            using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = (BlockTable)tr.GetObject(Active.Database.BlockTableId, OpenMode.ForRead);
                BlockTableRecord acBlkTblRec = (BlockTableRecord)tr.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],OpenMode.ForRead);
                action(tr, acBlkTblRec);
                tr.Commit();
            }
        }

        /// <summary>
        /// Iterating through entities in ModelSpace to perform some action.
        /// </summary>
        /// <param name="action">The action.</param>
        public static void ForEach<T>(Action<T> action) where T : Entity
        {
            using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = (BlockTable)tr.GetObject(Active.Database.BlockTableId, OpenMode.ForRead);
                BlockTableRecord acBlkTblRec = (BlockTableRecord)tr.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                // Filtering on the runtime class of each id avoids opening entities that are not
                // of type T, which is cheaper than opening and casting all of them.
                RXClass entityClass = RXObject.GetClass(typeof(T));
                foreach (ObjectId acObjId in acBlkTblRec)
                {
                    // IsDerivedFrom also admits subclasses, so ForEach<Curve> visits lines, arcs
                    // and polylines alike.
                    if (!acObjId.ObjectClass.IsDerivedFrom(entityClass))
                        continue;

                    T entity = (T)tr.GetObject(acObjId, OpenMode.ForRead);
                    action(entity);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Iterating through entities in ModelSpace to perform some action.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="action">The action.</param>
        public static void ForEach<T>(this Database database, Action<T> action) where T : Entity
        {
            // Unlike the overload above, this works on any database, including one not shown in
            // the editor, but never locks a document.
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = (BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForRead);
                BlockTableRecord acBlkTblRec = (BlockTableRecord)tr.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                RXClass entityClass = RXObject.GetClass(typeof(T));
                foreach (ObjectId acObjId in acBlkTblRec)
                {
                    if (!acObjId.ObjectClass.IsDerivedFrom(entityClass))
                        continue;

                    T entity = (T)tr.GetObject(acObjId, OpenMode.ForRead);
                    action(entity);
                }
                tr.Commit();
            }
        }
    }
}

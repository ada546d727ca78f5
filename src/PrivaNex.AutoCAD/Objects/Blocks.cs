using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using System.Collections.Generic;

namespace PrivaNex.AutoCAD.Objects
{
    /// <summary>
    /// Class Blocks.
    /// Implements the <see cref="System.Collections.Generic.List{PrivaNex.AutoCAD.Objects.Block}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{PrivaNex.AutoCAD.Objects.Block}" />
    public class Blocks : List<Block>
    {
        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document.</value>
        public Document Document { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Blocks" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public Blocks(Document document)
        {
            Document = document;
            populateList();
            // List.Sort uses CompareTo, so the list comes out in ordinal name order.
            Sort();
        }

        /// <summary>
        /// Populates the list.
        /// </summary>
        private void populateList()
        {
            Database db = Document.Database;
            Editor ed = Document.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (Document.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    // The table object belongs to the transaction; disposing it early here is
                    // harmless only because it is no longer needed.
                    using (BlockTable bt = (BlockTable)tm.GetObject(db.BlockTableId, OpenMode.ForWrite))
                    {
                        try
                        {
                            foreach (ObjectId id in bt)
                            {
                                if (!id.IsErased)
                                {
                                    var record = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
                                    // Names with "|" come from external references; anonymous
                                    // blocks and layout blocks such as model space are also left
                                    // out.
                                    if (!record.Name.Contains("|") && !record.IsAnonymous && !record.IsLayout)
                                    {
                                        Add(new Block(Document, record));
                                    }


                                }
                            }
                            tr.Commit();                    
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // After an error the list keeps the blocks added before the failure,
                            // so it may be partial.
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create function to get Ids of Table Record objects from their names.
        /// </summary>
        /// <param name="TableId">The table identifier.</param>
        /// <param name="Name">The name.</param>
        /// <returns>ObjectId.</returns>
        public static ObjectId GetTableRecordId(ObjectId TableId, string Name)
        {
            ObjectId protoId = ObjectId.Null;
            using (Transaction tr = TableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable st = (SymbolTable)tr.GetObject(TableId, OpenMode.ForRead);
                // Has matches names case-insensitively and also finds erased entries, so the
                // erased check below is needed.
                if (st.Has(Name))
                {
                    protoId = st[Name];
                    if (!protoId.IsErased)
                        return protoId;

                    // Deal with the case where the entry in the table 
                    // has been marked for deletion but has yet to be purged
                    foreach (ObjectId id in st)
                    {
                        if (!id.IsErased)
                        {
                            var str = (SymbolTableRecord)tr.GetObject(id, OpenMode.ForRead);
                            // Case-insensitive search for a live record of the same name, e.g.
                            // "wall" finds a live "WALL" while an erased "Wall" holds the indexer
                            // slot.
                            if (string.Compare(str.Name, Name, true) == 0)
                                return id;
                        }
                    }
                }
            }
            // Returns ObjectId.Null when no live record has the name.
            return ObjectId.Null;
        }
    }
}

/*
 * Collects the plot style names of a document into a sorted list of strings. The constructor
 * leaves the list empty when the database is in color-dependent plot style mode. Otherwise
 * populateList reads every key of the plot style name dictionary under a document lock, and the
 * list is then sorted with the default string comparer.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System.Collections.Generic;

namespace PrivaNex.AutoCAD.Objects
{
    /// <summary>
    /// Class PlotStyles.
    /// Implements the <see cref="System.Collections.Generic.List{System.String}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{System.String}" />
    public class PlotStyles : List<string>
    {
        public Document Document { get; protected set; }

        public PlotStyles(Document document)
        {
            Document = document;
            // PlotStyleMode is true for color-dependent (PSTYLEMODE 1) drawings, which have no
            // named plot styles to list, so both the read and the sort are skipped.
            if (Document.Database.PlotStyleMode) return;
            populateList();
            Sort();
        }

        private void populateList()
        {
            ObjectId plotStyleDictionaryId = Document.Database.PlotStyleNameDictionaryId;

            using (Document.LockDocument())
            {
                using (Transaction tr = Document.Database.TransactionManager.StartTransaction())
                {
                    using (DBDictionary pstyleTable = tr.GetObject(plotStyleDictionaryId, OpenMode.ForRead) as DBDictionary)
                    {
                        try
                        {
                            foreach (DBDictionaryEntry record in pstyleTable)
                            {
                                Add(record.Key);
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // Names read before a failure remain in the list, and the constructor
                            // still sorts them.
                            tr.Abort();
                            Document.Editor.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }


    }
}

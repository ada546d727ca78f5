/*
 * Builds a sorted list of TableStyle wrappers, one for every entry of the document's table style
 * dictionary, all read within one locked transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Exception = System.Exception;

namespace PrivaNex.AutoCAD.Objects {
    public class TableStyles : List<TableStyle> {

        public Document Document { get; protected set; }

        #region Creators

        public TableStyles(Document document) {
            Document = document;
            populateList( );
            // Sorting uses TableStyle.CompareTo on the names cached while the records were open.
            Sort( ); }

        private void populateList( ) {
            Database db = Document.Database;
            Editor ed = Document.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (DocumentLock docLock = Document.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    using (DBDictionary tableStyleDictionary = ( DBDictionary ) tm.GetObject( db.TableStyleDictionaryId, OpenMode.ForRead )) {
                        try {
                            // Every entry is added as it is; unlike TextStyles, no entry is
                            // filtered out by name.
                            foreach (DBDictionaryEntry entry in tableStyleDictionary) {
                                Autodesk.AutoCAD.DatabaseServices.TableStyle tableStyleRecord = (Autodesk.AutoCAD.DatabaseServices.TableStyle) tr.GetObject( entry.Value, OpenMode.ForRead );
                                Add( new TableStyle( Document, tableStyleRecord ) );
                            }
                            tr.Commit( );
                        } catch (Autodesk.AutoCAD.Runtime.Exception e) {
                            tr.Abort( );
                            ed.WriteMessage( "\nProblem occured because " + e.Message );
                        }
                    }
                }
            }
        }

        #endregion
    }
}

/*
 * Builds a sorted list of TextStyle wrappers for the document's text style table, skipping erased
 * records and any style whose name contains '|'.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace PrivaNex.AutoCAD.Objects {
    public class TextStyles : List<TextStyle> {

        public Document Document { get; protected set; }

        #region Creators

        public TextStyles(Document document) {
            Document = document;
            populateList( );
            // Sort uses TextStyle.CompareTo, which compares the cached names ordinally.
            Sort( ); }

        private void populateList( ) {
            Database db = Document.Database;
            Editor ed = Document.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (DocumentLock docLock = Document.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    using (TextStyleTable textStyleTable = (TextStyleTable) tm.GetObject( db.TextStyleTableId, OpenMode.ForWrite )) {
                        try {
                            foreach (ObjectId textStyleId in textStyleTable) {
                                // Erased ids are skipped before opening, since the record is
                                // opened below without allowing erased objects.
                                if (textStyleId.IsErased) continue;
                                TextStyleTableRecord textStyleTableRecord = (TextStyleTableRecord) tr.GetObject( textStyleId, OpenMode.ForRead, false );
                                if (!textStyleTableRecord.Name.Contains( "|" )) {
                                    Add( new TextStyle( Document, textStyleTableRecord ) );
                                }
                            }
                            tr.Commit( );
                        } catch (Exception e) {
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

/*
 * Wraps a table style of a given document together with its id and name. The name constructor
 * resolves "*Current*" to the drawing's current table style, opens an existing entry of the table
 * style dictionary, or adds a new table style under that name. Name is copied while the record is
 * open, so ToString, Equals and CompareTo work afterwards. Ordering here is culture-invariant,
 * unlike the ordinal ordering of Layer and TextStyle.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Exception = System.Exception;

namespace PrivaNex.AutoCAD.Objects {

    public class TableStyle : IEquatable<TableStyle>, IComparable<TableStyle> {

        public Document Document { get; protected set; }
        public Autodesk.AutoCAD.DatabaseServices.TableStyle TableStyleRecord { get; protected set; }

        #region Properties

        public ObjectId TableStyleId { get; protected set; }
        public string Name { get; protected set; }

        #endregion

        #region Creators

        /// <summary>
        /// Takes the id from the record, so both constructors fill TableStyleId.
        /// </summary>
        public TableStyle(Document document, Autodesk.AutoCAD.DatabaseServices.TableStyle tableStyleRecord) {
            Document = document;
            TableStyleRecord = tableStyleRecord;
            TableStyleId = tableStyleRecord.Id;
            // Read while the record is open: the list sorts after its transaction has ended.
            Name = tableStyleRecord.Name;
        }

        public TableStyle(Document document, string name) {
            Document = document;
            create( name ); }

        private void create(string tableStyleName) {
            Editor ed = Document.Editor;
            Database db = Document.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (DocumentLock docLock = Document.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    // Opened for read; it is upgraded only while the new style is added, then
                    // downgraded again.
                    using (DBDictionary tableStyleDictionary = (DBDictionary) tr.GetObject( db.TableStyleDictionaryId, OpenMode.ForRead )) {
                        try {
                            if (tableStyleName == "*Current*") {
                                TableStyleId = db.Tablestyle;
                                TableStyleRecord =(Autodesk.AutoCAD.DatabaseServices.TableStyle) tr.GetObject(db.Tablestyle, OpenMode.ForRead);
                                Name = TableStyleRecord.Name;
                            } else if ( tableStyleDictionary.Contains(tableStyleName )) {
                                TableStyleId = tableStyleDictionary.GetAt(tableStyleName);
                                TableStyleRecord = ( Autodesk.AutoCAD.DatabaseServices.TableStyle ) tr.GetObject( TableStyleId, OpenMode.ForRead );
                                Name = TableStyleRecord.Name;
                            } else {
                                TableStyleRecord = new Autodesk.AutoCAD.DatabaseServices.TableStyle( );
                                tableStyleDictionary.UpgradeOpen( );
                                
                                // SetAt stores the new style under the requested name and returns
                                // its id, which is kept as TableStyleId.
                                TableStyleId = tableStyleDictionary.SetAt( tableStyleName, TableStyleRecord );
                                tr.AddNewlyCreatedDBObject( TableStyleRecord, true );
                                tableStyleDictionary.DowngradeOpen( );
                                // Name is read back from the record rather than copied from
                                // tableStyleName.
                                Name = TableStyleRecord.Name;
                                // Only the create branch commits; the other branches only read.
                                tr.Commit( );
                            }
                        } catch (Autodesk.AutoCAD.Runtime.Exception e) {
                            // Only AutoCAD runtime exceptions are caught here. TableStyleId keeps
                            // any value set before the failure, while the record becomes null.
                            ed.WriteMessage( "\nProblem occured because " + e.Message );
                            TableStyleRecord = null;
                            tr.Abort( );
                        }
                    }
                }
            }
        }

        #endregion

        #region Object Methods

        public override string ToString( ) {
            return Name; }

        #endregion

        #region IEquatable / IComparable implementation

        public bool Equals( TableStyle other ) {
            if (other == null) return false;
            return Name.Equals( other.Name ); }

        public int CompareTo( TableStyle other ) {
            // Culture-invariant comparison looks at letters before case, so "apple" sorts before
            // "Banana", which ordinal order would reverse.
            return String.Compare( Name, other.Name, StringComparison.InvariantCulture );
        }

        #endregion

    }

}

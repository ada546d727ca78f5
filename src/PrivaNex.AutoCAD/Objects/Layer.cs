/*
 * Wraps a layer record of a given document. A layer comes either from an existing record or from a
 * name. A name resolves to the current layer for "*Current*", to the existing layer of that name,
 * or to a new layer added to the layer table. Name is copied whenever the record is set, so
 * ToString, Equals and CompareTo keep working after the transaction has ended. The other
 * properties read through the record, and Linetype opens the linetype record in a fresh
 * transaction; NameIsValid screens names and Clone copies one layer record between drawings.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace PrivaNex.AutoCAD.Objects {
    public class Layer : IEquatable<Layer>, IComparable<Layer> {

        public Document Document { get; protected set; }
        // Each record is set while it is open, so its name is read then: the list sorts and the
        // callers name the layer after the transaction has ended.
        public LayerTableRecord LayerTableRecord { get { return layerTableRecord; } protected set { layerTableRecord = value; Name = value?.Name; } }
        LayerTableRecord layerTableRecord;

        #region Properties

        /// <summary>
        /// Assigned only by the LayerTableRecord setter, so it is null whenever the record is null.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Locks the document, starts a transaction and opens the record behind the layer's
        /// LinetypeObjectId; the result is null if that id is not a linetype record.
        /// </summary>
        public LinetypeTableRecord LineTypeTableRecord {
            get {
                Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = Document.Database.TransactionManager;
                using (DocumentLock docLock = Document.LockDocument( )) {
                    using (Transaction tr = tm.StartTransaction( )) {
                        using (LayerTable layerTable = (LayerTable) tm.GetObject( Document.Database.LayerTableId, OpenMode.ForWrite )) {
                            return tr.GetObject( LayerTableRecord.LinetypeObjectId, OpenMode.ForRead ) as LinetypeTableRecord;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each read goes through LineTypeTableRecord and so starts its own transaction.
        /// </summary>
        public string Linetype => LineTypeTableRecord.Name;
        public Color Color => LayerTableRecord.Color;
        public string Lineweight => LayerTableRecord.LineWeight.ToString( );
        public string PlotStyle => LayerTableRecord.PlotStyleName;
        public bool Plot => LayerTableRecord.IsPlottable;
        public string Description => LayerTableRecord.Description;

        #endregion

        #region Creators

        public Layer(Document document, LayerTableRecord layerTableRecord) {
            Document = document;
            LayerTableRecord = layerTableRecord; }

        /// <summary>
        /// If creating fails, both the record and Name are null.
        /// </summary>
        public Layer(Document document, string name) {
            Document = document;
            create( name ); }

        private void create(string layerName) {
            Editor ed = Document.Editor;
            Database db = Document.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (DocumentLock docLock = Document.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    try {
                        LayerTable layerTable = (LayerTable) tm.GetObject( db.LayerTableId, OpenMode.ForWrite );
                        // There are three outcomes: "*Current*" opens the drawing's current layer,
                        // an existing name opens that layer even if it is erased, and any other
                        // name adds a new layer.
                        if (layerName == "*Current*") LayerTableRecord = (LayerTableRecord) tr.GetObject( db.Clayer, OpenMode.ForRead );
                        else if (layerTable.Has( layerName )) LayerTableRecord = (LayerTableRecord) tr.GetObject( layerTable[layerName], OpenMode.ForRead, true );
                        else {
                            layerTable.UpgradeOpen( );
                            LayerTableRecord = new LayerTableRecord( ) { Name = layerName };
                            layerTable.Add( LayerTableRecord );
                            tr.AddNewlyCreatedDBObject( LayerTableRecord, true );
                            // Only the new-layer branch commits; the other two branches only read.
                            tr.Commit( );
                        }
                    } catch (Exception e) {
                        // Only AutoCAD runtime exceptions reach here, and the message goes to this
                        // document's editor.
                        tr.Abort( );
                        ed.WriteMessage( "\nProblem occured because " + e.Message );
                        LayerTableRecord = null;
                    }
                }
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns false for an empty name or one containing a space or any listed character,
        /// except that "*Current*" is accepted. For example, "A-Walls" is valid, while "A Walls"
        /// and "A*" are not. A null name throws from Contains.
        /// </summary>
        public static bool NameIsValid(string layerName) {
            bool result = true;

            if (layerName == string.Empty) result = false;
            else if (layerName.Contains( " " )) result = false;
            else if (layerName.Contains( "<" )) result = false;
            else if (layerName.Contains( ">" )) result = false;
            else if (layerName.Contains( "`" )) result = false;
            else if (layerName.Contains( "*" )) result = false;
            else if (layerName.Contains( "=" )) result = false;
            else if (layerName.Contains( @"\" )) result = false;
            else if (layerName.Contains( "|" )) result = false;
            else if (layerName.Contains( ";" )) result = false;
            else if (layerName.Contains( ":" )) result = false;
            else if (layerName.Contains( "," )) result = false;
            else if (layerName.Contains( "\"" )) result = false;
            else if (layerName.Contains( "/" )) result = false;
            else if (layerName.Contains( "?" )) result = false;

            if (layerName == "*Current*") result = true;

            return result;
        }

        public static void Clone(string layerName, Document fromDoc, Document toDoc, DuplicateRecordCloning drc) {
            Editor ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;
            IdMapping iMap = new IdMapping( );
            ObjectIdCollection ids = new ObjectIdCollection( );
            Database fromDb = fromDoc.Database;
            Database toDb = toDoc.Database;
            try {
                using (fromDoc.LockDocument( )) {
                    using (toDoc.LockDocument( )) {
                        using (Transaction trFrom = fromDb.TransactionManager.StartTransaction( )) {
                            using (Transaction trInto = toDb.TransactionManager.StartTransaction( )) {
                                // Get the source table record from the source database
                                LayerTable lrTableFrom = (LayerTable) trFrom.GetObject( fromDb.LayerTableId, OpenMode.ForRead, false );
                                LayerTableRecord lrFrom = (LayerTableRecord) trFrom.GetObject( lrTableFrom[layerName], OpenMode.ForRead );

                                LayerTable lrTableInto = (LayerTable) trInto.GetObject( toDb.LayerTableId, OpenMode.ForWrite, false );

                                // Clone the source table record into the destination
                                ids.Add( lrFrom.ObjectId );
                                toDb.WblockCloneObjects( ids, lrTableInto.ObjectId, iMap, drc, false );

                                // Only the destination transaction commits; the source was only
                                // read.
                                trInto.Commit( );
                            }
                        }
                    }
                }
            } catch (Exception e) {
                ed.WriteMessage( "\n Problem cloning layer: " + e.Message );
            }
        }

        #endregion

        #region Object Methods

        public override string ToString() {
            return Name; }

        #endregion

        #region IEquatable / IComparable implementation

        /// <summary>
        /// Compares Name with ordinal, case-sensitive equality, so "Walls" and "WALLS" differ.
        /// </summary>
        public bool Equals(Layer other) {
            if (other == null) return false;
            return Name.Equals(other.Name); }

        /// <summary>
        /// Ordinal order compares character codes, so "Z" sorts before "a".
        /// </summary>
        public int CompareTo(Layer other) {
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        #endregion
    }
}

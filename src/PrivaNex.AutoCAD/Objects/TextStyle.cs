/*
 * Wraps a text style record of a given document and offers static helpers for text styles. Name is
 * copied while the record is open, so ToString, Equals and CompareTo work after the transaction
 * ends. Clone copies one text style record between drawings. Both GetHeight overloads work on the
 * active document: they return the style's fixed height, fall back to the TEXTSIZE system variable
 * when that height is below 0.001, and return 0.0 when the lookup fails.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace PrivaNex.AutoCAD.Objects {
    public class TextStyle : IEquatable<TextStyle>, IComparable<TextStyle> {

        public Document Document { get; protected set; }
        public TextStyleTableRecord TextStyleTableRecord { get; protected set; }

        #region Properties

        public string Name { get; protected set; }

        #endregion

        #region Creators

        public TextStyle(Document document, TextStyleTableRecord textStyleTableRecord) {
            Document = document;
            TextStyleTableRecord = textStyleTableRecord;
            // Read while the record is open: the list sorts after its transaction has ended.
            Name = textStyleTableRecord.Name; }

        #endregion

        #region Static Methods

        public static void Clone(string textStyleName, Document fromDoc, Document toDoc, DuplicateRecordCloning drc) {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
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
                                TextStyleTable tsTableFrom = (TextStyleTable) trFrom.GetObject( fromDb.TextStyleTableId, OpenMode.ForRead, false );
                                TextStyleTableRecord tsFrom = (TextStyleTableRecord) trFrom.GetObject( tsTableFrom[textStyleName], OpenMode.ForRead );

                                TextStyleTable tsTableInto = (TextStyleTable) trInto.GetObject( toDb.TextStyleTableId, OpenMode.ForWrite, false );

                                // Clone the source table record into the destination
                                ids.Add( tsFrom.ObjectId );
                                toDb.WblockCloneObjects( ids, tsTableInto.ObjectId, iMap, drc, false );

                                // Only the destination transaction commits; the source was only
                                // read.
                                trInto.Commit( );
                            }
                        }
                    }
                }
            } catch (Exception e) {
                ed.WriteMessage( "\n Problem cloning text style: " + e.Message );
            }
        }

        /// <summary>
        /// Looks up the style named by the TEXTSTYLE system variable in the active drawing. A style
        /// with height 0 yields the TEXTSIZE value, for example 2.5, while a style with height 3.5
        /// yields 3.5.
        /// </summary>
        public static double GetHeight( ) {
            double result = 0.0;

            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (AcApp.DocumentManager.MdiActiveDocument.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    try {
                        string currentTextStyle = AcApp.GetSystemVariable( "TEXTSTYLE" ).ToString( );
                        TextStyleTable textStyleTable = (TextStyleTable) tm.GetObject( db.TextStyleTableId, OpenMode.ForRead );
                        ObjectId textStyleId = textStyleTable[currentTextStyle];
                        TextStyleTableRecord textStyleTableRecord = (TextStyleTableRecord) tr.GetObject( textStyleId, OpenMode.ForRead );
                        // Heights under 0.001 count as unset, so a height of 0.0005 also falls
                        // back to TEXTSIZE.
                        if (textStyleTableRecord.TextSize < 0.001)
                            result = (double) AcApp.GetSystemVariable( "TEXTSIZE" );
                        else result = textStyleTableRecord.TextSize;
                        tr.Commit( );
                    } catch (Exception e) {
                        // Only AutoCAD runtime exceptions are caught, and the result stays 0.0.
                        tr.Abort( );
                        ed.WriteMessage( "\nProblem occured because " + e.Message );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the same rule as the parameterless overload to a given record id, which must be
        /// the id of a text style record. Any other kind of object fails the cast with
        /// InvalidCastException, which the catch below does not take.
        /// </summary>
        public static double GetHeight(ObjectId oId ) {
            double result = 0.0;

            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (AcApp.DocumentManager.MdiActiveDocument.LockDocument( )) {
                using (Transaction tr = tm.StartTransaction( )) {
                    try {
                        TextStyleTableRecord textStyleTableRecord = (TextStyleTableRecord) tr.GetObject( oId, OpenMode.ForRead );
                        if (textStyleTableRecord.TextSize < 0.001)
                            result = (double) AcApp.GetSystemVariable( "TEXTSIZE" );
                        else result = textStyleTableRecord.TextSize;
                        tr.Commit( );
                    } catch (Exception e) {
                        tr.Abort( );
                        ed.WriteMessage( "\nProblem occured because " + e.Message );
                    }
                }
            }
            return result;
        }

        #endregion

        #region Object Methods

        public override string ToString( ) {
            return Name;
        }

        #endregion

        #region IEquatable / IComparable implementation

        /// <summary>
        /// Equality by Name, using ordinal, case-sensitive comparison.
        /// </summary>
        public bool Equals( TextStyle other ) {
            if (other == null) return false;
            return Name.Equals( other.Name );
        }

        /// <summary>
        /// Ordinal order puts uppercase names before lowercase ones, so "Z" comes before "a".
        /// </summary>
        public int CompareTo( TextStyle other ) {
            return string.Compare( Name, other.Name, StringComparison.Ordinal );
        }

        #endregion

    }
}

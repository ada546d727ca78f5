/*
 * Reads and writes the ResultBuffer of one named Xrecord inside a named dictionary of the active
 * drawing's named objects dictionary. The constructor creates the dictionary when it is missing,
 * and the Xrecord itself is created only by the first write. Each access locks the document and
 * runs its own transaction.
 */
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;

namespace PrivaNex.AutoCAD.Dictionary {
    public class SettingsDictionary {

        private readonly string _dictionaryName;
        private readonly string _xrecordName;

        public ResultBuffer Data {
            get {
                // A missing Xrecord reads as null, without opening a transaction, so callers must
                // handle null.
                if (!Utilities.XRecordExists( _dictionaryName, _xrecordName )) return null;

                ResultBuffer result;
                using (Active.Document.LockDocument( )) {
                    using (Transaction tr = Active.Database.TransactionManager.StartTransaction( )) {
                        using (DBDictionary nod = (DBDictionary) tr.GetObject( Active.Database.NamedObjectsDictionaryId, OpenMode.ForWrite )) {
                            using (DBDictionary settingDictionary = (DBDictionary) tr.GetObject( nod.GetAt( _dictionaryName ), OpenMode.ForWrite )) {
                                Xrecord xrecord = (Xrecord) tr.GetObject( settingDictionary.GetAt( _xrecordName ), OpenMode.ForWrite );
                                result = xrecord.Data;
                                tr.Commit( );
                            }
                        }
                    }
                }

                return result;
            }
            set {
                // Creates the Xrecord first, because the GetAt lookups below require the entry to
                // exist.
                if (!Utilities.XRecordExists( _dictionaryName, _xrecordName )) Utilities.CreateXRecord( _dictionaryName, _xrecordName );

                using (Active.Document.LockDocument( )) {
                    using (Transaction tr = Active.Database.TransactionManager.StartTransaction( )) {
                        using (DBDictionary nod = (DBDictionary) tr.GetObject( Active.Database.NamedObjectsDictionaryId, OpenMode.ForWrite )) {
                            using (DBDictionary settingsDictionary = (DBDictionary) tr.GetObject( nod.GetAt( _dictionaryName ), OpenMode.ForWrite )) {
                                Xrecord xrecord = (Xrecord) tr.GetObject( settingsDictionary.GetAt( _xrecordName ), OpenMode.ForWrite );
                                // Replaces the Xrecord's whole data with the given buffer; the
                                // commit below is what keeps it.
                                xrecord.Data = value;
                                tr.Commit( );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ensures the dictionary exists so later lookups by name succeed; Data still reads as null
        /// until something is written.
        /// </summary>
        public SettingsDictionary(string dictionaryName, string xrecordName) {
            _dictionaryName = dictionaryName;
            _xrecordName = xrecordName;

            if (!Utilities.DictionaryExists( _dictionaryName )) Utilities.CreateDictionary( _dictionaryName );
        }
    }
}

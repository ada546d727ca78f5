/*
 * Sets the description of each layer that Layers yields for the active drawing to a readable form
 * of its name. The constructor first loads a word-to-description table from a CSV file embedded in
 * the assembly. It then splits each layer name on hyphens, swaps every piece found in the table
 * for its description, and passes the joined text to assignNewDescription.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.AutoCAD.Utilities;
using Autodesk.AutoCAD.Runtime;

namespace PrivaNex.Civil3D.Template
{
    public class AssignLayerDescription
    {
        /// <summary>
        /// Keys are single name pieces and are matched case-sensitively. The table is filled before
        /// any layer is read.
        /// </summary>
        private readonly Dictionary<string, string> _dictionaryLayerDescriptions = new Dictionary<string, string>();

        public AssignLayerDescription()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            getLayerDescriptions();
            Layers layers = new Layers(doc);
            foreach (Layer layer in layers)
            {
                // If only B maps to Bravo, layer A-B-C gets "A Bravo C". Pieces with no entry stay
                // as written, and a doubled hyphen adds an extra space because Trim clears only
                // the ends.
                string[] words=layer.Name.Split('-');
                string description = "";
                foreach(string word in words)
                {
                    string result;
                    if (_dictionaryLayerDescriptions.TryGetValue(word, out result))
                    {
                        description += result + " ";
                    }
                    else
                    {
                        description += word + " ";
                    }
                }

                description = description.Trim();
                assignNewDescription(layer, description);
            }
        }

        /// <summary>
        /// Each line needs at least two comma-separated fields, key then description. Later fields
        /// are dropped, so a description cannot contain a comma, and when a key repeats the first
        /// line wins.
        /// </summary>
        private void getLayerDescriptions()
        {
            using(Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PrivaNex.Civil3D.Template.LayerDescriptions.csv"))
            using(StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] wordAndDescription = line.Split(',');
                    string unused;
                    if (!_dictionaryLayerDescriptions.TryGetValue(wordAndDescription[0], out unused))
                    {
                        _dictionaryLayerDescriptions.Add(wordAndDescription[0], wordAndDescription[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Each layer gets its own locked transaction. A runtime error, such as a name missing from
        /// the layer table, aborts and reports only that layer while the loop goes on.
        /// </summary>
        private void assignNewDescription(Layer layer, string description)
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            TransactionManager tm = db.TransactionManager;
            using(doc.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (LayerTable lt = (LayerTable)tm.GetObject(db.LayerTableId, OpenMode.ForWrite))
                    {
                        try
                        {
                            LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(lt[layer.Name], OpenMode.ForWrite, false);
                            ltr.Description = description;
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }
    }
}

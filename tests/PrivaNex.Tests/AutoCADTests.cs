/*
 * Exercises the drawing-level helpers, each test in a fresh drawing from Drawing.New: settings
 * kept in a named dictionary through binary and XML serialization, layer creation and listing,
 * block lookup, cloning a layer between drawings, and entity prompts fed by scripted answers.
 * Drawing.New resets the queued answers and the captured output, so assertions on Drawing.Output
 * see only messages written during that test.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.AutoCAD.Objects;
using Xunit;
using Layer = PrivaNex.AutoCAD.Objects.Layer;

namespace PrivaNex.Tests
{
    /// <summary>
    /// Marked serializable so the binary round trip can take it; the public type and public fields
    /// give the XML serializer members to write.
    /// </summary>
    [Serializable]
    public class Sample
    {
        public string Name;
        public int Count;
    }

    public class AutoCADTests
    {
        [Fact]
        public void SettingsRoundTripThroughChunkedXrecordsAndDeleteDictionaryDropsThem()
        {
            Drawing.New();
            // Both records sit in one dictionary under different keys, so deleting that dictionary
            // later has to remove both.
            var binary = new SettingsDictionary("EVDETIX_SETTINGS", "BINARY");
            var xml = new SettingsDictionary("EVDETIX_SETTINGS", "XML");
            // A record that has never been written gives null data rather than an empty payload.
            Assert.Null(binary.Data);

            // The 300-character name pushes the binary payload past a single chunk, so the length
            // check below shows the chunks join back to all 300 characters.
            binary.Data = Serialization.SerializeXrecordData(new Sample { Name = new string('b', 300), Count = 3 });
            xml.Data = XMLSerialization.SerializeXrecordData(new Sample { Name = "x", Count = 4 }, typeof(Sample));

            Assert.Equal(300, ((Sample)Serialization.DeSerializeXrecordData(binary.Data)).Name.Length);
            Assert.Equal(4, ((Sample)XMLSerialization.DeSerializeXrecordData(xml.Data, typeof(Sample))).Count);
            // Deletion reports true only when the dictionary was there; the second call, on a
            // dictionary already gone, reports false instead of throwing.
            Assert.True(Utilities.DeleteDictionary("EVDETIX_SETTINGS"));
            Assert.False(Utilities.DictionaryExists("EVDETIX_SETTINGS"));
            Assert.False(Utilities.DeleteDictionary("EVDETIX_SETTINGS"));
        }

        [Fact]
        public void StoredSettingsNamingAnUnexpectedTypeAreRefused()
        {
            Drawing.New();
            var record = new SettingsDictionary("EVDETIX_SETTINGS", "BINARY");
            // An ArrayList serializes without complaint but is not the expected type, so reading
            // it back must fail with SerializationException rather than return it.
            record.Data = Serialization.SerializeXrecordData(new System.Collections.ArrayList { "a" });

            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Serialization.DeSerializeXrecordData(record.Data));
        }

        [Fact]
        public void NewLayerIsListedAndFoundAgainByNameWhileFrozenLayersAreNotListed()
        {
            Document document = Drawing.New();
            var walls = new Layer(document, "Walls");
            // The second layer is frozen right after it is made so the listing below shows frozen
            // layers are left out, while the default layer 0 stays listed.
            new Layer(document, "Frozen").LayerTableRecord.IsFrozen = true;

            Assert.Equal(new[] { "0", "Walls" }, new Layers(document).ConvertAll(l => l.Name));
            // Asking for WALLS gives back the record made as Walls, so names match regardless of
            // case and no second layer is created.
            Assert.Equal(walls.LayerTableRecord.ObjectId, new Layer(document, "WALLS").LayerTableRecord.ObjectId);
            // A semicolon is not allowed in a layer name, so the name check must refuse it.
            Assert.False(Layer.NameIsValid("a;b"));
        }

        [Fact]
        public void BlockLookupPassesOverAnErasedBlockOfThatName()
        {
            Database db = Drawing.New().Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                var record = new BlockTableRecord { Name = "Marker" };
                table.Add(record);
                tr.AddNewlyCreatedDBObject(record, true);
                // Erasing the record after it was added leaves an erased record under that name;
                // the lookup has to pass over it and give a null id.
                record.Erase();
                tr.Commit();
            }

            Assert.True(Blocks.GetTableRecordId(db.BlockTableId, "Marker").IsNull);
        }

        [Fact]
        public void CloneCopiesALayerIntoAnotherDrawingAndReportsAMissingOne()
        {
            Document from = Drawing.New();
            new Layer(from, "Walls");
            Document into = Drawing.New();

            // Cloning a layer the source does not have throws nothing to the caller; the failure
            // and its error status go to the output, which the last assertion reads.
            Layer.Clone("Walls", from, into, DuplicateRecordCloning.Ignore);
            Layer.Clone("Doors", from, into, DuplicateRecordCloning.Ignore);

            Assert.Equal(new[] { "0", "Walls" }, new Layers(into).ConvertAll(l => l.Name));
            Assert.Contains("Problem cloning layer: eKeyNotFound", Drawing.Output.ToString());
        }

        [Fact]
        public void GetEntityRejectsAnotherClassAndGivesNoneOnEnter()
        {
            Drawing.New();
            string point = Drawing.Add(new DBPoint(new Point3d(1, 2, 0)));
            string line = Drawing.Add(new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)));
            // Answers are the point's handle, an empty line for Enter, then the line's handle: the
            // first call rejects the point, then takes Enter and returns None; the second call
            // takes the line.
            Drawing.Answer(point + "\n\n" + line);

            Assert.Equal(PromptStatus.None, AutoCAD.Selection.Selection.GetEntity(typeof(Line), "\nSelect a line: ", "\nNot a line.").Status);
            Assert.Contains("Select a line: " + point + "\nNot a line.", Drawing.Output.ToString());
            Assert.Equal(line, AutoCAD.Selection.Selection.GetEntity(typeof(Line), "\nSelect a line: ", "\nNot a line.").ObjectId.Handle.ToString());
        }
    }
}

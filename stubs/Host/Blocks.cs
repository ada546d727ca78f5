// Stands in for the host (AutoCAD): BLOCK makes a block of entities of the drawing, INSERT puts a
// reference to a block in the drawing, so that jobs can pick entities nested in a block.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Host
{
    internal static partial class Program
    {
        /// <summary>BLOCK: a name, then the entities it takes (as they are, the base point being the origin); they leave the drawing.</summary>
        private static void block()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter block name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            PromptSelectionResult picked = editor.GetSelection(new PromptSelectionOptions(), new SelectionFilter(new TypedValue[0]));
            if (picked.Status != PromptStatus.OK) return;
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                var record = new BlockTableRecord { Name = name.StringResult };
                ((BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForWrite)).Add(record);
                foreach (ObjectId id in picked.Value.GetObjectIds())
                {
                    Entity entity = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                    record.AppendEntity((Entity)entity.Copy());
                    entity.Erase();
                }
                tr.Commit();
            }
        }

        /// <summary>INSERT: the block's name and the insertion point.</summary>
        private static void insert()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter block name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            ObjectId record = ((BlockTable)database.BlockTableId.Object)[name.StringResult];
            PromptPointResult position = editor.GetPoint("\nSpecify insertion point: ");
            if (position.Status == PromptStatus.OK) append(new BlockReference(position.Value, record));
        }
    }
}

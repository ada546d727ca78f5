// Stands in for the host (AutoCAD): reading a drawing file and making a block of it, with only the
// members the project calls. The stand-in has no drawing file format: any file reads as a new,
// empty drawing.
using System.IO;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            Filename = fileName;
            buildDefault();
        }

        /// <summary>Makes a block definition of the source drawing's model space: a copy of each of its entities.</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            var block = new BlockTableRecord { Name = blockName };
            ObjectId blockId = ((BlockTable)BlockTableId.Object).Add(block);
            var modelSpace = (BlockTableRecord)((BlockTable)dataBase.BlockTableId.Object)[BlockTableRecord.ModelSpace].Object;
            foreach (ObjectId id in modelSpace)
                if (!id.IsErased) block.AppendEntity((Entity)id.Object.Copy());
            return blockId;
        }
    }
}

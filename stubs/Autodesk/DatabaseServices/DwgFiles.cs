// Stands in for the host (AutoCAD): finding support files, reading drawing files and inserting one
// drawing into another as a block, with only the members the project calls. The stand-in has no
// drawing file format: any file reads as an empty drawing.
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FindFileHint { Default }

    public partial class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>Looks in the drawing's folder, the current folder and the host's folder.</summary>
        public string FindFile(string fileName, Database database, FindFileHint hint) =>
            new[] { database.Filename.Length > 0 ? Path.GetDirectoryName(Path.GetFullPath(database.Filename)) : "", Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory }
                .Select(folder => Path.GetFullPath(Path.Combine(folder, fileName))).FirstOrDefault(File.Exists)
            ?? throw new Exception(ErrorStatus.FileNotFound);
    }

    public partial class Database
    {
        /// <summary>For a database made without a default drawing: the file must open for reading.</summary>
        public void ReadDwgFile(string fileName, FileShare shareOption, bool allowCPConversion, string password)
        {
            File.Open(fileName, FileMode.Open, FileAccess.Read, shareOption).Dispose();
            buildDefault();
            Filename = fileName;
        }

        /// <summary>A new block named blockName holding copies of the entities of the other drawing's model space.</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            var block = new BlockTableRecord { Name = blockName };
            ((BlockTable)BlockTableId.Object).Add(block);
            var modelSpace = (BlockTableRecord)((BlockTable)dataBase.BlockTableId.Object)[BlockTableRecord.ModelSpace].Object;
            foreach (ObjectId id in modelSpace)
                if (!id.IsErased) block.AppendEntity((Entity)id.Object.Copy());
            return block.ObjectId;
        }
    }
}

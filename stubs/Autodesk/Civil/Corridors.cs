// Stands in for the host (Civil 3D): corridors (one baseline whose regions apply assemblies),
// assemblies and their subassemblies, with only the members the project calls.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection CorridorCollection => Ids<Corridor>(Database);
        public ObjectIdCollection AssemblyCollection => Ids<Assembly>(Database);
        public ObjectIdCollection SubassemblyCollection => Ids<Subassembly>(Database);
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public enum SubassemblySideType { Left, Right }

    public partial class Corridor : Entity
    {
        /// <summary>Each region applies the assemblies given for it.</summary>
        internal Corridor(string name, IEnumerable<IEnumerable<ObjectId>> regions)
        {
            Name = name;
            // Always exactly one baseline here; Civil 3D corridors can hold several.
            Baselines = new List<Baseline> { new Baseline(regions.Select(r => new BaselineRegion(r.Select(id => new AppliedAssembly(id))))) };
        }

        public string Name { get; set; }
        public List<Baseline> Baselines { get; }
    }

    public partial class Baseline
    {
        internal Baseline(IEnumerable<BaselineRegion> regions) { BaselineRegions = regions.ToList(); }
        public List<BaselineRegion> BaselineRegions { get; }
    }

    public partial class BaselineRegion
    {
        internal BaselineRegion(IEnumerable<AppliedAssembly> appliedAssemblies) { AppliedAssemblies = appliedAssemblies.ToList(); }
        public List<AppliedAssembly> AppliedAssemblies { get; }
    }

    public partial class AppliedAssembly
    {
        internal AppliedAssembly(ObjectId assemblyId) { AssemblyId = assemblyId; }
        public ObjectId AssemblyId { get; }
    }

    public partial class Assembly : Entity
    {
        internal Assembly(string name) { Name = name; }

        public string Name { get; set; }
        internal override string DxfName => "AECC_ASSEMBLY";

        /// <summary>Erases the assembly with its subassemblies.</summary>
        public new void Erase()
        {
            base.Erase();
            foreach (ObjectId id in CivilDocument.Ids<Subassembly>(Database, s => s.AssemblyId == ObjectId)) id.Object.Erase();
        }
    }

    public partial class Subassembly : Entity
    {
        /// <summary>A subassembly of the assembly; side null for one without a side.</summary>
        internal Subassembly(string name, string macroOrClassName, SubassemblySideType? side, ObjectId assemblyId)
        {
            Name = name;
            GeometryGenerator = new GeometryGenerator(macroOrClassName);
            HasSide = side != null;
            Side = side ?? default(SubassemblySideType);
            AssemblyId = assemblyId;
        }

        public string Name { get; set; }
        public GeometryGenerator GeometryGenerator { get; }
        public bool HasSide { get; }
        public SubassemblySideType Side { get; }
        public ObjectId AssemblyId { get; }
        public bool HasParentAssembly => !AssemblyId.IsNull;
    }

    public partial class GeometryGenerator
    {
        internal GeometryGenerator(string macroOrClassName) { MacroOrClassName = macroOrClassName; }
        public string MacroOrClassName { get; }
        public override string ToString() => MacroOrClassName;
    }
}

// Stands in for the host (Civil 3D): point groups, each a drawing object holding point numbers, and
// the COM point and point-group collections of the document, with only the members the project
// calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccPointGroups PointGroups { get; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface AeccPoints : IEnumerable
    {
        AeccPoint Find(int number);
    }

    public partial interface AeccPointGroups : IEnumerable { }

    public partial interface AeccPointGroup
    {
        string Name { get; }
        /// <summary>The numbers of its points, an int[].</summary>
        object Points { get; }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class PointGroup : DBObject, AeccPointGroup
    {
        private readonly List<int> numbers;

        internal PointGroup(string name, params int[] numbers)
        {
            Name = name;
            this.numbers = numbers.ToList();
        }

        public string Name { get; }
        public object Points => numbers.ToArray();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public partial class Document
    {
        AeccPointGroups IAeccDocument.PointGroups => new PointGroups(Database);

        /// <summary>The drawing's COGO points, oldest first.</summary>
        private partial class Points
        {
            public IEnumerator GetEnumerator() => CivilDocument.GetCivilDocument(database).GetAllPointIds().Select(id => id.Object).GetEnumerator();

            public AeccPoint Find(int number) => this.Cast<AeccPoint>().FirstOrDefault(p => p.Number == number) ?? throw new Exception(ErrorStatus.KeyNotFound);
        }

        private class PointGroups : AeccPointGroups
        {
            private readonly Database database;
            internal PointGroups(Database database) { this.database = database; }
            public IEnumerator GetEnumerator() => database.Objects.OfType<PointGroup>().Where(g => !g.IsErased).GetEnumerator();
        }
    }
}

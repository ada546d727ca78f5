// Stands in for the host (Civil 3D): the COM members for point styles, description key sets and
// points (land) and figure prefix databases (survey) that the project calls, served by the
// document. Point styles and points are drawing objects; the document holds its key sets and
// figure prefix databases.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccPointStyles PointStyles { get; }
        AeccPointDescriptionKeySets PointDescriptionKeySets { get; }
        AeccPoints Points { get; }
    }
}

namespace Autodesk.AECC.Interop.UiSurvey
{
    public partial interface AeccSurveyDocument
    {
        AeccSurveyFigurePrefixDatabases FigurePrefixDatabases { get; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface AeccPointStyle
    {
        string Name { get; }
    }

    public partial interface AeccPointStyles : IEnumerable
    {
        AeccPointStyle this[string name] { get; }
    }

    public partial interface AeccPointDescriptionKeySets
    {
        AeccPointDescriptionKeySet Add(string name);
        void Remove(string name);
    }

    public partial interface AeccPointDescriptionKeySet
    {
        AeccPointDescriptionKey Add(string name);
    }

    public partial interface AeccPointDescriptionKey
    {
        string Name { get; }
        string Format { get; set; }
        bool OverrideLayer { get; set; }
        string Layer { get; set; }
        bool OverridePointStyle { get; set; }
        void set_PointStyle(AeccPointStyle pointStyle);
        bool OverrideScaleParameter { get; set; }
        bool OverridePointLabelStyle { get; set; }
    }

    public partial interface AeccPoints
    {
        AeccPoint Add(object location);
    }

    public partial interface AeccPoint
    {
        void set_Style(AeccPointStyle style);
    }
}

namespace Autodesk.AECC.Interop.Survey
{
    public partial interface AeccSurveyFigurePrefixDatabases
    {
        AeccSurveyFigurePrefixDatabase FindItem(string name);
        AeccSurveyFigurePrefixDatabase Create(string name);
    }

    public partial interface AeccSurveyFigurePrefixDatabase
    {
        AeccSurveyFigurePrefix GetMatchedFigurePrefix(string figureName);
        AeccSurveyFigurePrefix Create(string name);
    }

    public partial interface AeccSurveyFigurePrefix
    {
        bool IsBreakline { get; set; }
        bool IsLotLine { get; set; }
        string Layer { get; set; }
        void Save();
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A COGO point in model space, as the COM point collection adds it.</summary>
    public partial class CogoPoint : Entity, AeccPoint
    {
        public ObjectId StyleId { get; private set; }
        public void set_Style(AeccPointStyle style) => StyleId = ((DBObject)style).ObjectId;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public partial class Document
    {
        private readonly DescriptionKeySets descriptionKeySets = new DescriptionKeySets();
        private readonly FigurePrefixDatabases figurePrefixDatabases = new FigurePrefixDatabases();

        AeccPointStyles IAeccDocument.PointStyles => new PointStyles(CivilDocument.GetCivilDocument(Database).Styles.PointStyles);
        AeccPointDescriptionKeySets IAeccDocument.PointDescriptionKeySets => descriptionKeySets;
        AeccPoints IAeccDocument.Points => new Points(Database);
        AeccSurveyFigurePrefixDatabases AeccSurveyDocument.FigurePrefixDatabases => figurePrefixDatabases;

        private class PointStyles : AeccPointStyles
        {
            private readonly StyleCollectionBase styles;
            internal PointStyles(StyleCollectionBase styles) { this.styles = styles; }
            public AeccPointStyle this[string name] => (PointStyle)styles[name].Object;
            public IEnumerator GetEnumerator() => styles.Select(id => id.Object).GetEnumerator();
        }

        private partial class Points : AeccPoints
        {
            private readonly Database database;
            internal Points(Database database) { this.database = database; }

            public AeccPoint Add(object location)
            {
                var xyz = (double[])location;
                var point = new CogoPoint(CogoPoint.NextNumber(database), new Point3d(xyz[0], xyz[1], xyz[2]), "");
                ((BlockTableRecord)database.CurrentSpaceId.Object).AppendEntity(point);
                return point;
            }
        }

        private interface INamed { string Name { get; } }

        /// <summary>Items kept by name, matched without regard to case; a name is taken once.</summary>
        private class Named<T> : List<T> where T : class, INamed
        {
            internal T Find(string name) => this.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

            internal T AddNew(T item)
            {
                if (Find(item.Name) != null) throw new Exception(ErrorStatus.DuplicateRecordName);
                Add(item);
                return item;
            }
        }

        private class DescriptionKeySets : Named<DescriptionKeySet>, AeccPointDescriptionKeySets
        {
            public AeccPointDescriptionKeySet Add(string name) => AddNew(new DescriptionKeySet { Name = name });

            public void Remove(string name)
            {
                if (!Remove(Find(name))) throw new Exception(ErrorStatus.KeyNotFound);
            }
        }

        private class DescriptionKeySet : Named<DescriptionKey>, AeccPointDescriptionKeySet, INamed
        {
            public string Name { get; set; }
            public AeccPointDescriptionKey Add(string name) => AddNew(new DescriptionKey { Name = name });
        }

        private class DescriptionKey : AeccPointDescriptionKey, INamed
        {
            internal AeccPointStyle Style;
            public string Name { get; set; }
            public string Format { get; set; }
            public bool OverrideLayer { get; set; }
            public string Layer { get; set; }
            public bool OverridePointStyle { get; set; }
            public void set_PointStyle(AeccPointStyle pointStyle) => Style = pointStyle;
            public bool OverrideScaleParameter { get; set; }
            public bool OverridePointLabelStyle { get; set; }
        }

        private class FigurePrefixDatabases : Named<FigurePrefixDatabase>, AeccSurveyFigurePrefixDatabases
        {
            public AeccSurveyFigurePrefixDatabase FindItem(string name) => Find(name);
            public AeccSurveyFigurePrefixDatabase Create(string name) => AddNew(new FigurePrefixDatabase { Name = name });
        }

        /// <summary>A prefix it creates joins it when saved.</summary>
        private class FigurePrefixDatabase : Named<FigurePrefix>, AeccSurveyFigurePrefixDatabase, INamed
        {
            public string Name { get; set; }
            /// <summary>
            /// This stub finds only a prefix whose name equals figureName, ignoring case, while
            /// Civil 3D matches a figure to the prefix that its name begins with.
            /// </summary>
            public AeccSurveyFigurePrefix GetMatchedFigurePrefix(string figureName) => Find(figureName);
            public AeccSurveyFigurePrefix Create(string name) => new FigurePrefix { Name = name, Database = this };
        }

        private class FigurePrefix : AeccSurveyFigurePrefix, INamed
        {
            internal FigurePrefixDatabase Database;
            public string Name { get; set; }
            public bool IsBreakline { get; set; }
            public bool IsLotLine { get; set; }
            public string Layer { get; set; }

            public void Save()
            {
                if (!Database.Contains(this)) Database.AddNew(this);
            }
        }
    }
}

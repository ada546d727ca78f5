// Stands in for the host (Civil 3D): the built-in commands that make civil input objects, each the
// plainest form a job's input needs: COGO points, an alignment through PIs (an arc at each PI
// given a radius), a layout profile from PVIs (with vertical curves), a profile view, a TIN
// surface from points, an assembly of subassemblies, and a corridor whose regions apply assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace Host
{
    internal static partial class Program
    {
        private static CivilDocument civil => CivilDocument.GetCivilDocument(database);

        /// <summary>COGOPOINT: at each location a point numbered after the drawing's highest, with its description; Enter ends.</summary>
        private static void cogoPoint()
        {
            PromptPointResult location;
            while ((location = editor.GetPoint(new PromptPointOptions("\nSpecify location: ") { AllowNone = true })).Status == PromptStatus.OK)
            {
                PromptResult description = editor.GetString(new PromptStringOptions("\nEnter point description: ") { AllowSpaces = true, AllowNone = true });
                append(new CogoPoint(CogoPoint.NextNumber(database), location.Value, description.StringResult));
            }
        }

        /// <summary>ALIGNMENT: a name, the PIs (Enter ends), then the curve radius at each inner PI (Enter for none).</summary>
        private static void alignment()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter alignment name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            List<Point2d> pis = points("\nSpecify PI: ").Select(p => new Point2d(p.X, p.Y)).ToList();
            if (pis.Count < 2) return;
            var radii = new double[pis.Count];
            for (int i = 1; i < pis.Count - 1; i++)
                radii[i] = editor.GetDouble(new PromptDoubleOptions("\nCurve radius at PI " + (i + 1) + " <none>: ") { AllowNone = true, AllowNegative = false }).Value;
            append(new Alignment(name.StringResult, pis, radii));
        }

        /// <summary>
        /// PROFILE: the alignment, a name, the PVIs as station,elevation (Enter ends), then the
        /// vertical curve at each inner PVI with its length, or lengths before and after the PVI
        /// (Enter for none).
        /// </summary>
        private static void profile()
        {
            PromptEntityResult picked = pickAlignment();
            if (picked.Status != PromptStatus.OK) return;
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter profile name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            List<Point3d> pvis = points("\nSpecify PVI (station,elevation): ");
            if (pvis.Count < 2) return;
            ObjectId id = Profile.CreateByLayout(name.StringResult, civil, ((Alignment)picked.ObjectId.Object).Name, ((LayerTableRecord)database.Clayer.Object).Name, "Standard", "Standard");
            ProfilePVICollection created = ((Profile)id.Object).PVIs;
            foreach (Point3d pvi in pvis) created.AddPVI(pvi.X, pvi.Y);
            var curves = new PromptKeywordOptions("") { AllowNone = true };
            foreach (string type in new[] { "ParabolaSymmetric", "ParabolaAsymmetric", "Circular" }) curves.Keywords.Add(type);
            for (int i = 1; i < pvis.Count - 1; i++)
            {
                curves.Message = "\nVertical curve at PVI " + (i + 1) + " <none> ";
                PromptResult curve = editor.GetKeywords(curves);
                if (curve.Status != PromptStatus.OK) continue;
                var type = (ProfileEntityType)Enum.Parse(typeof(ProfileEntityType), curve.StringResult);
                bool asymmetric = type == ProfileEntityType.ParabolaAsymmetric;
                double length = editor.GetDouble(asymmetric ? "\nLength before the PVI: " : "\nCurve length: ").Value;
                created[i].SetCurve(type, asymmetric ? length : length / 2, asymmetric ? editor.GetDouble("\nLength after the PVI: ").Value : length / 2);
            }
        }

        /// <summary>PROFILEVIEW: the alignment, the view's origin and its datum elevation.</summary>
        private static void profileView()
        {
            PromptEntityResult picked = pickAlignment();
            if (picked.Status != PromptStatus.OK) return;
            PromptPointResult origin = editor.GetPoint("\nSpecify profile view origin: ");
            if (origin.Status != PromptStatus.OK) return;
            PromptDoubleResult datum = editor.GetDouble("\nSpecify datum elevation: ");
            if (datum.Status == PromptStatus.OK) append(new ProfileView((Alignment)picked.ObjectId.Object, origin.Value, datum.Value));
        }

        /// <summary>TINSURFACE: a name and the surface's points (Enter ends).</summary>
        private static void tinSurface()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter surface name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            List<Point3d> vertices = points("\nSpecify point: ");
            if (vertices.Count >= 3) append(new TinSurface(name.StringResult, vertices));
        }

        /// <summary>ASSEMBLY: a name, then for each subassembly its name (Enter ends), its macro or class name and its side.</summary>
        private static void assembly()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter assembly name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            var made = new Assembly(name.StringResult);
            append(made);
            var sides = new PromptKeywordOptions("\nSpecify side ");
            foreach (string side in new[] { "Left", "Right", "None" }) sides.Keywords.Add(side);
            PromptResult subassembly;
            while ((subassembly = editor.GetString(new PromptStringOptions("\nEnter subassembly name <end>: ") { AllowSpaces = true, AllowNone = true })).Status == PromptStatus.OK)
            {
                PromptResult className = editor.GetString(new PromptStringOptions("\nEnter macro or class name: "));
                PromptResult side = className.Status == PromptStatus.OK ? editor.GetKeywords(sides) : className;
                if (side.Status != PromptStatus.OK) return;
                SubassemblySideType? sideType = side.StringResult == "None" ? (SubassemblySideType?)null : (SubassemblySideType)Enum.Parse(typeof(SubassemblySideType), side.StringResult);
                append(new Subassembly(subassembly.StringResult, className.StringResult, sideType, made.ObjectId));
            }
        }

        /// <summary>CORRIDOR: a name, then the assemblies each region applies (Enter ends).</summary>
        private static void corridor()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter corridor name: ") { AllowSpaces = true });
            var regions = new List<ObjectId[]>();
            var filter = new SelectionFilter(new[] { new TypedValue((int)DxfCode.Start, "AECC_ASSEMBLY") });
            PromptSelectionResult region;
            while (name.Status == PromptStatus.OK
                && (region = editor.GetSelection(new PromptSelectionOptions { MessageForAdding = "\nSelect the assemblies of region " + (regions.Count + 1) + ": " }, filter)).Status == PromptStatus.OK)
                regions.Add(region.Value.GetObjectIds());
            if (regions.Count > 0) append(new Corridor(name.StringResult, regions));
        }

        private static PromptEntityResult pickAlignment()
        {
            var options = new PromptEntityOptions("\nSelect an alignment: ");
            options.SetRejectMessage("\nNot an alignment.");
            options.AddAllowedClass(typeof(Alignment), true);
            return editor.GetEntity(options);
        }

        /// <summary>Points until Enter.</summary>
        private static List<Point3d> points(string message)
        {
            var read = new List<Point3d>();
            PromptPointResult point;
            while ((point = editor.GetPoint(new PromptPointOptions(message) { AllowNone = true })).Status == PromptStatus.OK) read.Add(point.Value);
            return read;
        }
    }
}

/*
 * Collects every background-mask setting found in the drawing's Civil 3D styles into this
 * Properties list. The first constructor walks each category's styles, reads the UseBackgroundMask
 * property and the BackgroundMask components of each one, and recurses into child styles. The
 * second constructor runs that whole scan and then calls Filter with the wanted on/off value.
 * RecordsUnfiltered is copied from the list only after the scan is complete.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.Civil.ApplicationServices;
	using PrivaNex.Civil3D.Styles.Data;
	using System.Windows.Forms;

	public class BackgroundMasks : Properties
	{
		public BackgroundMasks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument) : base(acadDocument, civilDocument)
		{
			// The meter advances once per top-level style. Child styles reached by recursion do
			// not move it.
			using (ProgressMeter progressMeter = new ProgressMeter())
			{
				progressMeter.SetLimit(Categories.StyleCount);
				progressMeter.Start("Scanning Civil 3D Styles");

				foreach (Category category in Categories.Flattened)
				{
					foreach (Style style in category.StyleCollection)
					{
						scanStyle(style);
						progressMeter.MeterProgress();
						Application.DoEvents();
					}
				}

				progressMeter.Stop();
			}

			// Takes a copy of the records found so far, so later changes to this list do not alter
			// RecordsUnfiltered.
			RecordsUnfiltered = new System.Collections.Generic.List<Property>(this);
		}

		public BackgroundMasks(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument, bool value) : this(acadDocument, civilDocument)
		{
			Filter(value);
		}

		private void scanStyle(Style style)
		{
			// Each style, parent or child, gets its own document lock and read-only transaction. A
			// child's transaction nests inside its parent's, which stays open while the recursion
			// runs.
			using (AutoCAD.Active.Document.LockDocument())
			using (var tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (var civObj = tr.GetObject(style.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Styles.StyleBase)
			{
				LookForProperty(style, civObj, null, "UseBackgroundMask");
				LookForComponents(style, civObj, "BackgroundMask");

				if (style.Children.Count > 0)
				{
					foreach (Style child in style.Children)
					{
						scanStyle(child);
					}
				}

				tr.Commit();
			}
		}
	}
}

/*
 * Collects lineweight settings from Civil 3D styles and their child styles. It also offers two
 * ways to obtain a LineWeight: the AutoCAD lineweight dialog or the name of an enum member. The
 * scan mirrors the other record lists, working style by style under a progress meter, recursing
 * into children and taking a snapshot into RecordsUnfiltered. The three-argument constructor then
 * filters by one lineweight.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
	using System;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.AutoCAD.Windows;
	using Autodesk.Civil.ApplicationServices;
	using Autodesk.Civil.DatabaseServices.Styles;
	using PrivaNex.Civil3D.Styles.Data;
	using System.Windows.Forms;

	public class Lineweights : Properties
	{
		public Lineweights(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument) : base(acadDocument, civilDocument)
		{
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

			RecordsUnfiltered = new System.Collections.Generic.List<Property>(this);
		}

		public Lineweights(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument, LineWeight lineWeight) : this(acadDocument, civilDocument)
		{
			Filter(lineWeight);
		}

		private void scanStyle(Style style)
		{
			using (AutoCAD.Active.Document.LockDocument())
			using (var tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (var civObj = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
			{
				if (style.Type.Name.EndsWith("MarkerStyle"))
				{
					LookForMethod(style, civObj, style.BaseType, "Lineweight", Property.CollectionMethodEnum.ColorMethod);
				}

				LookForMethod(style, civObj, style.Type, "Lineweight", Property.CollectionMethodEnum.ColorMethod);
				LookForProperty(style, civObj, null, "Lineweight");
				LookForComponents(style, civObj, "Lineweight");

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

		/// <summary>
		/// Gets a lineWeight based on a choose from list dialog.
		/// </summary>
		/// <returns></returns>
		public static bool GetLineWeight(out LineWeight lineWeight)
		{
			// ByLineWeightDefault only fills the out parameter on cancel. Callers should read
			// lineWeight only when true is returned.
			lineWeight = LineWeight.ByLineWeightDefault;
			// Also offers ByBlock and ByLayer in the list.
			LineWeightDialog lw = new LineWeightDialog() { IncludeByBlockByLayer = true };
			DialogResult result = lw.ShowDialog();

			if (result == DialogResult.OK)
			{
				lineWeight = lw.LineWeight;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Converts String to LineWeight.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static LineWeight GetLineWeight(string name)
		{
			// Compares against enum member names exactly and case-sensitively, so "ByLayer"
			// matches but "bylayer" does not. Any miss, including a null name, ends in the
			// ArgumentException.
			foreach (LineWeight lw in Enum.GetValues(typeof(LineWeight)))
			{
				if (lw.ToString() == name)
				{
					return lw;
				}
			}

			throw new ArgumentException("Unable to get Lineweight.");
		}
	}
}

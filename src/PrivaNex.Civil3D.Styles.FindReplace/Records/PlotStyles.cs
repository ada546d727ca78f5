/*
 * Collects plot-style settings from Civil 3D styles and their child styles into this Properties
 * list. It reads them through methods and properties only, and also searches marker styles by
 * their base type. The value constructor scans first and then filters by a plot style name.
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

	public class PlotStyles : Properties
	{
		public PlotStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument) : base(acadDocument, civilDocument)
		{
			using (ProgressMeter progressMeter = new ProgressMeter())
			{
				// One meter step per top-level style. Children scanned by recursion add no steps.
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

		public PlotStyles(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument, string value) : this(acadDocument, civilDocument)
		{
			Filter(value);
		}

		private void scanStyle(Style style)
		{
			// The lock, the transaction and the opened style are disposed in reverse order as each
			// using block ends. The as-cast leaves civObj null for an object that is not a
			// StyleBase.
			using (AutoCAD.Active.Document.LockDocument())
			using (var tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (var civObj = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
			{
				if (style.Type.Name.EndsWith("MarkerStyle"))
				{
					LookForMethod(style, civObj, style.BaseType, "PlotStyle", Property.CollectionMethodEnum.PlotStyleMethod);
				}

				LookForMethod(style, civObj, style.Type, "PlotStyle", Property.CollectionMethodEnum.PlotStyleMethod);
				LookForProperty(style, civObj, null, "PlotStyle");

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

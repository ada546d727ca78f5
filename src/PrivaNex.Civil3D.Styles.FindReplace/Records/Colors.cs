/*
 * Gathers the color settings of Civil 3D styles and turns user input into AutoCAD Color values.
 * Construction scans every style by category, reading color through methods, properties and
 * components, and recurses into child styles. The three-argument constructor then filters the list
 * by one color. GetColor() asks the user with the AutoCAD color dialog, while GetColor(string)
 * parses typed text.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
	using System;
	using System.Linq;
	using Autodesk.AutoCAD.Colors;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.AutoCAD.Windows;
	using Autodesk.Civil.ApplicationServices;
	using Autodesk.Civil.DatabaseServices.Styles;
	using PrivaNex.Civil3D.Styles.Data;
	using System.Windows.Forms;

	public class Colors : Properties
	{
		public Colors(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument) : base(acadDocument, civilDocument)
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

		/// <summary>
		/// The chained constructor runs the full scan first, so Filter is called only once the list
		/// is fully populated.
		/// </summary>
		public Colors(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument, Color value) : this(acadDocument, civilDocument)
		{
			Filter(value);
		}

		private void scanStyle(Style style)
		{
			using (AutoCAD.Active.Document.LockDocument())
			using (var tr = AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (var civObj = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
			{
				// Marker styles are searched against their base type as well as their own type,
				// with the base type done first.
				if (style.Type.Name.EndsWith("MarkerStyle"))
				{
					LookForMethod(style, civObj, style.BaseType, "Color", Property.CollectionMethodEnum.ColorMethod);
				}

				LookForMethod(style, civObj, style.Type, "Color", Property.CollectionMethodEnum.ColorMethod);
				LookForProperty(style, civObj, null, "Color");
				LookForComponents(style, civObj, "Color");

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
		/// Gets a new color based displays the ColorDialog.
		/// </summary>
		/// <returns></returns>
		public static Color GetColor()
		{
			// Stays null when the dialog closes with anything other than OK, so callers must
			// handle a null result.
			Color color = null;
			Autodesk.AutoCAD.Windows.ColorDialog cd = new Autodesk.AutoCAD.Windows.ColorDialog();
			// Allows ByLayer and ByBlock to be picked in the dialog.
			cd.IncludeByBlockByLayer = true;
			DialogResult result = cd.ShowDialog();

			if (result == DialogResult.OK)
			{
				color = cd.Color;
			}

			return color;
		}

		/// <summary>
		/// Gets color from name.  If name is a number, then it is treated as a color index number.  If name has 2 commas, then it is treated as an rgb integer triplet.  If name has a colon, it is treated as color name with colorbook colon colorbook name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Color GetColor(string name)
		{
			// Matching ignores case, so "bylayer" gives ByLayer with index 256. A null name throws
			// NullReferenceException here, before any parsing.
			if (name.ToUpper() == "BYLAYER")
			{
				return Color.FromColorIndex(ColorMethod.ByLayer, 256);
			}
			else if (name.ToUpper() == "BYBLOCK")
			{
				return Color.FromColorIndex(ColorMethod.ByBlock, 0);
			}

			short colorIndex;
			// A plain number is tried before the other forms, so "7" becomes ACI color 7 with
			// method ByAci.
			if (short.TryParse(name, out colorIndex))
			{
				return Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
			}

			// "255,0,0" splits into three parts and becomes true-color red. A part that is not
			// numeric or lies outside 0–255 makes byte.Parse throw rather than falling through to
			// the next form.
			var rgb = name.Split(',');
			if (rgb.Count() == 3)
			{
				return Color.FromRgb(byte.Parse(rgb[0]), byte.Parse(rgb[1]), byte.Parse(rgb[2]));
			}

			// Text before the colon goes in as the color book name and text after it as the color
			// name. Input that matches none of the forms, such as "1,2", ends in the
			// ArgumentException below.
			var cb = name.Split(':');
			if (cb.Count() == 2)
			{
				return Color.FromNames(cb[1], cb[0]);
			}

			throw new ArgumentException("Unable to get Color.");
		}
	}
}

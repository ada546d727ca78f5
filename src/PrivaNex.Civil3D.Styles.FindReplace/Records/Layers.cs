/*
 * Gathers layer-name settings from a Civil 3D drawing. Its sources are the per-object default
 * layers in the drawing settings, the label-style defaults, the layer settings of two point
 * commands, and the layer entries of every style and child style. Each source adds Property
 * records to this list, and a snapshot is then kept in RecordsUnfiltered. The constructors taking
 * a value filter the list by that layer name. The overloads without a CivilDocument use the active
 * Civil 3D document.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
	using System;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.Runtime;
	using Autodesk.Civil.ApplicationServices;
	using Autodesk.Civil.DatabaseServices.Styles;
	using Autodesk.Civil.Settings;
	using PrivaNex.Civil3D.Styles.Data;
	using System.Windows.Forms;

	public class Layers : Properties
	{
		public Layers(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument) : base(acadDocument, civilDocument)
		{
			using (ProgressMeter progressMeter = new ProgressMeter())
			{
				// The three extra steps cover the object-layer, label-style and command-setting
				// scans done before the styles. For example, 40 styles give a limit of 43.
				progressMeter.SetLimit(Categories.StyleCount + 3);
				progressMeter.Start("Scanning Civil 3D Styles");

				LookForObjectLayer(CivilDocument.Settings.DrawingSettings.ObjectLayerSettings);
				progressMeter.MeterProgress();
				Application.DoEvents();

				LookForDefaultLayerStyle(CivilDocument.Styles.LabelStyles, null);
				progressMeter.MeterProgress();
				Application.DoEvents();

				LookForCommandSettingsLayer();
				progressMeter.MeterProgress();
				Application.DoEvents();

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

		public Layers(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, Autodesk.Civil.ApplicationServices.CivilDocument civilDocument, string value) : this(acadDocument, civilDocument)
		{
			Filter(value);
		}

		/// <summary>
		/// Pairs the given drawing with CivilApplication.ActiveDocument, rather than deriving the
		/// Civil document from acadDocument.
		/// </summary>
		public Layers(Autodesk.AutoCAD.ApplicationServices.Document acadDocument) : this(acadDocument, CivilApplication.ActiveDocument)
		{ }

		public Layers(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, string value) : this(acadDocument, CivilApplication.ActiveDocument, value)
		{ }

		private void scanStyle(Style style)
		{
			using (PrivaNex.AutoCAD.Active.Document.LockDocument())
			using (var tr = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (var civObj = tr.GetObject(style.ObjectId, OpenMode.ForRead) as StyleBase)
			{
				if (style.Type.Name.EndsWith("MarkerStyle"))
				{
					LookForMethod(style, civObj, style.BaseType, "Layer", Property.CollectionMethodEnum.LayerMethod);
				}

				LookForMethod(style, civObj, style.Type, "Layer", Property.CollectionMethodEnum.LayerMethod);
				LookForProperty(style, civObj, null, "Layer");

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
		/// Adds one record each for the Layer of SettingsCmdCreatePoints and of
		/// SettingsCmdConvertPointstoSdskPoints. Both read the Layer property by reflection.
		/// </summary>
		private void LookForCommandSettingsLayer()
		{
			SettingsCmdCreatePoints settCogoPoints = CivilDocument.Settings.GetSettings<SettingsCmdCreatePoints>();
			SettingsCmdCreatePoints.SettingsCmdLayer cogoLayer = settCogoPoints.Layer;

			SettingsCmdConvertPointstoSdskPoints settSdskPoints = CivilDocument.Settings.GetSettings<SettingsCmdConvertPointstoSdskPoints>();
			SettingsCmdConvertPointstoSdskPoints.SettingsCmdLayer sdskLayer = settSdskPoints.Layer;

			// Passes null where the style-based scans pass the owning Style.
			Add(new Property(null, cogoLayer, cogoLayer.GetType().GetProperty("Layer"), "SettingsCmdCreatePoints.SettingsCmdLayer.Layer", Property.CollectionMethodEnum.CommandSetting));
			Add(new Property(null, sdskLayer, sdskLayer.GetType().GetProperty("Layer"), "SettingsCmdConvertPointstoSdskPoints.SettingsCmdLayer.Layer", Property.CollectionMethodEnum.CommandSetting));
		}

		/// <summary>
		/// Uses reflection to find each public instance method declared on the settings object's
		/// own type that returns SettingsObjectLayer. It calls each such method once per public
		/// static field of its parameter type and records the LayerName property of each result. A
		/// method M called with value V gives the record name "M.V.LayerName".
		/// </summary>
		private void LookForObjectLayer(object data)
		{
			Type type = data.GetType();
			// DeclaredOnly skips inherited methods, so only methods of the settings type itself
			// are considered.
			System.Reflection.MethodInfo[] methods = type.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance); //get the methods inside

			foreach (System.Reflection.MethodInfo method in methods)
			{
				if (method.ReturnType.Name == "SettingsObjectLayer")
				{
					foreach (System.Reflection.ParameterInfo parameter in method.GetParameters())
					{
						System.Reflection.FieldInfo[] fields = parameter.ParameterType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

						foreach (System.Reflection.FieldInfo field in fields)
						{
							// For a static field, the object passed to GetValue is ignored, and
							// val is the field's own value.
							object val = field.GetValue(field);
							object styleObject = method.Invoke(data, new object[] { val });
							System.Reflection.PropertyInfo prop = styleObject.GetType().GetProperty("LayerName");
							Add(new Property(null, styleObject, prop, method.Name + "." + val + "." + prop.Name, Property.CollectionMethodEnum.ObjectLayer));
						}
					}
				}
			}
		}
	}
}

/*
 * A settings dialog for placing profile markers: ShowProfileMarkersForm reads stored settings,
 * fills the controls from them and shows the form without blocking. The user edits the values, and
 * the CheckedChanged handlers keep the enabled inputs, the hint text and the diagram in step with
 * the chosen options. OkayButton_Click validates every text field and both layer names, and only
 * then calls writeSettings, which stores a new Settings under the same dictionary and entry names
 * that readSettings uses. Options are saved as small integer codes that readSettings and
 * writeSettings must agree on.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Reflection;
using System.IO;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.AutoCAD.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.Markers
{
	public partial class ProfileMarkers : Form
	{
		/// <summary>
		/// The designer wires the CheckedChanged and click handlers inside InitializeComponent, so
		/// setting Checked on a radio button after this call can run those handlers.
		/// </summary>
		public ProfileMarkers()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Builds and shows one form instance; because Show is modeless, this returns at once and
		/// saving happens later through OkayButton_Click.
		/// </summary>
		public static void ShowProfileMarkersForm()
		{
			ProfileMarkers form = new ProfileMarkers();
			Settings settings = readSettings();

			// "*Current*" is offered first in both lists. Both combo boxes are Sorted, so the
			// lists end up in sorted order rather than insertion order.
			form.MarkerLayer.Items.Add("*Current*");
			form.GradeLayer.Items.Add("*Current*");

			Layers layers = new Layers(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument);
			foreach (Layer layer in layers)
			{
				form.MarkerLayer.Items.Add(layer);
				form.GradeLayer.Items.Add(layer);
			}

			// MarkerType codes: 0 is point, 1 is circle, and any other value falls through to
			// block, matching what writeSettings stores (0, 1, 2).
			if (settings.MarkerType == 0)
			{
				form.UsePoint.Checked = true;
				form.MessageLabel.Text = "Remember to use DDPTYPE to set options for Point Display";
			}
			else if (settings.MarkerType == 1)
			{
				form.UseCircle.Checked = true;
			}
			else
			{
				form.UseBlock.Checked = true;
				form.MessageLabel.Text = "Drawing CALTANOR_CMT_PM1 from CALTANOR Tools folder will be inserted";
			}

			form.CircleDia.Text = settings.CircleDia.ToString();

			// DrawGradeLine is stored inverted: 0 means draw the line, and any value other than 1
			// ticks the box.
			form.InstantGrade.Checked = settings.DrawGradeLine != 1 ? true : false;
			form.GradeLineLength.Text = settings.GradeLineLength.ToString();

			// FindString is a case-insensitive prefix match, so a saved name is added only when no
			// existing item starts with it; this lets a layer that is missing from the drawing
			// still appear and be selected.
			if (form.MarkerLayer.FindString(settings.MarkerLayer) == -1)
			{
				form.MarkerLayer.BeginUpdate();
				form.MarkerLayer.Items.Add(settings.MarkerLayer);
				form.MarkerLayer.EndUpdate();
			}
			form.MarkerLayer.Text = settings.MarkerLayer;

			if (form.GradeLayer.FindString(settings.GradeLayer) == -1)
			{
				form.MarkerLayer.BeginUpdate();
				form.GradeLayer.Items.Add(settings.GradeLayer);
				form.MarkerLayer.EndUpdate();
			}
			form.GradeLayer.Text = settings.GradeLayer;

			// FromAlignProf 0 selects the neighbor-profile option and any other value selects
			// manual entry.
			if (settings.FromAlignProf == 0)
			{
				form.FromProfile.Checked = true;
			}
			else
			{
				form.EnterManually.Checked = true;
			}

			// ByGrade codes: 0 grade, 1 difference, and anything else the gutter inputs.
			if (settings.ByGrade == 0)
			{
				form.GradeCheck.Checked = true;
			}
			else if (settings.ByGrade == 1)
			{
				form.DiffCheck.Checked = true;
			}
			else
			{
				form.GutterCheck.Checked = true;
			}

			form.Grade.Text = settings.Grade.ToString();
			form.Distance.Text = settings.Dist.ToString();
			form.Difference.Text = settings.ElevDiff.ToString();
			form.GutterOffset.Text = settings.GutterOF.ToString();
			form.GutterGrade1.Text = settings.GutterG1.ToString();
			form.GutterGrade2.Text = settings.GutterG2.ToString();
			form.GutterDiff.Text = settings.GutterDiff.ToString();

			// The designer already checks UsePoint, GradeCheck and FromProfile, and CheckedChanged
			// is raised only when the value actually changes. When the saved settings equal those
			// defaults the handlers never run, so the enabled states are set directly here.
			if (form.UsePoint.Checked == true)
			{
				form.CircleDia.Enabled = false;
				form.CircleDiaText.Enabled = false;
				form.MessageLabel.Text = "Remember to use DDPTYPE to set options for Point Display";
			}

			if (form.UseCircle.Checked == true)
			{
				form.CircleDia.Enabled = true;
				form.CircleDiaText.Enabled = true;
			}

			if (form.UseBlock.Checked == true)
			{
				form.CircleDia.Enabled = false;
				form.CircleDiaText.Enabled = false;
				form.MessageLabel.Text = "Drawing CALTANOR_CMT_PM1 from CALTANOR Tools folder will be inserted";
			}

			// Mirrors the three CheckedChanged handlers: it loads the matching embedded diagram
			// and disables the inputs that the chosen method does not use.
			if (form.GradeCheck.Checked == true)
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el1.PNG");
				form.ElevationImage.Image = System.Drawing.Image.FromStream(str);
				form.Difference.Enabled = false;
				form.DifferenceLabel.Enabled = false;
				form.GutterOffset.Enabled = false;
				form.GutterOffsetLabel.Enabled = false;
				form.GutterGrade1.Enabled = false;
				form.GutterGrade1Label.Enabled = false;
				form.GutterGrade2.Enabled = false;
				form.GutterGrade2Label.Enabled = false;
				form.GutterDiff.Enabled = false;
				form.GutterDiffLabel.Enabled = false;
			}
			else if (form.DiffCheck.Checked == true)
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el2.PNG");
				form.ElevationImage.Image = System.Drawing.Image.FromStream(str);
				form.Grade.Enabled = false;
				form.GradeLabel.Enabled = false;
				form.Distance.Enabled = false;
				form.DistanceLabel.Enabled = false;
				form.GutterOffset.Enabled = false;
				form.GutterOffsetLabel.Enabled = false;
				form.GutterGrade1.Enabled = false;
				form.GutterGrade1Label.Enabled = false;
				form.GutterGrade2.Enabled = false;
				form.GutterGrade2Label.Enabled = false;
				form.GutterDiff.Enabled = false;
				form.GutterDiffLabel.Enabled = false;
			}
			else
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el3.PNG");
				form.ElevationImage.Image = System.Drawing.Image.FromStream(str);
				form.Difference.Enabled = false;
				form.DifferenceLabel.Enabled = false;
				form.Grade.Enabled = false;
				form.GradeLabel.Enabled = false;
				form.Distance.Enabled = false;
				form.DistanceLabel.Enabled = false;
			}

			// Line length is editable only while the grade-line box is ticked, the same rule
			// InstantGrade_CheckedChanged applies.
			if (form.InstantGrade.Checked == false)
			{
				form.GradeLineLength.Enabled = false;
				form.GradeLineLengthLabel.Enabled = false;
			}
			else
			{
				form.GradeLineLength.Enabled = true;
				form.GradeLineLengthLabel.Enabled = true;
			}
			form.Show();
		}

		/// <summary>
		/// Returns default Settings when the entry holds no data, when deserializing throws, or
		/// when the result is not a Settings, so callers always get a non-null object.
		/// </summary>
		private static Settings readSettings()
		{
			// These dictionary and entry names must match the ones writeSettings uses, or saved
			// values will not be read back.
			SettingsDictionary sd = new SettingsDictionary("EVDETIX_SETTINGS", "PROFMARKER_LABEL_SETTINGS");
			Settings settings;
			ResultBuffer data = sd.Data;
			if (data != null)
			{
				try
				{
					settings = Serialization.DeSerializeXrecordData(data) as Settings ?? new Settings();
				}
				catch
				{
					settings = new Settings();
				}
			}
			else
			{
				settings = new Settings();
			}
			return settings;
		}


		/// <summary>
		/// Starts the default handler for the web link shown on the form.
		/// </summary>
		private void CALTANORWebPlug_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.toolvendor.example/");
			System.Diagnostics.Process.Start(sInfo);
		}

		/// <summary>
		/// Starts the default mail handler for the address link.
		/// </summary>
		private void CALTANOREmailPlug_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("mailto:tools@toolvendor.example");
			System.Diagnostics.Process.Start(sInfo);
		}

		/// <summary>
		/// Checks run in a fixed order. The first failure writes its message to MessageLabel and
		/// returns, leaving the form open. For example, a CircleDia of "0" passes the numeric test
		/// but stops at the greater-than-zero test.
		/// </summary>
		private void OkayButton_Click(System.Object sender, System.EventArgs e)
		{
			if (EvdeTixUtil.IsNumeric(CircleDia.Text) == false)
			{
				MessageLabel.Text = "Circle Diameter MUST be a numeric value";
				return;
			}
			else if (System.Convert.ToDouble(CircleDia.Text) <= 0)
			{
				MessageLabel.Text = "Circle Diameter MUST be a positive value greater than 0";
				return;
			}

			// Line length is checked even when the grade-line box is unticked, because
			// writeSettings converts it either way.
			if (EvdeTixUtil.IsNumeric(GradeLineLength.Text) == false)
			{
				MessageLabel.Text = "Grade Line Length MUST be a numeric value";
				return;
			}
			else if (System.Convert.ToDouble(GradeLineLength.Text) <= 0)
			{
				MessageLabel.Text = "Grade Line Length MUST be a positive value greater than 0";
				return;
			}

			if (EvdeTixUtil.IsNumeric(Grade.Text) == false | EvdeTixUtil.IsNumeric(GutterGrade1.Text) == false | EvdeTixUtil.IsNumeric(GutterGrade2.Text) == false)
			{
				MessageLabel.Text = "Grade MUST be a numeric value";
				return;
			}

			if (EvdeTixUtil.IsNumeric(Distance.Text) == false | EvdeTixUtil.IsNumeric(Difference.Text) == false | EvdeTixUtil.IsNumeric(GutterDiff.Text) == false)
			{
				MessageLabel.Text = "Elevational Difference MUST be a numeric value";
				return;
			}

			if (EvdeTixUtil.IsNumeric(GutterOffset.Text) == false)
			{
				MessageLabel.Text = "Gutter Offset MUST be a numeric value";
				return;
			}

			// Both layer names are checked, including typed names that are not in the lists.
			if (!Layer.NameIsValid(MarkerLayer.Text))
			{
				MessageLabel.Text = "Invalid Layer Name";
				return;
			}

			if (!Layer.NameIsValid(GradeLayer.Text))
			{
				MessageLabel.Text = "Invalid Layer Name";
				return;
			}
			writeSettings();
			Close();
		}

		/// <summary>
		/// Builds a fresh Settings from the current control states, so every stored value reflects
		/// the form at the time OK was pressed. It relies on OkayButton_Click having validated the
		/// numeric text first.
		/// </summary>
		private void writeSettings()
		{
			Settings settings = new Settings();
			{
			if (UsePoint.Checked == true)
				settings.MarkerType = 0;
			else if (UseCircle.Checked == true)
				settings.MarkerType = 1;
			else
				settings.MarkerType = 2;
			settings.CircleDia = Convert.ToDouble(CircleDia.Text);

			if (InstantGrade.Checked == true)
				settings.DrawGradeLine = 0;
			else
				settings.DrawGradeLine = 1;
			settings.GradeLineLength = Convert.ToDouble(GradeLineLength.Text);

			settings.MarkerLayer = MarkerLayer.Text;
			settings.GradeLayer = GradeLayer.Text;

			if (FromProfile.Checked == true)
				settings.FromAlignProf = 0;
			else
				settings.FromAlignProf = 1;

			if (GradeCheck.Checked == true)
			{
				settings.ByGrade = 0;
			}
			else if (DiffCheck.Checked == true)
			{
				settings.ByGrade = 1;
			}
			else
			{
				settings.ByGrade = 2;
			}

			settings.Grade = Convert.ToDouble(Grade.Text);
			settings.Dist = Convert.ToDouble(Distance.Text);
			settings.ElevDiff = Convert.ToDouble(Difference.Text);
			settings.GutterOF = Convert.ToDouble(GutterOffset.Text);
			settings.GutterG1 = Convert.ToDouble(GutterGrade1.Text);
			settings.GutterG2 = Convert.ToDouble(GutterGrade2.Text);
			settings.GutterDiff = Convert.ToDouble(GutterDiff.Text);

			// Assigning Data replaces what readSettings will read the next time the form opens.
			SettingsDictionary sd = new SettingsDictionary("EVDETIX_SETTINGS", "PROFMARKER_LABEL_SETTINGS");
			sd.Data = Serialization.SerializeXrecordData(settings);
			}
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Clears any earlier message and ties the line-length input to the checkbox.
		/// </summary>
		private void InstantGrade_CheckedChanged(object sender, EventArgs e)
		{
			MessageLabel.Text = "";
			if (InstantGrade.Checked == false)
			{
				GradeLineLength.Enabled = false;
				GradeLineLengthLabel.Enabled = false;
			}
			else
			{
				GradeLineLength.Enabled = true;
				GradeLineLengthLabel.Enabled = true;
			}
		}

		/// <summary>
		/// Block markers have no diameter, so that input is disabled and a note about the inserted
		/// drawing is shown.
		/// </summary>
		private void UseBlock_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CircleDia.Enabled = false;
			CircleDiaText.Enabled = false;
			MessageLabel.Text = "Drawing CALTANOR_CMT_MP1 from CALTANOR Tools folder will be inserted";
		}

		/// <summary>
		/// Only circle markers use the diameter.
		/// </summary>
		private void UseCircle_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CircleDia.Enabled = true;
			CircleDiaText.Enabled = true;
			MessageLabel.Text = "";
		}

		private void UsePoint_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CircleDia.Enabled = false;
			CircleDiaText.Enabled = false;
			MessageLabel.Text = "Remember to use DDPTYPE to set options for Point Display";
		}

		/// <summary>
		/// Radio buttons raise CheckedChanged when they are unchecked as well as checked. The
		/// diagram reloads on every change, but the enabled states change only for the button that
		/// became checked.
		/// </summary>
		private void GradeCheck_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Assembly assm = Assembly.GetExecutingAssembly();
			Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el1.PNG");
			ElevationImage.Image = System.Drawing.Image.FromStream(str);

			if (GradeCheck.Checked == true)
			{
				Difference.Enabled = false;
				DifferenceLabel.Enabled = false;
				Grade.Enabled = true;
				GradeLabel.Enabled = true;
				Distance.Enabled = true;
				DistanceLabel.Enabled = true;
				GutterOffset.Enabled = false;
				GutterOffsetLabel.Enabled = false;
				GutterGrade1.Enabled = false;
				GutterGrade1Label.Enabled = false;
				GutterGrade2.Enabled = false;
				GutterGrade2Label.Enabled = false;
				GutterDiff.Enabled = false;
				GutterDiffLabel.Enabled = false;
			}
		}

		/// <summary>
		/// For the difference method, only the difference input stays enabled.
		/// </summary>
		private void DiffCheck_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Assembly assm = Assembly.GetExecutingAssembly();
			Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el2.PNG");
			ElevationImage.Image = System.Drawing.Image.FromStream(str);

			if (DiffCheck.Checked == true)
			{
				Difference.Enabled = true;
				DifferenceLabel.Enabled = true;
				Grade.Enabled = false;
				GradeLabel.Enabled = false;
				Distance.Enabled = false;
				DistanceLabel.Enabled = false;
				GutterOffset.Enabled = false;
				GutterOffsetLabel.Enabled = false;
				GutterGrade1.Enabled = false;
				GutterGrade1Label.Enabled = false;
				GutterGrade2.Enabled = false;
				GutterGrade2Label.Enabled = false;
				GutterDiff.Enabled = false;
				GutterDiffLabel.Enabled = false;
			}
		}

		/// <summary>
		/// For the gutter method, only the four gutter inputs stay enabled.
		/// </summary>
		private void GutterCheck_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Assembly assm = Assembly.GetExecutingAssembly();
			Stream str = assm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el3.PNG");
			ElevationImage.Image = System.Drawing.Image.FromStream(str);

			if (GutterCheck.Checked)
			{
				Difference.Enabled = false;
				DifferenceLabel.Enabled = false;
				Grade.Enabled = false;
				GradeLabel.Enabled = false;
				Distance.Enabled = false;
				DistanceLabel.Enabled = false;
				GutterOffset.Enabled = true;
				GutterOffsetLabel.Enabled = true;
				GutterGrade1.Enabled = true;
				GutterGrade1Label.Enabled = true;
				GutterGrade2.Enabled = true;
				GutterGrade2Label.Enabled = true;
				GutterDiff.Enabled = true;
				GutterDiffLabel.Enabled = true;
			}
		}
	}
}

/*
 * Registers the add-in's AutoCAD commands as static methods and routes each one to a tool class.
 * Most commands follow one template: call Conditions.Check, optionally call COM.Load (and
 * COM.LoadSurvey for survey settings), run the tool, and write any exception to the command line
 * with a fixed prefix. Commands that load COM call COM.CleanUp in a finally block. Several
 * commands whose tool does its work in a constructor go through ExecuteCommand, which builds the
 * type by reflection and unwraps the reflection exception. Commands marked with
 * CommandFlags.Session run in application context rather than document context.
 */
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Initialization;
using PrivaNex.Civil3D.COM;

namespace PrivaNex.EvdeTix
{
    /// <summary>
    /// Entry points for all CALTANOR commands. Each checks Conditions before running and reports
    /// exceptions on the command line.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Runs a command whose work happens in the type's constructor. An exception the
        /// constructor throws is reported by its own message, not the reflection wrapper's.
        /// </summary>
        public static void ExecuteCommand(System.Type type)
        {
            // The Check call sits inside the try, so an exception thrown by Conditions.Check
            // itself is also caught and reported rather than escaping into AutoCAD.
            try
            {
                // Every command calls Conditions.Check first and stops when it returns false.
                if (!Conditions.Check())
                    return;
                // Activator.CreateInstance needs a public parameterless constructor on the given
                // type. An exception thrown inside that constructor comes back wrapped in a
                // TargetInvocationException. A missing constructor raises MissingMethodException
                // directly, and the catch reports that by its own message.
                System.Activator.CreateInstance(type);
            }
            catch (System.Exception ex)
            {
                // Only one level is unwrapped. For example, if the constructor throws an exception
                // with the message "No alignments", reflection wraps it and the line printed is
                // "CALTANOR Tools Error: No alignments" instead of the generic invocation message.
                Active.WriteMessage("\nCALTANOR Tools Error: " + (ex is System.Reflection.TargetInvocationException ? ex.InnerException : ex).Message);
            }
        }

        /// <summary>
        /// Removes the whole settings dictionary written by EvdeTixUtil.CreateXRecord, so all
        /// stored tool settings are lost.
        /// </summary>
        [CommandMethod("CALTANOR_CMIT_DeleteDictionary")]
        public static void DeleteDictionary()
        {
            // This command calls no Conditions.Check and loads no COM, so it runs on any open
            // drawing and has no finally block.
            try
            {
                // A false result prints the "not deleted" message. An exception thrown by the
                // delete skips both messages and reaches the catch instead.
                if (!PrivaNex.AutoCAD.Dictionary.Utilities.DeleteDictionary("EVDETIX_SETTINGS"))
                    Active.WriteMessage("\nCALTANOR Tools Message: EVDETIX_SETTINGS dictionary not deleted.");
                else
                    Active.WriteMessage("\nCALTANOR Tools Message: EVDETIX_SETTINGS dictionary deleted.");
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        /// <summary>
        /// This is the template the COM-using commands below repeat: Check, then COM.Load, then the
        /// tool call, with COM.CleanUp in finally. The order matters because COM is only loaded
        /// after the drawing has passed Check.
        /// </summary>
        [CommandMethod("CALTANOR_AvailPoints")]
        public static void AvailablePoints()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Commands that use COM load it first and release it in finally, so cleanup runs
                // on every exit path. That includes a failed Check, since the return still passes
                // through finally.
                if (!COM.Load())
                    return;
                // The tool object is created and used in one expression and is not kept, so no
                // point state survives between runs of this command.
                new PrivaNex.EvdeTix.PointUtilities.AvailPoints().AvailablePoints();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                // This runs on every exit from the try, including a COM.Load that returned false
                // or threw, so CleanUp is reached in states where loading did not complete.
                COM.CleanUp();
            }
        }

        /// <summary>
        /// AutoCAD matches command names without regard to case, so the lower-case names here are
        /// entered the same way as the upper-case ones.
        /// </summary>
        [CommandMethod("caltanor_ptable")]
        public static void CreatePointTable()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // Run, Settings and Update each build a fresh Entry, so nothing is shared between
                // the three point table commands through an Entry instance.
                new PrivaNex.Civil3D.PointTable.Entry().Run();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_ptablesettings")]
        public static void PointTableSettings()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // Opens the point table settings through a new Entry, under the same COM load and
                // cleanup as the table command.
                new PrivaNex.Civil3D.PointTable.Entry().Settings();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_ptableupdate")]
        public static void PointTableUpdate()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // Updates tables through its own Entry instance. Errors take the format-argument
                // path noted in the catch below.
                new PrivaNex.Civil3D.PointTable.Entry().Update();
            }
            catch (System.Exception ex)
            {
                // This call passes the message as a format argument, unlike the concatenation used
                // by the other commands.
                Active.WriteMessage("\nCALTANOR Tools Error: {0}", ex.Message);
            }
            finally
            {
                // COM is released here even when Update threw, so a failed update does not leave
                // COM loaded for the next command.
                COM.CleanUp();
            }
        }

        [CommandMethod("CALTANOR_RotatePts")]
        public static void RotatePts()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // The rotate tool runs with COM loaded. Its instance is discarded after RotatePts
                // returns.
                new PrivaNex.EvdeTix.PointUtilities.RotatePoints().RotatePts();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("CALTANOR_ZoomToPoint")]
        public static void ZoomToPoint()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // The zoom tool is used the same way, one instance per call.
                new PrivaNex.EvdeTix.PointUtilities.ZoomToPoint().ZoomToPointCommand();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_ExportSurfaceToXYZ")]
        public static void ExportSurfaceToXYZ()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // This export does not load COM, so it has no COM.CleanUp call.
                new PrivaNex.EvdeTix.SurfaceUtilities.ExportSurfaceXYZ().ExportSurfaceToXYZ();
            }
            catch (System.Exception ex)
            {
                // With no finally block, this command's only cleanup on failure is the reported
                // message.
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_AlStake")]
        public static void StakeOutAlignment()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // The staking entry point is a static method, so no tool instance is created here.
                // COM is still loaded and released around it.
                PrivaNex.EvdeTix.AlignmentUtilities.Stakeout.Commands.AlignmentStaking();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        /// <summary>
        /// Session flag makes the command run in application context, so any drawing writes it
        /// makes need a document lock, as in the EvdeTixUtil helpers.
        /// </summary>
        [CommandMethod("caltanor_lmp", CommandFlags.Session)]
        public static void RunLabelMultiplePoints()
        {
            // The label commands load no COM. The LabelingType value passed to the constructor
            // selects points, lines or nested lines.
            try
            {
                if (!Conditions.Check())
                    return;
                // The constructor does the work, so the created object is discarded.
                new PrivaNex.Civil3D.LabelMultiple.LabelMultiple(PrivaNex.Civil3D.LabelMultiple.LabelMultiple.LabelingType.Points);
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_lml", CommandFlags.Session)]
        public static void RunLabelMultipleLines()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Same constructor-run tool as caltanor_lmp, with the Lines labeling type.
                new PrivaNex.Civil3D.LabelMultiple.LabelMultiple(PrivaNex.Civil3D.LabelMultiple.LabelMultiple.LabelingType.Lines);
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_lmn", CommandFlags.Session)]
        public static void RunLabelMultipleLinesNested()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Same tool with the NestedLines labeling type.
                new PrivaNex.Civil3D.LabelMultiple.LabelMultiple(PrivaNex.Civil3D.LabelMultiple.LabelMultiple.LabelingType.NestedLines);
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_lms", CommandFlags.Session)]
        public static void RunLabelMultipleSettings()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // The settings object is built and dropped at once; its constructor carries out
                // the settings step.
                new PrivaNex.Civil3D.LabelMultiple.Settings.GetSettings();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_soes")]
        public static void SOESettings()
        {
            // Constructor-run command; ExecuteCommand reports its errors.
            ExecuteCommand(typeof(PrivaNex.EvdeTix.AlignmentUtilities.Labeling.Settings));
        }

        [CommandMethod("caltanor_soel")]
        public static void SOELabelSingle()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // SOELabelSingle and SOELabelMultipleLines each get their own SOELabels instance
                // with COM loaded around the call.
                PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels labels = new PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels();
                labels.SOELabelSingle();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_soelm")]
        public static void SOELabelMultipleLines()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels labels = new PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels();
                // Labels multiple lines through the same COM load and cleanup as the single-label
                // command.
                labels.SOELabelMultipleLines();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_soelist")]
        public static void SOEList()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // SOEList uses the same SOELabels class but loads no COM, so it has no finally and
                // no CleanUp.
                PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels labels = new PrivaNex.EvdeTix.AlignmentUtilities.Labeling.SOELabels();
                labels.SOEList();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_pmks")]
        public static void ProfileMarkerSettings()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // pmks and pmkc each build their own AlignmentToProfile, so no instance state is
                // shared between the two commands.
                new PrivaNex.EvdeTix.ProfileUtilities.Markers.AlignmentToProfile().ProfileMarkerSettings();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_pmkc")]
        public static void MarkAlignmentPointonProfile()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Marks the alignment point on the profile through a new AlignmentToProfile
                // instance.
                new PrivaNex.EvdeTix.ProfileUtilities.Markers.AlignmentToProfile().MarkAlignmentPointonProfile();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_ccpf")]
        public static void CreateCrossingProfile()
        {
            // Constructor-run through ExecuteCommand, so Check and the exception unwrapping come
            // from that helper.
            ExecuteCommand(typeof(PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile.CreateCrossingProfile));
        }

        [CommandMethod("caltanor_copf")]
        public static void CreateOffsetProfile()
        {
            // Same pattern as caltanor_ccpf, for the offset profile type.
            ExecuteCommand(typeof(PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile.CreateOffsetProfile));
        }

        [CommandMethod("caltanor_potp")]
        public static void ProfileFrom3DPoly()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // This constructor is called directly rather than through ExecuteCommand, so its
                // exceptions arrive unwrapped and the plain catch is enough.
                new PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileFrom3DPoly();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_pntp")]
        public static void ProfileFromPoints()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // A direct constructor call as well, but inside the COM load and cleanup pattern.
                new PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileFromPoints();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                COM.CleanUp();
            }
        }

        [CommandMethod("CALTANOR_ShftProf")]
        public static void CALTANOR_ShftProf()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Shifts the profile through a new ShiftProfile instance; no COM is loaded.
                new PrivaNex.EvdeTix.ProfileUtilities.ShiftProfile().ShiftProf();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_cpfl")]
        public static void CreateProfileLinks()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Creation and deletion of profile links are static calls that share no instance
                // here.
                PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Commands.CreateProfileLinks();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_dpfl")]
        public static void DeleteProfileLinks()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Commands.DeleteProfileLinks();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_frst", CommandFlags.Session)]
        public static void RunFindReplaceStyles()
        {
            // Session-context command run through ExecuteCommand, so the Check and the error
            // unwrapping match the other constructor-run commands.
            ExecuteCommand(typeof(PrivaNex.Civil3D.Styles.FindReplace.FindReplace));
        }

        [CommandMethod("caltanor_impst", CommandFlags.Session)]
        public static void RunImportStyles()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Style import is a static call in session context without COM.
                PrivaNex.EvdeTix.Styles.Import.Commands.RunImportStyles();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_esa", CommandFlags.Session)]
        public static void RunEditStylesAll()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Editing all styles and editing the style table are two static entry points on
                // the same class.
                PrivaNex.EvdeTix.Styles.GlobalEditing.Commands.RunEditStylesAll();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_est", CommandFlags.Session)]
        public static void RunEditStylesTable()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                PrivaNex.EvdeTix.Styles.GlobalEditing.Commands.RunEditStylesTable();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_strf", CommandFlags.Session)]
        public static void RunStyleReflection()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                // Style reflection is a static call run in session context.
                PrivaNex.EvdeTix.Styles.TreeView.Command.StyleReflection();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_expol", CommandFlags.Session)]
        public static void RunExportObjectLayers()
        {
            // Export and import of object layers are both constructor-run in session context, each
            // through ExecuteCommand.
            ExecuteCommand(typeof(PrivaNex.Civil3D.Template.ExportLayerSettingsToExcel));
        }

        [CommandMethod("caltanor_impol", CommandFlags.Session)]
        public static void RunImportObjectLayers()
        {
            ExecuteCommand(typeof(PrivaNex.Civil3D.Template.ImportObjectLayersFromExcel));
        }

        [CommandMethod("caltanor_impss", CommandFlags.Session)]
        public static void RunImportSurveySettings()
        {
            try
            {
                if (!Conditions.Check())
                    return;
                if (!COM.Load())
                    return;
                // Survey settings need the survey COM layer loaded on top of the base COM load,
                // and both are released in finally.
                if (!COM.LoadSurvey())
                    return;
                // Runs only when both COM.Load and COM.LoadSurvey returned true. A false from
                // either returns early.
                new PrivaNex.Civil3D.Template.ImportSurveySettings();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
            finally
            {
                // One CleanUp call here covers the base and survey loads alike, including the case
                // where LoadSurvey failed after Load succeeded.
                COM.CleanUp();
            }
        }

        [CommandMethod("caltanor_setlaydesc", CommandFlags.Session)]
        public static void RunAssignLayerDescription()
        {
            // Unlike the other commands this one has no Conditions check.
            try
            {
                // The constructor does the work and the object is discarded. Its exceptions are
                // thrown directly, so no unwrapping is needed.
                new PrivaNex.Civil3D.Template.AssignLayerDescription();
            }
            catch (System.Exception ex)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: " + ex.Message);
            }
        }

        [CommandMethod("caltanor_rensubs")]
        public static void RenameSubassemblies()
        {
            // The corridor tools are constructor-run through ExecuteCommand without COM or the
            // Session flag.
            ExecuteCommand(typeof(PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies.RenameSubassemblies));
        }

        [CommandMethod("caltanor_delassys")]
        public static void DeleteAssemblies()
        {
            // Same pattern as caltanor_rensubs, for the delete assemblies type.
            ExecuteCommand(typeof(PrivaNex.EvdeTix.CorridorUtilities.DeleteAssemblies.DeleteAssemblies));
        }

    }
}

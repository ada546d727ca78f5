/*
 * Runs the rename-subassemblies command. The user picks assemblies, or presses Enter to take all
 * of them, and the dialog shows them with the name mappings. On OK, the subassemblies of each
 * ticked assembly get names built from the assembly name, the class abbreviation and, where they
 * have a side, the side abbreviation. The current mappings are then serialized into the same
 * settings dictionary that NameMappings reads, so abbreviations carry over to the next run. The
 * dialog edits the Include flags and abbreviations held in _assemblies and _nameMappings, which
 * proceedWithRename reads.
 */
using System;
using System.Linq;
using System.Windows;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

using PrivaNex;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies {
   internal class RenameSubassemblies {

      private readonly Assemblies _assemblies;
      private readonly NameMappings _nameMappings;
      readonly Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

      public RenameSubassemblies() {
         if ( !Assemblies.DrawingContainsAssemblies() ) {
            ed.WriteMessage( "\nNo assemblies exist in the drawing." );
            return;
         }

         var objIds = getAssembliesOnScreen();

         // Null covers a cancelled prompt, any other failed prompt status and an empty result.
         if ( objIds == null ) {
            ed.WriteMessage( "\nUnable to get assemblies in drawing." );
            return;
         }

         _assemblies = new Assemblies( objIds );
         _nameMappings = new NameMappings( _assemblies );
         AssemblyViewModels assemblyViewModels = new AssemblyViewModels( _assemblies );
         RenameSubassembliesViewModel renameSubassembliesViewModel = new RenameSubassembliesViewModel( assemblyViewModels, _nameMappings );

         RenameSubassembliesView renameSubassembliesView = new RenameSubassembliesView();
         renameSubassembliesView.DataContext = renameSubassembliesViewModel;
         Application.ShowModalWindow( renameSubassembliesView );

         if ( renameSubassembliesView.DialogResult != true )
            return;

         proceedWithRename();

         // Xrecord copies every mapping's name and abbreviation, replacing what the settings entry
         // held.
         Xrecord xrec = new Xrecord( _nameMappings );

         SettingsDictionary settingsDict = new SettingsDictionary( "EVDETIX_SETTINGS", "RENAME_SUBASSEMBLIES_SETTINGS" );
         settingsDict.Data = Serialization.SerializeXrecordData( xrec );
      }

      private ObjectIdCollection getAssembliesOnScreen() {
         // query current selections on screen
         TypedValue[] acTypValAr = new TypedValue[1] { new TypedValue( (int)DxfCode.Start, "AECC_ASSEMBLY" ) };
         // The filter limits both the picked set and the select-all set to entities whose DXF
         // start name is AECC_ASSEMBLY.
         SelectionFilter filter = new SelectionFilter( acTypValAr );
         PromptSelectionOptions prSelOp = new PromptSelectionOptions();
         prSelOp.MessageForAdding = "\nSelect Assemblies [ENTER for all]: ";
         prSelOp.AllowDuplicates = false;

         PromptSelectionResult prSelRes = ed.GetSelection( prSelOp, filter );

         // An Enter with nothing picked comes back from GetSelection as Error, not as OK.
         if ( prSelRes.Status == PromptStatus.OK ) {
         } else if ( prSelRes.Status == PromptStatus.Error ) {
            // no selection, then select all
            prSelRes = ed.SelectAll( filter );

         } else if ( prSelRes.Status == PromptStatus.Cancel ) {
            return null;

         } else {
            return null;
         }

         if ( prSelRes.Value == null )
            return null;

         SelectionSet selectedObjects = prSelRes.Value;
         return new ObjectIdCollection( selectedObjects.GetObjectIds() );
      }

      private void proceedWithRename() {
         foreach ( var assembly in _assemblies ) {
            if ( !assembly.Include )
               continue;

            foreach ( var subassembly in assembly.Subassemblies ) {

               // Left and Right are present because NameMappings adds them before any class name.
               // Each ClassName was added from these same assemblies, so the lookups find a match.
               NameMapping right = _nameMappings.First( f => f.Name == "Right" );
               NameMapping left = _nameMappings.First( f => f.Name == "Left" );

               NameMapping mapping = _nameMappings.First( f => f.Name == subassembly.ClassName );

               string newName;

               // With assembly Road, class abbreviation BL and a left side abbreviated LT, this
               // gives Road BL LT; a subassembly with no side gives Road BL.
               if ( subassembly.HasSide ) {
                  if ( subassembly.SubassemblySideType == SubassemblySideType.Left ) {
                     newName = subassembly.AssemblyName + " " + mapping.Abbreviation + " " + left.Abbreviation;
                  } else {
                     newName = subassembly.AssemblyName + " " + mapping.Abbreviation + " " + right.Abbreviation;
                  }
               } else {
                  newName = subassembly.AssemblyName + " " + mapping.Abbreviation;
               }

               try {
                  if ( !assembly.Subassemblies.NameExists( subassembly, newName ) ) {
                     subassembly.Name = newName;
                     continue;
                  }

                  // On a clash, numbers from 1 upward are appended to the base name until one is
                  // free, for example Road BL LT 1, then Road BL LT 2.
                  int i = 1;
                  string baseName = newName;
                  while ( assembly.Subassemblies.NameExists( subassembly, newName ) ) {
                     newName = baseName + " " + i;
                     i++;
                  }

                  subassembly.Name = newName;
               }
               catch ( System.Exception e ) {
                  ed.WriteMessage( "\n" + e.Message + " " + subassembly.Name );
               }
            }
         }
      }

   }
}

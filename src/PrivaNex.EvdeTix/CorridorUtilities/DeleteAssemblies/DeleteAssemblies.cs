/*
 * Runs the delete-assemblies command entirely from the constructor. It stops with a message when
 * the drawing has no assemblies or when Assemblies(false) yields none. Otherwise it shows the rest
 * in a modal dialog, asks for Yes/No confirmation and then erases each assembly still ticked. The
 * dialog's checkboxes write Include into the same Assembly objects held in _assemblies, which is
 * how the choice reaches proceedWithDelete.
 */
using System;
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

namespace PrivaNex.EvdeTix.CorridorUtilities.DeleteAssemblies {
   public class DeleteAssemblies {

      private readonly Assemblies _assemblies;

      readonly Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

      public DeleteAssemblies() {
         if ( !Assemblies.DrawingContainsAssemblies() ) {
            ed.WriteMessage( "\nNo assemblies exist in the drawing." );
            return;
         }

         _assemblies = new Assemblies( false );
         if ( _assemblies.Count == 0 ) {
            ed.WriteMessage( "\nNo unused assemblies exist in the drawing." );
            return;
         }
         AssemblyViewModels assemblyViewModels = new AssemblyViewModels( _assemblies );
         DeleteAssembliesViewModel deleteAssembliesViewModel = new DeleteAssembliesViewModel( assemblyViewModels );

         DeleteAssembliesView deleteAssembliesView = new DeleteAssembliesView();
         deleteAssembliesView.DataContext = deleteAssembliesViewModel;
         Application.ShowModalWindow( deleteAssembliesView );


         // DialogResult is a nullable bool that OK sets to true; closing the window any other way
         // leaves everything undeleted.
         if ( deleteAssembliesView.DialogResult == true ) {
            MessageBoxResult result = MessageBox.Show( "Are you sure you want to delete these assemblies?",
                     "Proceed with Delete",
                     MessageBoxButton.YesNo, MessageBoxImage.Question );

            if ( result != MessageBoxResult.Yes )
               return;

            proceedWithDelete();
         }
      }


      private void proceedWithDelete() {
         // Walks backward so the indexes stay valid if Erase also drops the item from the
         // collection.
         for ( int i = _assemblies.Count - 1; i >= 0; i-- ) {
            if ( !_assemblies[i].Include )
               continue;

            // A failing erase is reported, and the loop goes on to the rest.
            try {
               _assemblies[i].Erase();
            }
            catch ( System.Exception e ) {
               ed.WriteMessage( "\n" + e.Message );
            }
         }
      }
   }
}

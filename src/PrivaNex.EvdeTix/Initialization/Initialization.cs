/*
 * Registered through the ExtensionApplication attribute, so AutoCAD calls Initialize when the
 * assembly loads and Terminate when it unloads. Initialize only prints a message, and Terminate
 * does nothing.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using PrivaNex.Civil3D.Template;

[assembly: ExtensionApplication(typeof(PrivaNex.EvdeTix.Initialization.Initialization))]

namespace PrivaNex.EvdeTix.Initialization
{
    public class Initialization : IExtensionApplication
    {
        #region IExtensionApplication members
        
        /// <summary>
        /// Uses the active document's editor; with no document open the message is skipped.
        /// </summary>
        public void Initialize()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument?.Editor;
            ed?.WriteMessage($"\nCALTANOR Tools Initialized.");
        }

        public void Terminate()
        {
        }

        #endregion IExtensionApplication members

        #region setup document event

        /// <summary>
        /// Passes the document carried by a document-collection event to setupDocument, whose body
        /// is empty.
        /// </summary>
        public void docColDocCreate(object senderObj, DocumentCollectionEventArgs e)
        {
            setupDocument(e.Document);
        }

        private void setupDocument(Document document)
        {
        }

        #endregion setup document event
    }
}

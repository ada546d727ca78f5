using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using System;

namespace PrivaNex.AutoCAD.Selection
{
    /// <summary>
    /// Entity selection helpers.
    /// </summary>
    public class Selection
    {
        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="prompt">The prompt.</param>
        /// <param name="rejectMessage">The reject message.</param>
        /// <returns>PromptEntityResult.</returns>
        public static PromptEntityResult GetEntity(Type type, string prompt, string rejectMessage)
        {
            // Stays null if the editor throws, so callers must check for null as well as the
            // prompt status.
            PromptEntityResult per = null;
            // The document is locked so the prompt also works when called from a modeless window
            // or dialog.
            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptEntityOptions peo = new PromptEntityOptions(prompt);
                        // AllowNone lets Enter end the prompt with status None instead of
                        // re-prompting.
                        peo.AllowNone = true;
                        peo.SetRejectMessage(rejectMessage);
                        // false admits subclasses of type as well; other classes are rejected
                        // with rejectMessage.
                        peo.AddAllowedClass(type, false);
                        per = Active.Editor.GetEntity(peo);
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        Active.Editor.WriteMessage("\n" + e.Message);
                        tr.Abort();
                    }
                }
            }
            return per;
        }
    }
}

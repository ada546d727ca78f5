/*
 * Asks the user whether to turn the background mask On or Off, then passes the answer as a boolean
 * to BackgroundMasks.Replace for the active drawing, all inside the constructor.
 */
using PrivaNex.AutoCAD;
using Civ = Autodesk.Civil;
using Acad = Autodesk.AutoCAD;
using PrivaNex.Civil3D.Styles.FindReplace.Records;

namespace PrivaNex.Civil3D.Styles.FindReplace
{
    public class BackgroundMask
    {
        public BackgroundMask()
        {
            var kwo = new Acad.EditorInput.PromptKeywordOptions("");
            kwo.Message = "\nTurn Background Mask ";
            kwo.Keywords.Add("On");
            kwo.Keywords.Add("Off");
            kwo.Keywords.Default = "On";
            kwo.AllowNone = true;
            Acad.EditorInput.PromptResult pr = Active.Editor.GetKeywords(kwo);

            // Any status other than OK, such as a cancel, leaves every style untouched.
            if (pr.Status != Acad.EditorInput.PromptStatus.OK)
            {
                return;
            }

            var bm = new PrivaNex.Civil3D.Styles.FindReplace.Records.BackgroundMasks(Active.Document, Civ.ApplicationServices.CivilApplication.ActiveDocument);
            // The keyword string becomes the flag: "On" gives true and any other result gives
            // false.
            bm.Replace(pr.StringResult == "On");
        }
    }
}

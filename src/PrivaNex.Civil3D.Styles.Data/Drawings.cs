/*
 * Builds one Drawing for each document the document manager holds, then sorts them by name. The
 * civil document comes from CivilApplication.ActiveDocument, so each document is made active in
 * turn, and the originally active document is restored afterwards.
 */
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.Civil.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Civil3D.Styles.Data
{
    public class Drawings : List<Drawing>
    {
        public Document StartingDocument;

        public Drawings()
            : this(StyleType.All)
        { }

        public Drawings(StyleType styleType)
        {
            StartingDocument = Application.DocumentManager.MdiActiveDocument;
            getOpenedDrawings(styleType);
            Application.DocumentManager.MdiActiveDocument = StartingDocument;
            Sort();
        }
        private void getOpenedDrawings(StyleType styleType)
        {
            foreach (Document doc in Application.DocumentManager)
            {
                // This must come before the Drawing is created so that ActiveDocument refers to
                // doc.
                Application.DocumentManager.MdiActiveDocument = doc;
                Add(new Drawing(doc, CivilApplication.ActiveDocument, styleType));
            }
        }
    }
}

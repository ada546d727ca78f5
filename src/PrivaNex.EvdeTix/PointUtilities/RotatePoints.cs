/*
 * Sets the rotation and label rotation of Civil 3D COGO points that the user selects. Inside a
 * document lock and one transaction, the user picks points and then an angle. If they just press
 * Enter, the negated current view twist is used instead. Each selected point is reached through
 * its COM object, and both values are set there. The transaction is committed at the end, and any
 * AutoCAD runtime exception aborts it and is reported.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using PrivaNex.AutoCAD;


namespace PrivaNex.EvdeTix.PointUtilities
{
    public class RotatePoints
    {
        public void RotatePts ( )
        {
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Create a TypedValue array to define the filter criteria
                        var acTypValAr = new TypedValue[1];
                        // Filters on the DXF start code so that only COGO point entities can go
                        // into the selection.
                        acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "AECC_COGO_POINT"), 0);
                        var acSelFtr = new SelectionFilter(acTypValAr);

                        // Request for objects to be selected in the drawing area
                        var opts = new PromptSelectionOptions
                        {
                            MessageForAdding = "\nSelect points: ",
                            AllowDuplicates = false,
                            SingleOnly = false
                        };

                        // Lets the user pick any number of points without duplicates, and with the
                        // filter applied.
                        var acSSPrompt = Active.Editor.GetSelection(opts, acSelFtr);
                        if (acSSPrompt.Status != PromptStatus.OK)
                        {
                            // If the previous request for objects was not successful, then exit
                            Active.WriteMessage("\nProblem selecting points.");
                        }
                        else
                        {
                            // Get currect angle of geometry (view twist angle)
                            var vt = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("ViewTwist").ToString();

                            // Prompt user
                            var angleOpts = new PromptAngleOptions("\nEnter new angle <-" + vt + ">:")
                            {
                                AllowNone = true
                            };
                            // The prompt shows the negated view twist as the value that Enter will
                            // use.
                            var angleResult = Active.Editor.GetAngle(angleOpts);

                            double angleToRotate;
                            // Any non-OK status lands here, including Enter with no input (allowed
                            // by AllowNone). For example, a ViewTwist of 0.5 gives an angle of
                            // -0.5.
                            if (angleResult.Status != PromptStatus.OK)
                            {
                                // If an angle was not choosen, then use the negative view twist (ViewTwist angles are opposite in rotate command)
                                angleToRotate = -(Convert.ToDouble(vt));
                            }
                            else
                            {
                                angleToRotate = angleResult.Value;
                            }

                            // Cancel falls through the branch above and then leaves here.
                            // Returning inside the using block disposes the transaction without
                            // committing, so no point is changed.
                            if (angleResult.Status == PromptStatus.Cancel)
                            {
                                return;
                            }

                            //iterate through each selected point
                            foreach (var id in acSSPrompt.Value.GetObjectIds())
                            {
                                // The point is opened for read, but its properties are written
                                // through its COM AcadObject.
                                var acPt = tr.GetObject(id, OpenMode.ForRead, false).AcadObject as Autodesk.AECC.Interop.Land.AeccPoint;
                                acPt.Rotation = angleToRotate;
                                acPt.LabelRotation = angleToRotate;
                            }
                        }

                        // Also runs when the selection failed, and in that case it commits an
                        // unchanged transaction.
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // Aborting rolls back any changes made to points before the exception.
                        tr.Abort();
                        Active.WriteMessage("\nProblem occured because " + ex.Message);
                    }

                }

            }
        }
    }
}

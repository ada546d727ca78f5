using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using PrivaNex.AutoCAD;


namespace PrivaNex.EvdeTix.PointUtilities
{
    /// <summary>
    /// Lists the point numbers in the drawing that are not used, as single numbers and ranges.
    /// </summary>
    public class AvailPoints
    {
        /// <summary>
        /// Kept as a field across calls, so every exit path must clear it or the next run counts
        /// old numbers twice.
        /// </summary>
        private readonly List<int> PointNumbers = new List<int>();

        public void AvailablePoints ( )
        {
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Create a TypedValue array to define the filter criteria
                        var acTypValAr = new TypedValue[1];
                        // DXF start code filter that selects only COGO point entities.
                        acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "AECC_COGO_POINT"), 0);
                        var acSelFtr = new SelectionFilter(acTypValAr);

                        // Request for objects to be selected in the drawing area
                        var acSSPrompt = Active.Editor.SelectAll(acSelFtr);
                        // When the drawing has no points, the whole range from 1 up is free.
                        if (acSSPrompt.Status != PromptStatus.OK)
                        {
                            Active.WriteMessage("\nPoints Available: 1+");
                        }
                        else
                        {
                            //iterate through each selected point
                            foreach (var id in acSSPrompt.Value.GetObjectIds())
                            {
                                // Add point number to points list
                                var acPt = tr.GetObject(id, OpenMode.ForRead, false).AcadObject as Autodesk.AECC.Interop.Land.AeccPoint;
                                // Assumes every selected entity converts to an AeccPoint.
                                PointNumbers.Add(acPt.Number);
                            }

                            //sort list
                            PointNumbers.Sort();

                            //iterate through each pair of points
                            int i = PointNumbers.Count - 1;
                            // The text is built from the highest number downward, prepending each
                            // gap; with points 1, 2, 5, 9 it starts as "10+".
                            string str = (PointNumbers[i] + 1).ToString() + "+";

                            //traverse from outside in to reduce if statements
                            i = PointNumbers.Count - 2;

                            //iterate through each point
                            for (; i > 0; i--)
                            {
                                // Each loop pass checks two adjacent gaps, at i+1 and at i-1,
                                // because i also drops by one inside the body.
                                int left = PointNumbers[i];
                                int right = PointNumbers[i+1];

                                //calc the left and right diff
                                if ((right - left) != 1)
                                {
                                    //check for a range otherwise add a single point value
                                    if((right - left) == 2)
                                    {
                                        // A gap of 2 leaves one free number, which is written on
                                        // its own rather than as a range.
                                        str = (left + 1).ToString() + ", " + str;
                                    }
                                    else
                                    {
                                        // A larger gap is written as a range; with 5 and 9 this
                                        // gives "6-8".
                                        str = (left + 1).ToString() + "-" + (right - 1).ToString() + ", " + str;
                                    }
                                }
                                // Second step within the same pass, so the loop covers two indices
                                // each time.
                                i--;

                                //next pair
                                int nextLeft = PointNumbers[i];
                                //calc the left and right diff
                                if ((left - nextLeft) != 1)
                                {
                                    //check for a range otherwise add a single point value
                                    if ((left - nextLeft) == 2)
                                    {
                                        str = (nextLeft + 1).ToString() + ", " + str;
                                    }
                                    else
                                    {
                                        str = (nextLeft + 1).ToString() + "-" + (left - 1).ToString() + ", " + str;
                                    }
                                }                                
                            }

                            //check the first pair when the loop stopped before it
                            if (i == 0 && (PointNumbers[1] - PointNumbers[0]) != 1)
                            {
                                // Covers the gap between the two lowest numbers when the loop
                                // stopped at index 0 without checking it, as with two points.
                                if ((PointNumbers[1] - PointNumbers[0]) == 2)
                                    str = (PointNumbers[0] + 1).ToString() + ", " + str;
                                else
                                    str = (PointNumbers[0] + 1).ToString() + "-" + (PointNumbers[1] - 1).ToString() + ", " + str;
                            }

                            //add last points
                            if(PointNumbers[0] == 2) // missed one point
                            {
                                // The lowest point is 2, so only number 1 is free below it.
                                str = "1, " + str;
                            }
                            else if (!PointNumbers.Contains(1)) //missed a range
                            {
                                // Everything from 1 up to one below the lowest point is free; with
                                // a lowest point of 7 this gives "1-6".
                                str = "1-" + (PointNumbers[0] - 1).ToString() + ", " + str;
                            }

                            //write output and clear list
                            Active.WriteMessage("\nAvailable Points: " + str);
                            // Cleared so a later run starts from an empty list.
                            PointNumbers.Clear();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // Discards the read transaction when the Civil 3D API throws.
                        tr.Abort();
                        Active.WriteMessage("\nProblem occured because " + ex.Message);
                        PointNumbers.Clear();
                    }

                }

            }
        }
    }
}

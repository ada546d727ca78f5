/*
 * Moves a run of PVIs along a profile by a fixed station distance. ShiftProf asks for an
 * alignment, one of its profiles, a station range and the distance, and FindBoundingPVIs turns the
 * range into the first and last PVI indices inside it. ShiftPossible checks that the moved run,
 * with its vertical curves, stays within the alignment and clear of the neighbouring PVI's curve.
 * It uses getVCType to choose how each curve's extent is measured. Only after this check are
 * stations changed and the transaction committed; every cancel or failed check returns without
 * committing.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.EvdeTix.AlignmentUtilities;
using Autodesk.AutoCAD.ApplicationServices;
using ObjectsAlignment = PrivaNex.Civil3D.Objects.GetAlignment.GetAlignment;
using ObjectsProfile = PrivaNex.Civil3D.Objects.GetProfile.GetProfile;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities
{
    public class ShiftProfile
    {
        /// <summary>
        /// Runs the whole command inside a document lock and one transaction. Any return before
        /// Commit ends the transaction uncommitted, and no station has been changed by then.
        /// </summary>
        public void ShiftProf()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    try
                    {
                        double shiftValue;
                        var getAlignment = new ObjectsAlignment();
                        if (getAlignment.AlignmentBase == null)
                            return;
                        var getProfile = new ObjectsProfile(getAlignment.AlignmentBase);
                        if (getProfile.ProfileBase == null)
                            return;
                        // Null means the user cancelled. The code reads index 0 as the starting
                        // station and index 1 as the ending station.
                        double[] boundingStations = SelectStationRange.GetStationRange(getAlignment.AlignmentBase, getProfile.ProfileBase);
                        if (boundingStations == null)
                            return;
                        PromptDoubleResult pDistance = ed.GetDouble("\nDistance to shift profile: ");
                        if (pDistance.Status == PromptStatus.OK)
                        {
                            shiftValue = pDistance.Value;
                        }
                        else
                        {
                            ed.WriteMessage("\n*Cancel*");
                            return;
                        }
                        // Both indices must be found before checking or moving. The range must
                        // contain at least one PVI, or the lower bound ends up above the upper
                        // bound and nothing is moved.
                        int[] boundingPVIs = FindBoundingPVIs(boundingStations[0], boundingStations[1], getProfile.ProfileBase);
                        if (boundingPVIs[0] > boundingPVIs[1])
                            return;

                        // Only the moving edge of the run is checked: every PVI in the range moves
                        // by the same amount, so the spacing inside the run is unchanged. A shift
                        // of zero takes neither branch of ShiftPossible and gets this message.
                        if (!ShiftPossible(shiftValue, boundingPVIs[0], boundingPVIs[1], getProfile.ProfileBase, getAlignment.AlignmentBase))
                        {
                            ed.WriteMessage("\nPVI or vertical curve overlaps with another station");
                            return;
                        }

                        // Moving the far end first means no PVI is set past a neighbour in the
                        // range that still sits at its old station, so the PVIs keep their order
                        // while they move. For a negative shift the lowest index leads for the
                        // same reason.
                        if (shiftValue > 0.0)
                        {
                            for (int i = boundingPVIs[1]; i >= boundingPVIs[0]; i--)
                            {
                                getProfile.ProfileBase.Profile.PVIs[i].Station += shiftValue;
                            }
                        }
                        else
                        {
                            for (int i = boundingPVIs[0]; i <= boundingPVIs[1]; i++)
                            {
                                getProfile.ProfileBase.Profile.PVIs[i].Station += shiftValue;
                            }
                        }

                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // Only AutoCAD runtime exceptions are caught; the abort drops any station
                        // changes already made.
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first PVI at or after startingStation and of the last PVI at or
        /// before endingStation. When no PVI matches, the lower bound stays past the last PVI and
        /// the upper bound before the first.
        /// </summary>
        private static int[] FindBoundingPVIs(double startingStation,
            double endingStation, ProfileBase profile)
        {
            // Count for the lower bound and -1 for the upper mean "not found". Example: PVIs at 0,
            // 100, 250 and 400 with range 90 to 300 give [1, 2]; range 110 to 240 gives [2, 1],
            // which ShiftProf rejects.
            int[] bounds = { profile.Profile.PVIs.Count, -1 };
            int i = 0;
            foreach (ProfilePVI pvi in profile.Profile.PVIs)
            {
                if (pvi.Station >= startingStation)
                {
                    bounds[0] = i;
                    break;
                }
                i++;
            }
            // The backward scan finds the highest index whose station is at or before the end.
            i = profile.Profile.PVIs.Count - 1;
            while (i >= 0)
            {
                if (profile.Profile.PVIs[i].Station <= endingStation)
                {
                    bounds[1] = i;
                    break;
                }
                i--;
            }
            return bounds;
        }

        /// <summary>
        /// Returns true when shifting the PVIs from lowerPVI to upperPVI by shiftValue keeps them
        /// inside the alignment and their curves clear of the neighbouring curve. A positive shift
        /// tests upperPVI against the next PVI, and a negative shift tests lowerPVI against the
        /// previous PVI.
        /// </summary>
        private static bool ShiftPossible(double shiftValue, int lowerPVI, int upperPVI, ProfileBase profile, AlignmentBase al)
        {
            #region PVI to the right
            if (shiftValue > 0.0)
            {
                // When upperPVI is the last PVI there is no next curve to hit, so the only limit
                // is the alignment's ending station, tested against the PVI itself without its
                // curve extent.
                if (profile.Profile.PVIs.Count == upperPVI + 1)
                {
                    if (shiftValue > 0.0)
                    {
                        if (profile.Profile.PVIs[upperPVI].Station + shiftValue <= al.Alignment.EndingStation)
                            return true;
                        return false;
                    }
                }

                // Codes from getVCType: 2 circular, 3 symmetric parabola and 4 asymmetric
                // parabola. Any other type gives 0 and a failed read gives -1; both use the
                // default branch.
                int vcType = getVCType(profile.Profile, upperPVI);
                double limitStation=0.0;
                // limitStation is where the next PVI's curve begins, measured back from its PVI
                // station. For example, a symmetric curve of length 200 at station 1000 begins at
                // 900.
                switch (getVCType(profile.Profile, upperPVI + 1))
                {
                    case 3:
                        limitStation = profile.Profile.PVIs[upperPVI + 1].Station - profile.Profile.PVIs[upperPVI + 1].VerticalCurve.Length / 2;
                        break;
                    // For an asymmetric curve the code takes AsymmetricLength1 as the part before
                    // the PVI and AsymmetricLength2 as the part after it.
                    case 4:
                        var asymmetricCurve = profile.Profile.PVIs[upperPVI + 1].VerticalCurve as ProfileParabolaAsymmetric;
                        limitStation = profile.Profile.PVIs[upperPVI + 1].Station- asymmetricCurve.AsymmetricLength1;
                        break;
                    case 2:
                        limitStation = profile.Profile.PVIs[upperPVI + 1].Station - profile.Profile.PVIs[upperPVI + 1].VerticalCurve.Length / 2;
                        break;
                    // A next PVI without a curve limits at its own station.
                    default:
                        limitStation = profile.Profile.PVIs[upperPVI + 1].Station;
                        break;
                }

                switch (vcType)
                {
                    case 3:
                        var symmetricCurve = profile.Profile.PVIs[upperPVI].VerticalCurve as ProfileParabolaSymmetric;
                        // The curve's forward end after the move must not pass limitStation. For
                        // example, a curve of length 100 at 500 moved by 20 ends at 570.
                        if (symmetricCurve.Length / 2 + profile.Profile.PVIs[upperPVI].Station + shiftValue <= limitStation)
                            return true;
                        break;
                    // Example: a PVI at 500 with AsymmetricLength2 of 60, shifted by 30, ends its
                    // curve at 590, which must not pass limitStation.
                    case 4:
                        var asymmetricCurve = profile.Profile.PVIs[upperPVI].VerticalCurve as ProfileParabolaAsymmetric;
                        if (asymmetricCurve.AsymmetricLength2 + profile.Profile.PVIs[upperPVI].Station + shiftValue <= limitStation)
                            return true;
                        break;
                    case 2:
                        var circularCurve = profile.Profile.PVIs[upperPVI].VerticalCurve as ProfileCircular;
                        if (circularCurve.Length / 2 + profile.Profile.PVIs[upperPVI].Station + shiftValue <= limitStation)
                            return true;
                        break;
                    default:
                        // With no curve, the PVI must stay strictly before limitStation, so two PVIs
                        // never share a station.
                        if (profile.Profile.PVIs[upperPVI].Station + shiftValue < limitStation)
                            return true;
                        break;
                }
            }
            #endregion
            #region PVI to the left
            else if (shiftValue < 0.0)
            {
                // When lowerPVI is the first PVI there is no previous curve, so only the
                // alignment's starting station bounds the PVI itself.
                if (lowerPVI == 0)
                {
                    if (shiftValue < 0.0)
                    {
                        if (profile.Profile.PVIs[0].Station + shiftValue >= al.Alignment.StartingStation)
                            return true;
                        return false;
                    }
                }
                int vcType = getVCType(profile.Profile, lowerPVI);
                double limitStation = 0.0;
                // limitStation is where the previous PVI's curve ends, measured forward from its PVI
                // station.
                switch (getVCType(profile.Profile, lowerPVI - 1))
                {
                    case 3:
                        var symmetricCurve = (ProfileParabolaSymmetric)profile.Profile.PVIs[lowerPVI - 1].VerticalCurve;
                        limitStation = profile.Profile.PVIs[lowerPVI - 1].Station + symmetricCurve.Length / 2;
                        break;
                    case 4:
                        var asymmetricCurve = (ProfileParabolaAsymmetric)profile.Profile.PVIs[lowerPVI - 1].VerticalCurve;
                        limitStation = profile.Profile.PVIs[lowerPVI - 1].Station + asymmetricCurve.AsymmetricLength2;
                        break;
                    case 2:
                        var circularCurve = (ProfileCircular)profile.Profile.PVIs[lowerPVI - 1].VerticalCurve;
                        limitStation = profile.Profile.PVIs[lowerPVI - 1].Station + circularCurve.Length / 2;
                        break;
                    // A previous PVI without a curve limits at its own station.
                    default:
                        limitStation = profile.Profile.PVIs[lowerPVI - 1].Station;
                        break;
                }

                switch (vcType)
                {
                    // The curve's back end after the move must not fall before limitStation.
                    // Example: a previous PVI at 300 with a circular curve of length 80 gives a
                    // limit of 340; a PVI at 420 with a symmetric curve of length 100, moved by
                    // -40, starts its curve at 330, so the shift is refused.
                    case 3:
                        var symmetricCurve = (ProfileParabolaSymmetric)profile.Profile.PVIs[lowerPVI].VerticalCurve;
                        if (-symmetricCurve.Length / 2 + profile.Profile.PVIs[lowerPVI].Station + shiftValue >= limitStation)
                            return true;
                        break;
                    case 4:
                        var asymmetricCurve = (ProfileParabolaAsymmetric)profile.Profile.PVIs[lowerPVI].VerticalCurve;
                        if (-asymmetricCurve.AsymmetricLength1 + profile.Profile.PVIs[lowerPVI].Station + shiftValue >= limitStation)
                            return true;
                        break;
                    case 2:
                        var circularCurve = (ProfileCircular)profile.Profile.PVIs[lowerPVI].VerticalCurve;
                        if (-circularCurve.Length / 2 + profile.Profile.PVIs[lowerPVI].Station + shiftValue >= limitStation)
                            return true;
                        break;
                    default:
                        // With no curve, the PVI must stay strictly after a previous PVI without
                        // one, so two PVIs never share a station.
                        if (profile.Profile.PVIs[lowerPVI].Station + shiftValue >= limitStation
                            && profile.Profile.PVIs[lowerPVI].Station + shiftValue > profile.Profile.PVIs[lowerPVI - 1].Station)
                            return true;
                        break;
                }
            }
            #endregion
            // Reached when a curve check fails or shiftValue is zero.
            return false;
        }

        /// <summary>
        /// Maps the PVI's type to the codes used in ShiftPossible. Any exception while reading the
        /// PVI, for example from an index outside the list, yields -1.
        /// </summary>
        private static int getVCType(Profile prof, int index)
        {
            // Types other than the three curve types keep 0.
            int vcType = 0;
            try
            {
                var PVI = prof.PVIs[index];
                switch (PVI.PVIType)
                {
                    case ProfileEntityType.Circular:
                        vcType = 2;
                        break;
                    case ProfileEntityType.ParabolaSymmetric:
                        vcType = 3;
                        break;
                    case ProfileEntityType.ParabolaAsymmetric:
                        vcType = 4;
                        break;
                }
            }
            catch
            {
                vcType = -1;
            }
            return vcType;
        }
    }
}

using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.EvdeTix.Dictionary;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks
{
    public class Events
    {
        /// <summary>
        /// Runs when a master profile changes. It recomputes the linked PVI elevations in a
        /// transaction of its own.
        /// </summary>
        public static void Callback_ProfileModified(object senderObj, EventArgs e)
        {
            // The linked profiles changed here raise Modified in turn; modifyProfile already
            // follows their links, so those calls return at once.
            if (modifying)
                return;
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            modifying = true;
            try
            {
                using (var trx = db.TransactionManager.StartTransaction())
                {
                    modifyProfile(senderObj, trx, new HashSet<ObjectId> { ((Profile)senderObj).ObjectId });
                    trx.Commit();
                }
            }
            finally
            {
                modifying = false;
            }
        }

        private static bool modifying;

        /// <summary>
        /// chain holds the profiles being modified further up, so links that form a cycle end there.
        /// </summary>
        private static void modifyProfile(object senderObj, Transaction tr, HashSet<ObjectId> chain)
        {
            var profileLinks = ProfileLinksDict.GetProfileLinks();
            foreach (var profileLink in profileLinks)
            {
                // Stored links that are switched off are kept but not applied.
                if (profileLink.Link == false)
                    continue;

                //After profile has been modified, check if any of those need to be modified as well
                if (profileLink.MasterProfileId != ((Profile)senderObj).ObjectId)
                    continue;

                if (!ProfileLinksDict.AlignmentExists(profileLink.LinkedAlignmentHandle))
                    continue;

                if (!ProfileLinksDict.ProfileExists(profileLink.LinkedAlignmentHandle, profileLink.LinkedProfileHandle))
                    continue;


                //I need to get the X and Y point location from the alignment that contains the linked PVI
                //First I need the station
                var linkedAlignment = (Alignment)tr.GetObject(profileLink.LinkedAlignmentId, OpenMode.ForRead);

                double x = 0;
                double y = 0;
                // The linked PVI's station, at zero offset, gives the plan point where the two
                // alignments are compared.
                linkedAlignment.PointLocation(profileLink.PVIStation, 0, ref x, ref y);

                //Then get the station offset of that X and Y from the alignment that contains the master profile
                if (!ProfileLinksDict.AlignmentExists(profileLink.MasterAlignmentHandle))
                    continue;
                var masterAlignment = (Alignment)tr.GetObject(profileLink.MasterAlignmentId, OpenMode.ForRead);
                double station = 0;
                double offset = 0;
                masterAlignment.StationOffset(x, y, ref station, ref offset);

                //Get the elevation of the master profile at that station
                var masterProfile = (Profile)tr.GetObject(profileLink.MasterProfileId, OpenMode.ForRead);
                double elevation = masterProfile.ElevationAt(station);

                var linkedProfile = (Profile)tr.GetObject(profileLink.LinkedProfileId, OpenMode.ForWrite);
                //Adjust the elevation of the PVI in the linked profile according to the grade
                //and elevation of the masterProfile
                double adjustment = 0;
                // Grade is a percentage applied across the offset distance. For example, a grade
                // of 2 at an offset of 10 with a stored elevation of 0.5 gives 0.2 + 0.5 = 0.7.
                adjustment = (profileLink.Grade * .01) * Math.Abs(offset) + profileLink.Elevation;
                foreach (var pvi in linkedProfile.PVIs)
                {
                    // Matching uses exact equality of the double station, so a PVI whose station
                    // has moved even slightly no longer matches its link.
                    if (pvi.Station == profileLink.PVIStation)
                    {
                        pvi.Elevation = elevation + adjustment;
                        //go through again and recursively check for profile linked to this profile
                        if (chain.Add(linkedProfile.ObjectId))
                        {
                            modifyProfile(linkedProfile, tr, chain);
                            chain.Remove(linkedProfile.ObjectId);
                        }
                        break;
                    }
                }
            }

        }
    }
}

/*
 * Models one PVI of a linked profile and the choices around it. A PVILink loads its link state
 * from the profile-links dictionary when built. UpdateXRecord writes that state back, subscribes
 * Events.Callback_ProfileModified to the master profile's Modified event, and runs the callback
 * once so the linked PVI follows the master at once. PotentialMasterAlignments lists candidate
 * masters, MasterAlignment records whether a candidate crosses the linked alignment, and PVI pairs
 * a ProfilePVI with its station text.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.View;
using PrivaNex.EvdeTix.Dictionary;
using ObjectsAlignments = PrivaNex.Civil3D.Objects.Alignments;
using ObjectsProfileBase = PrivaNex.Civil3D.Objects.ProfileBase;
using ObjectsAlignmentBase = PrivaNex.Civil3D.Objects.AlignmentBase;
using AutoCadApplication = Autodesk.AutoCAD.ApplicationServices.Application;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.Model
{
    public class PVILink : IEquatable<PVILink>
    {
        /// <summary>
        /// The alignment and profile that own this PVI. Their handles select the dictionary records
        /// in UpdateLinkFromXRecord and are written as the linked side in UpdateXRecord, and the
        /// profile's ObjectId drives Equals.
        /// </summary>
        readonly ObjectsAlignmentBase _linkAlignment;
        readonly ObjectsProfileBase _linkProfile;
        public bool Link { get; set; }
        public PVI PVI { get; set; }
        public MasterAlignment MasterAlignment { get; set; }
        public ObjectsProfileBase MasterProfile { get; set; }
        public bool Edited { get; set; }
        public double Grade { get; set; }
        public double Elevation { get; set; }

        public PVILink(PVI pvi,
            ObjectsAlignmentBase linkAlignment,
            ObjectsProfileBase linkProfile)
        {
            _linkAlignment = linkAlignment;
            _linkProfile = linkProfile;

            //Default
            Link = false;
            PVI = pvi;
            MasterAlignment = null;
            MasterProfile = null;
            Grade = 0.0;
            Elevation = 0.0;
            // Defaults are set before loading, so a PVI with no matching record stays unlinked,
            // with no master and zero grade and elevation; Edited is reset afterwards, so loading
            // alone leaves it false.
            UpdateLinkFromXRecord();
            Edited = false;
        }

        /// <summary>
        /// Copies link, master, grade and elevation from each record whose linked handles match and
        /// whose stored station equals this PVI's station exactly. The loop does not stop on a
        /// match, so the last matching record wins.
        /// </summary>
        private void UpdateLinkFromXRecord()
        {
            var profileLinks = ProfileLinksDict.GetProfileLinks();
            foreach (var profileLink in profileLinks)
            {
                if (profileLink.LinkedAlignmentHandle == _linkAlignment.Handle
                    && profileLink.LinkedProfileHandle == _linkProfile.Handle)
                {
                    if (PVI.ProfilePVI.Station == profileLink.PVIStation)
                    {
                        Link = profileLink.Link;
                        MasterAlignment = new MasterAlignment(profileLink.MasterAlignmentHandle, _linkAlignment);
                        MasterProfile = new ObjectsProfileBase(profileLink.MasterProfileHandle);
                        Grade = profileLink.Grade;
                        Elevation = profileLink.Elevation;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is saved when the station text could not be built or when no master is set. The
        /// record is written before the callback runs because the callback finds its links by
        /// reading the dictionary.
        /// </summary>
        public void UpdateXRecord()
        {
            if (PVI.StationWithEquations == "-99999")
                return;
            if (MasterAlignment == null || MasterProfile == null)
                return;
            ProfileLinksDict.AddProfileLink(MasterAlignment.Handle, MasterProfile.Handle, _linkAlignment.Handle, _linkProfile.Handle, Link, PVI.ProfilePVI.Station, Grade, Elevation);
            AddModifiedEventToProfile(MasterProfile.ObjectId);
            FireEvent(MasterProfile.ObjectId);
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps repeated saves against the same master from
        /// stacking Callback_ProfileModified on its Modified event. The profile is opened for write
        /// inside a locked document while the subscription changes.
        /// </summary>
        private void AddModifiedEventToProfile(ObjectId profileId)
        {
            var doc = AutoCadApplication.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            using (doc.LockDocument())
            {
                using (var trx = db.TransactionManager.StartTransaction())
                {
                    var profile = (Profile)trx.GetObject(profileId, OpenMode.ForWrite);
                    try //Need to remove it because it will add a duplicate event handler
                    {
                        profile.Modified -= Events.Callback_ProfileModified;
                    }
                    catch { }
                    profile.Modified += Events.Callback_ProfileModified;
                    trx.Commit();
                }
            }

        }

        /// <summary>
        /// Calls the handler directly with the master profile as sender, so linked PVIs are updated
        /// now rather than at the master's next edit. The callback starts its own transaction,
        /// which nests inside this one.
        /// </summary>
        private void FireEvent(ObjectId masterProfileId)
        {
            var doc = AutoCadApplication.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            using (doc.LockDocument())
            {
                using (var trx = db.TransactionManager.StartTransaction())
                {
                    var profile = (Profile)trx.GetObject(masterProfileId, OpenMode.ForRead);
                    Events.Callback_ProfileModified(profile, null);  //Need to trigger it once
                    trx.Commit();
                }
            }

        }

        /// <summary>
        /// Two links are equal when they belong to the same linked profile and their PVI stations
        /// are exactly equal; master, grade and elevation are not compared.
        /// </summary>
        public bool Equals(PVILink other)
        {
            if (other == null)
                return false;
            if (_linkProfile.ObjectId == other._linkProfile.ObjectId)
            {
                if (PVI.ProfilePVI.Station == other.PVI.ProfilePVI.Station)
                {
                    return true;
                }
            }
            return false;
        }
    }


    /// <summary>
    /// Holds every alignment except the linked one, skipping any for which ReverseLinkExists
    /// reports true and keeping only those whose ContainsFGProfiles returns true.
    /// </summary>
    public class PotentialMasterAlignments : List<MasterAlignment>
    {
        public PotentialMasterAlignments(ObjectsAlignmentBase linkAlignment)
        {
            var alignments = new ObjectsAlignments(true);
            foreach (var alignment in alignments)
            {
                if (alignment.ObjectId == linkAlignment.ObjectId)
                    continue;

                //Probably not needed since the FG profile only has one link
                if (ProfileLinksDict.ReverseLinkExists(alignment.Handle, linkAlignment.Handle))
                    continue;

                var masterAlignment = new MasterAlignment(alignment.ObjectId, linkAlignment);

                //check to see if alignment has profiles
                if (masterAlignment.ContainsFGProfiles())
                {
                    Add(masterAlignment);
                }
            }
        }
    }


    /// <summary>
    /// Intersecting is true when IntersectWith, with neither alignment extended, finds at least one
    /// point against the linked alignment.
    /// </summary>
    public class MasterAlignment : ObjectsAlignmentBase
    {
        public bool Intersecting { get; set; }

        public MasterAlignment(Handle handle, ObjectsAlignmentBase linkAlignment)
            : base(handle)
        {
            var pnts = new Point3dCollection();
            Alignment.IntersectWith(linkAlignment.Alignment, Intersect.OnBothOperands, pnts, new IntPtr(), new IntPtr());
            Intersecting = pnts.Count > 0;
        }

        public MasterAlignment(ObjectId objectId, ObjectsAlignmentBase linkAlignment)
            : base(objectId)
        {
            var pnts = new Point3dCollection();
            Alignment.IntersectWith(linkAlignment.Alignment, Intersect.OnBothOperands, pnts, new IntPtr(), new IntPtr());
            Intersecting = pnts.Count > 0;
        }

        public MasterAlignment(ObjectsAlignmentBase linkAlignment)
        {
            // An instance built without a handle or id can be null; it then skips the test and
            // Intersecting stays false.
            if (IsNull)
                return;
            var pnts = new Point3dCollection();
            Alignment.IntersectWith(linkAlignment.Alignment, Intersect.OnBothOperands, pnts, new IntPtr(), new IntPtr());
            Intersecting = pnts.Count > 0;
        }
    }

    
    public class PVI
    {
        public ProfilePVI ProfilePVI { get; set; }
        public string StationWithEquations { get; set; }
        public ObjectsAlignmentBase LinkAlignment { get; set; }

        public PVI(ProfilePVI pvi, ObjectsAlignmentBase linkAlignment)
        {
            ProfilePVI = pvi;
            LinkAlignment = linkAlignment;
            var alignment = LinkAlignment.Alignment;
            try
            {
                // The station is rounded to seven decimals before formatting. Any exception leaves
                // the marker string instead, which UpdateXRecord checks so that it skips saving.
                StationWithEquations = alignment.GetStationStringWithEquations(Math.Round(pvi.Station, 7));
            }
            catch
            {
                StationWithEquations = "-99999";
            }
        }

        public override string ToString()
        {
            return StationWithEquations;
        }
    }
}

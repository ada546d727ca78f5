/*
 * Flattens an alignment's geometry into one station-ordered list and works out the geometry point
 * code at each junction. The constructor opens the alignment and adds one item per subentity, or
 * one for the entity itself when it has none. It then sorts by start station and links each item
 * to its neighbours. Each AlignmentEntity wraps either a curve or a subentity and reads stations,
 * coordinates and type from whichever is set. Start and end point types come from the entity types
 * on either side of a junction, and their codes come from the drawing's alignment abbreviation
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// Alignment entities
    /// </summary>
    public class AlignmentEntities : List<AlignmentEntity>
    {
        /// <summary>
        /// alignmentBase.ObjectId must refer to an alignment, or the cast below throws; the wrapped
        /// Civil 3D curve and subentity objects stay in the list after the transaction commits.
        /// </summary>
        public AlignmentEntities(AlignmentBase alignmentBase)
        {
            // The entities are read in a transaction of their own, while the alignment is open.
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    var alignment = (Alignment)tr.GetObject(alignmentBase.ObjectId, OpenMode.ForRead);
                    foreach (Autodesk.Civil.DatabaseServices.AlignmentEntity ent in alignment.Entities)
                    {
                        // An entity with subentities is replaced by them: an entity with three
                        // subentities adds three items and no item for itself.
                        if (ent.SubEntityCount > 0)
                        {
                            for (int subEntIndex = 0; subEntIndex < ent.SubEntityCount; subEntIndex++)
                            {
                                // Add AlignmentSubEntities
                                Add(new AlignmentEntity(ent[subEntIndex]));
                            }
                        }
                        else
                        {
                            // Add AlignmentCurve
                            Add(new AlignmentEntity(ent as AlignmentCurve));
                        }
                    }

                    // Sort uses AlignmentEntity.CompareTo on StartStation, so list order is
                    // station order whatever order alignment.Entities yields; the neighbour links
                    // are set only after this, because they follow list index.
                    Sort();
                    for (var i = 0; i < Count; i++)
                    {
                        // The first item gets a null EntityBefore and the last a null EntityAfter,
                        // and those nulls are what produce AlignmentBeginning and AlignmentEnd; a
                        // single-item list has both links null.
                        if (i == 0) this[i].EntityBefore = null; else this[i].EntityBefore = this[i - 1];
                        if (i == Count - 1) this[i].EntityAfter = null; else this[i].EntityAfter = this[i + 1];
                    }

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Get <see cref="AlignmentEntity"/> as specified station
        /// </summary>
        /// <param name="station"></param>
        /// <returns></returns>
        public AlignmentEntity GetEntityAtStation(double station)
        {
            // Both range ends are inclusive, so at a shared station such as 100.0, where one item
            // ends and the next starts, the earlier item wins because the list is in station
            // order; null means no item covers the station.
            return this.FirstOrDefault(alignmentEntity => alignmentEntity.StartStation <= station && alignmentEntity.EndStation >= station);
        }
    }

    /// <summary>
    /// AlignmentEntity
    /// </summary>
    public class AlignmentEntity : IComparable<AlignmentEntity>
    {
        /// <summary>
        /// The constructors set exactly one of AlignmentCurve and AlignmentSubEntity, and the other
        /// stays null; every derived property below picks whichever is set.
        /// </summary>
        public AlignmentCurve AlignmentCurve { get; set; }
        public AlignmentSubEntity AlignmentSubEntity { get; set; }
        /// <summary>
        /// Both links are filled in by AlignmentEntities after sorting, and null marks the
        /// alignment's start or end.
        /// </summary>
        public AlignmentEntity EntityBefore { get; set; }
        public AlignmentEntity EntityAfter { get; set; }

        /// <summary>
        /// <see cref="SettingsAbbreviationAlignment"/> for Civil 3D application
        /// </summary>
        private readonly SettingsAbbreviationAlignment settingsAbbreviationAlignment = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.Settings.DrawingSettings.AbbreviationsSettings.AlignmentGeoPointText;

        /// <summary>
        /// Get the <see cref="AbbreviationAlignmentType"/>
        /// </summary>
        /// <returns></returns>
        private AbbreviationAlignmentType _beginAbbreviationAlignmentType => GetGeometryPointAbbreviation(EntityBefore, this);
        /// <summary>
        /// The start point is judged from the previous and current items, and the end point from
        /// the current and next items, always passing the earlier item first.
        /// </summary>
        private AbbreviationAlignmentType _endAbbreviationAlignmentType => GetGeometryPointAbbreviation(this, EntityAfter);

        /// <summary>
        /// The null-conditional read falls through to the subentity only when no AlignmentCurve is
        /// set.
        /// </summary>
        public double StartStation => AlignmentCurve?.StartStation ?? AlignmentSubEntity.StartStation;
        public double EndStation => AlignmentCurve?.EndStation ?? AlignmentSubEntity.EndStation;
        /// <summary>
        /// Point index 1 (Y) is used as northing and index 0 (X) as easting.
        /// </summary>
        public double StartNorthing => AlignmentCurve?.StartPoint[1] ?? AlignmentSubEntity.StartPoint[1];
        public double StartEasting => AlignmentCurve?.StartPoint[0] ?? AlignmentSubEntity.StartPoint[0];
        public double EndNorthing => AlignmentCurve?.EndPoint[1] ?? AlignmentSubEntity.EndPoint[1];
        public double EndEasting => AlignmentCurve?.EndPoint[0] ?? AlignmentSubEntity.EndPoint[0];

        /// <summary>
        /// A subentity type maps Arc to Arc and Spiral to Spiral, and any other subentity type to
        /// Line.
        /// </summary>
        public AlignmentEntityType EntityType => AlignmentCurve?.EntityType ??
                                                 (AlignmentSubEntity.SubEntityType == AlignmentSubEntityType.Arc
                                                     ? AlignmentEntityType.Arc
                                                     : AlignmentSubEntity.SubEntityType == AlignmentSubEntityType.Spiral
                                                         ? AlignmentEntityType.Spiral
                                                         : AlignmentEntityType.Line);
        /// <summary>
        /// Clockwise
        /// </summary>
        public bool Clockwise
        {
            get
            {
                // Only arcs report a direction; lines, spirals and non-arc subentities all give
                // false.
                if (AlignmentCurve != null)
                {
                    if (AlignmentCurve is AlignmentArc arc) return arc.Clockwise;
                }
                else
                {
                    if (AlignmentSubEntity is AlignmentSubEntityArc subEntArc) return subEntArc.Clockwise;
                }

                return false;
            }
        }

        /// <summary>
        /// Geometry point code for the beginning of the <see cref="AlignmentEntity"/>
        /// </summary>
        public string BeginGeometryPointCode => settingsAbbreviationAlignment.GetAlignmentAbbreviation(_beginAbbreviationAlignmentType);

        /// <summary>
        /// Geometry point code for the end of the <see cref="AlignmentEntity"/>
        /// </summary>
        public string EndGeometryPointCode => settingsAbbreviationAlignment.GetAlignmentAbbreviation(_endAbbreviationAlignmentType);

        /// <summary>
        /// Geometry point descriptiojn for the beginning of the <see cref="AlignmentEntity"/>
        /// </summary>
        public string BeginGeometryPointDescription => _beginAbbreviationAlignmentType.ToString();

        /// <summary>
        /// Geometry point descriptiojn for the end of the <see cref="AlignmentEntity"/>
        /// </summary>
        public string EndGeometryPointDescription => _endAbbreviationAlignmentType.ToString();

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="alignmentCurve"></param>
        public AlignmentEntity(AlignmentCurve alignmentCurve)
        {
            AlignmentCurve = alignmentCurve;
        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="alignmentSubEntity"></param>
        public AlignmentEntity(AlignmentSubEntity alignmentSubEntity)
        {
            AlignmentSubEntity = alignmentSubEntity;
        }

        /// <summary>
        /// Current's entity's geometry point
        /// </summary>
        /// <param name="firstEntity"></param>
        /// <param name="secondEntity"></param>
        /// <returns></returns>
        private AbbreviationAlignmentType GetGeometryPointAbbreviation(AlignmentEntity firstEntity, AlignmentEntity secondEntity)
        {
            // The AlignmentBeginning default is also the result for any type pair that matches no
            // case below.
            var abbreviationAlignment = AbbreviationAlignmentType.AlignmentBeginning;
            // The two calls are (EntityBefore, this) and (this, EntityAfter), so a null first
            // argument means the list's first item and a null second means its last.
            if (firstEntity == null) return AbbreviationAlignmentType.AlignmentBeginning;
            if (secondEntity == null) return AbbreviationAlignmentType.AlignmentEnd;
            // The outer switch is on the entity after the junction and the inner one on the entity
            // before it: Line then Arc gives TangentCurveIntersect, while Arc then Line gives
            // CurveTangentIntersect.
            switch (secondEntity.EntityType)
            {
                case AlignmentEntityType.Line:
                {
                    switch (firstEntity.EntityType)
                    {
                        case AlignmentEntityType.Line:
                            abbreviationAlignment = AbbreviationAlignmentType.TangentTangentIntersect;
                            break;
                        case AlignmentEntityType.Arc:
                            abbreviationAlignment = AbbreviationAlignmentType.CurveTangentIntersect;
                            break;
                        case AlignmentEntityType.Spiral:
                            abbreviationAlignment = AbbreviationAlignmentType.SpiralTangentIntersect;
                            break;
                    }

                    break;
                }
                case AlignmentEntityType.Arc:
                {
                    switch (firstEntity.EntityType)
                    {
                        case AlignmentEntityType.Line:
                            abbreviationAlignment = AbbreviationAlignmentType.TangentCurveIntersect;
                            break;
                        case AlignmentEntityType.Arc:
                            // Two adjacent arcs turning the same way are compound and opposite
                            // turns are reverse; a clockwise arc followed by a counterclockwise
                            // one gives ReverseCurveCurveIntersect.
                            if (firstEntity.Clockwise == secondEntity.Clockwise)
                                abbreviationAlignment = AbbreviationAlignmentType.CompoundCurveCurveIntersect;
                            else
                                abbreviationAlignment = AbbreviationAlignmentType.ReverseCurveCurveIntersect;
                            break;
                        case AlignmentEntityType.Spiral:
                            abbreviationAlignment = AbbreviationAlignmentType.SpiralCurveIntersect;
                            break;
                    }

                    break;
                }
                case AlignmentEntityType.Spiral:
                {
                    switch (firstEntity.EntityType)
                    {
                        case AlignmentEntityType.Line:
                            abbreviationAlignment = AbbreviationAlignmentType.TangentSpiralIntersect;
                            break;
                        case AlignmentEntityType.Arc:
                            abbreviationAlignment = AbbreviationAlignmentType.CurveSpiralIntersect;
                            break;
                        case AlignmentEntityType.Spiral:
                            abbreviationAlignment = AbbreviationAlignmentType.SpiralSpiralIntersect;
                            break;
                    }

                    break;
                }
            }

            return abbreviationAlignment;
        }

        public int CompareTo(AlignmentEntity other)
        {
            // Ordering is by StartStation alone, and AlignmentEntities.Sort depends on it.
            return StartStation.CompareTo(other.StartStation);
        }
    }
}

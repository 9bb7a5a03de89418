/*
 * Models an inspection of an agency asset and the rows recorded under it: sample units,
 * observations and index values, each holding its own Inspection component, plus one collection
 * class per row kind. Each collection carries an Inspection number that Inspection sets to its own
 * InspectionNumber before loading. Observations builds and loads such a collection on every read.
 * Delete loads each of the three child collections, deletes their rows one by one, and removes the
 * inspection row itself only after all of that succeeded.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>An inspection of one agency asset, numbered by InspectionNumber.</summary>
    public interface IInspection : IComponent
    {
        int InspectionNumber { get; set; }
        IAsset Asset { get; }
        InspectionType InspectionType { get; }
    }

    /// <summary>
    /// Inspection of an agency asset by an inspection type: when it is scheduled, started and
    /// completed, and by whom. Deleting it also deletes its sample units, observations and index
    /// history.
    /// </summary>
    public class Inspection : BusinessComponent, IInspection
    {
        /// <summary>
        /// These sub-components are created with the inspection and never replaced; callers fill
        /// them through Asset and InspectionType, for example by setting the asset's key.
        /// </summary>
        private readonly IAsset asset = ServerApplication.NewComponent<IAsset>();
        private readonly InspectionType inspectionType = new InspectionType();

        /// <summary>
        /// InspectionNumber is both the key of this row and the filter value handed to every child
        /// collection below.
        /// </summary>
        protected override string KeyProperty { get { return "InspectionNumber"; } }

        public int InspectionNumber { get; set; }
        public IAsset Asset { get { return asset; } }
        public InspectionType InspectionType { get { return inspectionType; } }
        public string Description { get; set; } = NullDefault.StringDefault;
        public DateTime ScheduledDate { get; set; } = NullDefault.DateTimeDefault;
        public DateTime StartDate { get; set; } = NullDefault.DateTimeDefault;
        public DateTime CompletedDate { get; set; } = NullDefault.DateTimeDefault;
        public DateTime ExpireDate { get; set; } = NullDefault.DateTimeDefault;
        public string CompletedBy { get; set; } = NullDefault.StringDefault;
        public string Crew { get; set; } = NullDefault.StringDefault;
        public string CrewLeader { get; set; } = NullDefault.StringDefault;
        public double AssetLength { get; set; }
        public double AssetWidth { get; set; }
        public string LengthUOM { get; set; } = NullDefault.StringDefault;
        public string WidthUOM { get; set; } = NullDefault.StringDefault;
        public string Comments { get; set; } = NullDefault.StringDefault;

        /// <summary>The observations recorded in this inspection, read from the store on each call.</summary>
        public AgencyInspectionObservationCollection Observations
        {
            get
            {
                // A fresh collection is built on every get, so two reads return two separate
                // objects; for inspection 42 it is tagged with 42 before Load.
                var observations = new AgencyInspectionObservationCollection { Inspection = InspectionNumber };
                // A number of 0, the int default before a key is set, skips the load and returns
                // the collection unloaded.
                if (InspectionNumber != 0)
                {
                    observations.Load();
                }
                return observations;
            }
        }

        public override Result Delete()
        {
            Result result = Result.Success;
            // Child rows go first, each kind through DeleteAll; their results are all added to
            // result, so a failure in one kind does not stop the next kind from being tried.
            result += DeleteAll(new InspectionSampleUnitCollection { Inspection = InspectionNumber });
            result += DeleteAll(new AgencyInspectionObservationCollection { Inspection = InspectionNumber });
            result += DeleteAll(new IndexHistoryCollection { Inspection = InspectionNumber });
            // The inspection row itself is deleted only when the combined child results still
            // count as success, so a failed child delete leaves the inspection in place for the
            // rows that remain.
            if (result.IsSuccess)
            {
                result += base.Delete();
            }
            return result;
        }

        /// <summary>
        /// Loads the filtered collection and calls Delete on each row it holds, adding every row's
        /// result to the load result; it keeps going after a row fails.
        /// </summary>
        private static Result DeleteAll<T>(BusinessCollection<T> rows) where T : class, IComponent
        {
            Result result = rows.Load();
            foreach (T row in rows)
            {
                result += row.Delete();
            }
            return result;
        }
    }

    /// <summary>A sample unit measured in an inspection (its number, size and area).</summary>
    public class InspectionSampleUnit : BusinessComponent
    {
        /// <summary>
        /// Each row owns a fresh Inspection; the sample unit's link to its inspection is whatever
        /// number is set on this instance.
        /// </summary>
        private readonly Inspection inspection = new Inspection();

        protected override string KeyProperty { get { return "SampleKey"; } }

        public int SampleKey { get; set; }
        public Inspection Inspection { get { return inspection; } }
        public string UnitNumber { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
        public double Length { get; set; }
        public double Width { get; set; }
        public double Area { get; set; }
    }

    /// <summary>The sample units of one inspection.</summary>
    public class InspectionSampleUnitCollection : BusinessCollection<InspectionSampleUnit>
    {
        /// <summary>
        /// The inspection number this collection is limited to; Inspection.Delete sets it before
        /// calling Load.
        /// </summary>
        public int Inspection { get; set; }
    }

    /// <summary>An observation recorded in an inspection, with its severity and component type.</summary>
    public class AgencyInspectionObservation : BusinessComponent
    {
        /// <summary>
        /// Each reference is its own new component, so setting one row's severity or sample unit
        /// key never changes another row's.
        /// </summary>
        private readonly Inspection inspection = new Inspection();
        private readonly InspectionTypeObservation observation = new InspectionTypeObservation();
        private readonly InspectionTypeObSeverity severity = new InspectionTypeObSeverity();
        private readonly ComponentType componentType = new ComponentType();
        private readonly InspectionSampleUnit sampleUnit = new InspectionSampleUnit();

        protected override string KeyProperty { get { return "ObservationKey"; } }

        public int ObservationKey { get; set; }
        public Inspection Inspection { get { return inspection; } }
        public InspectionTypeObservation Observation { get { return observation; } }
        public InspectionTypeObSeverity Severity { get { return severity; } }
        public ComponentType ComponentType { get { return componentType; } }
        public InspectionSampleUnit SampleUnit { get { return sampleUnit; } }
        public double Quantity { get; set; }
        public string Comments { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>The observations of one inspection.</summary>
    public class AgencyInspectionObservationCollection : BusinessCollection<AgencyInspectionObservation>
    {
        public int Inspection { get; set; }
    }

    /// <summary>The value an inspection recorded for one index of its inspection type.</summary>
    public class IndexHistory : BusinessComponent
    {
        private readonly Inspection inspection = new Inspection();
        private readonly InspectionTypeIndex index = new InspectionTypeIndex();

        protected override string KeyProperty { get { return "IndexHistoryKey"; } }

        public int IndexHistoryKey { get; set; }
        public Inspection Inspection { get { return inspection; } }
        public InspectionTypeIndex Index { get { return index; } }
        public double Value { get; set; }
        public DateTime RecordedDate { get; set; } = NullDefault.DateTimeDefault;
    }

    /// <summary>The index values of one inspection.</summary>
    public class IndexHistoryCollection : BusinessCollection<IndexHistory>
    {
        public int Inspection { get; set; }
    }
}

/*
 * An entity for reflex test results that both Entity Framework and the data exchange layer map.
 * Raw traces arrive as lists of byte arrays: one metadata list and four curve lists. Each list has
 * a DB-suffixed twin that converts it to a compressed blob for storage, and each setter clears the
 * cached parsed traces. ReflexTraceHelper pairs the metadata with each curve list to build
 * ReflexTrace lists, which are parsed lazily. The summary arrays for export are all computed from
 * ReflexTraceList, the trace list built from the first curve list, grouped by frequency.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.EntityTransformation;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Reflex
{
    /// <summary>
    /// Results from all four reflex record identifiers map onto this one entity; only
    /// EReflexRecord changes the reported TestType.
    /// </summary>
    [DataExchangeRecord(Identifier = RecordIdentifiers.ReflexRecord)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.ReflexDecayRecord)]

    [DataExchangeRecord(Identifier = RecordIdentifiers.ReflexLatencyRecord)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.EReflexRecord)]

    public class ReflexTestInformation : TestInformationBase
    {
        /// <summary>
        /// Lazy cache for ReflexTraceList; null means parse again on the next read.
        /// </summary>
        private List<ReflexTrace> _reflexTraceList = null;
        /// <summary>
        /// One signature serves both as the detail test type and as the data exchange entity
        /// signature.
        /// </summary>
        public static Guid TestTypeSignature =>  Signatures.TestReflex;
        public override Guid DetailTestTypeSignature => TestTypeSignature;



        public override AudiologyTest.TestType TestType
        {
            get
            {
                // Reads TestTypeCode.Value, so TestTypeCode must be set before TestType is read.
                // For example, a code equal to EReflexRecord gives ESRT, and any other code gives
                // Reflex.
                if (TestTypeCode.Value == (int)RecordIdentifiers.EReflexRecord)
                    return AudiologyTest.TestType.ESRT;
                return AudiologyTest.TestType.Reflex;
            }
        }
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// The column identifier is UniqueFieldNumbers.RecordIdentifier with a DateTime data type even though
        /// the property is an int code; the exchange layer matches on the identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataType = DataTypes.DateTime)]
        public override int? TestTypeCode { get => base.TestTypeCode; set => base.TestTypeCode = value; }


        /// <summary>
        /// Stored under the TympPeakdaPa exchange identifier as a nullable Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympPeakdaPa, DataType = DataTypes.Int32)]
        public virtual int? ReflexPressure { get; set; }


        /// <summary>
        /// Parsed once from the metadata and curve lists and cached; the cache is cleared when
        /// ReflexTraceMetadata or a curve list is reassigned. The
        /// "as" cast yields null if the helper returns a non-List sequence.
        /// </summary>
        public List<ReflexTrace> ReflexTraceList => _reflexTraceList ?? (_reflexTraceList = ReflexTraceHelper.GetReflexTraces(ReflexTraceMetadata, ReflexTraceCurve) as List<ReflexTrace>);
        /// <summary>
        /// Caches for the lists built from curve lists 1 to 3; all of them reuse the same
        /// ReflexTraceMetadata.
        /// </summary>
        private List<ReflexTrace> _reflexTraceList1 = null;

        public List<ReflexTrace> ReflexTraceList1 => _reflexTraceList1 ?? (_reflexTraceList1 = ReflexTraceHelper.GetReflexTraces(ReflexTraceMetadata, ReflexTraceCurve1) as List<ReflexTrace>);
        private List<ReflexTrace> _reflexTraceList2 = null;

        public List<ReflexTrace> ReflexTraceList2 => _reflexTraceList2 ?? (_reflexTraceList2 = ReflexTraceHelper.GetReflexTraces(ReflexTraceMetadata, ReflexTraceCurve2) as List<ReflexTrace>);
        private List<ReflexTrace> _reflexTraceList3 = null;

        public List<ReflexTrace> ReflexTraceList3 => _reflexTraceList3 ?? (_reflexTraceList3 = ReflexTraceHelper.GetReflexTraces(ReflexTraceMetadata, ReflexTraceCurve3) as List<ReflexTrace>);
        /// <summary>
        /// Distinct ipsilateral frequencies in the order Distinct yields them. Lipsi and stateIpsi
        /// go through this array, so their entries line up with it index by index.
        /// </summary>
        [DataExchangeColumn()]

        public int[] fIpsi => ReflexTraceList.Where(s => !s.isContralateral).Select(s => s.frequency).Distinct().ToArray();
        /// <summary>
        /// The same as fIpsi for contralateral traces; Lcontra and stateContra line up with it.
        /// </summary>
        [DataExchangeColumn()]

        public int[] fContra => ReflexTraceList.Where(s => s.isContralateral).Select(s => s.frequency).Distinct().ToArray();
        [DataExchangeColumn()]

        public int[] Lipsi
        {
            get
            {
                // For each frequency, the level is the lowest level among traces whose state has
                // the bit with value 4 set. If no trace has that bit set, it is the highest level
                // among all traces at that frequency. Example: levels 90 (state 4), 85 (state 5)
                // and 100 (state 0) give 85; with all states 0 they give 100.
                var rtList = new List<int>();
                foreach (var f in fIpsi)
                {
                    var traces = ReflexTraceList.Where(s => !s.isContralateral && s.frequency == f);


                    var tracesWithBright = traces.Where(s => (s.state & 4) == 4);
                    if (tracesWithBright.Any())
                    {
                        rtList.Add(tracesWithBright.Min(a => a.level));
                    }
                    else
                    {
                        rtList.Add(traces.Max(a => a.level));
                    }
                }
                return rtList.ToArray();
            }
        }
        [DataExchangeColumn()]

        public int[] Lcontra
        {
            get
            {
                // The same rule as Lipsi, applied to contralateral traces and the frequencies in
                // fContra.
                var rtList = new List<int>();
                foreach (var f in fContra)
                {
                    var traces = ReflexTraceList.Where(s => s.isContralateral && s.frequency == f);


                    var tracesWithBright = traces.Where(s => (s.state & 4) == 4);
                    if (tracesWithBright.Any())
                    {
                        rtList.Add(tracesWithBright.Min(a => a.level));
                    }
                    else
                    {
                        rtList.Add(traces.Max(a => a.level));
                    }
                }
                return rtList.ToArray();
            }
        }
        [DataExchangeColumn()]

        public int[] stateIpsi
        {
            get
            {
                // 1 where any trace at the frequency has the state bit with value 4 set, else 0.
                // Example: states 0 and 5 give 1, and states 0 and 2 give 0. A 1 marks an entry in
                // Lipsi that came from the minimum rule.
                var rtList = new List<int>();
                foreach (var f in fIpsi)
                {
                    var traces = ReflexTraceList.Where(s => !s.isContralateral && s.frequency == f);

                    var tracesWithBright = traces.Where(s => (s.state & 4) == 4);
                    if (tracesWithBright.Any())
                    {
                        rtList.Add(1);
                    }
                    else
                    {
                        rtList.Add(0);
                    }
                }
                return rtList.ToArray();
            }
        }

        [DataExchangeColumn()]
        public int[] stateContra
        {
            get
            {
                // The contralateral counterpart of stateIpsi; each entry matches the Lcontra value
                // at the same index.
                var rtList = new List<int>();
                foreach (var f in fContra)
                {
                    var traces = ReflexTraceList.Where(s => s.isContralateral && s.frequency == f);

                    var tracesWithBright = traces.Where(s => (s.state & 4) == 4);
                    if (tracesWithBright.Any())
                    {
                        rtList.Add(1);
                    }
                    else
                    {
                        rtList.Add(0);
                    }
                }
                return rtList.ToArray();
            }
        }

        /// <summary>
        /// Database-mapped form of ReflexTraceMetadata: each get serializes the list to XML bytes,
        /// each set replaces the list, which also clears the cached trace lists.
        /// </summary>
        public virtual byte[] ReflexTraceMetadataDB { get => EntitySerializer.ConvertToBinary<List<byte[]>>(ReflexTraceMetadata, SerializerType.Compressed); set => ReflexTraceMetadata = EntitySerializer.ConvertToEntity<List<byte[]>>(value, SerializerType.Compressed); }

        /// <summary>
        /// A repeatable column, so the exchange layer fills several byte arrays into this one list.
        /// All four trace caches depend on it, which is why assigning it clears every one of them.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceMetadata, DataType = DataTypes.UInt8Array, IsRepeatable = true)]
        public List<byte[]> ReflexTraceMetadata { get => _reflexTraceMetadata; set { _reflexTraceMetadata = value; ResetTraceLists(); } }
        private List<byte[]> _reflexTraceMetadata;

        /// <summary>
        /// Reading the DB property serializes the list again on each get. Setting it goes through
        /// the ReflexTraceCurve setter, so loading from the database also clears the caches.
        /// </summary>
        public virtual byte[] ReflexTraceCurveDB { get => EntitySerializer.ConvertToBinary<List<byte[]>>(ReflexTraceCurve, SerializerType.Compressed); set => ReflexTraceCurve = EntitySerializer.ConvertToEntity<List<byte[]>>(value, SerializerType.Compressed); }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceCurve, DataType = DataTypes.UInt8Array, IsRepeatable = true)]
        public List<byte[]> ReflexTraceCurve { get => _reflexTraceCurve; set { _reflexTraceCurve = value; ResetTraceLists(); } }
        private List<byte[]> _reflexTraceCurve;

        /// <summary>
        /// Same pattern as ReflexTraceCurveDB, for the second curve list.
        /// </summary>
        public virtual byte[] ReflexTraceCurve1DB { get => EntitySerializer.ConvertToBinary<List<byte[]>>(ReflexTraceCurve1, SerializerType.Compressed); set => ReflexTraceCurve1 = EntitySerializer.ConvertToEntity<List<byte[]>>(value, SerializerType.Compressed); }

        /// <summary>
        /// Assigning any single curve list clears all four caches, not only the one built from this
        /// list.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceCurve1, DataType = DataTypes.UInt8Array, IsRepeatable = true)]
        public List<byte[]> ReflexTraceCurve1 { get => _reflexTraceCurve1; set { _reflexTraceCurve1 = value; ResetTraceLists(); } }
        private List<byte[]> _reflexTraceCurve1;

        public virtual byte[] ReflexTraceCurve2DB { get => EntitySerializer.ConvertToBinary<List<byte[]>>(ReflexTraceCurve2, SerializerType.Compressed); set => ReflexTraceCurve2 = EntitySerializer.ConvertToEntity<List<byte[]>>(value, SerializerType.Compressed); }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceCurve2, DataType = DataTypes.UInt8Array, IsRepeatable = true)]
        public List<byte[]> ReflexTraceCurve2 { get => _reflexTraceCurve2; set { _reflexTraceCurve2 = value; ResetTraceLists(); } }
        private List<byte[]> _reflexTraceCurve2;

        public virtual byte[] ReflexTraceCurve3DB { get => EntitySerializer.ConvertToBinary<List<byte[]>>(ReflexTraceCurve3, SerializerType.Compressed); set => ReflexTraceCurve3 = EntitySerializer.ConvertToEntity<List<byte[]>>(value, SerializerType.Compressed); }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceCurve3, DataType = DataTypes.UInt8Array, IsRepeatable = true)]
        public List<byte[]> ReflexTraceCurve3 { get => _reflexTraceCurve3; set { _reflexTraceCurve3 = value; ResetTraceLists(); } }
        private List<byte[]> _reflexTraceCurve3;

        /// <summary>
        /// Clears all four caches at once. The next read of each ReflexTraceList property parses
        /// its lists again.
        /// </summary>
        private void ResetTraceLists()
        {
            _reflexTraceList = _reflexTraceList1 = _reflexTraceList2 = _reflexTraceList3 = null;
        }
        /// <summary>
        /// The stored byte form of ReflexMfFrqs; the int array is not kept separately.
        /// </summary>
        public virtual byte[] ReflexMfFrqsDB { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexMfFrqs, DataType = DataTypes.Int32Array)]
        public int[] ReflexMfFrqs
        {
            // Each get and set converts between the stored bytes and the int array through
            // EntityFrameworkHelper. To persist a change, assign a whole array.
            get => EntityFrameworkHelper.CastInt32Array(ReflexMfFrqsDB);
            set => ReflexMfFrqsDB = EntityFrameworkHelper.CastByteArray(value);
        }
    }
}

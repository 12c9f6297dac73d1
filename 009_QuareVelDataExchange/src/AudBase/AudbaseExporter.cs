/*
 * Converts a result set of tympanometry, acoustic reflex growth and reflex decay tests, plus one
 * patient, into a tree of XML schema types. It then serializes that tree either to a stream
 * supplied by the caller or to a timestamped file on the desktop. ExchangeResultSet does all the
 * work in one pass. It selects the tests by record code and fills the client information from the
 * first patient. It then builds a single session whose test array holds tympanometry entries
 * first, then reflex, then decay, and serializes it. Two private helpers turn device pump speed
 * and stimulus codes into schema enumerations. Exceptions during the export are written to the
 * event log and returned as a Failure result instead of being thrown.
 */
using QuareVel.DataExchange.ResultSet;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Reflex;
using QuareVel.Tymp;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.DataExchange.AudBase
{
    /// <summary>
    /// Instance state is the context factory, the optional output stream, the unit of work and
    /// FileName. Once FileName has been filled with a default path, later exports on the same
    /// instance reuse that path and overwrite the same file.
    /// </summary>
    public class AudBaseExporter : IExchangeDataExchangeResultSet
    {
        /// <summary>
        /// Shared logger for the data exchange category; in this class it is only used when
        /// assigning Context fails.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        /// <summary>
        /// Factory registered on each unit of work assigned to Context; the constructor
        /// precondition keeps it non-null.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;
        private UnitOfWork _context;
        /// <summary>
        /// Destination for the serialized XML. When it is null, the export writes to FileName
        /// instead. The writer leaves this stream open, so the caller keeps ownership and must
        /// dispose it.
        /// </summary>
        private readonly System.IO.Stream _exportStream;

        /// <summary>
        /// Used only when no export stream was given. If it is null or empty at export time, it is
        /// replaced with a generated desktop path.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Context to work on (eg. database access).
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                // Any exception from the assignment or from registration is logged with the
                // concrete type name and then rethrown unchanged. For example, a null unit of work
                // makes Register throw a NullReferenceException.
                try
                {
                    // The field is assigned before registering, so it already holds the new value
                    // even when Register throws.
                    _context = value;

                    // Register Unit of Work repository factories here
                    _context.Register(_dataExchangeContextFactory);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of AudbaseExporter.
        /// </summary>
        public AudBaseExporter()
            : this(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of AudBaseExporter.
        /// </summary>
        public AudBaseExporter(UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory, System.IO.Stream exportStream = null)
        {
            // The factory is mandatory; a null argument fails this precondition with
            // ArgumentNullException.
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null);

            _dataExchangeContextFactory = dataExchangeContextFactory;
            // A null stream is allowed and makes ExchangeResultSet write to a file instead.
            _exportStream = exportStream;
        }

        /// <summary>
        /// Builds the complete XML document in memory and writes it in one step. It returns Failure
        /// when there is no tympanometry, reflex or decay test, or when any exception occurs. It
        /// returns Successfully only after serialization finishes. Only the first test of the
        /// selected groups supplies firmware and session time; every selected test becomes one
        /// entry in the single session.
        /// </summary>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // Result sets, session configuration and transmission must be non-null; these
            // preconditions raise ArgumentNullException otherwise.
            Contract.Requires<ArgumentNullException>(resultSets != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);

            // Everything below, including test selection, tree building and writing, sits in one
            // try block, so any exception ends as a logged Failure.
            try
            {
                // Tympanometry tests are first taken from the typed list. If that yields none, the
                // generic test list is filtered by the same record code, cast and reduced to one
                // entry per AudiologyTestId. A generic entry with this code that is not a
                // TympTestInformation makes Cast throw, which the catch turns into Failure.
                var alltest_tymp = resultSets.Get<TympTestInformation>().Where(t =>
                    t.TestTypeCode == (int)RecordIdentifiers.TympRecord).ToList();
                if (!alltest_tymp.Any())
                    alltest_tymp =
                        resultSets.Get<ITestInformation>()
                            .Where(t => t.TestTypeCode == (int)RecordIdentifiers.TympRecord)
                            .Cast<TympTestInformation>().DistinctBy(t => t.AudiologyTestId)
                            .ToList();
                // Reflex growth tests use the same two-step selection, keyed on the reflex record
                // code.
                var alltest_reflex =
                    resultSets.Get<ReflexTestInformation>()
                        .Where(t => t.TestTypeCode == (int)RecordIdentifiers.ReflexRecord)
                        .ToList();
                if (!alltest_reflex.Any())
                    alltest_reflex =
                        resultSets.Get<ITestInformation>()
                            .Where(t => t.TestTypeCode == (int)RecordIdentifiers.ReflexRecord)
                            .Cast<ReflexTestInformation>().DistinctBy(t => t.AudiologyTestId)
                            .ToList();
                // Decay tests are also ReflexTestInformation objects; only the record code
                // separates them from reflex growth tests.
                var alltest_decay =
                    resultSets.Get<ReflexTestInformation>()
                        .Where(t => t.TestTypeCode == (int)RecordIdentifiers.ReflexDecayRecord)
                        .ToList();
                if (!alltest_decay.Any())
                    alltest_decay =
                        resultSets.Get<ITestInformation>()
                            .Where(t => t.TestTypeCode == (int)RecordIdentifiers.ReflexDecayRecord)
                            .Cast<ReflexTestInformation>().DistinctBy(t => t.AudiologyTestId)
                            .ToList();
                // check for data
                if (!alltest_tymp.Any() && !alltest_reflex.Any() && !alltest_decay.Any())
                {
                    // no test data
                    eventLog.Add(EventSeverity.Error, QuareVel.Properties.AppResources.DataExchange_NoPatientAndTestData, null);
                    // Returning here happens before any output is opened, so no file or stream
                    // content is produced.
                    return ExchangeResult.Failure;
                }
                // Only the first distinct patient is exported. If the result set holds no patient,
                // reading ContactOfPatient below throws and the catch returns Failure.
                var patient = resultSets.Get<Patient>().DistinctBy(p => p.Id).FirstOrDefault();
                // Firmware version and session time come from the first test of the first
                // non-empty group, checked in the order tymp, reflex, decay. A test without a
                // timestamp makes Value throw, which also ends in Failure.
                string firmwareVersion;
                DateTime timestamp;
                if (alltest_tymp.Any())
                {
                    firmwareVersion = alltest_tymp[0].FirmwareVersion.ToString();
                    timestamp = alltest_tymp[0].TestTimeStamp.Value;
                }
                else if (alltest_reflex.Any())
                {
                    firmwareVersion = alltest_reflex[0].FirmwareVersion.ToString();
                    timestamp = alltest_reflex[0].TestTimeStamp.Value;
                }
                else
                {
                    firmwareVersion = alltest_decay[0].FirmwareVersion.ToString();
                    timestamp = alltest_decay[0].TestTimeStamp.Value;
                }
                DataType datatype = new DataType();
                //client information
                datatype.ClientInfo = new DataTypeClientInfo();
                // Any gender other than male or female, including an unset one, is exported as
                // Unknown.
                switch (patient.ContactOfPatient.EGender)
                {
                    case Gender.Male:
                        datatype.ClientInfo.Gender = DataTypeClientInfoGender.Male;
                        break;
                    case Gender.Female:
                        datatype.ClientInfo.Gender = DataTypeClientInfoGender.Female;
                        break;
                    default:
                        datatype.ClientInfo.Gender = DataTypeClientInfoGender.Unknown;
                        break;
                }
                // A missing birth date is replaced with the current local time of the export.
                datatype.ClientInfo.BirthDate = patient.ContactOfPatient.DateOfBirth ?? DateTime.Now;
                datatype.ClientInfo.FirstName = patient.ContactOfPatient.Forename1;
                datatype.ClientInfo.LastName = patient.ContactOfPatient.Surname;
                datatype.ClientInfo.CreateDate = patient.ContactOfPatient.Created;
                //session
                datatype.Session = new DataTypeSession[1];
                datatype.Session[0] = new DataTypeSession();
                datatype.Session[0].Platform = new SessionTypePlatform();
                datatype.Session[0].Platform.FirmwareVersion = firmwareVersion;
                datatype.Session[0].Platform.Value = "Sentiero Desktop";
                datatype.Session[0].Created = timestamp;
                // The Specified flags make XmlSerializer emit the optional Created and Company
                // values; if they are false, those elements are left out.
                datatype.Session[0].CreatedSpecified = true;
                datatype.Session[0].Company = SessionTypeCompany.QuareVel;
                datatype.Session[0].CompanySpecified = true;
                //tests
                datatype.Session[0].Test = new TestType[alltest_tymp.Count + alltest_reflex.Count +
                                                        alltest_decay.Count];
                int test_nr = 0;
                //tympanometry
                foreach (var tn in alltest_tymp)
                {
                    datatype.Session[0].Test[test_nr] = new TestType();
                    datatype.Session[0].Test[test_nr].TestName = tn.TestName;
                    // recorded data
                    datatype.Session[0].Test[test_nr].Data = new TestDataTypeRecordedData[1];
                    datatype.Session[0].Test[test_nr].Data[0] = new TestDataTypeRecordedData();
                    // settings
                    datatype.Session[0].Test[test_nr].Data[0].Settings = new TestSettingsType();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings = new TestSettingsTypeTypeSettings();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.ItemElementName = ItemChoiceType.Tympanometry;
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.Item = new TestSettingsTypeTypeSettingsTympanometry();
                    // Settings come from the parsed device settings: probe tone frequency,
                    // pressure sweep start and stop, and the pump speed band.
                    var tymp_settings = new TestSettingsTypeTypeSettingsTympanometry();
                    tymp_settings.Frequency = tn.SettingsParsed.tone_freq;
                    tymp_settings.PumpSpeed = PumpSpeedType.Automatic;
                    // GetAudbasePumpSpeed decides the final pump speed value from the sweep rate
                    // in daPa per second.
                    tymp_settings.PumpSpeed = GetAudbasePumpSpeed(tn.SettingsParsed.daPa_per_sec);
                    tymp_settings.StartPressure = tn.SettingsParsed.daPa_min;
                    tymp_settings.StopPressure = tn.SettingsParsed.daPa_max;
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.Item = tymp_settings;
                    // measured data
                    datatype.Session[0].Test[test_nr].Data[0].Measured = new MeasuredDataType[1];
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0] = new MeasuredDataType();
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement = new MeasuredDataTypeMeasurement[1];
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement[0] = new MeasuredDataTypeMeasurement();
                    // The element name array and the point array are sized from the pressure list,
                    // one entry per pressure sample.
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement[0].ItemsElementName = new ItemsChoiceType1[tn.TracedaPaList.Length];
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement[0].Items = new MeasuredDataTypeMeasurementXYZData[tn.TracedaPaList.Length];
                    MeasuredDataTypeMeasurementXYZData[] measured_tymptrace = new MeasuredDataTypeMeasurementXYZData[tn.TracedaPaList.Length];
                    // CalculateTraces runs before TraceG and TraceB are read. Both arrays are
                    // indexed with the pressure list indices, so a shorter trace array throws and
                    // the export fails.
                    tn.CalculateTraces();
                    for (int tr = 0; tr < tn.TracedaPaList.Length; tr++)
                    {
                        datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement[0].ItemsElementName[tr] =
                            ItemsChoiceType1.XYZData;
                        measured_tymptrace[tr] = new MeasuredDataTypeMeasurementXYZData();
                        // Each point carries pressure on X, and TraceG and TraceB rounded to 12
                        // decimals on Y and Z. ZSpecified is set so that Z is written.
                        measured_tymptrace[tr].X = tn.TracedaPaList[tr]; // x-axis = dapa
                        measured_tymptrace[tr].Y = Math.Round(tn.TraceG[tr], 12);
                        measured_tymptrace[tr].Z = Math.Round(tn.TraceB[tr], 12);
                        measured_tymptrace[tr].ZSpecified = true;
                    }
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Measurement[0].Items = measured_tymptrace;
                    // Any ear code other than the right-ear code is exported as left.
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].EarSide = (tn.Ear == (int)DeviceEarCode.RightEar) ? EarsideType.Right : EarsideType.Left;
                    // results
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].ItemsElementName = new ItemsChoiceType[3];
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].ItemsElementName[0] = (ItemsChoiceType.PeakPressure);
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].ItemsElementName[1] = (ItemsChoiceType.Compliance);
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].ItemsElementName[2] = (ItemsChoiceType.Volume);
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Items = new object[3];
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Items[0] = ((double)tn.PeakdaPa);
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Items[1] = Math.Round((double)tn.Peakml, 2);
                    datatype.Session[0].Test[test_nr].Data[0].Measured[0].Items[2] = Math.Round((double)tn.ECV, 2);

                    test_nr++;
                }


                //Reflex Test
                foreach (var tr in alltest_reflex)
                {
                    datatype.Session[0].Test[test_nr] = new TestType();
                    datatype.Session[0].Test[test_nr].TestName = tr.TestName;
                    // recorded data
                    datatype.Session[0].Test[test_nr].Data = new TestDataTypeRecordedData[1];
                    datatype.Session[0].Test[test_nr].Data[0] = new TestDataTypeRecordedData();

                    // calculated reflex values
                    datatype.Session[0].Test[test_nr].Data[0].Calculated = new TestDataTypeRecordedDataCalculated[1];
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0] = new TestDataTypeRecordedDataCalculated();
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0].ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.EarSide, ItemsChoiceType2.NumberOfRows, ItemsChoiceType2.NumberOfColumns };
                    // The calculated header holds the ear side and a fixed 8 rows by 8 columns,
                    // whatever number of frequencies and levels the test contains.
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0].Items = new object[] { (tr.Ear == (int)DeviceEarCode.RightEar) ? EarsideType.Right : EarsideType.Left, 8, 8 };

                    // settings
                    datatype.Session[0].Test[test_nr].Data[0].Settings = new TestSettingsType();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings = new TestSettingsTypeTypeSettings();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.ItemElementName = ItemChoiceType.ReflexGrowth;
                    var reflex_settings = new StandardReflexType();
                    reflex_settings.AdvancedReflex = new AdvancedReflexType();
                    // Probe tone and graph display are fixed values and are not read from the
                    // test.
                    reflex_settings.AdvancedReflex.ProbeToneFrequency = ProbeToneFrequencyType._226_Hz;
                    reflex_settings.AdvancedReflex.DisplayAsGraph = true;

                    // stimulus_freq_i holds every distinct frequency regardless of side, in order
                    // of first appearance, and drives the measured rows. stimulus_freq_c holds
                    // frequencies with ipsilateral traces (isContralateral false), and
                    // stimulus_freq_d holds those with contralateral traces.
                    var stimulus_freq_i = tr.ReflexTraceList.Select(t => t.frequency).Distinct();
                    var stimulus_freq_c = tr.ReflexTraceList.Where(t => t.isContralateral == false).Select(t => t.frequency).Distinct();
                    var stimulus_freq_d = tr.ReflexTraceList.Where(t => t.isContralateral).Select(t => t.frequency).Distinct();
                    // There is one SubReflex per side and frequency, with ipsi entries first. A
                    // frequency measured both ipsi and contra therefore gives two entries.
                    reflex_settings.SubReflex = new SubReflexType[stimulus_freq_c.Count() + stimulus_freq_d.Count()];
                    int subreflex_counter = 0;
                    // for each ipsi stimulus freq
                    foreach (var f in stimulus_freq_c)
                    {
                        var trc = tr.ReflexTraceList.Where(p => p.frequency == f && p.isContralateral == false);
                        // Start and stop level are the lowest and highest level among this
                        // frequency's ipsi traces. For example, levels 90, 80 and 100 give a start
                        // of 80 and a stop of 100.
                        reflex_settings.SubReflex[subreflex_counter] = new SubReflexType() { AutoRun = true, Output = OutputType.Ipsi, Stimulus = GetAudbaseStimType(f), StartLevel = trc.Select(p => p.level).Min(), StopLevel = trc.Select(p => p.level).Max() };
                        subreflex_counter++;
                    }
                    // for each contra stimulus freq
                    foreach (var f in stimulus_freq_d)
                    {
                        var trd = tr.ReflexTraceList.Where(p => p.frequency == f && p.isContralateral);
                        // The contra entry uses the same min/max rule, taken over the
                        // contralateral traces of the frequency.
                        reflex_settings.SubReflex[subreflex_counter] = new SubReflexType() { AutoRun = true, Output = OutputType.Contra, Stimulus = GetAudbaseStimType(f), StartLevel = trd.Select(p => p.level).Min(), StopLevel = trd.Select(p => p.level).Max() };
                        subreflex_counter++;
                    }
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.Item = reflex_settings;
                    // measured data
                    datatype.Session[0].Test[test_nr].Data[0].Measured = new MeasuredDataType[tr.ReflexTraceList.Count];
                    int reflex_counter = 0;
                    // stimulus_counter is the index of the frequency in stimulus_freq_i and
                    // becomes the row. level_counter is the trace's position within that
                    // frequency, restarts at zero, and becomes the column. Traces at 1000 Hz/80,
                    // 1000 Hz/90 and 2000 Hz/85 give (0,0), (0,1) and (1,0); ipsi and contra
                    // traces of one frequency share a row.
                    int stimulus_counter = 0;
                    foreach (var f in stimulus_freq_i)
                    {

                        int level_counter = 0;
                        foreach (var mt in tr.ReflexTraceList.Where(p => p.frequency == f))
                        {
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter] = new MeasuredDataType();
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].EarSide = (tr.Ear == (int)DeviceEarCode.RightEar) ? EarsideType.Right : EarsideType.Left;
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Row, ItemsChoiceType.Col, ItemsChoiceType.Level, ItemsChoiceType.Pressure, ItemsChoiceType.Stimulus, ItemsChoiceType.Output, ItemsChoiceType.ReflexDetected };
                            // The values follow the names: row, column, level, ReflexPressure (0
                            // when absent), stimulus, output side, and a detection flag set when
                            // bit value 4 of state is on.
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Items = new object[] { stimulus_counter, level_counter, mt.level, (double)(tr.ReflexPressure ?? 0), GetAudbaseStimType(f), mt.isContralateral ? OutputType.Contra : OutputType.Ipsi, (mt.state & 4) != 0 };
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement = new MeasuredDataTypeMeasurement[1];
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0] = new MeasuredDataTypeMeasurement();
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].Items = new XYData[mt.trace.Count()];
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].ItemsElementName = new ItemsChoiceType1[mt.trace.Count()];
                            // Samples are spread evenly over 0 to 5000 on the X axis, so 101
                            // samples give dt 50 and X values 0, 50, …, 5000. A one-sample trace
                            // makes dt infinite but still writes X 0; an empty trace writes no
                            // points.
                            double dt = 5000d / (mt.trace.Count() - 1);
                            double tval = 0;
                            int i = 0;
                            foreach (var lt in mt.trace)
                            {
                                datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].ItemsElementName[i] = ItemsChoiceType1.XYData;
                                // X is rounded to a whole number and the trace value to four
                                // decimals.
                                datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].Items[i] = new XYData() { X = Math.Round(tval, 0), Y = Math.Round(lt, 4) };
                                i++;
                                tval += dt;
                            }
                            reflex_counter++;
                            level_counter++;
                        }
                        stimulus_counter++;
                    }

                    test_nr++;
                }


                //Decay Test
                foreach (var tr in alltest_decay)
                {
                    datatype.Session[0].Test[test_nr] = new TestType();
                    // Decay entries always get this fixed name rather than the stored TestName.
                    datatype.Session[0].Test[test_nr].TestName = "Reflex decay";
                    // recorded data
                    datatype.Session[0].Test[test_nr].Data = new TestDataTypeRecordedData[1];
                    datatype.Session[0].Test[test_nr].Data[0] = new TestDataTypeRecordedData();

                    // calculated decay values
                    datatype.Session[0].Test[test_nr].Data[0].Calculated = new TestDataTypeRecordedDataCalculated[1];
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0] = new TestDataTypeRecordedDataCalculated();
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0].ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.EarSide, ItemsChoiceType2.NumberOfRows, ItemsChoiceType2.NumberOfColumns };
                    datatype.Session[0].Test[test_nr].Data[0].Calculated[0].Items = new object[] { (tr.Ear == (int)DeviceEarCode.RightEar) ? EarsideType.Right : EarsideType.Left, 8, 8 };

                    // settings
                    datatype.Session[0].Test[test_nr].Data[0].Settings = new TestSettingsType();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings = new TestSettingsTypeTypeSettings();
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.ItemElementName = ItemChoiceType.ReflexDecay;
                    var decay_settings = new TestSettingsTypeTypeSettingsReflexDecay();
                    // Duration and warning level are fixed values and are not taken from the test
                    // data.
                    decay_settings.Duration = 16;
                    decay_settings.ShowWarningLevel = 105;

                    var stimulus_freq_i = tr.ReflexTraceList.Select(t => t.frequency).Distinct();
                    var stimulus_freq_c = tr.ReflexTraceList.Where(t => t.isContralateral == false).Select(t => t.frequency).Distinct();
                    var stimulus_freq_d = tr.ReflexTraceList.Where(t => t.isContralateral).Select(t => t.frequency).Distinct();
                    // SubReflex entries are built exactly as for reflex growth, including the
                    // ipsi-first ordering and the min/max levels, but stored on the decay
                    // settings.
                    decay_settings.SubReflex = new SubReflexType[stimulus_freq_c.Count() + stimulus_freq_d.Count()];
                    int subreflex_counter = 0;
                    // for each ipsi stimulus freq
                    foreach (var f in stimulus_freq_c)
                    {
                        var trc = tr.ReflexTraceList.Where(p => p.frequency == f && p.isContralateral == false);
                        decay_settings.SubReflex[subreflex_counter] = new SubReflexType() { AutoRun = true, Output = OutputType.Ipsi, Stimulus = GetAudbaseStimType(f), StartLevel = trc.Select(p => p.level).Min(), StopLevel = trc.Select(p => p.level).Max() };
                        subreflex_counter++;
                    }
                    // for each contra stimulus freq
                    foreach (var f in stimulus_freq_d)
                    {
                        var trd = tr.ReflexTraceList.Where(p => p.frequency == f && p.isContralateral);
                        decay_settings.SubReflex[subreflex_counter] = new SubReflexType() { AutoRun = true, Output = OutputType.Contra, Stimulus = GetAudbaseStimType(f), StartLevel = trd.Select(p => p.level).Min(), StopLevel = trd.Select(p => p.level).Max() };
                        subreflex_counter++;
                    }
                    datatype.Session[0].Test[test_nr].Data[0].Settings.TypeSettings.Item = decay_settings;
                    // measured data
                    datatype.Session[0].Test[test_nr].Data[0].Measured = new MeasuredDataType[tr.ReflexTraceList.Count];

                    int reflex_counter = 0;
                    int stimulus_counter = 0;
                    foreach (var f in stimulus_freq_i)
                    {

                        int level_counter = 0;
                        foreach (var mt in tr.ReflexTraceList.Where(p => p.frequency == f))
                        {
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter] = new MeasuredDataType();
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].EarSide = (tr.Ear == (int)DeviceEarCode.RightEar) ? EarsideType.Right : EarsideType.Left;
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Row, ItemsChoiceType.Col, ItemsChoiceType.Level, ItemsChoiceType.Pressure, ItemsChoiceType.Stimulus, ItemsChoiceType.Output, ItemsChoiceType.DecayValue };
                            // The layout matches the reflex rows, except the last value is
                            // DecayValue, taken from timeval_ms as a double instead of a detection
                            // flag.
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Items = new object[] { stimulus_counter, level_counter, mt.level, (double)(tr.ReflexPressure ?? 0), GetAudbaseStimType(f), mt.isContralateral ? OutputType.Contra : OutputType.Ipsi, (double)mt.timeval_ms };
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement = new MeasuredDataTypeMeasurement[1];
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0] = new MeasuredDataTypeMeasurement();
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].Items = new XYData[mt.trace.Count()];
                            datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].ItemsElementName = new ItemsChoiceType1[mt.trace.Count()];
                            // Decay traces span 0 to 15000 on the X axis, so 151 samples give dt
                            // 100.
                            double dt = 15000d / (mt.trace.Count() - 1);
                            double tval = 0;
                            int i = 0;
                            foreach (var lt in mt.trace)
                            {
                                datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].ItemsElementName[i] = ItemsChoiceType1.XYData;
                                datatype.Session[0].Test[test_nr].Data[0].Measured[reflex_counter].Measurement[0].Items[i] = new XYData() { X = Math.Round(tval, 0), Y = Math.Round(lt, 4) };
                                i++;
                                tval += dt;
                            }
                            reflex_counter++;
                            level_counter++;
                        }
                        stimulus_counter++;
                    }

                    test_nr++;
                }

                //serialize and write
                if (_exportStream == null)
                {
                    // The default path is the desktop folder plus "AudBase_" and the current local
                    // time as yyyyMMdd-HHmmss-fff with an .xml extension. It is stored in
                    // FileName, so later calls reuse it.
                    if (string.IsNullOrEmpty(FileName))
                        FileName = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                            string.Format("AudBase_{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}.xml", DateTime.Now));
                    
                    // A StreamWriter opened on a path creates the file or overwrites an existing
                    // one and writes UTF-8.
                    var tw = new StreamWriter(FileName);
                    var s = new XmlSerializer(typeof (DataType));
                    s.Serialize(tw, datatype);
                    tw.Close();
                }
                else
                {
                    // The writer uses UTF-8 without a byte order mark, throws on invalid
                    // characters and has a 1024-character buffer. leaveOpen is true, so Close
                    // flushes the XML but leaves the caller's stream open.
                    var sw = new StreamWriter(_exportStream, new UTF8Encoding(false, true), 1024, true);
                    var s = new XmlSerializer(typeof (DataType));
                    s.Serialize(sw, datatype);
                    sw.Close();
                }
                
                return ExchangeResult.Successfully;
            }
            catch (System.Exception e)
            {
                // A fixed message is logged with the exception attached; the exception is not
                // rethrown, so callers see only the Failure result.
                eventLog.Add(EventSeverity.Error, "An error occurred while exporting data to XML.", e);
                return ExchangeResult.Failure;
            }
        }

        /// <summary>
        /// Maps the sweep rate to the band of its lower bound: 1000 and above gives Automatic,
        /// 250–999 Fast, 150–249 Medium, 75–149 Slow, and anything lower, including zero and
        /// negatives, VerySlow. For example, 200 gives Medium.
        /// </summary>
        private PumpSpeedType GetAudbasePumpSpeed(int val)
        {
            if (val >= 1000) return PumpSpeedType.Automatic;
            if (val >= 250) return PumpSpeedType.Fast;
            if (val >= 150) return PumpSpeedType.Medium;
            if (val >= 75) return PumpSpeedType.Slow;
            return PumpSpeedType.VerySlow;
        }
        /// <summary>
        /// Maps device stimulus codes to schema stimuli. 500 to 4000 map to the matching tone
        /// entries and three further specific codes map to WB, LP and HP. Any other value falls
        /// back to WAV without an error.
        /// </summary>
        private StimulusType GetAudbaseStimType(int val)
        {
            switch (val)
            {
                case 500: return StimulusType._500_Hz;
                case 1000: return StimulusType._1_kHz;
                case 2000: return StimulusType._2_kHz;
                case 3000: return StimulusType._3_kHz;
                case 4000: return StimulusType._4_kHz;
                case 32000: return StimulusType.WB;
                case 34268: return StimulusType.LP;
                case 36768: return StimulusType.HP;
                default: return StimulusType.WAV;
            }
        }

        public Guid DataExchangeSignature { get; private set; }

        public void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities)
        {
        }
    }
}

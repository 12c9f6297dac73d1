/*
 * Exports a result set of patients and their hearing tests in two forms. TEOAE and DPOAE results
 * become rows of a text file written through HearingCoachStreamWriter. MIRE, PTA, tymp and reflex
 * results go to four spreadsheet files through named record maps. ExchangeResultSet first gathers
 * each test kind from the result set, then loops over the distinct patients. Spreadsheet rows are
 * written at once through four writers that are created on first use and then reused, while text
 * rows are collected in a list and written only after every patient is done. FileName names the
 * text file and is also the fallback directory for the spreadsheets.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Text;

using QuareVel.AudiologyTest;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Excel;
using QuareVel.DataExchange.Map;
using QuareVel.DataPersistence;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeThreshold;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Mathematic;
using QuareVel.Mire;
using QuareVel.PatientManagement;
using QuareVel.PTA;
using QuareVel.Reflex;
using QuareVel.Properties;
using QuareVel.TeoaeDiagnostic;
using QuareVel.Tymp;

namespace QuareVel.DataExchange.HearingCoach
{
    /// <summary>
    /// Instances keep FileName and Context between calls. A FileName filled in with the default by
    /// one export therefore stays set for the next one.
    /// </summary>
    public class HearingCoachExporter : IExchangeDataExchangeResultSet
    {
        /// <summary>
        /// Shared by all instances; used only for failures while setting Context.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Kept from construction so that every UnitOfWork assigned to Context can have the data
        /// exchange context registered on it.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

        private UnitOfWork _context;

        /// <summary>
        /// Output file name.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Gets or sets the current <see cref="QuareVel.DataPersistence.UnitOfWork"/> context.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    // The field is assigned before Register runs. If Register throws, including
                    // the NullReferenceException a null value causes, the new value stays in
                    // _context while the exception is logged and rethrown.
                    _context.Register(_dataExchangeContextFactory);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HearingCoachExporter"/> class.
        /// </summary>
        public HearingCoachExporter()
            : this(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="HearingCoachExporter"/> class.
        /// </summary>
        /// <param name="dataExchangeContextFactory">The <see cref="UnitOfWorkFactory{TContext}"/> for 
        /// data exchange</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataExchangeContextFactory"/> is null
        /// </exception>
        public HearingCoachExporter(UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory)
        {
            // The default constructor passes a factory built on DataExchangeContext.Create, so
            // only callers of this overload can supply a null factory.
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null, "dataExchangeContextFactory != null");

            _dataExchangeContextFactory = dataExchangeContextFactory;
        }
        /// <summary>
        /// Exchanges the result set.
        /// </summary>
        /// <see cref="QuareVel.DataExchange.ResultSet.IDataExchange.Export"/>
        /// <param name="resultSets"></param>
        /// <param name="sessionConfiguration">Configuration of the data exchange session</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission</param>
        /// <param name="eventLog">A <see cref="QuareVel.Events.EventLog"/> for capturing events</param>
        /// <returns></returns>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // These checks sit outside the try block, so a failed check reaches the caller instead
            // of being turned into ExchangeResult.Failure. eventLog is not checked.
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");

            try
            {
                // Patients are reduced to one per Id, so a patient listed several times in the
                // result set is exported once.
                var patients = resultSets.Get<Patient>().ToList().DistinctBy(p => p.Id);
                // Typed DPOAE entries are used as they are. Only when there are none does the code
                // fall back to generic test entries that carry the DPOAE signature. Those are cast
                // to the typed class and reduced to one per AudiologyTestId. An entry with that
                // signature but of another class makes Cast throw inside ToList, and the outer
                // catch turns that into Failure for the whole run.
                var dpoaeTestInformations = resultSets.Get<DpoaeDiagnosticTestInformation>().ToList();
                if (!dpoaeTestInformations.Any())
                {
                    dpoaeTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestDpoaeDiagnostic).Cast<DpoaeDiagnosticTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                // The same typed-first, signature-fallback lookup repeats for TEOAE, MIRE, PTA,
                // tymp and reflex. Each result is materialised once so the per-patient filters
                // below do not query the result set again.
                var teoaeTestInformations = resultSets.Get<TeoaeDiagnosticTestInformation>().ToList();
                if (!teoaeTestInformations.Any())
                {
                    teoaeTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestTeoaeDiagnostic).Cast<TeoaeDiagnosticTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                var mireTestInformations = resultSets.Get<MireTestInformation>().ToList();
                if (!mireTestInformations.Any())
                {
                    mireTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestMire).Cast<MireTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                var ptaTestInformations = resultSets.Get<PtaTestInformation>().ToList();
                if (!ptaTestInformations.Any())
                {
                    ptaTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestPta).Cast<PtaTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                var tympTestInformations = resultSets.Get<TympTestInformation>().ToList();
                if (!tympTestInformations.Any())
                {
                    tympTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestTymp).Cast<TympTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                var reflexTestInformations = resultSets.Get<ReflexTestInformation>().ToList();
                if (!reflexTestInformations.Any())
                {
                    reflexTestInformations = resultSets.Get<ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestReflex).Cast<ReflexTestInformation>().DistinctBy(t => t.AudiologyTestId).ToList();
                }
                // The no-patient case returns Warning before any file is created.
                if ((patients == null) || (!patients.Any()))
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information, AppResources.DataExchange_NoPatientAndTestData, null);
                    eventLog.Summary = AppResources.DataExchange_NoPatientAndTestData;
                    return ExchangeResult.Warning;
                }
                // Blank or whitespace names fall back to a fixed file name with no directory. The
                // property keeps that value after the call.
                if (String.IsNullOrWhiteSpace(FileName))
                {
                    FileName = "ILOAsciiExport.Txt";
                }
                var fileEncoding = Encoding.UTF8;
                // The writer is only constructed here. It is opened further down only when rows
                // were collected, but the finally block closes it in either case.
                var outputFile = new HearingCoachStreamWriter(FileName, fileEncoding);
                var exportEntitiesList = new List<HearingCoachExportEntity>();

                // These six offsets are paired by index with the five frequencies below. The
                // sixth, index 5, is used as one shared offset in the response and noise level
                // sums.
                var logRteInSitu = new[] { 13.9, 18.3, 22.6, 23, 11, 22 };
                var audiometricFrequencies = new[] { 1000, 1500, 2000, 3000, 4000 };
                // Nineteen weights rising from 0.05 to 0.95 in steps of 0.05. They are applied to
                // the first 19 samples of each response half.
                var stepFactors = new[] { 0.05, 0.1, 0.15, 0.2, 0.25, 0.3, 0.35, 0.4, 0.45, 0.5, 0.55, 0.6, 0.65, 0.7, 0.75, 0.8, 0.85, 0.9, 0.95 };
                // One writer per spreadsheet file for all patients: it keeps the rows written so
                // far, so each patient's close saves the file with the earlier patients' rows too.
                ExcelStreamWriter mireWriter = null, ptaWriter = null, tympWriter = null, reflexWriter = null;

                // Each patient has its own try block, so an exception for one patient is logged
                // and the loop goes on with the next.
                foreach (var patient in patients)
                {
                    try
                    {
                        // The per-type queries below are lazy. Each Any() check and each foreach
                        // reruns the filter and sort, which orders a patient's tests by time stamp
                        // and then, for equal stamps, by EEar from high to low.
                        var currentPatient = patient; // Need a current reference to the patient since lambdas are closures and patient may change during enumeration.

                        // get the current patient's teoae tests
                        var currentTeoaeRecords = teoaeTestInformations.Where(t => t.PatientId == currentPatient.Id).OrderBy(t => t.TestTimeStamp).ThenByDescending(t =>t.EEar);
                         // get the current patient's dpoae tests
                        var currentDpoaeRecords = dpoaeTestInformations.Where(t => t.PatientId == currentPatient.Id).OrderBy(t => t.TestTimeStamp).ThenByDescending(t => t.EEar);
                        // get the current patient's mire tests
                        var currentMireRecords = mireTestInformations.Where(t => t.PatientId == currentPatient.Id).OrderBy(t => t.TestTimeStamp).ThenByDescending(t => t.EEar);
                        // get the current patient's pta tests
                        var currentPtaRecords = ptaTestInformations.Where(t => t.PatientId == currentPatient.Id).OrderBy(t => t.TestTimeStamp).ThenByDescending(t => t.EEar);
                        // get the current patient's tymp tests
                        var currentTympRecords = tympTestInformations.Where((t => t.PatientId == currentPatient.Id)).OrderBy(t => t.TestTimeStamp).ThenByDescending(t => t.EEar);
                        // get the current patient's reflex tests
                        var currentReflexRecords = reflexTestInformations.Where(t => t.PatientId == currentPatient.Id).OrderBy(t => t.TestTimeStamp).ThenByDescending(t => t.EEar);

                        // Spreadsheet files are opened once per patient at a fixed name, so every
                        // patient's write reuses the same path and the same writer.
                        if (currentMireRecords.Any())
                        {
                            // The record map is looked up with two keys, a map set name and a
                            // record name. It decides which fields of the built entity reach the
                            // spreadsheet.
                            RecordMap masterMap;
                            var recordMapManager = DataExchangeManager.Instance;
                            masterMap = recordMapManager.GetRecordMap("MIRE-XLS", "MIRE");
                            // Only the first patient with MIRE tests creates the writer, so the
                            // map and event log given then are used for all later patients.
                            var excelWriter = mireWriter ?? (mireWriter = ExcelStreamWriter.Create(ExcelStreamWriter.CreateExcelFile(), masterMap, eventLog));
                            // The app setting wins when it is present and non-empty. Otherwise the
                            // spreadsheet goes next to the text file.
                            var dir = ConfigurationManager.AppSettings["ExcelExportPath"];
                            if (String.IsNullOrEmpty(dir))
                            {
                                // With the default bare FileName the directory part is empty, so
                                // Path.Combine yields just "data.xlsx" and the file lands in the
                                // current working directory.
                                dir = Path.GetDirectoryName(FileName);
                            }
                            excelWriter.FileName = Path.Combine(dir, "data.xlsx");
                            // Open and Close run once per patient. The finally block closes the
                            // file even when building or writing an entity throws, and that
                            // exception then goes on to the per-patient catch.
                            excelWriter.Open();
                            try
                            {
                                foreach (var mireRecord in currentMireRecords)
                                {
                                    // The entity is rooted at the general test found by
                                    // GetAudiologyTest. The patient is added under the
                                    // "AudiologyTestInformation.Patient" prefix and the MIRE
                                    // record with no prefix, so one entity carries all three
                                    // sources for the map.
                                    var exportEntity = GetAudiologyTest(resultSets, mireRecord).GetDataExchangeEntity("AudiologyTestInformation", null);
                                    exportEntity.Add(currentPatient.GetDataExchangeEntity(String.Format("{0}.Patient", "AudiologyTestInformation"), null));
                                    exportEntity.Add(mireRecord.GetDataExchangeEntity(null, null));
                                    excelWriter.Write(exportEntity);
                                    // The same entity is written to the spreadsheet and also added
                                    // to the transmission, so each spreadsheet row also ends up in
                                    // dataExchangeTransmission.
                                    dataExchangeTransmission.AddEntity(exportEntity);
                                }
                            }
                            finally
                            {
                                excelWriter.Close();
                            }
                        }

                        // Same steps as the MIRE block, with the "PTA-XLS"/"Audio" map and the
                        // file dataPTA.xlsx.
                        if (currentPtaRecords.Any())
                        {
                            RecordMap masterMap;
                            var recordMapManager = DataExchangeManager.Instance;
                            masterMap = recordMapManager.GetRecordMap("PTA-XLS", "Audio");
                            var excelWriter = ptaWriter ?? (ptaWriter = ExcelStreamWriter.Create(ExcelStreamWriter.CreateExcelFile(), masterMap, eventLog));
                            var dir = ConfigurationManager.AppSettings["ExcelExportPath"];
                            if (String.IsNullOrEmpty(dir))
                            {
                                dir = Path.GetDirectoryName(FileName);
                            }
                            excelWriter.FileName = Path.Combine(dir, "dataPTA.xlsx");
                            excelWriter.Open();
                            try
                            {
                                foreach (var ptaRecord in currentPtaRecords)
                                {
                                    var exportEntity = GetAudiologyTest(resultSets, ptaRecord).GetDataExchangeEntity("AudiologyTestInformation", null);
                                    exportEntity.Add(currentPatient.GetDataExchangeEntity(String.Format("{0}.Patient", "AudiologyTestInformation"), null));
                                    exportEntity.Add(ptaRecord.GetDataExchangeEntity(null, null));
                                    excelWriter.Write(exportEntity);
                                    dataExchangeTransmission.AddEntity(exportEntity);
                                }
                            }
                            finally
                            {
                                excelWriter.Close();
                            }
                        }

                        // Same steps again, with the "TYMP-XLS"/"TYMP" map and the file
                        // dataTYMP.xlsx.
                        if (currentTympRecords.Any())
                        {
                            RecordMap masterMap;
                            var recordMapManager = DataExchangeManager.Instance;
                            masterMap = recordMapManager.GetRecordMap("TYMP-XLS", "TYMP");
                            var excelWriter = tympWriter ?? (tympWriter = ExcelStreamWriter.Create(ExcelStreamWriter.CreateExcelFile(), masterMap, eventLog));
                            var dir = ConfigurationManager.AppSettings["ExcelExportPath"];
                            if (String.IsNullOrEmpty(dir))
                            {
                                dir = Path.GetDirectoryName(FileName);
                            }
                            excelWriter.FileName = Path.Combine(dir, "dataTYMP.xlsx");
                            excelWriter.Open();
                            try
                            {
                                foreach (var tympRecord in currentTympRecords)
                                {
                                    var exportEntity = GetAudiologyTest(resultSets, tympRecord).GetDataExchangeEntity("AudiologyTestInformation", null);
                                    exportEntity.Add(currentPatient.GetDataExchangeEntity(String.Format("{0}.Patient", "AudiologyTestInformation"), null));
                                    exportEntity.Add(tympRecord.GetDataExchangeEntity(null, null));
                                    excelWriter.Write(exportEntity);
                                    dataExchangeTransmission.AddEntity(exportEntity);
                                }
                            }
                            finally
                            {
                                excelWriter.Close();
                            }
                        }

                        // Same steps again, with the "Reflex-XLS"/"Reflex" map and the file
                        // dataReflex.xlsx.
                        if (currentReflexRecords.Any())
                        {
                            RecordMap masterMap;
                            var recordMapManager = DataExchangeManager.Instance;
                            masterMap = recordMapManager.GetRecordMap("Reflex-XLS", "Reflex");
                            var excelWriter = reflexWriter ?? (reflexWriter = ExcelStreamWriter.Create(ExcelStreamWriter.CreateExcelFile(), masterMap, eventLog));
                            var dir = ConfigurationManager.AppSettings["ExcelExportPath"];
                            if (String.IsNullOrEmpty(dir))
                            {
                                dir = Path.GetDirectoryName(FileName);
                            }
                            excelWriter.FileName = Path.Combine(dir, "dataReflex.xlsx");
                            excelWriter.Open();
                            try
                            {
                                foreach (var reflexRecord in currentReflexRecords)
                                {
                                    var exportEntity = GetAudiologyTest(resultSets, reflexRecord).GetDataExchangeEntity("AudiologyTestInformation", null);
                                    exportEntity.Add(currentPatient.GetDataExchangeEntity(String.Format("{0}.Patient", "AudiologyTestInformation"), null));
                                    exportEntity.Add(reflexRecord.GetDataExchangeEntity(null, null));
                                    excelWriter.Write(exportEntity);
                                    dataExchangeTransmission.AddEntity(exportEntity);
                                }
                            }
                            finally
                            {
                                excelWriter.Close();
                            }
                        }
                        
                        // iterate through the teoae tests for the current patient
                        foreach (var teoaeTest in currentTeoaeRecords)
                        {
                            // TEOAE and DPOAE rows are only collected here. Nothing reaches the
                            // text file until every patient has been processed.
                            var exportEntity = new HearingCoachExportEntity();
                            AddPatientData(exportEntity, currentPatient);
                            AddTestBaseData(exportEntity, teoaeTest);
                            exportEntity.TestType = "TE";
                            // StimulusLevelSpl is an extension on the test record, and its result
                            // is copied into the row unchanged.
                            exportEntity.StimulusIntensity = teoaeTest.StimulusLevelSpl();
                            exportEntity.StimulusStability = teoaeTest.Stability;
                            // Populate the dbchl's
                            for (var f = 0; f < audiometricFrequencies.Length; f++)
                            {
                                // IloSignalList and IloNoiseList must hold at least five values,
                                // matched to the frequencies by index. Each value is divided by 10
                                // and the offset for that frequency is subtracted. For example,
                                // IloSignalList[2] = 250 gives Signal_2000Hz = 25.0 - 22.6 = 2.4.
                                var columnName = String.Format("Signal_{0}Hz", audiometricFrequencies[f]);
                                exportEntity[columnName] = teoaeTest.IloSignalList[f] / 10.0 - logRteInSitu[f];

                                columnName = String.Format("Noise_{0}Hz", audiometricFrequencies[f]);
                                exportEntity[columnName] = teoaeTest.IloNoiseList[f] / 10.0 - logRteInSitu[f];
                            }

                            // compute the ResponseLevel
                            var tmpSum = 0.0;
                            for (var f = 0; f < audiometricFrequencies.Length; f++)
                            {
                                // The five signal values are added as powers and turned back into
                                // a level. Each term is 10^((s - 220) / 100), using offset index 5
                                // (22). If all five values are 220, each term is 1, the sum is 5
                                // and ResponseLevel = 10·log10(5) ≈ 6.99. The sum always has five
                                // positive terms, so the logarithm is defined.
                                tmpSum += Math.Pow(10, (teoaeTest.IloSignalList[f] - 10 * logRteInSitu[5]) / 100);
                            }
                            exportEntity.ResponseLevel = 10 * Math.Log10(tmpSum);
                            
                            // compute the NoiseLevel
                            tmpSum = 0;
                            for (var f = 0; f < audiometricFrequencies.Length; f++)
                            {
                                // Same power sum as above, using the noise values.
                                tmpSum += Math.Pow(10, (teoaeTest.IloNoiseList[f] - 10 * logRteInSitu[5]) / 100);
                            }
                            exportEntity.NoiseLevel = 10 * Math.Log10(tmpSum);

                            // compute the reproducibility
                            var tmpGraphA = new double[teoaeTest.GraphList.Length / 2-40];
                            var tmpGraphB = new double[teoaeTest.GraphList.Length / 2-40];
                            var lGraphSize = teoaeTest.GraphList.Length/2-40;
                            Array.Copy(teoaeTest.GraphList, 40, tmpGraphA, 0, lGraphSize);
                            Array.Copy(teoaeTest.GraphList, 80 + lGraphSize, tmpGraphB, 0, lGraphSize);
                            // Only the first 19 samples of each half are weighted, from 0.05 up to
                            // 0.95. This loop needs L to be at least 19, or it indexes past the
                            // arrays.
                            for (var f = 0; f<stepFactors.Length; f++)
                            {
                                tmpGraphA[f] = tmpGraphA[f]*stepFactors[f];
                                tmpGraphB[f] = tmpGraphB[f]*stepFactors[f];
                            }
                            for (var f = 0; f < tmpGraphA.Length; f++)
                            {
                                // Each half gets its own scale: GraphScaleList[0] for A and
                                // GraphScaleList[1] for B.
                                tmpGraphA[f] = tmpGraphA[f]*teoaeTest.GraphScaleList[0];
                                tmpGraphB[f] = tmpGraphB[f]*teoaeTest.GraphScaleList[1];
                            }
                            // The value from PathMath.ComputeCoeff for the two scaled halves is
                            // multiplied by 100 before it is stored.
                            exportEntity.Reproducibility = 100*PathMath.ComputeCoeff(tmpGraphA, tmpGraphB);
                            exportEntitiesList.Add(exportEntity);
                        }

                        // iterate through the dpoae tests for the current patient
                        foreach (var dpoaeTest in currentDpoaeRecords)
                        {
                            var exportEntity = new HearingCoachExportEntity();
                            AddPatientData(exportEntity, currentPatient);
                            AddTestBaseData(exportEntity, dpoaeTest);
                            exportEntity.TestType = "DP";
                            // Only the first nominal level of each primary is exported.
                            exportEntity.F1Level = dpoaeTest.Frequency1NominalLevelElements[0];
                            exportEntity.F2Level = dpoaeTest.Frequency2NominalLevelElements[0];
                            // Measured points are divided by the number of octaves that the F2
                            // range spans. For example, 9 frequencies with F2 from 1000 to 8000
                            // give log2(8) = 3 octaves, so (9 - 1) / 3 ≈ 2.67. When all F2 values
                            // are equal the logarithm is 0 and the ratio becomes infinite, which
                            // the cap below replaces with 1.
                            exportEntity.PointsPerOctave = (dpoaeTest.NumberOfFrequncies - 1) / ((Math.Log(dpoaeTest.Frequency2Elements.Max() / (double)dpoaeTest.Frequency2Elements.Min())) / (Math.Log(2)));
                            // Any value above 30 is stored as 1.
                            if (exportEntity.PointsPerOctave > 30)
                            {
                                exportEntity.PointsPerOctave = 1;
                            }
                            // Column names come from the F2 value at each index. The loop runs to
                            // NumberOfPoints, so Frequency2Elements, CorrectedDpoaeElements and
                            // CorrectedNoiseElements must each hold at least that many values.
                            for (var f = 0; f < dpoaeTest.NumberOfPoints; f++)
                            {
                                var columnName = String.Format("DP_{0}Hz", dpoaeTest.Frequency2Elements[f]);
                                exportEntity[columnName] = dpoaeTest.CorrectedDpoaeElements[f];
                                columnName = String.Format("Noise2sd_{0}Hz", dpoaeTest.Frequency2Elements[f]);
                                exportEntity[columnName] = dpoaeTest.CorrectedNoiseElements[f];
                                columnName = String.Format("Noise1sd_{0}Hz", dpoaeTest.Frequency2Elements[f]);
                                // The Noise1sd column is always filled with 0.
                                exportEntity[columnName] = 0;
                            }

                            exportEntitiesList.Add(exportEntity);
                        }

                    }
                    catch (System.Exception e)
                    {
                        // Rows already added for this patient before the exception stay in
                        // exportEntitiesList, and spreadsheet rows already written stay written.
                        // The run as a whole still ends as Successfully.
                        EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format("Failure while preparing patient \"{0}\" for CSV export.", patient), e);
                    }
                }
                try
                {
                    // The text file is opened only when at least one record was collected. With
                    // nothing collected, only the summary is set and the run still returns
                    // Successfully.
                    if (exportEntitiesList != null && exportEntitiesList.Any())
                    {
                        // This is the only place the text file is opened. It is opened once for
                        // all patients, and rows go out in the order they were collected: patient
                        // by patient, TEOAE before DPOAE.
                        outputFile.Open();
                        EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format("Exporting {0} records to CSV file {1}.", exportEntitiesList.Count, FileName), null);
                        foreach (var exportEntity in exportEntitiesList)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Information,
                                String.Format("Export of CSV record: {0}", exportEntity), null);
                            // Every row also gets its own Information event, so the event log
                            // grows with the number of rows exported.
                            outputFile.Write(exportEntity);
                        }
                        EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format("Exported {0} records to CSV file.", exportEntitiesList.Count), null);
                        // The summary is overwritten here, so only the last summary set during the
                        // run is kept.
                        eventLog.Summary = String.Format("Exported {0} records to CSV file {1}.", exportEntitiesList.Count, FileName);
                    }
                    else
                    {
                        // This branch covers patients that were present but produced no TEOAE or
                        // DPOAE rows, including patients whose processing failed. Spreadsheet rows
                        // may still have been written.
                        eventLog.Summary = String.Format(AppResources.DataExchange_NoPatientAndTestData);
                    }
                }
                finally
                {
                    if (outputFile != null)
                    {
                        // Close runs on every path past the no-patient check, whether or not Open
                        // was called and whether or not writing threw.
                        outputFile.Close();
                    }
                }
            }
            catch (System.Exception e)
            {
                EventLogHelper.Add(eventLog, EventSeverity.Error, "An error occurred while exporting data to CSV.", e);
                // Any exception that escapes the per-patient catch lands here, including failures
                // while opening or writing the text file and failures while reading the result
                // set. Rows and spreadsheets already written are not undone.
                return ExchangeResult.Failure;
            }
            // Per-patient failures do not affect this result; they appear only as Error events in
            // the event log.
            return ExchangeResult.Successfully;
        }
        /// <summary>
        /// Gets the general test of the specified test record, as the export wizard hands it over
        /// in the result set, or the test record itself when the result set does not hold it. The
        /// Excel maps of the side files read the test's date and ear from the general test.
        /// </summary>
        /// <param name="resultSets">The result set that holds the general tests</param>
        /// <param name="testRecord">The test record whose general test is looked up</param>
        private static IExchangeEntityData GetAudiologyTest(DataExchangeResultSet resultSets, ITestInformation testRecord)
        {
            // Matches the general test's TestDetailId against the record's AudiologyTestId. If
            // several match, the first in the result set's order wins. The result set is scanned
            // again for every record.
            return (IExchangeEntityData)resultSets.Get<AudiologyTestInformation>().FirstOrDefault(t => t.TestDetailId == testRecord.AudiologyTestId) ?? testRecord;
        }
        /// <summary>
        /// Adds the patient data to the specified <see cref="HearingCoachExportEntity"/>.
        /// </summary>
        /// <param name="exportEntity">The <see cref="HearingCoachExportEntity" /> to add the 
        /// <paramref name="patient"/>'s data to</param>
        /// <param name="patient">The <see cref="QuareVel.PatientManagement.Patient"/> record that 
        /// provides the values</param>
        /// <exception cref="ArgumentNullException"><paramref name="exportEntity"/> is null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="patient"/> is null</exception>
        private void AddPatientData(HearingCoachExportEntity exportEntity, Patient patient)
        {
            Contract.Requires<ArgumentNullException>(exportEntity != null, "exportEntity != null");
            Contract.Requires<ArgumentNullException>(patient != null, "patient != null");

            // ContactOfPatient must not be null, since five of these fields are read from it.
            exportEntity.Idnumber = patient.PatientRecordNumber;
            exportEntity.Forename = patient.ContactOfPatient.Forename1;
            // MiddleName is filled with the contact's Initial, not a full middle name.
            exportEntity.MiddleName = patient.ContactOfPatient.Initial;
            exportEntity.FamilyName = patient.ContactOfPatient.Surname;
            exportEntity.DateOfBirth = patient.ContactOfPatient.DateOfBirth;
            exportEntity.Gender = patient.ContactOfPatient.GenderAsString;
        }
        /// <summary>
        /// Adds the test base data to the specified <see cref="HearingCoachExportEntity"/>.
        /// </summary>
        /// <param name="exportEntity">The <see cref="HearingCoachExportEntity" /> to add the 
        /// <paramref name="testEntity"/>'s data to</param>
        /// <param name="testEntity">The <see cref="QuareVel.PatientManagement.TestInformationBase"/> record that 
        /// provides the values</param>
        /// <exception cref="ArgumentNullException"><paramref name="exportEntity"/> is null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="testEntity"/> is null</exception>
        private void AddTestBaseData(HearingCoachExportEntity exportEntity, TestInformationBase testEntity)
        {
            Contract.Requires<ArgumentNullException>(exportEntity != null, "exportEntity != null");
            Contract.Requires<ArgumentNullException>(testEntity != null, "testEntity != null");

            // DateOfTest and TimeOfTest both receive the same time stamp.
            exportEntity.DateOfTest = testEntity.TestTimeStamp;
            exportEntity.TimeOfTest = testEntity.TestTimeStamp;
            exportEntity.HardwareType = testEntity.InstrumentSerialNumber;
            exportEntity.ProtocolUsed = "HC";
            // Every ear code other than RightEar is written as "Left".
            exportEntity.Ear = testEntity.Ear == (int)DeviceEarCode.RightEar ? "Right" : "Left";
            // Duration is divided by 1000 before it is exported.
            exportEntity.TestDuration = testEntity.Duration / 1000;
            // The second transducer serial is used only when three things hold: more than one
            // serial is listed, BinauralTestInformationId differs from the all-ones Guid, and the
            // test is on the left ear. For example, a left-ear binaural test with serials [A, B]
            // gets B, while the right ear of the same test gets A.
            if (testEntity.TransducerSerialNumberList.Length>1)
            {
                if (testEntity.BinauralTestInformationId != new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff"))
                {
                    if (testEntity.Ear == (int)DeviceEarCode.LeftEar)
                    {
                        exportEntity.ProbeId = testEntity.TransducerSerialNumberList[1];
                        return;
                    }
                }
            }
            // Every other case takes the first serial, so TransducerSerialNumberList must hold at
            // least one entry or indexing throws.
            exportEntity.ProbeId = testEntity.TransducerSerialNumberList[0];
        }

        public Guid DataExchangeSignature
        {
            get;
            private set;
        }

        public void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities)
        {
        }
    }
}

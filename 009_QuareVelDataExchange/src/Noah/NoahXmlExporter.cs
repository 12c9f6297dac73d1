/*
 * Exports pure-tone audiometry results to Noah by building a HIMSA audiometric standard object and
 * sending it over a named pipe to a client process that it starts first. ExchangeResultSet
 * collects the PTA tests from the result set and can narrow them to one patient. It counts the
 * air, bone and UCL curves that hold at least one value above ValidLimit and sizes its arrays from
 * those counts. GenerateAudiogram and GenerateUclGram turn each counted curve into a
 * measurement-conditions header plus tone points, using the GetPta* mapping helpers and logging
 * unsupported symbols through CheckForNoahCompatibility. After a successful send the tests are
 * marked as exported, and each failure path writes to the event log and returns Failure instead of
 * throwing.
 */
namespace QuareVel.DataExchange.Noah
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;

    using DataExchange.Contracts.Services;
    using DataExchange.Noah.Audiogram;
    using Events;
    using Extensions;
    using Logging;
    using Microsoft.Win32;
    using ProcessCommunication;
    using ProcessCommunication.Contracts.Services;
    using ProcessManagement;
    using ProcessManagement.Contracts;
    using Properties;
    using RegistryManagement;
    using RegistryManagement.Contracts;
    using ResultSet;
    using Signatures = QuareVel.Signatures;

    /// <summary>
    ///     NoahXmlExporter export audiometric tests and uncomfortable levels results to a Noah-compliant XML document
    /// </summary>
    public class NoahXmlExporter : IExchangeDataExchangeResultSet
    {
        /// <summary>
        ///     The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        ///     The noah client executable file name.
        /// </summary>
        private const string NoahClientExecutable = "QuareVel.Noah4Module.exe";

        /// <summary>
        ///     Measument database constants
        /// </summary>
        private const int MaxOccurenceAudio = 18;

        /// <summary>
        /// Upper bound on UCL curves in one export. ExchangeResultSet checks it together with
        /// MaxOccurenceAudio after both arrays are filled, and exceeding either bound returns
        /// Failure before the client is started or anything is sent.
        /// </summary>
        private const int MaxOccurenceUcl = 6;

        /// <summary>
        ///     The pipe communication service handle.
        /// </summary>
        private readonly IProvidePipeCommuncationService _pipeCommunicationService;

        /// <summary>
        ///     The registry read service handle.
        /// </summary>
        private readonly IReadRegistryEntries _registryReadService;

        /// <summary>
        ///     The process starting service handle.
        /// </summary>
        private readonly IProvideProcessStartingService _processStartingService;

        /// <summary>
        ///     The mark imported entities as exported service handle
        /// </summary>
        private readonly IMarkEntitiesAsExported _markExportedEntitiesService;

        /// <summary>
        /// Threshold below which measuring data is not valid.
        /// </summary>
        private const int ValidLimit = -11;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NoahXmlExporter"/> class.
        /// </summary>
        public NoahXmlExporter()
            : this(
                new XmlNamedPipeCommunicationService(Signatures.DefaultNoahNamedPipeName), 
                new WindowsProcessStartingService(),
                new DataExchange.Services.MarkEntitiesAsExportedService(), 
                RegistryHelper.CreateMiraHKeyLocalMachineRegistryHelper(RegistryView.Registry32))
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NoahXmlExporter"/> class.
        /// </summary>
        /// <param name="pipeCommunicationService">
        ///     The pipe communication service.
        /// </param>
        /// <param name="processStartingService"></param>
        /// <param name="markExportedEntitiesService"></param>
        /// <param name="registryReadService">
        ///     The registry read service.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     The "registryReadService" is null.
        /// </exception>
        public NoahXmlExporter(
            IProvidePipeCommuncationService pipeCommunicationService,
            IProvideProcessStartingService processStartingService,
            IMarkEntitiesAsExported markExportedEntitiesService,
            IReadRegistryEntries registryReadService)
        {
            // Only these two services are checked; Contract.Requires<TException> throws
            // ArgumentNullException with the given text when the condition is false.
            Contract.Requires<ArgumentNullException>(pipeCommunicationService != null, "pipeCommunicationService != null");
            Contract.Requires<ArgumentNullException>(registryReadService != null, "registryReadService != null");
            // The process-starting and mark-exported services are stored without a check. A null
            // one fails only inside ExchangeResultSet, where an enclosing catch turns the
            // exception into Failure.
            _pipeCommunicationService = pipeCommunicationService;
            _processStartingService = processStartingService;
            _registryReadService = registryReadService;
            _markExportedEntitiesService = markExportedEntitiesService;
        }

        /// <summary>
        ///     Gets or sets the file name for the export.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        ///     Gets or sets the context.
        /// </summary>
        public DataPersistence.UnitOfWork Context
        {
            // Returns the backing field declared at the end of the class; nothing in this class
            // reads it during an export.
            get
            {
                return _context;
            }

            set
            {
                // The setter is a plain field assignment. Any exception is logged with the
                // concrete type name of this plugin and rethrown by a bare throw, so the caller
                // still sees the original exception and stack trace.
                try
                {
                    _context = value;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        ///     The exchange result set.
        /// </summary>
        /// <param name="resultSets">
        ///     The result sets.
        /// </param>
        /// <param name="sessionConfiguration">
        ///     The session configuration.
        /// </param>
        /// <param name="dataExchangeTransmission">
        ///     The data exchange transmission.
        /// </param>
        /// <param name="eventLog">
        ///     The event log.
        /// </param>
        /// <returns>
        ///     The <see cref="ExchangeResult"/>.
        /// </returns>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, Events.EventLog eventLog)
        {
            // sessionConfiguration is only null-checked and is not passed on. The delegation
            // leaves patientid null, so the tests of every patient in the result set are exported.
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");
            return ExchangeResultSet(resultSets, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Proxy method that allows optional patientID param for NOAH export.
        /// </summary>
        /// <param name="resultSets"></param>
        /// <param name="dataExchangeTransmission"></param>
        /// <param name="eventLog"></param>
        /// <param name="patientid"></param>
        /// <returns></returns>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeTransmission dataExchangeTransmission, Events.EventLog eventLog, Guid? patientid = null)
        {
            try
            {
                // Check number of tests and measurements in export
                //
                var numCompleteSetsAudio = 0;
                var numCompleteSetsUcl = 0;
                // Write positions for the audiogram and UCL arrays. They advance only in the
                // export loop below and end equal to the two counts.
                var iAudioLoop = 0;
                var iUclLoop = 0;
                // Picks the registry key from the running application system: Mira uses
                // Signatures.MiraRegistryPath, and any other system uses the BioLink path.
                string registryPath =SystemConfiguration.SystemConfigurationManager.Instance.ApplicationSystem == SystemConfiguration.ApplicationSystem.Mira
                     ? Signatures.MiraRegistryPath
                     : Signatures.BioLinkRegistryPath;
                // Reads NoahInstallationFolder from HKLM. A missing value yields an empty string,
                // which is passed unchanged to StartProcess later as the folder of the client
                // executable.
                string noahInstallationFolder = this._registryReadService.GetHKeyLocalMachineStringValue(registryPath, "NoahInstallationFolder", string.Empty);

                // The pipe characters around the value make an empty result or leading and
                // trailing whitespace visible in the log.
                Logger.Info("Mira Path from Registry: |" + noahInstallationFolder + "|");
                var audiometricStandard = new HIMSAAudiometricStandard();
                // First source: entries stored directly as PtaTestInformation.
                var testList = resultSets.Get<PTA.PtaTestInformation>().ToList();

                // Fallback when there are none: take generic test information whose
                // DetailTestTypeSignature is the PTA signature, cast each entry to
                // PtaTestInformation, and keep one per AudiologyTestId so a test stored twice is
                // not exported twice. An entry that is not a PtaTestInformation makes Cast throw
                // InvalidCastException, which the outer catch turns into Failure.
                if(!testList.Any())
                    testList = resultSets.Get<PatientManagement.ITestInformation>().Where(t => t.DetailTestTypeSignature == Signatures.TestPta).Cast<PTA.PtaTestInformation>().DistinctBy((PTA.PtaTestInformation t)=>t.AudiologyTestId).ToList();

                // NOAH doesn't like entire patient records to be exported; so we apply this selective filter.
                //
                if (patientid.HasValue)
                    testList = testList.FindAll(p => p.PatientId == patientid);

                // Counting pass. Each test adds at most two audiogram curves (air and bone) and at
                // most one UCL curve. A list counts only when it is non-null and holds at least
                // one value strictly greater than ValidLimit, so -11 is invalid and -10 is valid.
                // Convert.ToInt32 turns the bool into 1 or 0. Example: air [-20, 25, 30], bone
                // [-20, -20] and UCL null add 1 to the audio count and 0 to the UCL count.
                for (var i = 0; i < testList.Count; i++)
                {
                    if (testList[i].AudiogramThresholdList != null)
                    {
                        numCompleteSetsAudio += Convert.ToInt32(testList[i].AudiogramThresholdList.Any(p => p > ValidLimit));
                    }

                    if (testList[i].ThresholdsBoneList != null)
                    {
                        numCompleteSetsAudio += Convert.ToInt32(testList[i].ThresholdsBoneList.Any(p => p > ValidLimit));
                    }

                    if (testList[i].UclLevelList != null)
                    {
                        numCompleteSetsUcl += Convert.ToInt32(testList[i].UclLevelList.Any(p => p > ValidLimit));
                    }
                }

                // Create XML arrays for Audiogram and UCL
                //
                var hIMSAAudiometricStandardToneThreshAudiogram = new HIMSAAudiometricStandardToneThresholdAudiogram[numCompleteSetsAudio];
                var uncomfortableLevels = new HIMSAAudiometricStandardUncomfortableLevel[numCompleteSetsUcl];
              
                // Pre-fills every slot. The export loop below overwrites each one because it tests
                // the same conditions in the same order. If the conditions in the two loops ever
                // differ, the write index runs past the array or slots stay as empty objects.
                for (var i = 0; i < numCompleteSetsAudio; i++)
                {
                    hIMSAAudiometricStandardToneThreshAudiogram[i] = new HIMSAAudiometricStandardToneThresholdAudiogram();
                }

                for (var i = 0; i < numCompleteSetsUcl; i++)
                {
                    uncomfortableLevels[i] = new HIMSAAudiometricStandardUncomfortableLevel();
                }

                // The second pass walks the same filtered list in the same order as the counting
                // pass.
                var tCount = testList.Count;


                // Export Audiogram into Noah-compliant dataset
                //
                for (var i = 0; i < tCount; i++)
                {
                    // Air curve: the shared frequency list, the air thresholds,
                    // AudiogramThresholdResultList as symbols, the air masking list, and isAc
                    // true.
                    if (testList[i].AudiogramThresholdList != null)
                    {
                        if (testList[i].AudiogramThresholdList.Any(p => p > ValidLimit))
                        {
                            hIMSAAudiometricStandardToneThreshAudiogram[iAudioLoop++] = GenerateAudiogram(testList[i].AudiogramFrequencyList, testList[i].AudiogramThresholdList, testList[i].AudiogramThresholdResultList, testList[i].MaskingAirList, testList[i], true, eventLog);
                        }
                    }

                    if (testList[i].ThresholdsBoneList != null)
                    {
                        if (testList[i].ThresholdsBoneList.Any(p => p > ValidLimit))
                        {
                            // Bone curve: the same frequency list with the bone thresholds, bone
                            // symbols and bone masking, and isAc false, which makes GetPtaStimOut
                            // pick a bone-conductor output. For each test the air curve is written
                            // before the bone curve.
                            hIMSAAudiometricStandardToneThreshAudiogram[iAudioLoop++] = GenerateAudiogram(testList[i].AudiogramFrequencyList, testList[i].ThresholdsBoneList, testList[i].SymbolsBoneList, testList[i].MaskingBoneList, testList[i], false, eventLog);
                        }
                    }

                    // Fill UCL
                    //
                    if (testList[i].UclLevelList != null)
                    {
                        if (testList[i].UclLevelList.Any(p => p > ValidLimit))
                        {
                            // UCL curves are always built with isAc true and carry no masking
                            // data.
                            uncomfortableLevels[iUclLoop++] = GenerateUclGram(testList[i].AudiogramFrequencyList, testList[i].UclLevelList, testList[i].UclSymbolList, testList[i], true, eventLog);
                        }
                    }
                }

                // The arrays are attached before the limit check, but the object is sent only
                // after it passes.
                audiometricStandard.ToneThresholdAudiogram = hIMSAAudiometricStandardToneThreshAudiogram;
                audiometricStandard.UncomfortableLevel = uncomfortableLevels;

                // Could tests be created or are Noah data buffer overflows possible?
                //
                if (numCompleteSetsAudio > MaxOccurenceAudio || numCompleteSetsUcl > MaxOccurenceUcl)
                {
                    EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, Properties.DataExchangeResources.Noah_TooManyMeasurements, null);
                    return ExchangeResult.Failure;
                }

                // At least one valid curve exists, so testList is non-empty here and testList[0]
                // can be read.
                if (numCompleteSetsAudio > 0 || numCompleteSetsUcl > 0)
                {
                    // The measurement notes come only from the first test in the list: its
                    // instrument serial number and the last entry of its transducer service date
                    // list. An empty service-date list makes the index -1 and throws, and the
                    // outer catch then returns Failure.
                    int len1 = testList[0].TransducerLastServiceDateList.Length;
                    audiometricStandard.ToneNotes = new MeasurementNotes_Type() { AudiometerSerialNumber = testList[0].InstrumentSerialNumber.ToString(), AudiometerLastCalibration = testList[0].TransducerLastServiceDateList[len1 - 1], AudiometerLastCalibrationSpecified = true };

                    // Start NOAH user interface before trying to connect to it
                    //
                    if (!_processStartingService.StartProcess(noahInstallationFolder, NoahClientExecutable, true))
                    {
                        EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, Properties.DataExchangeResources.Noah_ClientForNoahNotFound, null);
                        return ExchangeResult.Failure;
                    }

                    try
                    {
                        // The whole standard object is sent in one call. Any exception, including
                        // a failed connection, is logged as the resource text followed by the
                        // exception message, and the method returns Failure without marking any
                        // test.
                        this._pipeCommunicationService.Send(audiometricStandard);
                    }
                    catch (Exception ex)
                    {
                        EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, Properties.DataExchangeResources.Noah_ClientCanNotConnectToNoah + ex.Message, null);
                        return ExchangeResult.Failure;
                    }

                    try
                    {
                        // Collects the id of every test in testList, including tests whose curves
                        // held no valid value. The set merges duplicate ids, and the Any check
                        // skips the call when the set is empty. The data has already been sent at
                        // this point, so a Failure from this block does not mean Noah received
                        // nothing.
                        var sentTests = testList.Select(p => p.AudiologyTestId).ToHashSet();
                        if(sentTests != null && sentTests.Any())
                        {
                            _markExportedEntitiesService.AddExportedEntities(dataExchangeTransmission, sentTests, PatientManagement.AudiologyTestInformation.EntitySignature);
                        }
                    }
                    catch(Exception ex)
                    {
                        EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, string.Format("Could mark tests that have been send to Noah as exported. {0}", ex.Message), null);
                        return ExchangeResult.Failure;
                    }
                }
                else
                {
                    // Both counts are zero: no test had a valid value, or no test remained after
                    // filtering. No client is started in this case.
                    EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, Properties.DataExchangeResources.Noah_NoDataToExportAvailable, null);
                    return ExchangeResult.Failure;
                }
                // Success is reached only after the data was sent and the tests were marked as
                // exported.
                return ExchangeResult.Successfully;
            }
            catch (Exception ex)
            {
                // Any exception not handled above is written as a warning plus the raw message at
                // error level, and the method returns Failure instead of throwing.
                EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, Properties.DataExchangeResources.Noah_ExportFailure, null);
                EventLogHelper.Add(eventLog, Events.EventSeverity.Error, ex.Message, null);
                // The logger receives the full exception, while the event log above holds only its
                // message.
                Logger.Error(ex, "Failure while exporting entites to noah XML.");
                return ExchangeResult.Failure;
            }
        }

        /// <summary>
        ///     Generate audiogram data for audiogram XML tag.
        /// </summary>
        /// <param name="frequencies">
        ///     The frequencies.
        /// </param>
        /// <param name="thresholds">
        ///     The thresholds.
        /// </param>
        /// <param name="symbols">
        ///     The symbols.
        /// </param>
        /// <param name="masking">
        ///     The masking.
        /// </param>
        /// <param name="test">
        ///     The test.
        /// </param>
        /// <param name="eventLog">
        ///     The event log.
        /// </param>
        /// <param name="isAc">
        ///     The is ac.
        /// </param>
        private HIMSAAudiometricStandardToneThresholdAudiogram GenerateAudiogram(int[] frequencies, int[] thresholds, int[] symbols, int[] masking, PTA.PtaTestInformation test, bool isAc, Events.EventLog eventLog)
        {
            // The header takes the signal type from the test's StimType and the output from the
            // Value of its EEar combined with isAc. The stimulus weighting is always HL.
            var toneThresholdAudiogram = new HIMSAAudiometricStandardToneThresholdAudiogram
                                             {
                                                 AudMeasurementConditions =
                                                     new AudioMetricMeasurementConditions_Type
                                                         {
                                                             StimulusSignalType
                                                                 =
                                                                 this
                                                                 .GetPtaSignalType
                                                                 (test
                                                                  .StimType),
                                                             StimulusSignalOutput
                                                                 =
                                                                 this
                                                                 .GetPtaStimOut
                                                                 (test
                                                                  .EEar
                                                                  .Value,
                                                                  isAc),
                                                             StimulusdBWeighting
                                                                 =
                                                                 dBweighting_Type
                                                                 .HL
                                                         }
                                             };

            // The masking header is added when any masking value in the whole list is above
            // ValidLimit, including values at points whose threshold is filtered out below.
            // Masking level, frequency and Specified flag are set per point further down.
            if (masking.Any(p => p > ValidLimit))
            {
                toneThresholdAudiogram.AudMeasurementConditions.MaskingSignalOutput =
                    (toneThresholdAudiogram.AudMeasurementConditions.StimulusSignalOutput
                     == SignalOutput_Type.AirConductorLeft
                     ||
                     toneThresholdAudiogram.AudMeasurementConditions.
                         StimulusSignalOutput
                     == SignalOutput_Type.BoneConductorLeft)
                        ? SignalOutput_Type.MaskingBoneConductorRight
                        : SignalOutput_Type.MaskingAirConductorLeft;

                // The masking signal type is always narrow-band noise, and its weighting is HL.
                toneThresholdAudiogram.AudMeasurementConditions.MaskingSignalType =
                    AudioMetricMeasurementConditions_TypeStimulusSignalType.NarrowBandNoise;

                toneThresholdAudiogram.AudMeasurementConditions.MaskingdBWeighting =
                    dBweighting_Type.HL;
            }

            // Filter invalid items before processing
            //
            var thresholdsRefined = Array.FindAll(thresholds, p => p > ValidLimit);
            // Parallel arrays sized to the number of valid thresholds. They are filled in step
            // with thresholdsRefined so position k in each array describes the same point.
            var frequenciesRefined = new int[thresholdsRefined.Count()];
            var maskingRefined = new int[thresholdsRefined.Count()];
            var symbolsRefined = new int[thresholdsRefined.Count()];

            var index = 0;

            // Walks the original thresholds and reads frequencies, masking and symbols at the same
            // position, so those lists must be at least as long as thresholds. index advances only
            // for kept points. Example: thresholds [-20, 15, 40] with frequencies [250, 500, 1000]
            // keep [15, 40] at [500, 1000], and index ends at 2.
            for (var i = 0; i < thresholds.Count(); i++)
            {
                if (thresholds[i] > ValidLimit)
                {
                    frequenciesRefined[index] = frequencies[i];
                    maskingRefined[index] = masking[i];
                    symbolsRefined[index] = symbols[i];

                    // This only adds a notice (Information) to the event log for each point. The point
                    // is still exported and the export is not stopped.
                    CheckForNoahCompatibility(symbolsRefined[index], frequenciesRefined[index],eventLog);

                    index++;
                }
            }

            // One tone point per valid threshold. The frequency is written as the int's string
            // form, and the status comes from the point's symbol through GetPtaPointStatus.
            toneThresholdAudiogram.TonePoints = new TonePoints_Type[thresholdsRefined.Count()];

            for (var i = 0; i < thresholdsRefined.Count(); i++)
            {
                toneThresholdAudiogram.TonePoints[i] = new TonePoints_Type
                                                           {
                                                               StimulusFrequency = frequenciesRefined[i].ToString(),
                                                               StimulusLevel
                                                                   =
                                                                   thresholdsRefined
                                                                   [i],
                                                               TonePointStatus
                                                                   =
                                                                   this.GetPtaPointStatus(symbolsRefined[i])
                                                           };

                // Masking data is set only for points whose own masking value is valid. The
                // masking frequency equals the stimulus frequency, and MaskingLevelSpecified is
                // set together with the level.
                if (maskingRefined[i] > ValidLimit)
                {
                    toneThresholdAudiogram.TonePoints[i].MaskingFrequency =
                        frequenciesRefined[i].ToString();

                    toneThresholdAudiogram.TonePoints[i].MaskingLevel =
                        maskingRefined[i];

                    toneThresholdAudiogram.TonePoints[i].MaskingLevelSpecified =
                        true;
                }
            }

            return toneThresholdAudiogram;
        }

        /// <summary>
        /// Generate uncomfortable level data for UCL XML tag.
        /// </summary>
        /// <param name="frequencies"></param>
        /// <param name="thresholds"></param>
        /// <param name="symbols"></param>
        /// <param name="test"></param>
        /// <param name="eventLog"></param>
        /// <param name="isAc"></param>
        /// <returns></returns>
        /// <remarks>
        /// Noah does not seem to support masked UCL data, so we do not take it into consideration when generating the test result.
        /// </remarks>
        private HIMSAAudiometricStandardUncomfortableLevel GenerateUclGram(int[] frequencies, int[] thresholds, int[] symbols, PTA.PtaTestInformation test, bool isAc, Events.EventLog eventLog)
        {
            // Builds the same kind of header as GenerateAudiogram but without masking fields. The
            // only caller passes isAc true, so the output is air conduction for earphones and free
            // field for loudspeakers.
            var uncomfortableLevelGram = new HIMSAAudiometricStandardUncomfortableLevel
                                             {
                                                 AudMeasurementConditions =
                                                     new AudioMetricMeasurementConditions_Type
                                                         {
                                                             StimulusSignalType
                                                                 =
                                                                 this
                                                                 .GetPtaSignalType
                                                                 (test
                                                                  .StimType),
                                                             StimulusSignalOutput
                                                                 =
                                                                 this
                                                                 .GetPtaStimOut
                                                                 (test
                                                                  .EEar
                                                                  .Value,
                                                                  isAc),
                                                             StimulusdBWeighting =
                                                                 dBweighting_Type
                                                                 .HL
                                                         }
                                             };

            // Filter invalid items before processing
            //
            var thresholdsRefined = Array.FindAll(thresholds, p => p > ValidLimit);
            // Same filtering as GenerateAudiogram without the masking array; frequencies and
            // symbols are read at each kept threshold's original position.
            var frequenciesRefined = new int[thresholdsRefined.Count()];
            var symbolsRefined = new int[thresholdsRefined.Count()];

            var index = 0;

            for (var i = 0; i < thresholds.Count(); i++)
            {
                if (thresholds[i] > ValidLimit)
                {
                    frequenciesRefined[index] = frequencies[i];
                    symbolsRefined[index] = symbols[i];

                    // This only adds Information entries to the event log; the point is still
                    // exported with the status that GetPtaPointStatus gives its symbol.
                    CheckForNoahCompatibility(symbolsRefined[index], frequenciesRefined[index],eventLog);

                    index++;
                }
            }

            // Each UCL tone point carries frequency, level and status only, and never any masking
            // fields.
            uncomfortableLevelGram.TonePoints = new TonePoints_Type[thresholdsRefined.Count()];

            for (var i = 0; i < thresholdsRefined.Count(); i++)
            {
                uncomfortableLevelGram.TonePoints[i] = new TonePoints_Type
                                                           {
                                                               StimulusFrequency = frequenciesRefined[i].ToString(),
                                                               StimulusLevel
                                                                   =
                                                                   thresholdsRefined
                                                                   [i],
                                                               TonePointStatus
                                                                   =
                                                                   this.GetPtaPointStatus(symbolsRefined[i])
                                                           };
            }

            return uncomfortableLevelGram;
        }

        /// <summary>
        ///     Get the Noah-compliant signal type.
        /// </summary>
        /// <param name="ear">
        ///     The interphone part.
        /// </param>
        /// <param name="isAc">
        ///     Is air conducting signal.
        /// </param>
        /// <returns>
        ///     The Noah-compliant signal type.
        /// </returns>
        private SignalOutput_Type GetPtaStimOut(AudiologyTest.DeviceEarCode ear, bool isAc)
        {
            // For the earphone and bone codes, isAc chooses between the air and bone output on the
            // same side. The loudspeaker codes map to free field whatever isAc is, and any other
            // code maps to Unknown.
            switch (ear)
            {
                case AudiologyTest.DeviceEarCode.LeftEar:
                    return isAc
                               ? SignalOutput_Type.AirConductorLeft
                               : SignalOutput_Type.BoneConductorLeft;
                case AudiologyTest.DeviceEarCode.RightEar:
                    return isAc
                               ? SignalOutput_Type.AirConductorRight
                               : SignalOutput_Type.BoneConductorRight;
                case AudiologyTest.DeviceEarCode.BothEars:
                    return isAc
                        ? SignalOutput_Type.AirConductorBinaural
                        : SignalOutput_Type.BoneConductorBinaural;
                case AudiologyTest.DeviceEarCode.LeftLoudspeaker:
                    return SignalOutput_Type.FreeFieldLeft;
                case AudiologyTest.DeviceEarCode.RightLoudspeaker:
                    return SignalOutput_Type.FreeFieldRight;
                case AudiologyTest.DeviceEarCode.BothLoudspeakers:
                    return SignalOutput_Type.FreeFieldBinaural;
                default:
                    return SignalOutput_Type.Unknown;
            }
        }

        /// <summary>
        ///     Get the Noah-compliant test signal type.
        /// </summary>
        /// <param name="signal">
        ///     The audiometry stimulus type
        /// </param>
        /// <returns>
        ///     The Noah-compliant sound output type.
        /// </returns>
        private AudioMetricMeasurementConditions_TypeStimulusSignalType GetPtaSignalType(int? signal)
        {
            // A missing stimulus type gives Unknown instead of throwing.
            if (!signal.HasValue)
            {
                return AudioMetricMeasurementConditions_TypeStimulusSignalType.Unknown;
            }

            // The stored int is cast to PtaStimTypes. Sin and PulsedSin both map to PureTone, so
            // whether the tone was pulsed is not carried over. Fm maps to Warble, and any other
            // value, including an int with no enum member, maps to Unknown.
            switch ((AudiologyTest.PtaStimTypes)signal.Value)
            {
                case AudiologyTest.PtaStimTypes.Sin:
                case AudiologyTest.PtaStimTypes.PulsedSin:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.PureTone;

                case AudiologyTest.PtaStimTypes.Fm:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.Warble;

                default:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.Unknown;
            }
        }

        /// <summary>
        ///     Get the Noah-compliant tonepoint status.
        /// </summary>
        /// <param name="symbol">
        ///     The symbol.
        /// </param>
        /// <returns>
        ///     The Noah-compliant result type.
        /// </returns>
        private PointStatus_Type GetPtaPointStatus(int symbol)
        {
            // Every listed not-heard symbol, whether air, bone, masked, loudspeaker or Iso, maps
            // to NoResponse. Any other value, including symbols that CheckForNoahCompatibility
            // reports and ints with no enum member, maps to Normal.
            switch ((AudiologyTest.AudiogramThresholdResult)symbol)
            {
                case AudiologyTest.AudiogramThresholdResult.AirConductRightNotHeard:
                case AudiologyTest.AudiogramThresholdResult.AirConductLeftNotHeard:
                case AudiologyTest.AudiogramThresholdResult.AirConductRightMaskNotHeared:
                case AudiologyTest.AudiogramThresholdResult.AirConductLeftMaskNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductRightMastoidNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductLeftMastoidNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BoneConductForeheadNotHeard:
                case AudiologyTest.AudiogramThresholdResult.NotHeard:
                case AudiologyTest.AudiogramThresholdResult.NotHeardRight:
                case AudiologyTest.AudiogramThresholdResult.NotHearedLeft:
                case AudiologyTest.AudiogramThresholdResult.LoudspeakerRightNotHeard:
                case AudiologyTest.AudiogramThresholdResult.LoudspeakerLeftNotHeard:
                case AudiologyTest.AudiogramThresholdResult.LoudspeakerBothNotHeard:
                case AudiologyTest.AudiogramThresholdResult.BcRMastoidNotHeardIso:
                case AudiologyTest.AudiogramThresholdResult.BcLMastoidNotHeardIso:
                case AudiologyTest.AudiogramThresholdResult.BcRMastoidMaskNotHeardIso:
                case AudiologyTest.AudiogramThresholdResult.BcLMastoidMaskNotHeardIso:
                    return PointStatus_Type.NoResponse;

                default:
                    return PointStatus_Type.Normal;
            }
        }

        /// <summary>
        /// Check whether each given test value and test frequency can be processed by NOAH.
        /// </summary>
        /// <param name="sym"></param>
        /// <param name="frq"></param>
        /// <param name="eventLog"></param>
        /// <returns></returns>
        /// <remarks>
        /// Noah does not support MCL, masked MCL and binaural loudness differential tests (LDiff). 
        /// AudiologyTest.AudiogramThresholdResult.Nr_Bin_Loudness_Mask equals binaural loudness differential test symbol too!
        /// </remarks>
        private void CheckForNoahCompatibility(int sym, int frq, Events.EventLog eventLog)
        {
            // First group: MCL variants and binaural loudness symbols. A match logs an Information
            // entry with the point's frequency formatted into the resource text.
            if (sym == (int)AudiologyTest.AudiogramThresholdResult.Nr_Bin_Loude_Mask_Same || sym == (int)AudiologyTest.AudiogramThresholdResult.Nr_Bin_Loudness_Mask || sym == (int)AudiologyTest.AudiogramThresholdResult.Nr_Bin_Loudness || sym == (int)AudiologyTest.AudiogramThresholdResult.Mcl_Masked || sym == (int)AudiologyTest.AudiogramThresholdResult.Mcl || sym == (int)AudiologyTest.AudiogramThresholdResult.Mcl_Pulsed)
            {
                EventLogHelper.Add(eventLog, Events.EventSeverity.Information, string.Format(Properties.DataExchangeResources.Noah_NoExportSinceTestsNotSupportedByNoah, frq), null);
            }

            // Second group: masked binaural symbols. The two checks are independent, so a symbol
            // in neither group logs nothing, and the method never stops the export or changes the
            // point.
            if (sym == (int)AudiologyTest.AudiogramThresholdResult.Masked_Bin || sym == (int)AudiologyTest.AudiogramThresholdResult.Masked_Bin_Loude_Pulse)
            {
                EventLogHelper.Add(eventLog, Events.EventSeverity.Information, string.Format(Properties.DataExchangeResources.Noah_NoExportSinceBinauralTestsNotSupportedByNoah, frq), null);
            }
        }


        /// <summary>
        ///     The _context.
        /// </summary>
        private DataPersistence.UnitOfWork _context;
    }
}

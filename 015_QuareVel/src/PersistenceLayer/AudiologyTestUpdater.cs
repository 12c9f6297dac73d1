/*
 * Brings the per-test result tables of an audiology database to the expected columns, types and
 * indexes, and converts blob data from older layouts. MaintainDatabaseUpdate is the entry point.
 * Level 1 runs one maintenance method per table family, and level 2 runs a one-time repair of ABR
 * marker data guarded by a system configuration flag. Most table methods build a column-name to
 * SQL-type map, append five shared transducer columns through AddTransducerColumns, and hand the
 * map and the shared AudiologyTestId index list to DatabaseUpdater or MaintainTable. Several first
 * create the table when DoesTableExist reports it missing. Methods with their own try/catch log
 * failures instead of throwing, so the next table in the sequence still runs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;

namespace QuareVel.PersistenceLayer
{
    /// <summary>
    /// Derives from DatabaseUpdaterBase with itself as the type argument. It holds no instance
    /// state of its own; every method works only on the shared static fields and on the table and
    /// column names written inline.
    /// </summary>
    public class AudiologyTestUpdater : DatabaseUpdaterBase<AudiologyTestUpdater>
    {
        /// <summary>
        /// Format string for Logger.Error, where {0} is filled with the table name. All the
        /// try/catch table methods use it except MaintainUstTestTable, which uses
        /// CreationFailureMessage, and the ABR and VEMP methods, which pass their own two-table
        /// text.
        /// </summary>
        private const string MaintenanceFailureMessage = "Failure while maintaining {0} table";
        /// <summary>
        /// Used only by MaintainUstTestTable, even when the failure came from a step after the
        /// CREATE TABLE, such as the column drop or the index request.
        /// </summary>
        private const string CreationFailureMessage = "Failure while creating {0} table";

        /// <summary>
        /// One-element column list naming AudiologyTestId. The same static instance is passed to
        /// every ProvideIndices and MaintainTable call that requests the test-id index.
        /// AudiologyTestInformation passes null instead, and the two marker tables use ProvideIndex
        /// on ReferenceId.
        /// </summary>
        private static readonly List<string> AudiologyTestIndex = new List<string> {"AudiologyTestId"};
        /// <summary>
        /// Created once per type from LogFactory under the PersistenceLayer log category, and
        /// shared by every method, including the static-free repair in FixAbrQuickJewetts.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// Dispatches on the update level. Level 1 performs schema and data maintenance for all
        /// test tables, level 2 performs the ABR marker repair, and any other value does nothing
        /// because the switch has no default branch.
        /// </summary>
        public override void MaintainDatabaseUpdate(int level)
        {
            switch (level)
            {
                case 1:
                    // The level-1 calls run strictly in this order, one after another. None of
                    // them reads a result of another, and those that catch their own exceptions
                    // let the sequence continue after a failing table.
                    MaintainSunTestInformationTable();
                    MaintainPtaTestInformationTable();
                    MaintainTeoaeDiagnosticTestInformationTable();
                    MaintainMagicScreenTestInformationTable();
                    // Runs the four data UPDATE statements on AudiologyTestInformation before its
                    // column maintenance. If any statement throws, the remaining updates and the
                    // column step for that table are skipped.
                    MaintainAudiologyTestInformationTable();
                    MaintainTeoaeQuickTestInformationTable();
                    MaintainMagicAudioTestInformationTable();
                    MaintainDpoaeThresholdTestInformationTable();
                    MaintainDpoaeDiagnosticTestInformationTable();
                    MaintainUstTestTable();
                    MaintainTympTestTable();
                    MaintainReflexTestTable();
                    MaintainAssrTestTable();
                    // Maintains both AbrQuickTestInformation and AbrQuickJewettMarker.
                    // FixAbrQuickJewetts at level 2 queries these tables through the entity
                    // context, so the columns this call requests are what that repair expects to
                    // find.
                    MaintainAbrQuickTables();
                    // Maintains VempTestInformation and VempPeakMarker inside one try block. This
                    // mirrors the ABR pair above, so a failure on the first table also skips the
                    // second.
                    MaintainVempTestTables();
                    MaintainMausTestInformation();
                    MaintainMatchTestInformation();
                    MaintainEtfTestTable();
                    MaintainMireTestTable();
                    MaintainBasdTestTable();
                    MaintainSoaeTestInformationTable();
                    MaintainTinnitusTestInformationTable();
                    break;
                case 2:
                    // The only work done at level 2. The method checks its own configuration flag
                    // and returns at once once the repair has been recorded as done, so calling
                    // level 2 repeatedly is cheap.
                    FixAbrQuickJewetts();
                    break;
            }
        }

        /// <summary>
        /// Has no CREATE step and no try/catch of its own. It only builds the column map and
        /// delegates to MaintainTable, so any exception handling for this table depends on
        /// MaintainTable.
        /// </summary>
        private void MaintainSunTestInformationTable()
        {
            // Eight test-specific columns. With the five transducer columns appended below,
            // MaintainTable receives 13 entries.
            var columns = new Dictionary<string, string>
                              {
                                  {"LanguageId", "int"},
                                  {"SignalNoiseRatios", "varbinary(8000)"},
                                  {"TrainingItems", "int"},
                                  {"UseOldBroadBandNoise", "int"},
                                  {"TestDuration", "int"},
                                  {"LevelMode", "int"},
                                  {"NotUnderstood", "int"},
                                  {"CharactersetId", "int"}
                              };

            // Must follow the dictionary literal rather than sit inside it. Dictionary.Add throws
            // ArgumentException on a duplicate key, so no literal in this class may also list a
            // Transducer* column.
            AddTransducerColumns(columns);

            // Passes the table name, the 13-entry column map and the AudiologyTestId index list.
            MaintainTable("SunTestInformation", columns, AudiologyTestIndex);
        }

        /// <summary>
        /// Same pattern as the SUN table. It builds a map of 15 pure-tone columns, adds the
        /// transducer columns to reach 20 entries, and delegates to MaintainTable without a local
        /// catch.
        /// </summary>
        private void MaintainPtaTestInformationTable()
        {
            // Mostly VarBinary(2048) blobs. StimType is the only int, and the seven PtaAblb
            // entries are one blob per listed frequency key (250 through 6k).
            var columns = new Dictionary<string, string>
                              {
                                  {"ThresholdsBone", "VarBinary(2048)"},
                                  {"SymbolsBone", "VarBinary(2048)"},
                                  {"MaskingAir", "VarBinary(2048)"},
                                  {"MaskingBone", "VarBinary(2048)"},
                                  {"StimType", "int"},
                                  {"UclLevel", "VarBinary(2048)"},
                                  {"UclSymbol", "VarBinary(2048)"},
                                  {"PtaSettings", "VarBinary(2048)"},
                                  {"PtaAblb250", "VarBinary(2048)"},
                                  {"PtaAblb500", "VarBinary(2048)"},
                                  {"PtaAblb1k", "VarBinary(2048)"},
                                  {"PtaAblb2k", "VarBinary(2048)"},
                                  {"PtaAblb3k", "VarBinary(2048)"},
                                  {"PtaAblb4k", "VarBinary(2048)"},
                                  {"PtaAblb6k", "VarBinary(2048)"},
                              };

            AddTransducerColumns(columns);

            MaintainTable("PtaTestInformation", columns, AudiologyTestIndex);
        }

        /// <summary>
        /// Five diagnostic TEOAE columns plus the transducer columns, giving 10 entries, handed to
        /// MaintainTable with the test-id index.
        /// </summary>
        private void MaintainTeoaeDiagnosticTestInformationTable()
        {
            var columns = new Dictionary<string, string>
                              {
                                {"Criteria", "VarBinary(2048)"},
                                {"LeakCheckStatus", "int"},
                                {"StimulusLevel", "int"},
                                {"StimulusType", "int"},
                                {"NoiseCancellerDb", "float"}
                              };

            AddTransducerColumns(columns);

            MaintainTable("TeoaeDiagnosticTestInformation", columns, AudiologyTestIndex);
        }

        /// <summary>
        /// Shares LeakCheckStatus and NoiseCancellerDb with the diagnostic TEOAE table. Each method
        /// builds its own dictionary, so the repeated names cause no duplicate-key error.
        /// </summary>
        private void MaintainTeoaeQuickTestInformationTable()
        {
            var columns = new Dictionary<string, string>
                              {
                                  {"LeakCheckStatus", "int"},
                                  {"NoiseCancellerDb", "float"}
                              };

            // Brings the map to 7 entries: the two quick-test columns and the five transducer
            // columns.
            AddTransducerColumns(columns);

            MaintainTable("TeoaeQuickTestInformation", columns, AudiologyTestIndex);
        }

        /// <summary>
        /// Combines data migration and schema work for the central AudiologyTestInformation table
        /// inside one try block. On success it records an information event, and on any failure it
        /// logs the error and records an error event.
        /// </summary>
        private void MaintainAudiologyTestInformationTable()
        {
            try
            {
                // Writes 128 into RightEarTestResult only for rows with TestType 16 and TestObject
                // 2 whose right result is NULL or 0. Rows already set to 128 no longer match, so
                // running this again changes nothing.
                var sqlStatement = "UPDATE AudiologyTestInformation SET RightEarTestResult = 128 WHERE TestType=16 and TestObject = 2 and (RightEarTestResult IS NULL or RightEarTestResult = 0)";
                DatabaseUpdater.ExecuteSql(sqlStatement);

                // Mirror of the right-ear statement for the left ear, keyed on TestObject 1. The
                // two statements never touch the same row because each requires a different
                // TestObject value.
                sqlStatement = "UPDATE AudiologyTestInformation SET LeftEarTestResult = 128 WHERE TestType=16 and TestObject = 1 and (LeftEarTestResult IS NULL or LeftEarTestResult = 0)";
                DatabaseUpdater.ExecuteSql(sqlStatement);

                // Assigns TestType 512 to every row whose TestTypeSignature equals the literal
                // value. Rerunning it writes the same value again, so the result does not depend
                // on how often level 1 runs.
                sqlStatement = "UPDATE AudiologyTestInformation SET TestType = 512 WHERE TestTypeSignature = '94a608a1-5f87-4363-a363-a9888b514b2f'";
                DatabaseUpdater.ExecuteSql(sqlStatement);

                // Change test names ("ABR Quick" => "ABR")
                sqlStatement = "UPDATE AudiologyTestInformation SET TestName = 'ABR' WHERE TestName = 'ABR Quick'";
                // The match is an exact string comparison, so only names equal to 'ABR Quick'
                // change. Rows already renamed to 'ABR' are untouched on later runs.
                DatabaseUpdater.ExecuteSql(sqlStatement);

                // Three columns with no transducer set, because this table gets no
                // AddTransducerColumns call.
                var columns = new Dictionary<string, string>
                    {
                        {"UserName", "nvarchar(255)"},
                        {"TestPresetName", "nvarchar(255)"},
                        {"SequenceId", "uniqueidentifier"},
                    };

                // Passes null instead of AudiologyTestIndex, so no index list is requested for
                // this table.
                MaintainTable("AudiologyTestInformation", columns, null);

                // Reached only when all four UPDATE statements and MaintainTable returned without
                // an exception. The resource text is formatted with the table name.
                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "AudiologyTestInformation"));
            }
            catch (System.Exception e)
            {
                // Statements that completed before the failing one are not reverted here; for
                // example, the ear-result updates may stay applied while the rename did not run.
                Logger.Error(e, MaintenanceFailureMessage, "AudiologyTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "AudiologyTestInformation"));
            }
        }

        private void MaintainMagicScreenTestInformationTable()
        {
            var columns = new Dictionary<string, string>
                              {
                                {"AudioHistory", "VarBinary(2048)"},
                                {"FlashSettings", "VarBinary(2048)"}
                              };

            AddTransducerColumns(columns);

            MaintainTable("MagicScreenTestInformation", columns, AudiologyTestIndex);
        }

        /// <summary>
        /// Creates UstTestInformation when absent, removes a TestType column if one exists, then
        /// requests the test-specific and transducer columns and the test-id index. Any exception
        /// is logged with the creation message.
        /// </summary>
        private void MaintainUstTestTable()
        {
            try
            {
                // The CREATE statement runs only when DoesTableExist reports the table missing. An
                // existing table keeps its columns and goes straight to the steps below.
                if (!DatabaseUpdater.DoesTableExist("UstTestInformation"))
                {
                    // Built with bracketed identifiers and ends in a named primary key on Id. The
                    // statement already defines every column that the dictionary below names,
                    // including the five transducer columns.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE [UstTestInformation]")
                        .Append("( [Id] uniqueidentifier NOT NULL")
                        .Append(", [AudiologyTestId] uniqueidentifier NOT NULL")
                        .Append(", [PatientId] uniqueidentifier NOT NULL")
                        .Append(", [Ear] int NULL")
                        .Append(", [BinauralTestInformationId] uniqueidentifier NULL")
                        .Append(", [TestTimeStamp] datetime NULL")
                        .Append(", [TestName] nvarchar(255) NULL")
                        .Append(", [TestResult] int NULL")
                        .Append(", [Version] int NULL")
                        .Append(", [Duration] int NULL")
                        .Append(", [UserAccountId] uniqueidentifier NULL")
                        .Append(", [UserName] nvarchar(255) NULL")
                        .Append(", [FacilityId] uniqueidentifier NULL")
                        .Append(", [LocationId] uniqueidentifier NULL")
                        .Append(", [ProbeSerialNumber] bigint NULL")
                        .Append(", [ProbeType] int NULL")
                        .Append(", [ProbeCounter] int NULL")
                        .Append(", [ProbeCalibrationDate] datetime NULL")
                        .Append(", [TransducerTypes] varbinary(2048) NULL")
                        .Append(", [TransducerLastServiceDates] varbinary(2048) NULL")
                        .Append(", [TransducerNextServiceDates] varbinary(2048) NULL")
                        .Append(", [TransducerSerialNumbers] varbinary(2048) NULL")
                        .Append(", [TransducerTestcounters] varbinary(2048) NULL")
                        .Append(", [FirmwareVersion] int NULL")
                        .Append(", [InstrumentSerialNumber] bigint NULL")
                        .Append(", [Created] datetime NOT NULL DEFAULT ('GETDATE()')")
                        .Append(", [Modified] datetime NOT NULL DEFAULT ('GETDATE()')")
                        .Append(", [UstMode] int NULL")
                        .Append(", [VoiceHearingLevel] int NULL")
                        .Append(", [WordUnderstandingLevel] int NULL")
                        .Append(", [FixedLevelModeNrTestedLevels] int NULL")
                        .Append(", [FixedLevelModeSpeechLevel] varbinary(2048) NULL")
                        .Append(", [FixedLevelModeNoiseLevel] varbinary(2048) NULL")
                        .Append(", [FixedLevelModeNrCorrectItems] varbinary(2048) NULL")
                        .Append(", [FixedLevelModeNrTotalItems] varbinary(2048) NULL")
                        .Append(", [FixedLevelModeThreshold] float NULL")
                        .Append(", [SpeechCalType] int NULL")
                        .Append(", [ModulVersion] int NULL")
                        .Append(", [MaskingMode] int NULL")
                        .Append(", [UstTestType] int NULL")
                        .Append(", [TestCategory] int NULL")
                        .Append(", [UstSymbols] varbinary(2048) NULL")
                        .Append(", [ReferenceTrace1] varbinary(2048) NULL")
                        .Append(", [ReferenceTrace2] varbinary(2048) NULL")
                        .Append(", CONSTRAINT PK_UstTestInformation PRIMARY KEY ([Id]))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Guarded by DoesColumnExist, so DropColumn is called only when a TestType column
                // is present. A freshly created table has no such column and skips the drop.
                if (DatabaseUpdater.DoesColumnExist("UstTestInformation", "TestType"))
                {
                    DatabaseUpdater.DropColumn("UstTestInformation", "TestType");
                }

                // Eight columns that also appear in the CREATE statement. AddTransducerColumns
                // then brings the map to 13 entries for ProvideColumns.
                var columns = new Dictionary<string, string>
                    {
                        {"SpeechCalType", "int"},
                        {"ModulVersion", "int"},
                        {"MaskingMode", "int"},
                        {"UstTestType", "int"},
                        {"TestCategory", "int"},
                        {"UstSymbols", "VarBinary(2048)"},
                        {"ReferenceTrace1", "VarBinary(2048)"},
                        {"ReferenceTrace2", "VarBinary(2048)"}
                    };

                AddTransducerColumns(columns);

                // Called on every run, for both freshly created and existing tables, with the same
                // 13 entries.
                DatabaseUpdater.ProvideColumns("UstTestInformation", columns);

                DatabaseUpdater.ProvideIndices("UstTestInformation", AudiologyTestIndex);

                // Logged after the index request. Any earlier exception jumps to the catch, so
                // this information event means every step above finished.
                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "UstTestInformation"));
            }
            catch (System.Exception e)
            {
                // Uses CreationFailureMessage even when the failure came from the drop, the column
                // request or the index request after the table already existed.
                Logger.Error(e, CreationFailureMessage, "UstTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "UstTestInformation"));
            }
        }

        /// <summary>
        /// Creates AssrTestInformation when absent, then requests four further columns and the
        /// test-id index. The transducer columns are already in the CREATE statement, so there is
        /// no AddTransducerColumns call here.
        /// </summary>
        private void MaintainAssrTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("AssrTestInformation"))
                {
                    // Unbracketed identifiers. AssrPointData is an image column, and the threshold
                    // blobs are VarBinary(2048). Id is the primary key.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE AssrTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", Settings VarBinary(2048)")
                        .Append(", ThresholdFrequencies VarBinary(2048)")
                        .Append(", ThresholdValuesLeftEar VarBinary(2048)")
                        .Append(", ThresholdValuesRightEar VarBinary(2048)")
                        .Append(", AssrPointData image")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_AssrTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // None of these four columns is in the CREATE statement above, so this call is
                // where they are requested for new and existing tables alike.
                var columns = new Dictionary<string, string>
                    {
                        {"ThresholdTypesRightEar", "VarBinary(2048)"},
                        {"ThresholdTypesLeftEar", "VarBinary(2048)"},
                        {"EhlOffset", "int"},
                        {"TestTypeCode", "int"}
                    };

                DatabaseUpdater.ProvideColumns("AssrTestInformation", columns);

                DatabaseUpdater.ProvideIndices("AssrTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "AssrTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "AssrTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "AssrTestInformation"));
            }
        }

        /// <summary>
        /// Creates TympTestInformation when absent, requests five columns one at a time, converts
        /// the three trace columns to image, and requests the test-id index, all in one try block.
        /// </summary>
        private void MaintainTympTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("TympTestInformation"))
                {
                    // Already includes TestTypeCode, TympState, TympTw, ConversionConstantsDB and
                    // EtfPeakIndex, and declares the trace columns as image. For a new table the
                    // calls below name columns the table already has.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE TympTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", TestTypeCode Int")
                        .Append(", ECV Float")
                        .Append(", Peakml Float")
                        .Append(", PeakdaPa Int")
                        .Append(", TracedaPa image")
                        .Append(", TraceRe image")
                        .Append(", TraceIm image")
                        .Append(", TraceLen Int")
                        .Append(", TympState Int")
                        .Append(", TympTw Int")
                        .Append(", Settings VarBinary(2048)")
                        .Append(", ConversionConstantsDB VarBinary(2048)")
                        .Append(", EtfPeakIndex VarBinary(2048)")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_TympTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Five separate ProvideColumn calls rather than one ProvideColumns map. Each names
                // the table, the column and its SQL type.
                DatabaseUpdater.ProvideColumn("TympTestInformation", "ConversionConstantsDB", "VarBinary(2048)");
                DatabaseUpdater.ProvideColumn("TympTestInformation", "TestTypeCode", "int");
                DatabaseUpdater.ProvideColumn("TympTestInformation", "TympState", "int");
                DatabaseUpdater.ProvideColumn("TympTestInformation", "TympTw", "int");
                DatabaseUpdater.ProvideColumn("TympTestInformation", "EtfPeakIndex", "VarBinary(2048)");
                // Targets an image type for the three trace columns; the same calls run whether
                // the table was just created or already existed.
                DatabaseUpdater.ChangeTypeOfExistingColumn("TympTestInformation", "TracedaPa", "image");
                DatabaseUpdater.ChangeTypeOfExistingColumn("TympTestInformation", "TraceRe", "image");
                DatabaseUpdater.ChangeTypeOfExistingColumn("TympTestInformation", "TraceIm", "image");

                // Requested after the type changes, so an exception in a type change also skips
                // the index request and the information event.
                DatabaseUpdater.ProvideIndices("TympTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "TympTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "TympTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "TympTestInformation"));
            }
        }

        /// <summary>
        /// Same shape as the tympanometry method minus the column additions. It creates
        /// EtfTestInformation if missing, converts the three trace columns to image, and requests
        /// the test-id index.
        /// </summary>
        private void MaintainEtfTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("EtfTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE EtfTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", TestTypeCode Int")
                        .Append(", ECV Float")
                        .Append(", TracedaPa image")
                        .Append(", TraceRe image")
                        .Append(", TraceIm image")
                        .Append(", TraceLen Int")
                        .Append(", ConversionConstantsDB VarBinary(2048)")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_EtfTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Converts TracedaPa, TraceRe and TraceIm to image in that order. An exception on
                // one skips the rest of the try block.
                DatabaseUpdater.ChangeTypeOfExistingColumn("EtfTestInformation", "TracedaPa", "image");
                DatabaseUpdater.ChangeTypeOfExistingColumn("EtfTestInformation", "TraceRe", "image");
                DatabaseUpdater.ChangeTypeOfExistingColumn("EtfTestInformation", "TraceIm", "image");
                DatabaseUpdater.ProvideIndices("EtfTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "EtfTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "EtfTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "EtfTestInformation"));
            }
        }

        /// <summary>
        /// Creates BasdTestInformation when absent and requests the test-id index. There is no
        /// column-adding step, so the table has exactly the columns of its CREATE statement.
        /// </summary>
        private void MaintainBasdTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("BasdTestInformation"))
                {
                    // The progress and correct-answer results are stored as VarBinary(2048) blobs
                    // (ProgressBlob, CorrectBlob) next to scalar Int and Float results.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE BasdTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", TestMode Int")
                        .Append(", Threshold Float")
                        .Append(", ProgressBlob VarBinary(2048)")
                        .Append(", PresentationMode Int")
                        .Append(", TestLevel Int")
                        .Append(", TestFrequency Int")
                        .Append(", TestAlt Int")
                        .Append(", Trials Int")
                        .Append(", Reversals Int")
                        .Append(", CorrectAnswers Int")
                        .Append(", CorrectBlob VarBinary(2048)")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_BasdTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                DatabaseUpdater.ProvideIndices("BasdTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "BasdTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "BasdTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "BasdTestInformation"));
            }
        }


        /// <summary>
        /// Create-if-missing plus the test-id index, with the same structure as the BASD method.
        /// The measurement arrays are kept in four VarBinary(2048) blob columns.
        /// </summary>
        private void MaintainMireTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("MireTestInformation"))
                {   
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE MireTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", SNR Float")
                        .Append(", Level Float")
                        .Append(", ProtectorType Int")
                        .Append(", FrequenciesBlob VarBinary(2048)")
                        .Append(", ResidualsBlob VarBinary(2048)")
                        .Append(", MicValuesInnerBlob VarBinary(2048)")
                        .Append(", MicValuesOuterBlob VarBinary(2048)")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_MireTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                DatabaseUpdater.ProvideIndices("MireTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "MireTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "MireTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "MireTestInformation"));
            }
        }

        /// <summary>
        /// Creates ReflexTestInformation when absent, then requests four image columns, the test-id
        /// index and TestTypeCode, logging success or failure as the other table methods do.
        /// </summary>
        private void MaintainReflexTestTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("ReflexTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE ReflexTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", ReflexPressure Int")
                        .Append(", ReflexTraceMetadataDB image")
                        .Append(", ReflexTraceCurveDB image")
                        .Append(", ReflexTraceCurve1DB image")
                        .Append(", ReflexTraceCurve2DB image")
                        .Append(", ReflexTraceCurve3DB image")
                        .Append(", ReflexMfFrqsDB image")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_ReflexTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // These four image columns are also in the CREATE statement, so for a new table
                // they are already present.
                DatabaseUpdater.ProvideColumn("ReflexTestInformation", "ReflexTraceCurve1DB", "image");
                DatabaseUpdater.ProvideColumn("ReflexTestInformation", "ReflexTraceCurve2DB", "image");
                DatabaseUpdater.ProvideColumn("ReflexTestInformation", "ReflexTraceCurve3DB", "image");
                DatabaseUpdater.ProvideColumn("ReflexTestInformation", "ReflexMfFrqsDB", "image");
                DatabaseUpdater.ProvideIndices("ReflexTestInformation", AudiologyTestIndex);
                // Requested after the index, unlike the other column calls. TestTypeCode is not in
                // the CREATE statement, so this call is where the column is requested for every
                // table.
                DatabaseUpdater.ProvideColumn("ReflexTestInformation", "TestTypeCode", "int");

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "ReflexTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "ReflexTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "ReflexTestInformation"));
            }
        }

        /// <summary>
        /// Creates MatchTestInformation when absent and requests six further columns and the
        /// test-id index. It then fills ClickItem2 for every row where it is still NULL, by
        /// converting the packed ClickItem blob into a wider layout.
        /// </summary>
        private void MaintainMatchTestInformation()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("MatchTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE MatchTestInformation (")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", Levels VarBinary(2048)")
                        .Append(", TestItem VarBinary(2048)")
                        .Append(", Alternatives VarBinary(2048)")
                        .Append(", ClickItem VarBinary(2048)")
                        .Append(", TotalItems Int")
                        .Append(", CorrectItems Int")
                        .Append(", Threshold float")
                        .Append(", ThresholdStandardDeviation float")
                        .Append(", ReactionTimes VarBinary(2048)")
                        .Append(", TestTime Int")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_MatchTestInformation PRIMARY KEY (Id))");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // None of these six columns is in the CREATE statement. ClickItem2 must exist
                // before the SELECT below, which filters on it, so this call has to come first.
                var columns = new Dictionary<string, string>
                                  {
                                      {"LanguageId", "int"},
                                      {"ClickItem2", "VarBinary(2048)"},
                                      {"NoiseMode", "int"},
                                      {"TestMode", "int"},
                                      {"AdaptiveMinLevel", "int"},
                                      {"AdaptiveMaxLevel", "int"},
                                  };

                DatabaseUpdater.ProvideColumns("MatchTestInformation", columns);
                DatabaseUpdater.ProvideIndices("MatchTestInformation", AudiologyTestIndex);

                // The read and every per-row update share this one scope. Complete is reached only
                // after all rows have been processed; an exception anywhere skips it and goes to
                // the catch.
                using (var dbScope = new DBScope())
                {
                    using (var command = dbScope.CreateDbCommand())
                    {
                        // The IS NULL filter makes the conversion incremental: rows already given
                        // a ClickItem2 value are not selected again on later runs.
                        var selectSql = "SELECT Id, ClickItem, ClickItem2 from MatchTestInformation WHERE ClickItem2 IS NULL ";
                        command.CommandText = selectSql;

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 1 is ClickItem, read as a byte array and reinterpreted as
                                // an unsigned 32-bit array. The `as` cast gives null for a DBNull
                                // value.
                                var clickItem = EntityFrameworkHelper.CastUInt32Array(reader.GetValue(1) as byte[]);
                                // The output has two entries per input element, since each 32-bit
                                // value is split into two halves. For 3 elements it holds 6 ints.
                                var clickItems = new int[clickItem.Length * 2];

                                for (int c = 0; c < clickItem.Length; c++)
                                {
                                    // The low 16 bits go to the even slot and the bits above them
                                    // to the following odd slot. For example, element value 196610
                                    // (hex 00030002) yields 2 at c*2 and 3 at c*2+1.
                                    clickItems[c * 2] = Convert.ToInt32(clickItem[c] & 0xFFFF);
                                    clickItems[c * 2 + 1] = Convert.ToInt32(clickItem[c] >> 16);
                                }

                                // Reinterprets the int array back as bytes so it can be bound to
                                // the varbinary column. The byte length is twice that of the
                                // original blob.
                                var clickItemBytes = EntityFrameworkHelper.CastByteArray(clickItems);

                                // Parameterised on @clickItems and @id, so the blob and key are
                                // bound as values rather than spliced into the SQL text.
                                var updStmt = string.Format("UPDATE MatchTestInformation set ClickItem2 = @clickItems where Id = @id");
                                using (var updCmd = dbScope.CreateDbCommand())
                                {
                                    updCmd.CommandText = updStmt;
                                    dbScope.AddDbParameter(updCmd, "@clickItems", clickItemBytes);
                                    // Column 0 is the row's Id from the SELECT, so each update
                                    // targets only the row just read.
                                    dbScope.AddDbParameter(updCmd, "@id", reader.GetValue(0));

                                    updCmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    // Marks the scope complete only after the reader loop ended normally.
                    dbScope.Complete();
                }

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "MatchTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "MatchTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "MatchTestInformation"));
            }
        }

        /// <summary>
        /// Creates MausTestInformation when absent and requests the test-id index. Like BASD and
        /// MIRE, there is no column-adding step after creation.
        /// </summary>
        private void MaintainMausTestInformation()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("MausTestInformation"))
                {
                    // Split over separate Append calls for the opening parenthesis and the closing
                    // ");". Unlike the other CREATE statements here, it ends with a semicolon.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE MausTestInformation")
                        .Append("(")
                        .Append("Id uniqueidentifier NOT NULL ")
                        .Append(", AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(", ProbeSerialNumber BigInt")
                        .Append(", ProbeType Int")
                        .Append(", ProbeCounter Int")
                        .Append(", ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(", InstrumentSerialNumber BigInt")
                        .Append(", TransducerTypes VarBinary(2048)")
                        .Append(", TransducerLastServiceDates VarBinary(2048)")
                        .Append(", TransducerNextServiceDates VarBinary(2048)")
                        .Append(", TransducerSerialNumbers VarBinary(2048)")
                        .Append(", TransducerTestcounters VarBinary(2048)")
                        .Append(", PatientId uniqueidentifier NOT NULL")
                        .Append(", Ear Int")
                        .Append(", BinauralTestInformationId uniqueidentifier")
                        .Append(", TestTimeStamp DateTime")
                        .Append(", Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", TestResult Int")
                        .Append(", Version Int")
                        .Append(", Points VarBinary(2048)")
                        .Append(", AgeRef Int")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(", CONSTRAINT PK_MausTestInformation PRIMARY KEY (Id)")
                        .Append(");");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                DatabaseUpdater.ProvideIndices("MausTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "MausTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "MausTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "MausTestInformation"));
            }
        }

        /// <summary>
        /// Maintains the ABR result table and its marker table inside one try block. A failure
        /// anywhere in the first half skips the whole marker-table part, and the catch reports both
        /// names in the log.
        /// </summary>
        private void MaintainAbrQuickTables()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("AbrQuickTestInformation"))
                {
                    // The transducer columns are not in this statement. They reach the table only
                    // through the AddTransducerColumns map below.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE AbrQuickTestInformation (")
                        .Append(" Id uniqueidentifier NOT NULL ")
                        .Append(" , AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(" , ProbeSerialNumber BigInt")
                        .Append(" , ProbeType Int")
                        .Append(" , ProbeCounter Int")
                        .Append(" , ProbeCalibrationDate DateTime")
                        .Append(" , FirmwareVersion Int")
                        .Append(" , InstrumentSerialNumber BigInt")
                        .Append(" , PatientId uniqueidentifier NOT NULL")
                        .Append(" , Ear Int")
                        .Append(" , BinauralTestInformationId uniqueidentifier")
                        .Append(" , TestTimeStamp DateTime")
                        .Append(" , Duration Int")
                        .Append(" , UserAccountId uniqueidentifier")
                        .Append(" , UserName nvarchar(255)")
                        .Append(" , TestName nvarchar(255)")
                        .Append(" , LocationId uniqueidentifier")
                        .Append(" , FacilityId uniqueidentifier")
                        .Append(" , TestResult Int")
                        .Append(" , Version Int")
                        .Append(" , NumberOfTraces Int")
                        .Append(" , InterStimulusInterval Int")
                        .Append(" , StimulusLevel VarBinary(2048)")
                        .Append(" , AbrCriterion VarBinary(2048)")
                        .Append(" , Wave1  Image")
                        .Append(" , Wave2  Image")
                        .Append(" , Wave3  Image")
                        .Append(" , Wave4  Image")
                        .Append(" , Wave5  Image")
                        .Append(" , EegAmplitude Int")
                        .Append(" , ElectrodeImpedance VarBinary(2048)")
                        .Append(" , NumberOfFrames VarBinary(2048)")
                        .Append(" , TrafficLightStatus VarBinary(2048)")
                        .Append(" , Settings VarBinary(2048)")
                        .Append(" , AbrTracesYPositions VarBinary(2048)")
                        .Append(" , Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_AbrQuickTestInformation PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Mostly additions to the original layout. These include trace waves Wave6 to
                // Wave16, the parallel WaveCr1 to WaveCr16 series, trace labels and styles, and
                // scaling and rejection settings. AbrTracesYPositions appears here and in the
                // CREATE statement.
                var columns = new Dictionary<string, string>
                                  {
                                      {"PlotStart", "int"},
                                      {"PlotEnd", "int"},
                                      {"MaskingLevel", "VarBinary(2048)"},
                                      {"ScalingFactorsForTraces", "VarBinary(2048)"},
                                      {"WeightSumForTraces", "VarBinary(2048)"},
                                      {"AbrCriterions", "VarBinary(2048)"},
                                      {"ElectrodeImpedance1", "VarBinary(2048)"},
                                      {"ElectrodeImpedance2", "VarBinary(2048)"},
                                      {"ResidualNoise", "VarBinary(2048)"},
                                      {"StimulusType", "int"},
                                      {"StimulusPolarity", "int"},
                                      {"MaxFramesPerTrace", "int"},
                                      {"Options", "int"},
                                      {"NormAreaId", "uniqueidentifier"},
                                      {"AgeGroup", "int"},
                                      {"NoiseStop", "int"},
                                      {"TestTypeCode", "int"},
                                      {"Wave6", "image"},
                                      {"Wave7", "image"},
                                      {"Wave8", "image"},
                                      {"Wave9", "image"},
                                      {"Wave10", "image"},
                                      {"Wave11", "image"},
                                      {"Wave12", "image"},
                                      {"Wave13", "image"},
                                      {"Wave14", "image"},
                                      {"Wave15", "image"},
                                      {"Wave16", "image"},
                                      {"SelectedScalingValue", "int"},
                                      {"NormAreasToShow", "int"},
                                      {"SelectedAbrChartType", "int"},
                                      {"RateModeLevel", "int"},
                                      {"RejectThreshold", "int"},
                                      {"RejectedFrames", "VarBinary(2048)"},
                                      {"BurstConfiguration", "VarBinary(2048)"},
                                      {"WaveCr1", "image"},
                                      {"WaveCr2", "image"},
                                      {"WaveCr3", "image"},
                                      {"WaveCr4", "image"},
                                      {"WaveCr5", "image"},
                                      {"WaveCr6", "image"},
                                      {"WaveCr7", "image"},
                                      {"WaveCr8", "image"},
                                      {"WaveCr9", "image"},
                                      {"WaveCr10", "image"},
                                      {"WaveCr11", "image"},
                                      {"WaveCr12", "image"},
                                      {"WaveCr13", "image"},
                                      {"WaveCr14", "image"},
                                      {"WaveCr15", "image"},
                                      {"WaveCr16", "image"},
                                      {"AbrTracesYPositions", "VarBinary(2048)"},
                                      {"AbrTraceStyles", "VarBinary(2048)"},
                                      {"EhlOffset", "int"},
                                  };

                // Appends the five transducer columns. Since the CREATE statement lacks them, this
                // is the only place they are requested for this table.
                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("AbrQuickTestInformation", columns);
                DatabaseUpdater.ProvideIndices("AbrQuickTestInformation", AudiologyTestIndex);

                // The information event for the result table is logged before the marker table is
                // touched, so a later failure can still leave this success entry in the event log.
                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "AbrQuickTestInformation"));

                // Marker-table creation, reached only if every step for AbrQuickTestInformation
                // above succeeded.
                if (!DatabaseUpdater.DoesTableExist("AbrQuickJewettMarker"))
                {
                    // Three latency-value blobs and three matching valid-flag blobs, plus
                    // ReferenceId, which is NOT NULL and is indexed below.
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE AbrQuickJewettMarker (")
                        .Append(" Id uniqueidentifier NOT NULL ")
                        .Append(" , ReferenceId uniqueidentifier NOT NULL")
                        .Append(" , Jewett1Values VarBinary(2048)")
                        .Append(" , Jewett2Values VarBinary(2048)")
                        .Append(" , Jewett3Values VarBinary(2048)")
                        .Append(" , Jewett1ValidFlags VarBinary(2048)")
                        .Append(" , Jewett2ValidFlags VarBinary(2048)")
                        .Append(" , Jewett3ValidFlags VarBinary(2048)")
                        .Append(" , CreationDate DateTime")
                        .Append(" , UserAccountId uniqueidentifier")
                        .Append(" , Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_AbrQuickJewettMarker PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // The variable is reused for a new map. These 21 columns cover Sn10 and ECochG
                // markers, 16 trace labels and trace visibility flags, and get no transducer
                // columns.
                columns = new Dictionary<string, string>
                              {
                                  {"JewettSn10Values", "VarBinary(2048)"},
                                  {"JewettSn10ValidFlags", "VarBinary(2048)"},
                                  {"AbrTraceLabel1", "nvarchar(255)"},
                                  {"AbrTraceLabel2", "nvarchar(255)"},
                                  {"AbrTraceLabel3", "nvarchar(255)"},
                                  {"AbrTraceLabel4", "nvarchar(255)"},
                                  {"AbrTraceLabel5", "nvarchar(255)"},
                                  {"AbrTraceLabel6", "nvarchar(255)"},
                                  {"AbrTraceLabel7", "nvarchar(255)"},
                                  {"AbrTraceLabel8", "nvarchar(255)"},
                                  {"AbrTraceLabel9", "nvarchar(255)"},
                                  {"AbrTraceLabel10", "nvarchar(255)"},
                                  {"AbrTraceLabel11", "nvarchar(255)"},
                                  {"AbrTraceLabel12", "nvarchar(255)"},
                                  {"AbrTraceLabel13", "nvarchar(255)"},
                                  {"AbrTraceLabel14", "nvarchar(255)"},
                                  {"AbrTraceLabel15", "nvarchar(255)"},
                                  {"AbrTraceLabel16", "nvarchar(255)"},
                                  {"EcochgMarkerValues", "VarBinary(2048)"},
                                  {"EcochgValidFlags", "VarBinary(2048)"},
                                  {"AbrTraceVisibilityFlags", "VarBinary(2048)"},
                              };

                DatabaseUpdater.ProvideColumns("AbrQuickJewettMarker", columns);
                // A single-column index on ReferenceId via ProvideIndex instead of the shared
                // AudiologyTestId list, because the marker table has no AudiologyTestId column.
                DatabaseUpdater.ProvideIndex("AbrQuickJewettMarker", "ReferenceId");

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "AbrQuickJewettMarker"));
            }
            catch (System.Exception e)
            {
                // The log message names both tables, but the error event below names only
                // AbrQuickTestInformation, even when the marker-table part failed.
                Logger.Error(e, "Failure while maintaining {0} and {1} tables", "AbrQuickTestInformation", "AbrQuickJewettMarker");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "AbrQuickTestInformation"));
            }
        }

        /// <summary>
        /// One-time repair of stored ABR marker values, recorded in system configuration under the
        /// ABR module signature and element "JewettFix". It walks every ABR result not of the two
        /// excluded record types and lets AbrQuickTestHelper.FixJewetts adjust each of its markers.
        /// </summary>
        private void FixAbrQuickJewetts()
        {
            var systemConfigurationManager = SystemConfigurationManager.Instance;
            var moduleId = Signatures.TestComponentAbrQuick;
            var elementName = "JewettFix";
            // A missing configuration value is treated as 0, so a system that has never run the
            // repair goes ahead with it.
            int level1 = systemConfigurationManager.GetSystemConfigurationValueAsInt(moduleId, elementName) ?? 0;
            
            // Any stored value of 1 or more ends the method here, before a log line is written or
            // a context is created.
            if (level1 >= 1)
                return;
            
            // Logs the move from the stored level to level 1. With no stored value this reads
            // "from version 0 to 1".
            Logger.Info("Lifting jewetts from version {0} to {1} ...", level1, 1);
            
            try
            {
                IAbrQuickTestInformationContext abrQuickTestInformationContext = new AbrQuickTestInformationContext();
                // Enables lazy loading so that reading AbrQuickJewettMarkers inside the loop
                // fetches each test's markers on access, rather than relying on them being loaded
                // with the query.
                abrQuickTestInformationContext.ContextOptions.LazyLoadingEnabled = true;

                int quickAbrCode = (int)Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord;
                int eCochCode = (int)Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord;
                // Excludes rows whose TestTypeCode equals the quick ABR or ECochG record
                // identifier. Every other ABR result is a candidate for the repair.
                var query = abrQuickTestInformationContext.AbrQuickTestInformation.Where(abr => abr.TestTypeCode != quickAbrCode &&
                                                                                                 abr.TestTypeCode != eCochCode);
                
                foreach (AbrQuickTestInformation abrQuickTestInformation in query)
                {
                    var jewettMarkers = abrQuickTestInformation.AbrQuickJewettMarkers;
                    // A test without a loaded marker collection is skipped rather than treated as
                    // an error.
                    if (jewettMarkers == null)
                        continue;
                    foreach (AbrQuickJewettMarker jewettMarker in jewettMarkers)
                    {
                        // FixJewetts returns whether it changed the marker. Only a true result
                        // triggers a save and a log line, so untouched markers cause no database
                        // write.
                        if (AbrQuickTestHelper.FixJewetts(abrQuickTestInformation, jewettMarker))
                        {
                            // Saves after each changed marker rather than once at the end, so
                            // markers already fixed stay stored if a later test throws.
                            abrQuickTestInformationContext.Save();
                            Logger.Info("Lifted jewetts {0} for test {1}, FW {2}.", jewettMarker.Id, abrQuickTestInformation.Id,
                                        jewettMarker.FirmwareVersion ?? 0);
                        }
                    }
                }

                Logger.Info("Finished lifting jewetts.");
                // The flag is set and stored only after the whole loop completed. After an
                // exception it stays unset, so the next level-2 run repeats the full pass and
                // calls FixJewetts again on markers already fixed.
                systemConfigurationManager.SetSystemConfigurationValue(moduleId, elementName, 1);
                systemConfigurationManager.StoreConfigurationChanges();
            }
            catch (System.Exception e)
            {
                // A failure here leaves the configuration flag untouched. The error event names
                // AbrQuickJewettMarker as the failing table.
                Logger.Error(e, "Failure while lifting jewetts.");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "AbrQuickJewettMarker"));
            }
        }

        /// <summary>
        /// VEMP counterpart of the ABR method. It creates and maintains VempTestInformation and
        /// VempPeakMarker in one try block, logging an information event after each table and one
        /// error path for both.
        /// </summary>
        private void MaintainVempTestTables()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("VempTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE VempTestInformation (")
                        .Append(" Id uniqueidentifier NOT NULL ")
                        .Append(" , AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(" , ProbeSerialNumber BigInt")
                        .Append(" , ProbeType Int")
                        .Append(" , ProbeCounter Int")
                        .Append(" , ProbeCalibrationDate DateTime")
                        .Append(" , FirmwareVersion Int")
                        .Append(" , InstrumentSerialNumber BigInt")
                        .Append(" , PatientId uniqueidentifier NOT NULL")
                        .Append(" , Ear Int")
                        .Append(" , BinauralTestInformationId uniqueidentifier")
                        .Append(" , TestTimeStamp DateTime")
                        .Append(" , Duration Int")
                        .Append(" , UserAccountId uniqueidentifier")
                        .Append(" , UserName nvarchar(255)")
                        .Append(" , TestName nvarchar(255)")
                        .Append(" , LocationId uniqueidentifier")
                        .Append(" , FacilityId uniqueidentifier")
                        .Append(" , TestResult Int")
                        .Append(" , Version Int")
                        .Append(" , NumberOfTraces Int")
                        .Append(" , InterStimulusInterval Int")
                        .Append(" , StimulusLevel VarBinary(2048)")
                        .Append(" , VempCriterion VarBinary(2048)")
                        .Append(" , Wave1  Image")
                        .Append(" , Wave2  Image")
                        .Append(" , Wave3  Image")
                        .Append(" , Wave4  Image")
                        .Append(" , Wave5  Image")
                        .Append(" , EegAmplitudes VarBinary(2048)")
                        .Append(" , ElectrodeImpedance VarBinary(2048)")
                        .Append(" , NumberOfFrames VarBinary(2048)")
                        .Append(" , Settings VarBinary(2048)")
                        .Append(" , VempTracesYPositions VarBinary(2048)")
                        .Append(" , Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_VempTestInformation PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Extends the VEMP result table with protocol, plot range, stimulus, criterion,
                // trace waves Wave6 to Wave16, scaling and burst settings. AddTransducerColumns
                // then appends the transducer columns, which are absent from the CREATE statement.
                var columns = new Dictionary<string, string>
                {
                    {"TestProtocol", "int"},
                    {"PlotStart", "int"},
                    {"PlotEnd", "int"},
                    {"ScalingFactorsForTraces", "VarBinary(2048)"},
                    {"WeightSumForTraces", "VarBinary(2048)"},
                    {"VempCriterions", "VarBinary(2048)"},
                    {"ElectrodeImpedance1", "VarBinary(2048)"},
                    {"ElectrodeImpedance2", "VarBinary(2048)"},
                    {"ResidualNoise", "VarBinary(2048)"},
                    {"StimulusType", "int"},
                    {"ExtraStimulusTypes", "VarBinary(2048)"},
                    {"StimulusPolarity", "int"},
                    {"MaxFramesPerTrace", "int"},
                    {"Options", "int"},
                    {"NoiseStop", "int"},
                    {"TestTypeCode", "int"},
                    {"Wave6", "image"},
                    {"Wave7", "image"},
                    {"Wave8", "image"},
                    {"Wave9", "image"},
                    {"Wave10", "image"},
                    {"Wave11", "image"},
                    {"Wave12", "image"},
                    {"Wave13", "image"},
                    {"Wave14", "image"},
                    {"Wave15", "image"},
                    {"Wave16", "image"},
                    {"MyogenicScaler", "VarBinary(2048)"},
                    {"SelectedScalingValue", "int"},
                    {"SelectedVempChartType", "int"},
                    {"EmgLimitVoltages", "VarBinary(2048)"},
                    {"BurstConfiguration", "VarBinary(2048)"},
                    {"VempTracesYPositions", "VarBinary(2048)"},
                    {"VempTraceStyles", "VarBinary(2048)"},
                };

                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("VempTestInformation", columns);
                DatabaseUpdater.ProvideIndices("VempTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "VempTestInformation"));

                // Reached only if the result-table steps above succeeded. The marker table holds
                // two peak-value blobs and two matching valid-flag blobs.
                if (!DatabaseUpdater.DoesTableExist("VempPeakMarker"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE VempPeakMarker (")
                        .Append(" Id uniqueidentifier NOT NULL ")
                        .Append(" , ReferenceId uniqueidentifier NOT NULL")
                        .Append(" , Peak1Values VarBinary(2048)")
                        .Append(" , Peak2Values VarBinary(2048)")
                        .Append(" , Peak1ValidFlags VarBinary(2048)")
                        .Append(" , Peak2ValidFlags VarBinary(2048)")
                        .Append(" , CreationDate DateTime")
                        .Append(" , UserAccountId uniqueidentifier")
                        .Append(" , Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_VempPeakMarker PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Sixteen label columns plus visibility flags for the peak-marker table, again
                // without transducer columns.
                columns = new Dictionary<string, string>
                {
                    {"VempTraceLabel1", "nvarchar(255)"},
                    {"VempTraceLabel2", "nvarchar(255)"},
                    {"VempTraceLabel3", "nvarchar(255)"},
                    {"VempTraceLabel4", "nvarchar(255)"},
                    {"VempTraceLabel5", "nvarchar(255)"},
                    {"VempTraceLabel6", "nvarchar(255)"},
                    {"VempTraceLabel7", "nvarchar(255)"},
                    {"VempTraceLabel8", "nvarchar(255)"},
                    {"VempTraceLabel9", "nvarchar(255)"},
                    {"VempTraceLabel10", "nvarchar(255)"},
                    {"VempTraceLabel11", "nvarchar(255)"},
                    {"VempTraceLabel12", "nvarchar(255)"},
                    {"VempTraceLabel13", "nvarchar(255)"},
                    {"VempTraceLabel14", "nvarchar(255)"},
                    {"VempTraceLabel15", "nvarchar(255)"},
                    {"VempTraceLabel16", "nvarchar(255)"},
                    {"VempTraceVisibilityFlags", "VarBinary(2048)"},
                };

                DatabaseUpdater.ProvideColumns("VempPeakMarker", columns);
                // Indexes ReferenceId with a single-column ProvideIndex, matching the ABR marker
                // table.
                DatabaseUpdater.ProvideIndex("VempPeakMarker", "ReferenceId");

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "VempPeakMarker"));
            }
            catch (System.Exception e)
            {
                // As with the ABR pair, the error event names only the first table even when the
                // marker table failed.
                Logger.Error(e, "Failure while maintaining {0} and {1} tables", "VempTestInformation", "VempPeakMarker");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "VempTestInformation"));
            }
        }

        /// <summary>
        /// Has no CREATE step; it only maintains an existing DpoaeDiagnosticTestInformation table.
        /// It requests 11 columns plus transducer columns, converts eight list and graph columns to
        /// image, and requests the test-id index.
        /// </summary>
        private void MaintainDpoaeDiagnosticTestInformationTable()
        {
            try
            {
                var columns = new Dictionary<string, string>
                                  {
                                        {"Settings", "int"},
                                        {"DpOverallCriterion", "int"},
                                        {"DpSingleCriterion", "int"},
                                        {"LeakCheckStatus", "int"},
                                        {"Recalibrations", "int"},
                                        {"CalibrationResult", "int"},
                                        {"LdpMin", "int"},
                                        {"MinMeasurementTime", "int"},
                                        {"MaxMeasurementTime", "int"},
                                        {"DpdiagSettings", "VarBinary(2048)"},
                                        {"NoiseCancellerDb", "float"}
                                  };

                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("DpoaeDiagnosticTestInformation", columns);
                
                // A map from existing column name to target type, applied in a single
                // ChangeTypesOfExistingColumns call rather than one call per column as in the
                // tympanometry method.
                var columnsToChange = new Dictionary<string, string>
                                  {
                                        {"CalibrationGraph", "image"},
                                        {"Frequency2List", "image"},
                                        {"Frequency1NominalLevels", "image"},
                                        {"Frequency2NominalLevels", "image"},
                                        {"SingleResultList", "image"},
                                        {"DpoaeList", "image"},
                                        {"NoiseList", "image"},
                                        {"FrameCounterList", "image"}
                                  };
                DatabaseUpdater.ChangeTypesOfExistingColumns("DpoaeDiagnosticTestInformation", columnsToChange);

                DatabaseUpdater.ProvideIndices("DpoaeDiagnosticTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "DpoaeDiagnosticTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "DpoaeDiagnosticTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "DpoaeDiagnosticTestInformation"));
            }
        }

        /// <summary>
        /// Threshold variant of the diagnostic DPOAE method. It requests the same columns minus
        /// DpdiagSettings (10 plus 5 transducer columns) and converts only CalibrationGraph to
        /// image.
        /// </summary>
        private void MaintainDpoaeThresholdTestInformationTable()
        {
            try
            {
                var columns = new Dictionary<string, string>
                                  {
                                        {"Settings", "int"},
                                        {"DpOverallCriterion", "int"},
                                        {"DpSingleCriterion", "int"},
                                        {"LeakCheckStatus", "int"},
                                        {"Recalibrations", "int"},
                                        {"CalibrationResult", "int"},
                                        {"LdpMin", "int"},
                                        {"MinMeasurementTime", "int"},
                                        {"MaxMeasurementTime", "int"},
                                        {"NoiseCancellerDb", "float"}
                                  };
                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("DpoaeThresholdTestInformation", columns);

                DatabaseUpdater.ChangeTypeOfExistingColumn("DpoaeThresholdTestInformation", "CalibrationGraph", "image");
                DatabaseUpdater.ProvideIndices("DpoaeThresholdTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "DpoaeThresholdTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "DpoaeThresholdTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "DpoaeThresholdTestInformation"));
            }
        }

        /// <summary>
        /// Requests AudiogramSymbols, AudiogramThresholds2, the transducer columns and the test-id
        /// index. It then copies each row's AudiogramThresholds blob into the new
        /// AudiogramThresholds2 column in converted form, skipping rows that already have a value
        /// there.
        /// </summary>
        private void MaintainMagicAudioTestInformationTable()
        {
            try
            {
                var columns = new Dictionary<string, string>
                                  {
                                      { "AudiogramSymbols", "VarBinary(2048)" },
                                      { "AudiogramThresholds2", "VarBinary(2048)" }
                                  };

                AddTransducerColumns(columns);
                                    
                // AudiogramThresholds2 must exist before the SELECT below names it, so the column
                // request has to precede the conversion loop.
                DatabaseUpdater.ProvideColumns("MagicAudioTestInformation", columns);

                DatabaseUpdater.ProvideIndices("MagicAudioTestInformation", AudiologyTestIndex);

                using (var dbScope = new DBScope())
                {
                    using (var command = dbScope.CreateDbCommand())
                    {
                        // Has no WHERE clause, so every row is read. The DBNull check below does
                        // the filtering in code.
                        var selectSql = "SELECT Id, AudiogramThresholds,AudiogramThresholds2 from MagicAudioTestInformation";
                        command.CommandText = selectSql;

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Only rows whose AudiogramThresholds2 is still DBNull are
                                // converted, so later runs leave already converted rows alone.
                                if (reader.GetValue(2) == DBNull.Value)
                                {
                                    var thresholds = reader.GetValue(1);
                                    // A DBNull AudiogramThresholds fails this type test, so such
                                    // rows are left with a NULL AudiogramThresholds2 and are
                                    // examined again on every run.
                                    if (thresholds is byte[])
                                    {
                                        sbyte[] tempData = null;
                                        // The second argument depends only on blob length. A blob
                                        // of exactly 8 bytes is cast with 1, and any other length,
                                        // including 0 or 64, is cast with 8.
                                        if ((thresholds as byte[]).Length == 8)
                                        {
                                            tempData = EntityFrameworkHelper.CastSByteArray(thresholds as byte[], 1);
                                        }
                                        else
                                        {
                                            tempData = EntityFrameworkHelper.CastSByteArray(thresholds as byte[], 8);
                                        }
                                        
                                        // Casts the signed bytes back to a byte array so the value
                                        // can be bound as the varbinary parameter of the update.
                                        var audiogramThresholds = EntityFrameworkHelper.CastByteArray(tempData);
                                        var updStmt = string.Format("UPDATE MagicAudioTestInformation set AudiogramThresholds2 = @audiogramThresholds2 where Id = @id");
                                        using (var updCmd = dbScope.CreateDbCommand())
                                        {
                                            updCmd.CommandText = updStmt;
                                            dbScope.AddDbParameter(updCmd, "@audiogramThresholds2", audiogramThresholds);
                                            // Binds the Id from column 0 of the current reader
                                            // row, so the update writes only the row being
                                            // examined.
                                            dbScope.AddDbParameter(updCmd, "@id", reader.GetValue(0));

                                            updCmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached only when the whole read loop finished without an exception.
                    // Otherwise control goes to the catch without completing the scope.
                    dbScope.Complete();
                }

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "MagicAudioTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "MagicAudioTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "MagicAudioTestInformation"));
            }
        }

        /// <summary>
        /// Creates SoaeTestInformation when absent, then requests the transducer columns and the
        /// test-id index. The CREATE statement has no transducer columns, so the follow-up step is
        /// the only source of them.
        /// </summary>
        private void MaintainSoaeTestInformationTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("SoaeTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE SoaeTestInformation(")
                        .Append("Id uniqueidentifier NOT NULL")
                        .Append(" , AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(" , ProbeSerialNumber BigInt")
                        .Append(" , ProbeType Int")
                        .Append(" , ProbeCounter Int")
                        .Append(" , ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(" , InstrumentSerialNumber BigInt")
                        .Append(" , PatientId uniqueidentifier NOT NULL")
                        .Append(" , Ear Int")
                        .Append(" , BinauralTestInformationId uniqueidentifier")
                        .Append(" , TestTimeStamp DateTime")
                        .Append(" , Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", Version Int")
                        .Append(", Parameters VarBinary(2048)")
                        .Append(", Spectrum Image")
                        .Append(", Criteria Image")
                        .Append(", DbA float")
                        .Append(", NumberCandidates Int")
                        .Append(", Candidates VarBinary(2048)")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_SoaeTestInformation PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Deliberately starts empty. After AddTransducerColumns the map holds exactly the
                // five transducer entries.
                var columns = new Dictionary<string, string>
                                  {
                                  };

                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("SoaeTestInformation", columns);

                DatabaseUpdater.ProvideIndices("SoaeTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "SoaeTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "SoaeTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "SoaeTestInformation"));
            }
        }

        /// <summary>
        /// Same structure as the SOAE method for TinnitusTestInformation. It creates the table if
        /// missing, then requests only the five transducer columns and the test-id index.
        /// </summary>
        private void MaintainTinnitusTestInformationTable()
        {
            try
            {
                if (!DatabaseUpdater.DoesTableExist("TinnitusTestInformation"))
                {
                    var sqlStatement = new StringBuilder()
                        .Append("CREATE TABLE TinnitusTestInformation(")
                        .Append("Id uniqueidentifier NOT NULL")
                        .Append(" , AudiologyTestId uniqueidentifier NOT NULL")
                        .Append(" , ProbeSerialNumber BigInt")
                        .Append(" , ProbeType Int")
                        .Append(" , ProbeCounter Int")
                        .Append(" , ProbeCalibrationDate DateTime")
                        .Append(", FirmwareVersion Int")
                        .Append(" , InstrumentSerialNumber BigInt")
                        .Append(" , PatientId uniqueidentifier NOT NULL")
                        .Append(" , Ear Int")
                        .Append(" , BinauralTestInformationId uniqueidentifier")
                        .Append(" , TestTimeStamp DateTime")
                        .Append(" , Duration Int")
                        .Append(", UserAccountId uniqueidentifier")
                        .Append(", UserName nvarchar(255)")
                        .Append(", TestName nvarchar(255)")
                        .Append(", LocationId uniqueidentifier")
                        .Append(", FacilityId uniqueidentifier")
                        .Append(", Version Int")
                        .Append(", TinnitusFrequencies VarBinary(2048)")
                        .Append(", TinnitusLevels VarBinary(2048)")
                        .Append(", TinnitusSignalTypes VarBinary(2048)")
                        .Append(", NumberOfMarks Int")
                        .Append(", Created DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , Modified DATETIME NOT NULL DEFAULT 'GETDATE()'")
                        .Append(" , CONSTRAINT PK_TinnitusTestInformation PRIMARY KEY (Id)")
                        .Append(" )");

                    DatabaseUpdater.ExecuteSql(sqlStatement.ToString());
                }

                // Empty map that AddTransducerColumns fills with the five transducer entries
                // before ProvideColumns.
                var columns = new Dictionary<string, string>
                                  {
                                  };

                AddTransducerColumns(columns);

                DatabaseUpdater.ProvideColumns("TinnitusTestInformation", columns);

                DatabaseUpdater.ProvideIndices("TinnitusTestInformation", AudiologyTestIndex);

                EventLogHelper.Add(EventLog, EventSeverity.Information,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenance,
                                                 "TinnitusTestInformation"));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, MaintenanceFailureMessage, "TinnitusTestInformation");

                EventLogHelper.Add(EventLog, EventSeverity.Error,
                                   string.Format(QuareVel.Properties.Resources.DatabaseTableMaintenanceFailure,
                                                 "TinnitusTestInformation"));
            }
        }

        /// <summary>
        /// Mutates the caller's dictionary in place, adding five VarBinary(2048) transducer
        /// columns. Because Dictionary.Add throws ArgumentException on a duplicate key, each call
        /// needs a map that does not yet contain any of these names, and each caller here passes a
        /// dictionary it has just built.
        /// </summary>
        private static void AddTransducerColumns(Dictionary<string, string> columns)
        {
            columns.Add("TransducerTypes", "VarBinary(2048)");
            columns.Add("TransducerLastServiceDates", "VarBinary(2048)");
            columns.Add("TransducerNextServiceDates", "VarBinary(2048)");
            columns.Add("TransducerSerialNumbers", "VarBinary(2048)");
            columns.Add("TransducerTestcounters", "VarBinary(2048)");
        }
    }
}

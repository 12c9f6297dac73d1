/*
 * Brings a component's database tables up to date for a requested maintenance level.
 * PerformModuleConfigurationMaintenance uses a lock to turn away repeat and overlapping runs. It
 * then sets the event log and a new update manager, and calls the derived MaintainDatabaseUpdate,
 * which can use MaintainTable for each table. The last completed level and the running flag are
 * the state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;

using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Properties;

using ResourcesStrings = QuareVel.Properties.Resources;

namespace QuareVel.PersistenceLayer
{
    public abstract class DatabaseUpdaterBase<T> : IProvideComponentConfigurationMaintenance where T : IProvideComponentConfigurationMaintenance
    {
         /// <summary>
         /// SQL type names that derived types can use when building column definitions.
         /// </summary>
         public const string DataTypeNvarchar255 = "nvarchar(255)";
         public const string DataTypeUniqueidentifier = "uniqueidentifier";
         public const string DataTypeInt = "int";
         public const string DataTypeSmallint = "smallint";
         public const string DataTypeBigint = "bigint";
         public const string DataTypeImage = "image";
         public const string VarBinary2048 = "VarBinary(2048)";
         public const string VarBinary8000 = "varbinary(8000)";
        
        #region data management

        /// <summary>
        /// Guards both _databaseMaintenanceExecutionLevel and _isUpdateRunning; it is held only for
        /// the check and the reset, never while the update itself runs.
        /// </summary>
        private readonly object _isUpdateRunningLocker = new object();

        protected DatabaseUpdaterBase()
        {
        }

        /// <summary>
        /// Does the actual work and runs with DatabaseUpdater and EventLog already set for this
        /// run.
        /// </summary>
        public abstract void MaintainDatabaseUpdate(int level);

        protected DatabaseUpdateManagement.DatabaseUpdateManager DatabaseUpdater { get; set; }

        protected EventLog EventLog { get; set; }

        public void PerformModuleConfigurationMaintenance(int level, EventLog eventLog)
        {
            if (eventLog == null)
            {
                throw new ArgumentNullException("eventLog");
            }

            lock (_isUpdateRunningLocker)
            {
                // Returns when the level is not above the last completed one or when a run is in
                // progress. After a run at level 2, calls with 1 or 2 return at once and 3 runs. A
                // concurrent caller returns without waiting.
                if (_databaseMaintenanceExecutionLevel >= level || _isUpdateRunning)
                {
                    return;
                }

                _isUpdateRunning = true;
            }

            try
            {
                EventLog = eventLog;
                // Each run gets a fresh manager.
                DatabaseUpdater = new DatabaseUpdateManagement.DatabaseUpdateManager();
                MaintainDatabaseUpdate(level);
            }
            finally
            {
                // Runs even if MaintainDatabaseUpdate throws, so the level is still recorded and
                // not retried, while the exception propagates.
                lock (_isUpdateRunningLocker)
                {
                    _databaseMaintenanceExecutionLevel = level;
                    _isUpdateRunning = false;
                }
            }
        }

        private static readonly Logging.ILogger Logger = Logging.LogFactory.Instance.Create(Logging.Log.PersistenceLayer);
        /// <summary>
        /// Starts at -1 so a first call with level 0 or above runs.
        /// </summary>
        private int _databaseMaintenanceExecutionLevel = -1;
        private bool _isUpdateRunning = false;

        #endregion



        /// <summary>
        /// Failures are logged and reported as Error in the event log, not rethrown, so the caller
        /// goes on to the next table. DatabaseUpdater and EventLog are only set inside
        /// PerformModuleConfigurationMaintenance, so call this from MaintainDatabaseUpdate. A null
        /// indices list is passed on unchanged.
        /// </summary>
        public void MaintainTable(string tableName, Dictionary<string, string> columns, List<string> indices = null)
        {
            try
            {
                DatabaseUpdater.ProvideColumns(tableName, columns);
                DatabaseUpdater.ProvideIndices(tableName, indices);
                EventLogHelper.Add(EventLog, EventSeverity.Information, string.Format(ResourcesStrings.DatabaseTableMaintenance, tableName));
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while maintaining {0} table", tableName);

                EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(ResourcesStrings.DatabaseTableMaintenanceFailure, tableName));
            }
        }

        /// <summary>
        /// Returns true only when the write completes. File.WriteAllBytes replaces an existing
        /// file, and any exception is logged and turned into false.
        /// </summary>
        private static bool SaveBlob(FileInfo fileInfo, byte[] resourceData)
        {
            bool ret = false;
            try
            {
                Logger.Info("Speech File Archive to create {0} from resource", fileInfo.FullName);
                File.WriteAllBytes(fileInfo.FullName, resourceData);
                ret = true;
            }
            catch (System.Exception failure)
            {
                Logger.Error(failure);
            }
            return ret;
        }
    }
}

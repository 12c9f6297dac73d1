using System;
using System.Linq;
using QuareVel.Events;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration.Component;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.ResourceManager;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange.PathTrackLevel2
{
    /// <summary>
    /// Exporter using pathTrack.Level2.
    /// </summary>
    /// <seealso cref="QuareVel.DataExchange.ResultSet.IExchangeDataExchangeResultSet" />
    internal class PathTrackLevel2Exporter : IExchangeDataExchangeResultSet
    {
        /// <summary>The default logger instance used for all <see cref="PathTrackLevel2Exporter"/> related tasks.</summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>Backing field for <see cref="Context"/>.</summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the unit of work which should be used by the plugin.
        /// </summary>
        /// <value>The unit of work used to access the database.</value>
        /// <exception cref="Exception">Rethrows any exception raised while setting the context.</exception>
        public UnitOfWork Context
        {
            // The getter and setter only store the reference. The component that owns this
            // exporter sets it and also registers the contexts.
            get { return _context; }

            set
            {
                try
                {
                    _context = value;
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the provided resultset to all available import plugins, the patient management plugin first.
        /// </summary>
        /// <param name="resultSets">The resultset which should be exported.</param>
        /// <param name="sessionConfiguration">The session settings for the export.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission <see cref="DataExchangeTransmission"/> which is the transmission history entry.</param>
        /// <param name="eventLog">The event log which should be used to track events.</param>
        /// <returns>Successfull completion.</returns>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="resultSets"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="sessionConfiguration"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="dataExchangeTransmission"/> is null.</exception>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");

            // ToList gives a local copy, so removing the patient plugin below does not change the
            // component manager's list.
            var availableImportPlugins = ComponentManager.Instance.Get<IImportDataExchangeResultSet>().ToList();

            // Checks if any import plugin is available
            if (availableImportPlugins == null || !availableImportPlugins.Any())
                return ExchangeResult.Successfully;

            try
            {
                // For operation time taking
                var startTime = DateTime.Now;

                // The progress total counts every import plugin, the patient plugin included,
                // because it is read before that plugin is removed.
                var progressEvent = new ProgressingEventArgs(availableImportPlugins.Count());

                // At this point the patient management plugin is required: in Mira it is the main
                // program's (part 003), which the wizards look up by its own fingerprint.
                var patientManagementPlugin = availableImportPlugins.OfType<IPlugin>().FirstOrDefault(p => p.Fingerprint == Signatures.ComponentPatientTestManagement || p.Fingerprint == Signatures.ComponentMiraPatientManagement);
                // Patient records must be imported before any other plugin runs. Without the
                // patient management plugin, nothing is imported at all.
                if (patientManagementPlugin == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Error, "No patient management plugin found", null);
                    return ExchangeResult.Failure;
                }

                // The plugin was found through the IPlugin view of the list, so this cast recovers
                // the import interface for the same object, which is the reference Remove needs.
                var patientsImportPlugin = patientManagementPlugin as IImportDataExchangeResultSet;
                if (patientsImportPlugin == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Error, "Configured patient management plugin doesn't support import.", null);
                    return ExchangeResult.Failure;
                }

                // First add patient resultset
                availableImportPlugins.Remove(patientsImportPlugin);
                // Each plugin is given this exporter's unit of work, so all imports work against
                // the same context.
                patientManagementPlugin.Context = _context;
                // The result of the patient import is not checked, so the other plugins run even
                // if this import reports a problem.
                patientsImportPlugin.ImportDataExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission, eventLog);

                foreach (var plugin in availableImportPlugins)
                {
                    var iPlugin = plugin as IPlugin;
                    // A null entry or a plugin without IPlugin ends the loop with Failure. Any
                    // plugins earlier in the list have already imported by then.
                    if (plugin == null || iPlugin == null)
                        return ExchangeResult.Failure;

                    iPlugin.Context = _context;

                    plugin.ImportDataExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission, eventLog);
                }

                // For example, a run that takes 2.34 seconds is logged as "2.3 seconds", because
                // of the N1 format.
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format("Export to pathTrack.Level2 completed ({0:N1} seconds).", (DateTime.Now - startTime).TotalSeconds), null);
                return ExchangeResult.Successfully;
            }
            catch (System.Exception ex)
            {
                // Any exception from a plugin is turned into Failure plus an event-log entry, so
                // callers never see it thrown.
                Logger.Error(ex, "Data import failure");
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format("Failure while exporting data to pathTrack.Level2. {0}", ex.Message), null);
                return ExchangeResult.Failure;
            }
        }
    }
}

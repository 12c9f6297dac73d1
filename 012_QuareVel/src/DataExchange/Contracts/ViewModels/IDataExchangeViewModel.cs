/*
 * Declares the view model contract for exporting patient test data. It extends the data exchange
 * source and progress contracts, and adds the patients requested for testing, the export result
 * set, an event log, completion and command-progress events, and commands to load command line
 * parameters, export data and delete the import file.
 */
using QuareVel.Contracts.Command;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.UserInterface;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace QuareVel.DataExchange.Contracts.ViewModels
{
    public interface IDataExchangeViewModel : IProvideDataExchangeSource,
        IProvideProgressInformation
    {
        IEnumerable<Patient> RequestedTestPatients { get; }

        /// <summary>
        /// Unlike the other properties, the result set has a setter, so a caller can replace it
        /// after an export.
        /// </summary>
        DataExchangeResultSet ExportResultSet { get; set; }

        EventLog EventLog { get; }

        #region Event Handler and Delegates
        /// <summary>
        /// Occurs when the export was completed.
        /// </summary>
        event EventHandler<EventArgs> ExportCompleted;

        event EventHandler<NotifyCommandCompletionEventArgs> CommandProcessingChanged;
        #endregion

        #region commands
        ICommand LoadCommandLineParametersCommand { get; }

        ICommand ExportDataCommand { get; }

        ICommand DeleteImportFileCommand { get; }
        #endregion
    }
}

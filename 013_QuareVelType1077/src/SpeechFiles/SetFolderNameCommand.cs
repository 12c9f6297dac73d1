/*
 * Copies the folder carried by a firmware import trigger into the speech file importer's
 * SpeechFileSource, so the importer knows where to read archives.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.Exception;
using QuareVel.SystemConfiguration;
using QuareVel.Type1077.Firmware;
using QuareVel.Type1077.SpeechFiles;

namespace QuareVel.Type1077.SpeechFiles
{
    public class SetFolderNameCommand : CommandBase
    {
        #region Members

        private readonly SpeechFileDataImporter model;

        #endregion Members

        #region Construction

        public SetFolderNameCommand(SpeechFileDataImporter dataExchangeModel)
        {
            Contract.Requires<ArgumentNullException>( dataExchangeModel != null );
            
            this.model = dataExchangeModel;
        }

        #endregion Construction

        #region Methods
        
        public override void Execute()
        {
            var firmwareImportTriggerContext = TriggerEventArgs.TriggerContext as FirmwareImportTriggerContext;
            // Any other trigger context type leaves the importer untouched and raises no error.
            if (firmwareImportTriggerContext != null)
            {
                // A null or empty folder throws InvalidOperationException instead of clearing a
                // previously set source.
                if (firmwareImportTriggerContext.Folder != null && !String.IsNullOrEmpty(firmwareImportTriggerContext.Folder))
                {
                    model.SpeechFileSource = firmwareImportTriggerContext.Folder;
                }
                else
                {
                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                                QuareVel.Properties.Resources.DataExchange_CantSetFilename);
                }
            }
        }
        #endregion Methods
    }
}

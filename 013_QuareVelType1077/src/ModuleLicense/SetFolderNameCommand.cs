namespace QuareVel.Type1077.ModuleLicense
{
    using System;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;

    using QuareVel.Automaton.Command;
    using QuareVel.DataPersistence;
    using QuareVel.Exception;
    using QuareVel.Type1077.Firmware;

    /// <summary>
    ///     Implements a command for setting the folder to be queried
    ///     for license files.
    /// </summary>
    [CLSCompliant(false)]
    public class SetFolderNameCommand : CommandBase
    {
        /// <summary>
        ///     The model.
        /// </summary>
        private readonly LicenseDataImporter model;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFolderNameCommand"/> class.
        /// </summary>
        /// <param name="dataExchangeModel">
        /// The license import model.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The data exchange model.
        /// </exception>
        public SetFolderNameCommand([NotNull] LicenseDataImporter dataExchangeModel)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeModel != null);

            this.model = dataExchangeModel;
        }

        /// <summary>
        /// The execute.
        /// </summary>
        public override void Execute()
        {
            // The unit of work lives only for this call; the importer keeps a reference to it
            // after it is disposed.
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                this.model.Context = unitOfWork;

                // Any other trigger context leaves the folder unchanged without an error.
                FirmwareImportTriggerContext tc = this.TriggerEventArgs.TriggerContext as FirmwareImportTriggerContext;

                if (tc != null)
                {
                    // An empty or null folder in a matching context is rejected rather than
                    // keeping the previous source.
                    if (tc.Folder != null && !string.IsNullOrEmpty(tc.Folder))
                    {
                        this.model.LicenseFileSource = tc.Folder;
                    }
                    else
                    {
                        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(QuareVel.Properties.Resources.DataExchange_CantSetFilename);
                    }
                }

                // Saved even when no folder was set, since the context was already assigned above.
                unitOfWork.Save();
            }
        }
    }
}

/*
 * Sets up the shared data-exchange wizard to download data from an instrument. Apart from the
 * mode, it is built exactly like the configuration wizard: view model and dialog service go to the
 * base wizard, and then the mode is set to DataDownload.
 */
using System.Windows.Forms;

using DevExpress.XtraWizard;

using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

namespace QuareVel.Type1077.Communicator.WindowsForms
{
	public class InstrumentDataDownloadWizard : InstrumentDataExchangeWizard
	{
		/// <summary>
		/// The dialog service is read from the manager twice, once for the view model and once for
		/// the wizard.
		/// </summary>
		public InstrumentDataDownloadWizard() : this(new InstrumentDataExchangeViewModel(UserInterfaceManager.Instance.DialogService, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create)), UserInterfaceManager.Instance.DialogService)
		{
		}

		public InstrumentDataDownloadWizard(InstrumentDataExchangeViewModel communicationViewModel, IDialogService dialogService) : base(communicationViewModel, dialogService)
		{
			// The mode is assigned after the base constructor returns, so the base constructor
			// does not see DataDownload.
			OperationMode = OperationMode.DataDownload;
		}
	}
}

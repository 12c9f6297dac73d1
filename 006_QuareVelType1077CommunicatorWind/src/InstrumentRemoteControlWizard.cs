using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

namespace QuareVel.Type1077.Communicator.WindowsForms
{
	/// <summary>
	/// Wizard that starts the remote control of the instrument picked; it differs from the
	/// configuration wizard only in the operation mode it sets.
	/// </summary>
	public class InstrumentRemoteControlWizard : InstrumentDataExchangeWizard
	{
		/// <summary>
		/// Parameterless constructor builds its own view model from the application-wide dialog
		/// service and both store factories.
		/// </summary>
		public InstrumentRemoteControlWizard()
			: this(new InstrumentDataExchangeViewModel(UserInterfaceManager.Instance.DialogService, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create)), UserInterfaceManager.Instance.DialogService)
		{
		}

		public InstrumentRemoteControlWizard(InstrumentDataExchangeViewModel communicationViewModel, IDialogService dialogService)
			: base(communicationViewModel, dialogService)
		{
			// Set after the base constructor runs.
			OperationMode = OperationMode.RemoteControl;
		}
	}
}

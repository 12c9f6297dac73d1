/*
 * Holds a dialog service, which must not be null at construction, and exposes one connect command
 * that is built on first read of its property and then cached.
 */
namespace QuareVel.Type1077.RemoteControl
{
  using System;
  using System.Diagnostics.Contracts;
  using System.Windows.Input;

  using QuareVel.UserInterface;
  using QuareVel.Logging;

  public class RemoteDayListViewModel
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
    private readonly IDialogService _dialogService;

    public RemoteDayListViewModel(IDialogService dialogService)
    {
      Contract.Requires<ArgumentNullException>(dialogService != null);
      this._dialogService = dialogService;
    }

    private ICommand _connectRemoteSystemCommand;

    public ICommand ConnectToRemoteSystemCommand
    {
      get
      {
        // The null-coalescing assignment creates the RelayCommand only on the first read, so every
        // binding shares one instance; its availability check always returns true.
        return this._connectRemoteSystemCommand ?? (this._connectRemoteSystemCommand = 
          new QuareVel.Tap.RelayCommand(this.ConnectToRemoteSystem, this.IsConnectToRemoteSystemAvailable));
      }
    }

    private bool IsConnectToRemoteSystemAvailable(object obj)
    {
      return true;
    }

    private void ConnectToRemoteSystem(object obj)
    {
    }
  }
}

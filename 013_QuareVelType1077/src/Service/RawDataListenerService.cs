using System;
using System.Linq;
using System.Threading;
using QuareVel.Communication;
using QuareVel.DeviceCommunication;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.Contracts.Services;

namespace QuareVel.Type1077.Service
{
  /// <summary>
  /// Forwards data packages from one communication port to subscribers while the channel is Open;
  /// it listens from construction until StopListening.
  /// </summary>
  public class RawDataListenerService : IProvideCommunicationPortListener
  {
    private readonly CommunicationPort _communicationPort;
    private CommunicationScope _communicationScope;
    private bool _communicationScopeReady;
    private readonly static ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
    private bool _isInListeningMode;
    private readonly string _logPrefix;
    private ChannelState _lastChannelState;
    public RawDataListenerService(CommunicationPort communicationPort)
    {
      if (communicationPort == null) throw new ArgumentNullException("communicationPort");

      _logPrefix = "[RawDataListener]";
      // -1 is not a real state, so the first state change is never dropped as a repeat.
      _lastChannelState = (ChannelState)(-1);
      _communicationPort = communicationPort;
      _isInListeningMode = true;

      // The scope is created with CancellationToken.None; it ends only through StopListening.
      _communicationScope = _communicationPort.CreateCommunicationScope(CancellationToken.None);
      _communicationScope.ChannelStateChangedEventHandler += OnCommunicationChannelStateChanged;
    }


    public event EventHandler<ChannelDataReceivedEventArgs> DataAvailableEventHandler;

    public void StartListening()
    {
      _communicationScope.StartListening();
    }

    public void StopListening()
    {
      // Makes StopListening idempotent; the flag is cleared even if Dispose throws, so a second
      // call never disposes twice.
      if (!_isInListeningMode)
      {
        return;
      }
      try
      {
        _communicationScope.Dispose();
      }
      finally
      {
        // The state handler stays subscribed while listening, so a channel that opens again
        // gets the data handler again; it is released here, after the Closed of the Dispose.
        _communicationScope.ChannelStateChangedEventHandler -= OnCommunicationChannelStateChanged;
        _isInListeningMode = false;
      }
    }

    /// <summary>
    /// Called when communication channel state has changed.
    /// </summary>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> The <see cref="ChannelStateEventArgs" /> instance containing the event data. </param>
    private void OnCommunicationChannelStateChanged(object sender, ChannelStateEventArgs e)
    {
      if (e == null)
      {
        return;
      }

      // Repeated notifications of the same state are ignored so the data handler is never added
      // twice.
      if (_lastChannelState == e.State)
      {
        return;
      }

      _lastChannelState = e.State;

      switch (e.State)
      {
        case ChannelState.Open:
          // The ready flag guards against adding the data handler twice when Open follows Open
          // without a state in between.
          if (!_communicationScopeReady)
          {
            _communicationScope.ChannelDataReceivedEventHandler += OnChannelDataReceived;
          }
          _communicationScopeReady = true;
          Logger.Debug("{0} SUBSCRIBED communication listeners", _logPrefix);
          break;
        default:
          if (_communicationScopeReady)
          {
            _communicationScope.ChannelDataReceivedEventHandler -= OnChannelDataReceived;
          }
          _communicationScopeReady = false;
          Logger.Debug("{0} Unsubscribed communication listeners", _logPrefix);
          break;
      }
    }

    /// <summary>
    /// Called when communication channel data is received.
    /// </summary>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> The <see cref="Communication.ChannelDataReceivedEventArgs" /> instance containing the event data. </param>
    private void OnChannelDataReceived(object sender, ChannelDataReceivedEventArgs e)
    {
      if (!_isInListeningMode)
      {
        return;
      }

      // Null or empty packages are dropped without notifying subscribers.
      if (e?.DataPackage?.Elements == null || !e.DataPackage.Elements.Any())
      {
        return;
      }

      // ensure type of data package
      var data = new BinaryDataPackage(e.DataPackage.Elements);

      // notify listeners
      if (DataAvailableEventHandler != null)
      {
        Logger.Debug("{0} has received data: [{1}]", _logPrefix, e.DataPackage.Elements.ToArray().ToHex());
        try
        {
          Logger.Debug("{0} Informing subscribers about new data.", _logPrefix);
          DataAvailableEventHandler(this, new ChannelDataReceivedEventArgs(e.CommunicationPort, data));
        }
        catch (System.Exception ex)
        {
          Logger.Error(ex, "{0} Failure while informing subscribers about command data.", _logPrefix);
        }
      }
    }
  }
}

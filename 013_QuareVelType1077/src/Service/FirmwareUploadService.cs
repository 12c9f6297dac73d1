/*
 * Uploads a firmware image to an instrument and waits for the instrument to answer again.
 * UploadFirmwareAsync checks its arguments and stores the instrument, event log and token in
 * fields. An empty image only logs that the firmware is current. Otherwise a background task
 * raises the port speed, shows a message on the instrument and sends the image, passing
 * Progressing on to the command helper. It then sets the port back to 115200 and polls the
 * instrument once a second for up to 120 s. Failures are written to the event log and rethrown to
 * the caller of the await.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Logging;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.Service
{
  /// <summary>
  /// Reports progress through the Progressing event. Each call to UploadFirmwareAsync overwrites
  /// the fields, so they hold the state of the latest upload.
  /// </summary>
  internal class FirmwareUploadService : IProvideProgressInformation
  {
    /// <summary>
    /// Read inside the background task, both between steps and on each pass of the reconnect loop.
    /// </summary>
    private CancellationToken _cancellationToken;
    private readonly static ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
    private Events.EventLog _eventLog;
    private Type1077Instrument _instrument;



    /// <summary>
    /// Gets the instrument.
    /// </summary>
    public Type1077Instrument Instrument
    {
      // Returns null until UploadFirmwareAsync has run once.
      get { return _instrument; }
    }

    /// <summary>
    ///   Called when the work progressed.
    /// </summary>
    public event EventHandler<QuareVel.DataExchange.ProgressingEventArgs> Progressing;

    /// <summary>
    ///   Uploads the firmware.
    /// </summary>
    /// <param name="instrument"> The instrument. </param>
    /// <param name="firmwareImage"> The firmware image. </param>
    /// <param name="cancellationToken"> The cancellation token. </param>
    /// <param name="eventLog"> The event log. </param>
    public async Task UploadFirmwareAsync(Type1077Instrument instrument, QuareVel.InstrumentManagement.FirmwareManagement.FirmwareImage firmwareImage,
      CancellationToken cancellationToken, Events.EventLog eventLog)
    {
      // These checks run before any field is assigned, so a rejected call leaves the previous
      // state in place.
      if (instrument == null) throw new ArgumentNullException("instrument");
      if (firmwareImage == null) throw new ArgumentNullException("firmwareImage");
      if (eventLog == null) throw new ArgumentNullException("eventLog");

      // The fields are set before the empty-image check, so Instrument changes even when nothing
      // is uploaded.
      _instrument = instrument;
      _eventLog = eventLog;
      _cancellationToken = cancellationToken;

      if (firmwareImage == null || firmwareImage.FirmwareImageBlob == null || firmwareImage.FirmwareImageBlob.Image == null || firmwareImage.FirmwareImageBlob.Image.Length == 0)
      {
        Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Information, string.Format(Properties.Resources.InstrumentConfigurationViewModel_FirmwareUpToDate, instrument.FirmwareBuildNumber, instrument.SerialNumber));
        return;
      }

      // If the token is already cancelled when the task starts, the task is cancelled and the
      // await throws TaskCanceledException.
      await Task.Factory.StartNew(() =>
      {
        // Declared outside the try so the general catch can report the port and the last command
        // sent.
        var commPortName = string.Empty;
        BinaryInstrumentCommand cmd = null;

        try
        {
          commPortName = instrument.CommunicationPort.PortDescription;

          // Cancellation here ends the task normally, and nothing is logged.
          if (_cancellationToken.IsCancellationRequested)
          {
            return;
          }
          Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Information, string.Format(Properties.Resources.InstrumentConfigurationViewModel_NewFirmwareFound, firmwareImage.BuildNumber, instrument.SerialNumber, instrument.FirmwareBuildNumber));

          var image = firmwareImage.FirmwareImageBlob.Image;

          // Switch  speed
          Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument, DeviceCommunication.Channel.CommunicationSpeedType.Bps1000000, eventLog);

          //Show open message on instrument
          cmd = InstrumentCommands.OpenMessagePanel;
          // CancellationToken.None means the panel message is sent even if cancellation is
          // requested meanwhile.
          Type1077CommandExecutionHelper.ExecuteCommand(instrument, cmd, CancellationToken.None, eventLog, DataExchange.DataConverter.GetByteArray(Properties.Resources.Type1077Manager_UpdateFirmwareInstrumentMessage));

          // update
          cmd = InstrumentCommands.UpdateInstrumentFirmware;
          // 20000 ms gives the instrument 20 s to acknowledge and to finish the update.
          cmd.FirstAcknowledgeTimeout = 20000;
          cmd.ExecutionTimeout = 20000;
          Type1077CommandExecutionHelper.ExecuteCommand(instrument, cmd, cancellationToken, eventLog, image, null, Progressing);

          Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Information, string.Format(Properties.Resources.InstrumentConfigurationViewModel_FirmwareUpdated, firmwareImage.BuildNumber));

          // reset speed to 115200
          if (instrument != null && instrument.CommunicationPort != null)
          {
            instrument.CommunicationPort.Speed = DeviceCommunication.Channel.CommunicationSpeedType.Bps115200; //# switch speed to standard speed
          }

          // wait until instrument reconnects
          var eventArgs = new QuareVel.DataExchange.ProgressingEventArgs(120000)
          {
            OverallStepDescription = Properties.Resources.InstrumentConfigurationViewModel_WaitingOnInstrument
          };

          // Each pass sleeps 1 s and adds 1000 ms, then probes. If every probe fails, waitTime
          // first exceeds 120000 at 121000, so the timeout comes after at least 121 s plus the
          // probe time.
          var waiting = true;
          var waitTime = 0;
          while (waiting)
          {
            if (_cancellationToken.IsCancellationRequested)
            {
              return;
            }

            // do in 1 second steps
            Thread.Sleep(1000);
            waitTime = waitTime + 1000;

            // inform about the progress
            if (Progressing != null)
            {
              // CurrentStep counts milliseconds out of the 120000 total set above.
              eventArgs.CurrentStep = waitTime;
              Progressing(this, eventArgs);
            }

            try
            {
              var getDateTimeCommand = InstrumentCommands.GetDateTime;
              // Short 500 ms timeouts keep each probe from holding up the 1 s polling rhythm.
              getDateTimeCommand.FirstAcknowledgeTimeout = 500;
              getDateTimeCommand.LastAcknowledgeTimeout = 500;
              getDateTimeCommand.ExecutionTimeout = 500;
              Type1077CommandExecutionHelper.ExecuteCommand(instrument, getDateTimeCommand, cancellationToken, eventLog);

              waiting = false;
            }
            catch (System.Exception)
            {
              // Before the limit every probe exception is swallowed and the loop tries again. This
              // includes cancellation, which the next pass then turns into a normal return.
              if (waitTime > 120000)
              {
                Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Error, Properties.Resources.InstrumentConfiguration_InstrumentNotFoundAfterFirmwareUpdate);
                if (instrument.ClientSignature.HasValue)
                {
                  if (InstrumentManagement.InstrumentSignatures.PathSignatures.Contains(instrument.ClientSignature.Value))
                  {
                    Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Warning, string.Format(Properties.Resources.Type1077Manager_RepeatUpdateAfterFirmwareUpdate, instrument.Name));
                  }
                }
                // The outer TimeoutException catch receives this exception, so a wait timeout adds
                // both of its error entries as well.
                throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<TimeoutException>();
              }
            }
          }
        }
        catch (TimeoutException ex)
        {
          Logger.Error(ex, "Failure while waiting for instrument to return.");
          Events.EventLogHelper.Add(eventLog, Events.EventSeverity.Error,
            Properties.Resources.InstrumentConfiguration_FailureWhileWaitingForInstrument);
          if (instrument.ClientSignature.HasValue)
          {
            if (InstrumentManagement.InstrumentSignatures.PathSignatures.Contains(instrument.ClientSignature.Value))
            {
              Events.EventLogHelper.Add(eventLog, Events.EventSeverity.Warning, string.Format(Properties.Resources.Type1077Manager_RepeatUpdateAfterFirmwareUpdate, instrument.Name));
            }
          }
          // Rethrowing faults the task, so the awaiting caller sees the original exception.
          throw;
        }
        catch (System.Exception ex)
        {
          // The order is port, then command, then message. cmd is still null if the failure
          // happens before the panel command is chosen.
          Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Detail, string.Format("{1} - {0} : {2}", cmd, commPortName, ex.Message));
          Events.EventLogHelper.Add(_eventLog, Events.EventSeverity.Error, Properties.Resources.InstrumentConfiguration_FirmwareUpdateFailure, ex);
          throw;
        }
      }, _cancellationToken);
    }
  }
}

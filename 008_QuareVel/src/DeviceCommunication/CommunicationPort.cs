/*
 * Describes one device port and attaches a communication channel to it lazily. The injected
 * factory builds the channel on the first CreateCommunicationScope call, and every later scope
 * reuses that channel. Until that first call the port has no channel, so Speed reads Unknown,
 * writes to Speed are dropped and IsSpeedSupported returns false for every speed.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using QuareVel.Communication;
using QuareVel.DeviceCommunication.Channel;

namespace QuareVel.DeviceCommunication
{
	[DataContract]
	public class CommunicationPort
	{
		/// <summary>
		/// Receives this port and returns its channel; it is invoked again on a later scope request
		/// only if it returned null the previous time.
		/// </summary>
		private readonly Func<CommunicationPort, ICommunicationChannel> _channelCreator;

		private ICommunicationChannel _communicationChannel;

		public string Signature { get; private set; }

		public string PortName { get; private set; }

		public string PortDescription { get; private set; }

		public CommunicationSpeedType Speed {
			get {
				if (_communicationChannel != null) {
					return _communicationChannel.Speed;
				}
				return CommunicationSpeedType.Unknown;
			}
			set {
				if (_communicationChannel != null) {
					_communicationChannel.Speed = value;
				}
			}
		}

		public int? MaximalBlockSize { get; private set; }

		public CommunicationPort(string signature, string portName, string description, Func<CommunicationPort, ICommunicationChannel> channelFactory, int? maximalBlockSize = null) {
			Signature = signature;
			PortName = portName;
			PortDescription = description;
			_channelCreator = channelFactory;
			MaximalBlockSize = maximalBlockSize;
		}

		public bool IsSpeedSupported(CommunicationSpeedType communicationSpeed) {
			return (_communicationChannel != null) && _communicationChannel.SupportedSpeed.Contains(communicationSpeed);
		}

		public CommunicationScope CreateCommunicationScope(CancellationToken cancellationToken) {
			if (_communicationChannel == null) {
				_communicationChannel = _channelCreator.Invoke(this);
			}

			return new CommunicationScope(_communicationChannel, cancellationToken);
		}
	}
}

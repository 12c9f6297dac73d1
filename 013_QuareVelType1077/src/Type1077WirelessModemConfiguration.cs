using System;
using System.Drawing;

using QuareVel.Communication;
using QuareVel.DataExchange.Description;
using QuareVel.DeviceCommunication;
using QuareVel.InstrumentManagement;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Instrument configuration object used for wireless modem 
    /// </summary>
    [DataExchangeRecord]
    public class Type1077WirelessModemConfiguration : QuareVel.InstrumentManagement.Instrument
    {
        /// <summary>
        /// Gets or sets the instrument type signature.
        /// </summary>
        /// <value>The instrument type signature.</value>
        public Guid? InstrumentTypeSignature { get; set; }
        /// <summary>
        /// Gets or sets the name of the configuration.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String Name { get; set; }
        /// <summary>
        /// Gets or sets the serial number of the wireless modem
        /// </summary>
        /// <value>The serial number.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String SerialNumber { get; set; }
        /// <summary>
        /// Gets or sets the modem firmware version.
        /// </summary>
        /// <value>The modem firmware version.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String ModemFirmwareVersion { get; set; }
        /// <summary>
        /// Gets or sets the ICCID of the modem's SIM card
        /// </summary>
        /// <value>The icc id.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String IccId { get; set; }
        /// <summary>
        /// Gets or sets the type of the modem instrument
        /// </summary>
        /// <value>The type of the instrument.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public UInt16? InstrumentType { get; set; }
        /// <summary>
        /// Gets or sets the communication channel used to communicate with the wireless modem
        /// </summary>
        /// <value>The communication channel.</value>
        public ICommunicationChannel CommunicationChannel { get; set; }
        /// <summary>
        /// Gets or sets the communication port used to communicate with the wireless modem
        /// </summary>
        /// <value>The commuiniation port.</value>
        public CommunicationPort CommuniationPort { get; set; }
        /// <summary>
        /// Gets or sets the modem image. This image is displayed in the user interface.
        /// </summary>
        /// <value>The image.</value>
        public Bitmap Image { get; set; }
        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        /// <value>The name of the site.</value>
        public String SiteName { get; set; }
        /// <summary>
        /// Gets or sets the SIM card PIN
        /// </summary>
        /// <value>The sim card pin.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String SimCardPin { get; set; }
        /// <summary>
        /// Gets or sets the login name for the web service
        /// </summary>
        /// <value>The name of the login.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String LoginName { get; set; }
        /// <summary>
        /// Gets or sets the password for the web service.
        /// </summary>
        /// <value>The password.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String Password { get; set; }
        /// <summary>
        /// Gets or sets the apn used on the modem.
        /// </summary>
        /// <value>The apn.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String Apn { get; set; }
        /// <summary>
        /// Gets or sets the DNS server address.
        /// </summary>
        /// <value>The DNS server.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String DnsServer { get; set; }
        /// <summary>
        /// Gets or sets the wireless net timeout in seconds. 
        /// If the modem does not receive anything form the web service it restarts all antennas.
        /// </summary>
        /// <value>The wireless net timeout.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String WirelessNetTimeout { get; set; }
        /// <summary>
        /// Gets or sets the URL used to communicate with a web service.
        /// </summary>
        /// <value>The URL.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String Url { get; set; }
        /// <summary>
        /// Gets or sets the web service timeout in seconds. 
        /// If the modem has sent a packet to the web service and does not receive any confirmation until the timeout is reached 
        /// the modem switch between the 2 and 3G network to get around the problem.
        /// </summary>
        /// <value>The web service timeout in seconds.</value>
        [QuareVel.DataExchange.Description.DataExchangeColumn]
        public String WebServiceTimeout { get; set; }
    }
}

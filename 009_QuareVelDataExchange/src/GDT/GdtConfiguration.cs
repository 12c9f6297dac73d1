/*
 * Holds the GDT exchange settings as bindable strings, where every setter stores its value and
 * then raises PropertyChanged so bound views refresh. EEncoding converts between the enum and the
 * Encoding string, which holds the enum's integer as text. ReportSelector resolves ReportId
 * against the report selectors of a plugin found through ComponentManager on each read. IsValid
 * decides whether the settings are complete enough to start an exchange. GdtConfigurationHelper
 * turns the stored enum into a System.Text.Encoding, or into its number, and falls back to code
 * page 437 for anything it does not match.
 */
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.Plugin;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.Component;

namespace QuareVel.DataExchange.GDT
{
    public class GdtConfiguration : INotifyPropertyChanged
    {
        #region private fields

        private string _senderId;
        private string _receiverId;
        private string _gdtMapping;
        private string _folder;
        private string _spoolFolder;
        private string _encoding;
        private string _reportId;
        private string reportName;

        #endregion
        
        #region properties

        public string SenderId
        {
            get { return _senderId; }
            set
            {
                _senderId = value;
                RaisePropertyChanged("SenderId");
            }
        }

        public string ReceiverId
        {
            get { return _receiverId; }
            set
            {
                _receiverId = value;
                RaisePropertyChanged("ReceiverId");
            }
        }

        public string GdtMapping
        {
            get { return _gdtMapping; }
            set
            {
                _gdtMapping = value;
                RaisePropertyChanged("GdtMapping");
            }
        }

        public string Folder
        {
            get { return _folder; }
            set
            {
                _folder = value;
                RaisePropertyChanged("Folder");
            }
        }

        public string SpoolFolder
        {
            get { return _spoolFolder; }
            set
            {
                _spoolFolder = value;
                RaisePropertyChanged("SpoolFolder");
            }
        }

        public string Encoding
        {
            get { return _encoding; }
            set
            {
                _encoding = value;
                RaisePropertyChanged("Encoding");
            }
        }

        public string ReportId
        {
            get { return _reportId; }
            set
            {
                _reportId = value;
                RaisePropertyChanged("ReportId");
            }
        }

        /// <summary>
        /// The setter always stores the value. It raises PropertyChanged only when the
        /// report-providing plugin is present and ReportId is set, so otherwise bound views are not
        /// told of the change.
        /// </summary>
        public string ReportName
        {
            get
            {
                return reportName;
            }
            set
            {
                reportName = value;
                var guiReportComponent = ComponentManager.Instance.Plugins.FirstOrDefault(p => p.Fingerprint == Signatures.ComponentMiraPatientManagement) as IProvideReports;

                if (guiReportComponent != null && ReportId != null)
                {
                    RaisePropertyChanged("ReportName");
                }
            }
        }

        /// <summary>
        /// Computed on every read and never cached, and no change event is raised for it. Returns
        /// null when the plugin is missing, ReportId is null, the plugin has no selectors, or no
        /// selector has the matching Id.
        /// </summary>
        public ReportSelector ReportSelector
        {
            get
            {
                var guiReportComponent = ComponentManager.Instance.Plugins.FirstOrDefault(p => p.Fingerprint == Signatures.ComponentMiraPatientManagement) as IProvideReports;

                if (guiReportComponent != null && ReportId != null && guiReportComponent.ReportSelectors!=null)
                {
                    // The Guid constructor throws FormatException if ReportId is not text in a
                    // Guid format, and that exception reaches the caller of this getter.
                    var reportId = new System.Guid(ReportId);
                    var reportSelector = guiReportComponent.ReportSelectors.FirstOrDefault(r => r.Id == reportId);

                    if (reportSelector != null)
                    {
                        return reportSelector;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Null or empty text gives null, and non-numeric text such as "abc" fails TryParse and
        /// also gives null. Numeric text is cast without checking it is a defined member, so "99"
        /// yields (GdtEncoding)99, which GetEncoding then treats as its code page 437 fallback.
        /// </summary>
        public GdtEncoding? EEncoding
        {
            get
            {
                if (string.IsNullOrEmpty(Encoding)) return null;
                    
                int encoding;

                if(int.TryParse(Encoding, out encoding))
                {
                    return ((GdtEncoding) encoding);
                }

                return null;
            }
            set
            {
                if (value != null)
                {
                    Encoding = ((int) value).ToString();
                    return;
                }

                // Clearing to an empty string rather than null still makes IsValid return false,
                // because it tests for null or empty.
                Encoding = string.Empty;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged; 

        /// <summary>
        /// Copies nothing. It invokes the handler only when a subscriber is attached, so a property
        /// can be set before any view binds to it.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region methods

        /// <summary>
        /// Reads the backing fields directly and requires only the sender, receiver, folder, spool
        /// folder and encoding to be non-empty. GdtMapping and the report fields may be blank, and
        /// the content of each value is not checked, so an Encoding of "x" still passes.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(_senderId) && !string.IsNullOrEmpty(_receiverId) && !string.IsNullOrEmpty(_folder) && !string.IsNullOrEmpty(_spoolFolder) && !string.IsNullOrEmpty(_encoding);
        }
        #endregion
    }

    public static class GdtConfigurationHelper
    {
        /// <summary>
        /// Null, or any value outside the three cases, falls through to code page 437. Iso88591 is
        /// served by code page 1252 here, and Ascii by the built-in ASCII encoding.
        /// </summary>
        public static Encoding GetEncoding(GdtEncoding? gdtEncoding)
        {
            switch (gdtEncoding)
            {
                case GdtEncoding.Cp437:
                    return System.Text.Encoding.GetEncoding(437);

                case GdtEncoding.Iso88591:
                    return System.Text.Encoding.GetEncoding(1252);

                case GdtEncoding.Ascii:
                    return System.Text.Encoding.ASCII;                
            }

            return System.Text.Encoding.GetEncoding(437);
        }

        /// <summary>
        /// Returns the enum's own integer for the three known members. Anything else, including
        /// null, returns the integer of Cp437, which matches the fallback in GetEncoding.
        /// </summary>
        public static int GetEncodingNumber(GdtEncoding? gdtEncoding)
        {
            switch (gdtEncoding)
            {
                case GdtEncoding.Cp437:
                    return (int)GdtEncoding.Cp437;

                case GdtEncoding.Iso88591:
                    return (int)GdtEncoding.Iso88591;

                case GdtEncoding.Ascii:
                    return (int)GdtEncoding.Ascii;
            }

            return (int)GdtEncoding.Cp437;
        }
    }
}

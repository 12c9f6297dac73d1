using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.DirectPrint;

namespace QuareVel.SystemConfiguration
{
    /// <summary>
    /// The settings of the whole system as the system configuration screen edits them: one
    /// property per entry of the system configuration component (see
    /// GlobalSystemConfigurationViewModel, which loads and stores them). The report picture is
    /// kept as the base64 text of its PNG file, as the entries store it.
    /// </summary>
    public class GlobalSystemConfiguration : INotifyPropertyChanged
    {
        #region Fields

        private string _defaultSystemLanguage;
        private bool _autoLoginUser;
        private Guid? _autoLoginUserId;
        private bool _aepTraceSmooth;
        private bool _reflexDeflectionPositive;
        private DirectPrintOutputSystemType _directPrintOutputSystem;
        private string _directPrintDataFolder;
        private string _printFileNamePattern;
        private string _reportPictureString;
        private bool _isDefaultPicture;
        private string _reportAddress;
        private TrackingSytem _trackingSystem;
        private UserManagementOnInstrument _doUserManagementOnInstrument;
        private SupportUsb _supportUsbOnly;
        private DeletionConfirmation _displayMessageAfterSuccessfullyDeletion;
        private StorageConfirmation _displayMessageAfterSuccessfullyStorage;
        private DataModificationWarning _displayDataModificationWarning;
        private PageFormat _pageFormat;
        private ReportCategory _directPrintReportCategory;
        private string _remoteInstruments;

        #endregion

        #region Properties

        /// <summary>
        /// Name of the culture the program starts in (e.g. "en-US").
        /// </summary>
        public string DefaultSystemLanguage
        {
            get { return _defaultSystemLanguage; }
            set { Set(ref _defaultSystemLanguage, value, nameof(DefaultSystemLanguage)); }
        }

        /// <summary>
        /// Whether the program logs <see cref="AutoLoginUserId"/> in without asking.
        /// </summary>
        public bool AutoLoginUser
        {
            get { return _autoLoginUser; }
            set { Set(ref _autoLoginUser, value, nameof(AutoLoginUser)); }
        }

        /// <summary>
        /// The user logged in automatically, or null.
        /// </summary>
        public Guid? AutoLoginUserId
        {
            get { return _autoLoginUserId; }
            set { Set(ref _autoLoginUserId, value, nameof(AutoLoginUserId)); }
        }

        /// <summary>
        /// Whether ABR traces are shown smoothed.
        /// </summary>
        public bool AepTraceSmooth
        {
            get { return _aepTraceSmooth; }
            set { Set(ref _aepTraceSmooth, value, nameof(AepTraceSmooth)); }
        }

        /// <summary>
        /// Whether reflex deflections are drawn upwards.
        /// </summary>
        public bool ReflexDeflectionPositive
        {
            get { return _reflexDeflectionPositive; }
            set { Set(ref _reflexDeflectionPositive, value, nameof(ReflexDeflectionPositive)); }
        }

        /// <summary>
        /// Where direct print sends its output.
        /// </summary>
        public DirectPrintOutputSystemType DirectPrintOutputSystem
        {
            get { return _directPrintOutputSystem; }
            set { Set(ref _directPrintOutputSystem, value, nameof(DirectPrintOutputSystem)); }
        }

        /// <summary>
        /// The folder direct print writes its files to.
        /// </summary>
        public string DirectPrintDataFolder
        {
            get { return _directPrintDataFolder; }
            set { Set(ref _directPrintDataFolder, value, nameof(DirectPrintDataFolder)); }
        }

        /// <summary>
        /// The pattern of the names of printed files.
        /// </summary>
        public string PrintFileNamePattern
        {
            get { return _printFileNamePattern; }
            set { Set(ref _printFileNamePattern, value, nameof(PrintFileNamePattern)); }
        }

        /// <summary>
        /// The report picture: base64 text of its PNG file, empty for none.
        /// </summary>
        public string ReportPictureString
        {
            get { return _reportPictureString; }
            set
            {
                if (Set(ref _reportPictureString, value, nameof(ReportPictureString)))
                {
                    OnPropertyChanged(nameof(ReportPicture));
                }
            }
        }

        /// <summary>
        /// The report picture as an image, null for none; setting it is <see cref="ChangeReportPicture"/>.
        /// </summary>
        public Image ReportPicture
        {
            get
            {
                if (string.IsNullOrEmpty(_reportPictureString))
                {
                    return null;
                }

                return Image.FromStream(new MemoryStream(Convert.FromBase64String(_reportPictureString)));
            }
            set { ChangeReportPicture(value); }
        }

        /// <summary>
        /// Whether the report picture is the default one delivered with the program.
        /// </summary>
        public bool IsDefaultPicture
        {
            get { return _isDefaultPicture; }
            set { Set(ref _isDefaultPicture, value, nameof(IsDefaultPicture)); }
        }

        /// <summary>
        /// The address printed on reports.
        /// </summary>
        public string ReportAddress
        {
            get { return _reportAddress; }
            set { Set(ref _reportAddress, value, nameof(ReportAddress)); }
        }

        /// <summary>
        /// The tracking system the program reports to.
        /// </summary>
        public TrackingSytem TrackingSystem
        {
            get { return _trackingSystem; }
            set { Set(ref _trackingSystem, value, nameof(TrackingSystem)); }
        }

        /// <summary>
        /// Whether the users are managed on the instruments too.
        /// </summary>
        public UserManagementOnInstrument DoUserManagementOnInstrument
        {
            get { return _doUserManagementOnInstrument; }
            set { Set(ref _doUserManagementOnInstrument, value, nameof(DoUserManagementOnInstrument)); }
        }

        /// <summary>
        /// Whether instruments are reached over USB only.
        /// </summary>
        public SupportUsb SupportUsbOnly
        {
            get { return _supportUsbOnly; }
            set { Set(ref _supportUsbOnly, value, nameof(SupportUsbOnly)); }
        }

        /// <summary>
        /// Whether a successful deletion is confirmed by a message.
        /// </summary>
        public DeletionConfirmation DisplayMessageAfterSuccessfullyDeletion
        {
            get { return _displayMessageAfterSuccessfullyDeletion; }
            set { Set(ref _displayMessageAfterSuccessfullyDeletion, value, nameof(DisplayMessageAfterSuccessfullyDeletion)); }
        }

        /// <summary>
        /// Whether a successful storage is confirmed by a message.
        /// </summary>
        public StorageConfirmation DisplayMessageAfterSuccessfullyStorage
        {
            get { return _displayMessageAfterSuccessfullyStorage; }
            set { Set(ref _displayMessageAfterSuccessfullyStorage, value, nameof(DisplayMessageAfterSuccessfullyStorage)); }
        }

        /// <summary>
        /// Whether the user is warned before data is modified.
        /// </summary>
        public DataModificationWarning DisplayDataModificationWarning
        {
            get { return _displayDataModificationWarning; }
            set { Set(ref _displayDataModificationWarning, value, nameof(DisplayDataModificationWarning)); }
        }

        /// <summary>
        /// The paper format of reports.
        /// </summary>
        public PageFormat PageFormat
        {
            get { return _pageFormat; }
            set { Set(ref _pageFormat, value, nameof(PageFormat)); }
        }

        /// <summary>
        /// The report direct print prints.
        /// </summary>
        public ReportCategory DirectPrintReportCategory
        {
            get { return _directPrintReportCategory; }
            set { Set(ref _directPrintReportCategory, value, nameof(DirectPrintReportCategory)); }
        }

        /// <summary>
        /// The instruments reached over the network. Not stored: the screen keeps its editor hidden.
        /// </summary>
        public string RemoteInstruments
        {
            get { return _remoteInstruments; }
            set { Set(ref _remoteInstruments, value, nameof(RemoteInstruments)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the report picture; null removes it.
        /// </summary>
        /// <param name="image">The new picture.</param>
        public void ChangeReportPicture(Image image)
        {
            ReportPictureString = ImageToBase64(image);
        }

        /// <summary>
        /// The base64 text of <paramref name="image"/> saved as PNG, empty for null.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>The text.</returns>
        public static string ImageToBase64(Image image)
        {
            if (image == null)
            {
                return string.Empty;
            }

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Sets a field and raises <see cref="PropertyChanged"/> when its value changed.
        /// </summary>
        /// <returns>Whether the value changed.</returns>
        private bool Set<T>(ref T field, T value, [Localizable(false)] string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

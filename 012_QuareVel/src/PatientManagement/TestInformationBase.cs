/*
 * Holds the shared record for one audiology test: identifiers, ear, timestamp, result code,
 * operator, site, probe and transducer data, instrument details and attached comments. Most
 * settable values raise PropertyChanged only when they actually change. Attributes on the
 * properties mark which ones map to database columns and to numbered data exchange fields, and the
 * exchange layer reaches them by name through the protected string indexer, which
 * GetDataExchangeEntity wraps in getter and setter delegates. Transducer data is held as byte
 * arrays, each with a typed list property that converts on access. Free-text comments and
 * predefined comment associations live in two observable collections: adding to either appends a
 * Comment to the merged Comments list, while replacing either collection marks that list outdated
 * so the next read of HasComments rebuilds it sorted by creation date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.Property;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Reflection;

namespace QuareVel.PatientManagement
{
    [Serializable]
    public abstract class TestInformationBase :
        ITestInformation, IExchangeEntityData, INotifyPropertyChanged
    {
        private readonly object _commentListLocker;
        /// <summary>
        /// Set to true when either source comment collection is replaced, which the constructor
        /// does for both. Cleared by RebuildCommentList, which runs only from the HasComments
        /// getter.
        /// </summary>
        private bool _isCommentListOutdated;
        private Guid _audiologyTestId;
        private Guid _id;
        private Guid? _patientId;
        private int? _ear;
        private Guid? _binauralTestInformationId;
        private DateTime? _testTimeStamp;
        private string _testName;
        private int? _testResult;
        private int? _version;
        private int? _duration;
        private Guid? _userAccountId;
        private string _userName;
        private Guid? _facilityId;
        private Guid? _locationId;
        private Guid? _probeId;
        private Int64? _probeSerialNumber;
        private int? _probeType;
        private int? _probeCounter;
        private DateTime? _probeCalibrationDate;
        private DateTime? _probeNextCalibrationDate;
        private byte[] _transducerTypes;
        private byte[] _transducerLastServiceDates;
        private byte[] _transducerNextServiceDates;
        private byte[] _transducerSerialNumbers;
        private byte[] _transducerTestcounters;
        private int? _firmwareVersion;
        private Int64? _instrumentSerialNumber;
        private ObservableCollection<FreeTextComment> _freeTextComments;
        private DateTime? _created;
        private DateTime? _modified;
        private AudiologyTestInformation _audiologyTestInformation;
        private ObservableCollection<PredefinedCommentAssociation> _predefinedCommentAssociations;
        /// <summary>
        /// Cached answer for HasComments, recomputed from the two source collections by the
        /// HasComments setter and by its getter after a rebuild.
        /// </summary>
        private bool _hasComment;
        

        /// <summary>
        /// Fixed value returned by NoiseCancellerIconThres; nothing in this class writes it after
        /// initialization.
        /// </summary>
        private int _noiseCancellerLimit = 3; 

        #region ITestInformation Members

        /// <summary>
        /// Merged list of both comment kinds, built by RebuildCommentList and appended to by the
        /// collection-changed handlers.
        /// </summary>
        private ObservableCollection<Comment> _comments;

        /// <summary>
        /// Supplied by each concrete test type.
        /// </summary>
        public abstract Guid DetailTestTypeSignature { get; }

        [DbColumn]
        public virtual Guid AudiologyTestId
        {
            get { return _audiologyTestId; }
            set
            {
                // Most setters in this class follow this pattern: return early when the value is
                // unchanged so no notification fires, otherwise store it and raise PropertyChanged
                // with the property's own name.
                if (value.Equals(_audiologyTestId)) { return; }
                _audiologyTestId = value;
                OnPropertyChanged("AudiologyTestId");
            }
        }

        /// <summary>
        /// Read-only; returns the field's fixed value, and a subclass can override it.
        /// </summary>
        public virtual int NoiseCancellerIconThres 
        {
            get { return _noiseCancellerLimit; }
        }
        
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.PrimaryRecordId,
            DataType = DataTypes.Guid)]
        [DbPrimaryKeyColumn]
        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                if (value.Equals(_id)) { return; }
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReferenceId,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public virtual Guid? PatientId
        {
            get { return _patientId; }
            set
            {
                if (value.Equals(_patientId)) { return; }
                _patientId = value;
                OnPropertyChanged("PatientId");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TestedEar,
            DataType = DataTypes.UInt8)]
        [DbColumn]
        public virtual int? Ear
        {
            get { return _ear; }
            set
            {
                if (value == _ear) { return; }
                _ear = value;
                OnPropertyChanged("Ear");
            }
        }

        /// <summary>
        /// Typed view of Ear. It is null when Ear is null or holds a number that is not a defined
        /// DeviceEarCode member, so an out-of-range code never surfaces as an unnamed enum value.
        /// </summary>
        public virtual DeviceEarCode? EEar
        {
            get
            {
                DeviceEarCode? retVal = null;
                if (Ear != null)
                {
                    int value = (Int32) Ear;
                    if (Enum.IsDefined(typeof (DeviceEarCode), value))
                    {
                        retVal = (DeviceEarCode) Ear;
                    }
                }
                return retVal;
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AdditionalTestPatientId,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public virtual Guid? BinauralTestInformationId
        {
            get { return _binauralTestInformationId; }
            set
            {
                if (value.Equals(_binauralTestInformationId)) { return; }
                _binauralTestInformationId = value;
                OnPropertyChanged("BinauralTestInformationId");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TestTimeStamp,
            DataType = DataTypes.DateTime)]
        [DbColumn]
        public virtual DateTime? TestTimeStamp
        {
            get { return _testTimeStamp; }
            set
            {
                if (value.Equals(_testTimeStamp)) { return; }
                _testTimeStamp = value;
                // PersianTestDate and MixedPersianTestDate are computed from this value and store
                // nothing, so their change notifications are raised here.
                OnPropertyChanged("TestTimeStamp");
                OnPropertyChanged("PersianTestDate");
                OnPropertyChanged("MixedPersianTestDate");
            }
        }

        /// <summary>
        /// Converts TestTimeStamp to the Persian calendar with PersianCalendar and formats it as
        /// month/day/year, padding month and day to two digits and the year to four. Empty when
        /// there is no timestamp.
        /// </summary>
        public string PersianTestDate
        {
            get
            {
                if (!TestTimeStamp.HasValue)
                {
                    return string.Empty;
                }

                // PersianCalendar throws ArgumentOutOfRangeException for dates outside its
                // supported range; any exception here yields an empty string instead.
                try
                {
                    DateTime gregorianDate = TestTimeStamp.Value;
                    var pc = new PersianCalendar();
                    int year = pc.GetYear(gregorianDate);
                    int month = pc.GetMonth(gregorianDate);
                    int day = pc.GetDayOfMonth(gregorianDate);
                    return string.Format("{0:00}/{1:00}/{2:0000}", month, day, year);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Two-line text: the timestamp in the current culture's general date/time pattern, a
        /// newline, then the Persian date in parentheses. Argument 2 is the newline, placed between
        /// arguments 0 and 1. If the Persian conversion fails, the second line is just empty
        /// parentheses.
        /// </summary>
        public string MixedPersianTestDate
        {
            get 
            {
                return TestTimeStamp == null
                    ? string.Empty
                    : string.Format("{0:G}{2}({1})", TestTimeStamp, PersianTestDate, Environment.NewLine);
            }
        }          

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TestName,
            DataType = DataTypes.String)]
        [DbColumn]
        public virtual string TestName
        {
            get { return _testName; }
            set
            {
                if (value == _testName) { return; }
                _testName = value;
                OnPropertyChanged("TestName");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TestResult,
            DataType = DataTypes.Int32)]
        [DbColumn]
        [DataMember]
        public virtual int? TestResult
        {
            get { return _testResult; }
            set
            {
                // EAudiologyTestResult is derived from this value, so its notification is raised
                // alongside.
                if (value == _testResult) { return; }
                _testResult = value;
                OnPropertyChanged("TestResult");
                OnPropertyChanged("EAudiologyTestResult");
            }
        }

        /// <summary>
        /// Text for the three-way result, produced by TestHelper; EAudiologyTestResult passed in is
        /// null when no result is set.
        /// </summary>
        public string OverallTestResultText
        {
            get
            {
                return TestHelper.GetOverallTestResult(EAudiologyTestResult);
            }
        }

        /// <summary>
        /// Three-way view of TestResult, null only when TestResult is null. Any code other than
        /// Pass or Abort, undefined ones included, counts as Refer.
        /// </summary>
        public AudiologyTestResult? EAudiologyTestResult
        {
            get
            {
                AudiologyTestResult? result = null;
                if (TestResult.HasValue)
                {

                    // The raw code is compared with the T1077 enum's Pass and Abort values; Abort
                    // is reported as Incomplete.
                    if (TestResult == (int) T1077AudiologyTestResult.Pass)
                    {
                        result = AudiologyTestResult.Pass;
                    }
                    else if (TestResult == (int) T1077AudiologyTestResult.Abort)
                    {
                        result = AudiologyTestResult.Incomplete;
                    }
                    else
                    {
                        result = AudiologyTestResult.Refer;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Raw TestResult as a T1077AudiologyTestResult, or null when TestResult is null or not a
        /// defined member. Unlike EAudiologyTestResult, undefined codes are not folded into another
        /// value.
        /// </summary>
        public T1077AudiologyTestResult? ETestDetailResult
        {
            get
            {
                T1077AudiologyTestResult? code = null;
                if (TestResult.HasValue)
                {
                    try
                    {
                        // The code is narrowed to Int16 for the defined-member check, while the
                        // cast to the enum below uses the original int value.
                        var value = (Int16) TestResult;
                        if (Enum.IsDefined(typeof (T1077AudiologyTestResult), value))
                        {
                            code = (T1077AudiologyTestResult?) TestResult;
                        }
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                return code;
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TestModuleVersionNumber,
            DataType = DataTypes.UInt8)]
        [DbColumn]
        [DataMember]
        public virtual int? Version
        {
            get { return _version; }
            set
            {
                if (value == _version) { return; }
                _version = value;
                OnPropertyChanged("Version");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestDuration,
            DataType = DataTypes.Int32)]
        [DbColumn]
        [DataMember]
        public virtual int? Duration
        {
            get { return _duration; }
            set
            {
                if (value == _duration) { return; }
                _duration = value;
                OnPropertyChanged("Duration");
            }
        }

        /// <summary>
        /// The auto-properties here and below raise no PropertyChanged.
        /// </summary>
        public virtual int? TestTypeCode { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.SequenceGuid,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public Guid? SequenceId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PresetName,
            DataType = DataTypes.String)]
        [DbColumn]
        public string TestPresetName { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserId,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public virtual Guid? UserAccountId
        {
            get { return _userAccountId; }
            set
            {
                if (value.Equals(_userAccountId)) { return; }
                _userAccountId = value;
                OnPropertyChanged("UserAccountId");
            }
        }
        
        /// <summary>
        /// Carries only DataMember, so it has no DbColumn or DataExchangeColumn attribute of its
        /// own.
        /// </summary>
        [DataMember]
        public virtual string UserName
        {
            get { return _userName; }
            set
            {
                if (value == _userName) { return; }
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityId,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public virtual Guid? FacilityId
        {
            get { return _facilityId; }
            set
            {
                if (value.Equals(_facilityId)) { return; }
                _facilityId = value;
                OnPropertyChanged("FacilityId");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LocationId,
            DataType = DataTypes.Guid)]
        [DbColumn]
        public virtual Guid? LocationId
        {
            get { return _locationId; }
            set
            {
                if (value.Equals(_locationId)) { return; }
                _locationId = value;
                OnPropertyChanged("LocationId");
            }
        }

       

        /// <summary>
        /// Unlike the ids around it, this has no DbColumn or DataExchangeColumn attribute.
        /// </summary>
        public virtual Guid? ProbeId
        {
            get { return _probeId; }
            set
            {
                if (value.Equals(_probeId)) { return; }
                _probeId = value;
                OnPropertyChanged("ProbeId");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.ProbeSerialNumber,
            DataType = DataTypes.Int32)]
        [DbColumn]
        [DataMember]
        public virtual Int64? ProbeSerialNumber
        {
            get { return _probeSerialNumber; }
            set
            {
                if (value == _probeSerialNumber) { return; }
                _probeSerialNumber = value;
                OnPropertyChanged("ProbeSerialNumber");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.ProbeType,
            DataType = DataTypes.UInt8)]
        [DbColumn]
        [DataMember]
        public virtual int? ProbeType
        {
            get { return _probeType; }
            set
            {
                if (value == _probeType) { return; }
                _probeType = value;
                OnPropertyChanged("ProbeType");
            }
        }       

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.ProbeTestCounter,
            DataType = DataTypes.UInt8)]
        [DbColumn]
        [DataMember]
        public virtual int? ProbeCounter
        {
            get { return _probeCounter; }
            set
            {
                if (value == _probeCounter) { return; }
                _probeCounter = value;
                OnPropertyChanged("ProbeCounter");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProbeCalibrationDate,
            DataType = DataTypes.Date)]
        [DbColumn]
        [DataMember]
        public virtual DateTime? ProbeCalibrationDate
        {
            get { return _probeCalibrationDate; }
            set
            {
                if (value.Equals(_probeCalibrationDate)) { return; }
                _probeCalibrationDate = value;
                OnPropertyChanged("ProbeCalibrationDate");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProbeNextCalibrationDate,
            DataType = DataTypes.Date)]
        [DbColumn]
        [DataMember]
        public virtual DateTime? ProbeNextCalibrationDate
        {
            get { return _probeNextCalibrationDate; }
            set
            {
                if (value.Equals(_probeNextCalibrationDate)) { return; }
                _probeNextCalibrationDate = value;
                OnPropertyChanged("ProbeNextCalibrationDate");
            }
        }

        /// <summary>
        /// Typed view of TransducerTypes. The DbColumn name points at the byte-array property, and
        /// each get or set converts through EntityFrameworkHelper. Writes go through the
        /// TransducerTypes setter, so the notifications for both properties fire from there.
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TransducerTypes,
            DataType = DataTypes.UInt16Array)]
        [DbColumn(Name = "TransducerTypes")]
        public virtual int[] TransducerTypeList
        {
            get { return EntityFrameworkHelper.CastInt32Array(TransducerTypes); }
            set { TransducerTypes = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Maps each transducer type code to a name through TransducerTypeHelper.GetProbeTypeName,
        /// keeping list order; returns an empty array when there are no types. TransducerTypeList
        /// is read twice, so the byte array is converted twice per call.
        /// </summary>
        public virtual string[] TransducerNameList
        {
            get
            {
                List<string> transducerList = new List<string>();
                if (TransducerTypeList != null)
                {
                    foreach (int transducerType in TransducerTypeList)
                    {
                        transducerList.Add(TransducerTypeHelper.GetProbeTypeName(transducerType));
                    }
                }
                return transducerList.ToArray();
            }
        }

        public virtual byte[] TransducerTypes
        {
            get { return _transducerTypes; }
            set
            {
                // Equals on arrays compares references, so assigning a new array with identical
                // bytes still counts as a change and raises both notifications. The other
                // byte-array setters below behave the same way.
                if (Equals(value, _transducerTypes)) { return; }
                _transducerTypes = value;
                OnPropertyChanged("TransducerTypes");
                OnPropertyChanged("TransducerTypeList");
            }
        }

        /// <summary>
        /// Same byte-array-backed pattern as TransducerTypeList, with DateTime elements.
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TransducerLastServiceDates,
            DataType = DataTypes.DateTimeArray)]
        [DbColumn(Name = "TransducerLastServiceDates")]
        public virtual DateTime[] TransducerLastServiceDateList
        {
            get { return EntityFrameworkHelper.CastDateTimeArray(TransducerLastServiceDates); }
            set { TransducerLastServiceDates = EntityFrameworkHelper.CastByteArray(value); }
        }

        public virtual byte[] TransducerLastServiceDates
        {
            get { return _transducerLastServiceDates; }
            set
            {
                if (Equals(value, _transducerLastServiceDates)) { return; }
                _transducerLastServiceDates = value;
                OnPropertyChanged("TransducerLastServiceDates");
                OnPropertyChanged("TransducerLastServiceDateList");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TransducerNextServiceDates,
            DataType = DataTypes.DateTimeArray)]
        [DbColumn(Name = "TransducerNextServiceDates")]
        public virtual DateTime[] TransducerNextServiceDateList
        {
            get { return EntityFrameworkHelper.CastDateTimeArray(TransducerNextServiceDates); }
            set { TransducerNextServiceDates = EntityFrameworkHelper.CastByteArray(value); }
        }

        public virtual byte[] TransducerNextServiceDates
        {
            get { return _transducerNextServiceDates; }
            set
            {
                if (Equals(value, _transducerNextServiceDates)) { return; }
                _transducerNextServiceDates = value;
                OnPropertyChanged("TransducerNextServiceDates");
                OnPropertyChanged("TransducerNextServiceDateList");
            }
        }

        /// <summary>
        /// Same byte-array-backed pattern, with Int64 elements.
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TransducerSerialNumbers,
            DataType = DataTypes.UInt32Array)]
        [DbColumn(Name = "TransducerSerialNumbers")]
        public virtual Int64[] TransducerSerialNumberList
        {
            get { return EntityFrameworkHelper.CastInt64Array(TransducerSerialNumbers); }
            set { TransducerSerialNumbers = EntityFrameworkHelper.CastByteArray(value); }
        }

        public virtual byte[] TransducerSerialNumbers
        {
            get { return _transducerSerialNumbers; }
            set
            {
                if (Equals(value, _transducerSerialNumbers)) { return; }
                _transducerSerialNumbers = value;
                OnPropertyChanged("TransducerSerialNumbers");
                OnPropertyChanged("TransducerSerialNumberList");
            }
        }

        /// <summary>
        /// Joins the serial numbers with ", ". For serials 12, 34 and 56 the loop builds "12", then
        /// "12, 34", then "12, 34, 56". Empty when the list is null or empty.
        /// </summary>
        public string TransducerSerialsListAsString
        {
            get
            {
                string result = string.Empty;

                if (TransducerSerialNumberList != null)
                {
                    var i = 0;
                    foreach (var sn in TransducerSerialNumberList)
                    {
                        result = i == 0 ? string.Format("{0}", sn) : string.Format("{0}, {1}", result, sn);
                        i ++;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same byte-array-backed pattern, with Int32 elements.
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.TransducerTestCounters,
            DataType = DataTypes.UInt16Array)]
        [DbColumn(Name = "TransducerTestcounters")]
        public virtual int[] TransducerTestcounterList
        {
            get { return EntityFrameworkHelper.CastInt32Array(TransducerTestcounters); }
            set { TransducerTestcounters = EntityFrameworkHelper.CastByteArray(value); }
        }

        public virtual byte[] TransducerTestcounters
        {
            get { return _transducerTestcounters; }
            set
            {
                if (Equals(value, _transducerTestcounters)) { return; }
                _transducerTestcounters = value;
                OnPropertyChanged("TransducerTestcounters");
                OnPropertyChanged("TransducerTestcounterList");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.FirmwareVersion,
            DataType = DataTypes.UInt8)]
        [DbColumn]
        [DataMember]
        public virtual int? FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                if (value == _firmwareVersion) { return; }
                _firmwareVersion = value;
                OnPropertyChanged("FirmwareVersion");
            }
        }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentSerialNumberTest,
            DataType = DataTypes.Int32)]
        [DbColumn]
        [DataMember]
        public virtual Int64? InstrumentSerialNumber
        {
            get { return _instrumentSerialNumber; }
            set
            {
                if (value == _instrumentSerialNumber) { return; }
                _instrumentSerialNumber = value;
                OnPropertyChanged("InstrumentSerialNumber");
            }
        }

        /// <summary>
        /// Interprets a leak-check value against FirmwareVersion, returning true when either is
        /// missing. Firmware newer than IntermediateFirmware reads a nonzero value as true;
        /// firmware at or below it reads the value the other way, true only for zero. For invalue
        /// 1, newer firmware gives true and older gives false; for invalue 0 the answers swap.
        /// </summary>
        public bool GetLeakCheckStatus(int? invalue)
        {
            bool retVal=true;
            
            if (invalue == null || !FirmwareVersion.HasValue)
            {
                retVal = true;
            }
            else
            {
                // FirmwareVersion is known to have a value here, so this is an ordinary integer
                // comparison.
                if ((FirmwareVersion) > (int)EarqbFirmwareVersions.IntermediateFirmware)
                {
                    retVal = invalue != 0x00;
                }
                else
                {
                    if (invalue != 0x00)
                    {
                        retVal = false;
                    }

                    else
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// True only when invalue has a value other than zero; null and 0.0 give false. Because NaN
        /// != 0 holds, a NaN value gives true.
        /// </summary>
        public bool GetNoiseCancellerStatus(float? invalue)
        {
            bool retVal=false;
            if (invalue != null  && invalue != 0x00 )
            {
                retVal = true;
            }
            else
            {
                retVal = false;

            }
            return retVal;
        }

        #endregion

        #region ITestInformationBase Members
        /// <summary>
        /// When the merged list is outdated, reading this rebuilds Comments first and then
        /// recomputes the flag; otherwise it returns the cached flag. This getter is the only
        /// caller of RebuildCommentList, so reading the Comments property alone does not refresh
        /// it.
        /// </summary>
        public virtual bool HasComments {
            get
            {
                if (_isCommentListOutdated)
                {
                    RebuildCommentList();
                    _hasComment=((FreeTextComments != null && FreeTextComments.Any()) ||
                                               (PredefinedCommentAssociations != null && PredefinedCommentAssociations.Any()));
                }
                return _hasComment;
            }
            // The assigned value is ignored; the flag is recomputed from whether either source
            // collection has items. The change handlers assign true only to trigger this
            // recomputation, so after removing the last item the result is false.
            set
            {
                bool hasFreeTextComments = FreeTextComments != null && FreeTextComments.Any();
                bool hasPredefinedComments = PredefinedCommentAssociations != null && PredefinedCommentAssociations.Any();
                _hasComment= hasFreeTextComments||hasPredefinedComments;
            }
        }

        /// <summary>
        /// Re-entry guard: a RebuildCommentList call made while one is running returns at once.
        /// </summary>
        private bool _isRebuilding;

        /// <summary>
        /// Refills Comments from both source collections, ordered by CreationDate. The existing
        /// collection is cleared and reused rather than replaced, so holders of the Comments
        /// instance see Clear and Add events but no Comments property change.
        /// </summary>
        private void RebuildCommentList()
        {
            if (!_isCommentListOutdated || _isRebuilding) { return; }
            try
            {
                _isRebuilding = true;

                if (_comments != null) { _comments.Clear(); }
                else { _comments = new ObservableCollection<Comment>(); }

                List<Comment> preList = new List<Comment>();

                // The checks go through the properties while iteration uses the fields; both refer
                // to the same collection.
                if (FreeTextComments != null && FreeTextComments.Any())
                {
                    foreach (var c in _freeTextComments)
                    {
                        preList.Add(Comment.Create(c));
                    }
                }

                if (PredefinedCommentAssociations != null && PredefinedCommentAssociations.Any())
                {
                    foreach (var c in _predefinedCommentAssociations)
                    {
                        preList.Add(Comment.Create(c));
                    }
                }
                if (preList != null && preList.Any())
                {
                    // OrderBy is stable, so comments with equal CreationDate keep free-text
                    // entries ahead of predefined ones, each in its source order.
                    preList =  preList.OrderBy(c => c.CreationDate).ToList();
                    foreach (var c in preList)
                    {
                        _comments.Add(c);
                    }
                }
            }
            finally
            {
                // Reset in finally, so a throw from Comment.Create does not leave the list marked
                // outdated or the guard set; in that case Comments is left cleared.
                _isCommentListOutdated = false;
                _isRebuilding = false;
            }
        }

        /// <summary>
        /// Returns the field as is; it is rebuilt only through HasComments.
        /// </summary>
        public ObservableCollection<Comment> Comments
        {
            get { return _comments; }
            // Protected so only this class and subclasses replace the list; the constructor uses
            // it to start with an empty one.
            protected set
            {
                if (Equals(value, _comments)) { return; }
                _comments = value;
                OnPropertyChanged("Comments");
                OnPropertyChanged("HasComments");
            }
        }

        [DataExchangeColumn]
        public ObservableCollection<FreeTextComment> FreeTextComments
        {
            get { return _freeTextComments; }
            set
            {
                if (Equals(value, _freeTextComments)) { return; }
                // The handler moves from the old collection to the new one, so edits to a replaced
                // collection no longer reach Comments. Replacing the collection marks the merged
                // list outdated, and Comments is not refreshed until HasComments is next read.
                if (_freeTextComments != null) { _freeTextComments.CollectionChanged -= OnFreeTextCommentsChanged; }

                _freeTextComments = value;
                _isCommentListOutdated = true;
                _freeTextComments.CollectionChanged += OnFreeTextCommentsChanged;
                OnPropertyChanged("FreeTextComments");
            }
        }

        /// <summary>
        /// Same replace-and-resubscribe rule as FreeTextComments.
        /// </summary>
        public ObservableCollection<PredefinedCommentAssociation> PredefinedCommentAssociations
        {
            get { return _predefinedCommentAssociations; }
            set
            {
                if (Equals(value, _predefinedCommentAssociations)) { return; }
                if (_predefinedCommentAssociations != null)
                {
                    _predefinedCommentAssociations.CollectionChanged -= OnPredefinedCommentsChanged;
                }

                _predefinedCommentAssociations = value;
                _isCommentListOutdated = true;
                _predefinedCommentAssociations.CollectionChanged += OnPredefinedCommentsChanged;
                OnPropertyChanged("PredefinedCommentAssociations");
            }
        }

        /// <summary>
        /// The timestamp attributes carry OnInsert and OnUpdate options for the persistence layer;
        /// the setter itself only stores the value given.
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime? Created
        {
            get { return _created; }
            set
            {
                if (value.Equals(_created)) { return; }
                _created = value;
                OnPropertyChanged("Created");
            }
        }

        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime? Modified
        {
            get { return _modified; }
            set
            {
                if (value.Equals(_modified)) { return; }
                _modified = value;
                OnPropertyChanged("Modified");
            }
        }

        public AudiologyTestInformation AudiologyTestInformation
        {
            get { return _audiologyTestInformation; }
            set
            {
                if (Equals(value, _audiologyTestInformation)) { return; }
                _audiologyTestInformation = value;
                OnPropertyChanged("AudiologyTestInformation");
            }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Both source collections are assigned through their setters, so handlers are attached and
        /// the merged list starts out marked outdated; the first HasComments read then rebuilds it.
        /// Comments starts empty.
        /// </summary>
        protected TestInformationBase()
        {
            _commentListLocker = new object();

            PredefinedCommentAssociations = new ObservableCollection<PredefinedCommentAssociation>();
            FreeTextComments = new ObservableCollection<FreeTextComment>();
            Comments = new ObservableCollection<Comment>();
        }

        #endregion

        /// <summary>
        /// Reads or writes a property by name through NativePropertyHelper. An unknown name yields
        /// null on read and is ignored on write; null or empty names fail the Contract.Requires
        /// check.
        /// </summary>
        protected object this[string propertyName]
        {
            get
            {
                Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
                try
                {
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                    return null;
                }
            }
            set
            {
                Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
                // SetValue takes the target by ref, and this cannot be passed by ref, so a local
                // copy of the reference is passed.
                object tmp = this;
                try
                {
                    NativePropertyHelper.SetValue(propertyName, value, ref tmp);
                }
                catch (PropertyNotFoundException)
                {
                }
            }
        }

        #region IExchangeEntityData Members

        public abstract TestType TestType { get; }

        public abstract Guid DataExchangeEntitySignature { get; }

        /// <summary>
        /// Builds the exchange record keyed by DataExchangeEntitySignature and Id with the optional
        /// prefix. It hands over delegates over the name indexer, so the exchange side can read and
        /// write properties without knowing this type. A non-null parent is added to the new
        /// entity.
        /// </summary>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            var retVal = new DataExchangeEntity(DataExchangeEntitySignature, Id, entityPrefix,
                name => this[name],
                (name, value) => { this[name] = value; }
            );

            if (parent != null) { retVal.Add(parent); }

            return retVal;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Delegates to SerializationHelper, parameterized with DbColumnAttribute.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.Serialize<DbColumnAttribute>(info, context, this);
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Mirrors newly added free-text comments into Comments, appending them at the end rather
        /// than in CreationDate order; null items and items of another type are skipped. Only
        /// NewItems is read, so removals and resets leave Comments as it is. It then recomputes
        /// HasComments through its setter and raises its notification.
        /// </summary>
        private void OnFreeTextCommentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e == null) { return; }
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item == null) { continue; }
                    var ftcItem = item as FreeTextComment;
                    if (ftcItem != null) { this.Comments.Add(Comment.Create(ftcItem)); }
                }
            }
            HasComments = true;
            OnPropertyChanged("HasComments");
        }

        /// <summary>
        /// Same as OnFreeTextCommentsChanged, except that an association is mirrored only when its
        /// PredefinedComment is set.
        /// </summary>
        private void OnPredefinedCommentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e == null) { return; }
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item == null) { continue; }
                    var pcsItem = item as PredefinedCommentAssociation;
                    if (pcsItem != null && pcsItem.PredefinedComment != null )
                    {
                        this.Comments.Add(Comment.Create(pcsItem)); 
                    }
                }
            }
            HasComments = true;
            OnPropertyChanged("HasComments");
        }
        #endregion
    }
}

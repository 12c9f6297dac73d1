using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Login;
using QuareVel.Properties;
using QuareVel.Property;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The AudiologyTestInformation class represents the AudiologyTestInformation database table:
    /// the header of one test of a patient. The test's own data are stored by its test plug-in
    /// under <see cref="TestDetailId"/> (the detail's AudiologyTestId).
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Test {TestDetailId} {TestName} Patient {PatientId}")]
    [DataExchangeRecord]
    [DataContract]
    public class AudiologyTestInformation : IExchangeEntityData
    {
        /// <summary>
        /// Unique identifier for this type of entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("9D3E1B27-5C84-4A61-B0F5-2E7C6A9D4B13");

        #region Database columns

        /// <summary>
        /// Database column <c>TestDetailId</c>, the key; the test detail refers to it as its AudiologyTestId.
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid TestDetailId { get; set; }

        /// <summary>
        /// Database column <c>TestTypeSignature</c>, the signature of the test plug-in
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid TestTypeSignature { get; set; }

        /// <summary>
        /// The test plug-in's signature under the name the exports group tests by
        /// </summary>
        public Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Database column <c>PatientId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? PatientId { get; set; }

        /// <summary>
        /// Database column <c>TestType</c>, see <see cref="ETestType"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? TestType { get; set; }

        /// <summary>
        /// Database column <c>TestObject</c> (the ear), see <see cref="ETestObject"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? TestObject { get; set; }

        /// <summary>
        /// Database column <c>TestDate</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime? TestDate { get; set; }

        /// <summary>
        /// Database column <c>TestName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string TestName { get; set; }

        /// <summary>
        /// Database column <c>LeftEarTestResult</c>, see <see cref="ELeftEarTestResult"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? LeftEarTestResult { get; set; }

        /// <summary>
        /// Database column <c>RightEarTestResult</c>, see <see cref="ERightEarTestResult"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? RightEarTestResult { get; set; }

        /// <summary>
        /// Database column <c>Duration</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? Duration { get; set; }

        /// <summary>
        /// Database column <c>UserAccountId</c>, the examiner
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? UserAccountId { get; set; }

        /// <summary>
        /// Database column <c>UserName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string UserName { get; set; }

        /// <summary>
        /// Database column <c>FacilityId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? FacilityId { get; set; }

        /// <summary>
        /// Database column <c>FacilityLocationId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? FacilityLocationId { get; set; }

        /// <summary>
        /// Database column <c>InstrumentId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? InstrumentId { get; set; }

        /// <summary>
        /// Database column <c>TestPresetName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string TestPresetName { get; set; }

        /// <summary>
        /// Database column <c>SequenceId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? SequenceId { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Modified { get; set; }

        #endregion

        #region Typed views and helpers

        /// <summary>
        /// Typed view of <see cref="TestType"/>
        /// </summary>
        public TestType ETestType
        {
            get { return (TestType)(TestType ?? 0); }
            set { TestType = (int)value; }
        }

        /// <summary>
        /// Typed view of <see cref="TestObject"/>
        /// </summary>
        public TestObject ETestObject
        {
            get { return (TestObject)(TestObject ?? 0); }
            set { TestObject = (int)value; }
        }

        /// <summary>
        /// Typed view of <see cref="LeftEarTestResult"/>
        /// </summary>
        public AudiologyTestResult? ELeftEarTestResult
        {
            get { return LeftEarTestResult.HasValue ? (AudiologyTestResult)LeftEarTestResult.Value : (AudiologyTestResult?)null; }
            set { LeftEarTestResult = value.HasValue ? (int)value.Value : (int?)null; }
        }

        /// <summary>
        /// Typed view of <see cref="RightEarTestResult"/>
        /// </summary>
        public AudiologyTestResult? ERightEarTestResult
        {
            get { return RightEarTestResult.HasValue ? (AudiologyTestResult)RightEarTestResult.Value : (AudiologyTestResult?)null; }
            set { RightEarTestResult = value.HasValue ? (int)value.Value : (int?)null; }
        }

        /// <summary>
        /// The name of the test object (ear)
        /// </summary>
        public string TestObjectName
        {
            get { return ETestObject.ToString(); }
        }

        /// <summary>
        /// The name of the test detail, which is the test's name
        /// </summary>
        public string TestDetailName
        {
            get { return TestName; }
        }

        /// <summary>
        /// The login name of the examiner, resolved on every read; empty when it can't be resolved.
        /// </summary>
        public string Examiner
        {
            get
            {
                if (UserAccountId.HasValue && LoginManager.Instance.LoginVerifier != null)
                {
                    var userData = LoginManager.Instance.LoginVerifier.GetUserInformation(UserAccountId.Value);
                    if (userData != null)
                    {
                        return userData.LoginName;
                    }
                }

                return UserName ?? string.Empty;
            }
        }

        /// <summary>
        /// Same as <see cref="Examiner"/>, never null
        /// </summary>
        public string ExaminerOrEmpty
        {
            get { return Examiner ?? string.Empty; }
        }

        /// <summary>
        /// The picture of the test's result as the test list shows it: pass, refer or unknown. A
        /// test of both ears refers when one ear refers and passes when both pass.
        /// </summary>
        public Bitmap TestResultImage
        {
            get
            {
                var results = new[] { ELeftEarTestResult, ERightEarTestResult }.Where(r => r.HasValue).Select(r => (int)r.Value).ToList();
                if (results.Any(r => r == (int)AudiologyTestResult.Refer || r == (int)AudiologyTestResult.DiagnosticInvalidResponse || r == (int)AudiologyTestResult.HearingLossSevere))
                {
                    return AppResources.PATH_TestRefer;
                }

                return results.Any() && results.All(r => r == (int)AudiologyTestResult.Pass || r == (int)AudiologyTestResult.DiagnosticValidResponse || r == (int)AudiologyTestResult.HearingLossNormalHearing)
                    ? AppResources.PATH_TestPass
                    : AppResources.PATH_TestUnknownResult;
            }
        }

        /// <summary>
        /// The test detail loaded by its test plug-in; not stored
        /// </summary>
        public ITestInformation DetailInformation { get; set; }

        /// <summary>
        /// The file the test's detail report was printed to for data exchange; not stored
        /// </summary>
        public string DetailPrintFile { get; set; }

        #endregion

        #region Navigation

        /// <summary>
        /// The patient of the test
        /// </summary>
        public virtual Patient Patient { get; set; }

        #endregion

        #region Data exchange framework

        /// <summary>
        /// Gives the data exchange name-based access to the properties. An unknown name reads as
        /// null and a write to it is dropped.
        /// </summary>
        internal object this[string propertyName]
        {
            get
            {
                try
                {
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                }
                return null;
            }
            set
            {
                object instance = this;
                try
                {
                    NativePropertyHelper.SetValue(propertyName, value, ref instance);
                }
                catch (PropertyNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Returns the unique entity signature
        /// </summary>
        public Guid DataExchangeEntitySignature
        {
            get { return EntitySignature; }
        }

        /// <summary>
        /// Creates the data exchange entity of this test; a given parent is added to it.
        /// </summary>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            var entity = new DataExchangeEntity(EntitySignature, TestDetailId, entityPrefix, name => this[name], (name, value) => { this[name] = value; });
            if (parent != null)
            {
                entity.Add(parent);
            }

            return entity;
        }

        /// <summary>
        /// Information about the load process of an entity loaded for data exchange
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }

        #endregion
    }
}

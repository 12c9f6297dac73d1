using System;
using System.Diagnostics;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The OverallTestInformation class represents the OverallTestInformation database table: the best
    /// result of a patient per test type and test object, rebuilt by ApplicationModelContext.Save.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Overall {TestType} {TestObject}: {OverallTestResult}")]
    public class OverallTestInformation
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>PatientId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid PatientId { get; set; }

        /// <summary>
        /// Database column <c>TestType</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? TestType { get; set; }

        /// <summary>
        /// Database column <c>TestObject</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? TestObject { get; set; }

        /// <summary>
        /// Database column <c>OverallTestResult</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OverallTestResult { get; set; }

        /// <summary>
        /// Database column <c>ReferenceToTestId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? ReferenceToTestId { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }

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
        /// Typed view of <see cref="OverallTestResult"/>
        /// </summary>
        public AudiologyTestResult EOverallTestResult
        {
            get { return (AudiologyTestResult)(OverallTestResult ?? 0); }
            set { OverallTestResult = (int)value; }
        }

        /// <summary>
        /// The patient
        /// </summary>
        public virtual Patient Patient { get; set; }

        #endregion
    }
}

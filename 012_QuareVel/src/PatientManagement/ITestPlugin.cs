using System;
using System.Collections.Generic;
using QuareVel.AudiologyTest;
using QuareVel.InstrumentManagement;
using QuareVel.Plugin;
using QuareVel.Reporting;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// A test plug-in is identified by a Guid signature and by a TestType code. It lists the
    /// instruments it supports by their signatures.
    /// </summary>
    public interface IProvideTestPlugin : IPlugin
    {
        Guid TestTypeSignature { get; }

        TestType TestType { get; }

        IEnumerable<Guid> InstrumentSignatures { get; }

        /// <summary>
        /// Gets a entity based on the audiology test information of the patient.
        /// </summary>
        /// <param name="audiologyTestId">The <seealso cref="Guid"/> id of the audiology test information of the patient that is part of the foreign key to this entity.</param>
        ITestInformation GetTestInformation(Guid audiologyTestId);

        /// <summary>
        /// Batch form of GetTestInformation, returning information for many audiology test ids in
        /// one call.
        /// </summary>
        IEnumerable<ITestInformation> GetTestInformation(IEnumerable<Guid> audiologyTestInformationIds);

        void Delete(Guid audiologyTestId);

        /// <summary>
        /// The new reference id comes first, then the test id, so swapping the two Guids compiles
        /// but changes the wrong record.
        /// </summary>
        void ChangeReference(Guid newReferenceId, Guid audiologyTestId);

        /// <summary>
        /// Export the specific test data to a byte array.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns></returns>
        byte[] Export(ITestInformation testInformation);

        /// <summary>
        /// Batch form of Export, producing one byte array for the whole list.
        /// </summary>
        byte[] Export(IEnumerable<ITestInformation> testInformationList);
    }

    /// <summary>
    /// Interface for the test report injection in case
    /// the basic report needs to be extended by additional test specific details for print out
    /// in the test report modules.
    /// </summary>
    public interface IProvideTestReportType
    {
        /// <summary>
        /// Returns a Type rather than an instance, so the caller creates the report for the given
        /// category.
        /// </summary>
        Type GetTestReport(ReportCategory reportCategory);
    }

    /// <summary>
    /// Interface necessary if the subreport should have an direct access to the ancestor view model
    /// of the presetation or has specific properties.
    /// </summary>
    public interface ITestDetailSubReport
    {
        /// <summary>
        /// Nullable, so a subreport may exist without a test detail id.
        /// </summary>
        Guid? TestDetailId { get; }

        AudiologyTestInformation AudiologyTestInformation { get; }

        string PatientFullName { get; }

        ITestInformation TestDetailInformation { get; }

    }

    /// <summary>
    /// A named preset that belongs to one test service through TestServiceSignature.
    /// </summary>
    public interface ITestServicePreset
    {
        Guid Id { get; }

        string Name { get; }

        string Description { get; }

        Guid TestServiceSignature { get; }
    }
}

/*
 * Fetches test information by id, converts it to and from a byte array for tracking, and stores
 * entities, returning an int and an out message.
 */
using System;
using System.Collections.Generic;
using QuareVel.PatientManagement;

namespace QuareVel.PatientManagement
{
    public interface ISupportPatientTestTracking
    {
        IEnumerable<ITestInformation> GetEntities(IEnumerable<Guid> audiologyTestInformationIdList);

        byte[] TransformEntities(IEnumerable<ITestInformation> testInformationList);
        IEnumerable<ITestInformation> TransformEntities(byte[] trackingEntites);

        int StoreEntities(IEnumerable<ITestInformation> entities, out string message);
    }
}

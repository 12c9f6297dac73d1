/*
 * Finds which audiology tests of the given patients still need exporting through one data exchange
 * plugin. It loads each test's TestDetailId and Modified time from the application model. It then
 * looks up export records for those IDs in the data exchange context. A test is kept when it has
 * no such record or was modified after the matching record; errors are logged and rethrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;

using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Extensions;
using QuareVel.PersistenceLayer;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.Contracts.Services;

namespace QuareVel.DataExchange.Services
{
	public class GetNotExportedAudiologyTestInformationService : IProvideNotExportedAudiologyTestInformationService
	{
		#region ILogger members, constructors/destructors
			private readonly IApplicationModelContext _applicationModelContext;
			private readonly IDataExchangeContext _dataExchangeContext;
			private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

			/// <summary>Initializes a new instance of the <see cref="GetNotExportedAudiologyTestInformationService"/> class.</summary>
			/// <param name="applicationModelContext">The application model context.</param>
			/// <param name="dataExchangeContext">The data exchange context.</param>
			public GetNotExportedAudiologyTestInformationService(IApplicationModelContext applicationModelContext, IDataExchangeContext dataExchangeContext)
			{
				// Both contexts are required, so a null fails at construction rather than on the
				// first query.
				if (applicationModelContext == null)
				    throw new ArgumentNullException("applicationModelContext");
			    if (dataExchangeContext == null)
			        throw new ArgumentNullException("dataExchangeContext");

				_applicationModelContext = applicationModelContext;
				_dataExchangeContext = dataExchangeContext;
			}
		#endregion

		#region IProvideNotExportedAudiologyTestInformationService members
			/// <summary>Gets the tests.</summary>
			/// <param name="patientIds">The patient ids.</param>
			/// <param name="dataExchangeSignature">The data exchange signature.</param>
			/// <returns>HashSet{Guid}.</returns>
			public HashSet<Guid> Get(IEnumerable<Guid> patientIds, Guid dataExchangeSignature)
			{
				try
				{
					var result = new HashSet<Guid>();
					// Tests without a PatientId are skipped; patientIds must not be null because
					// it is enumerated inside the query.
					var availableTests = _applicationModelContext.AudiologyTestInformation.Where(at => at.PatientId != null && patientIds.Contains((Guid)at.PatientId));
					// ToList runs the test query once, and the later lookups work from this list.
					var availEntityTimes = availableTests.Select(at => new { at.TestDetailId, at.Modified }).ToList();
					if (availEntityTimes == null || !availEntityTimes.Any()) return result;

					var testIds = availEntityTimes.Select(apt => apt.TestDetailId);
					// Export records must match the test ID, the test entity signature, an Export
					// transmission and this plugin; they are ordered newest first so that
					// FirstOrDefault below takes the latest match.
					var entityTimes = _dataExchangeContext.DataExchangeEntities.Where(dee =>
						testIds.Contains(dee.ReferenceId) &&
						dee.EntitySignature == AudiologyTestInformation.EntitySignature &&
						dee.DataExchangeTransmission != null && dee.DataExchangeTransmission.DataExchangeType == (short)DataExchangeType.Export &&
						dee.DataExchangeTransmission.DataExchangePluginId == dataExchangeSignature).Select(dee => new { dee.ReferenceId, dee.Modified }).OrderByDescending(dee => dee.Modified).DistinctBy(dee => dee.ReferenceId);
					foreach (var test in availEntityTimes)
					{
						if (test == null) continue;
						var existTest = entityTimes.FirstOrDefault(a => a.ReferenceId == test.TestDetailId);
						if (existTest != null)
						{
							// Example: a test modified at 10:05 with its last export at 10:00
							// compares positive and is added, while an equal or older time skips
							// it; a test with no Modified value but with an export record is still
							// added.
							if (test.Modified != null && DateTime.Compare((DateTime) test.Modified, existTest.Modified) <= 0) continue;
						}
						// The HashSet collapses duplicate TestDetailIds into one entry.
						result.Add(test.TestDetailId);
					}
					return result;
				}
				catch (System.Exception ex)
				{
					Logger.Error(ex, "Failure while getting unexported tests for patient IDs");
					throw;
				}
			}
		#endregion
	}
}

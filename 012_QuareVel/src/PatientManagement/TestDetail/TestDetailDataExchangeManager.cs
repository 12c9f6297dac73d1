/*
 * Moves test records of one entity type between a repository and a byte array, in both directions.
 * For export, GetTestInformation selects records by their AudiologyTestId and the first
 * TransformTestInformation overload serializes them with DataContractSerializer. For import, the
 * byte-array overload deserializes a blob and StoreTestInformation adds each record whose Id is
 * not stored yet. Both overloads build the serializer with the same settings, so a blob can only
 * be read back as a list of the same TEntity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using QuareVel.DataPersistence;
using QuareVel.Logging;

namespace QuareVel.PatientManagement.TestDetail
{
    /// <summary>
    /// Only items of type TEntity are handled; other ITestInformation items in a mixed list are
    /// filtered out with OfType.
    /// </summary>
    public class TestDetailDataExchangeManager<TEntity, TRepository> 
        where TEntity : class, ITestInformation
        where TRepository : class, IRepository<TEntity>
    {
        private readonly ILogger _logger;

        private readonly TRepository _dataRepository;


        public TestDetailDataExchangeManager(TRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");

            _logger = LogFactory.Instance.Create(Log.DataExchange);

            _dataRepository = repository;
        }

        public IEnumerable<ITestInformation> GetTestInformation(IEnumerable<Guid> testInformationIds)
        {
            try
            {
                var testInformation = new List<TEntity>();
                // A null or empty Id set returns an empty list without querying the repository.
                if (testInformationIds == null || !testInformationIds.Any())
                    return testInformation;

                _logger.Debug("Collecting test information of type {0} for export.", typeof(TEntity));

                // Matches on AudiologyTestId, not on the record's own Id.
                testInformation = _dataRepository.Query(p => testInformationIds.Contains(p.AudiologyTestId)).ToList();

                _logger.Debug("Found {0} test information of typoe {1} for export.", testInformation.Count, typeof(TEntity));

                return testInformation;
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc, "Failure while loading test information of type {0} for export.", 
                                typeof(TEntity));
                throw;
            }
        }

        /// <summary>
        /// Returns the number of records actually added. That is 0 for null or empty input, and 0
        /// when no item is a TEntity.
        /// </summary>
        public int StoreTestInformation(IEnumerable<ITestInformation> testInformation)
        {
            try
            {
                if (testInformation == null || !testInformation.Any())
                    return 0;

                var testInfoList = testInformation.OfType<TEntity>().ToList();
                if (testInfoList == null || !testInfoList.Any())
                    return 0;

                _logger.Debug("Importing test information of type {0}.", typeof (TEntity));

                var importedCount = 0;
                foreach (var test in testInfoList)
                {
                    // One query per record; records already stored under the same Id are skipped.
                    // So importing the same blob a second time adds 0.
                    var storedTestInfo = _dataRepository.Query(t => t.Id == test.Id).FirstOrDefault();
                    if (storedTestInfo == null)
                    {
                        _dataRepository.Add(test);
                        importedCount++;
                    }
                }

                _logger.Debug("Imported {0} test information of type {1}.", importedCount, typeof(TEntity));

                return importedCount;
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc, "Failure while importing test inforamtion of type {0}.", typeof(TEntity));
                throw;
            }
        } 

        /// <summary>
        /// Returns an empty array when the list holds no TEntity items. A null list makes OfType
        /// throw ArgumentNullException before the try block.
        /// </summary>
        public static byte[] TransformTestInformation(IEnumerable<ITestInformation> testInformationList)
        {
            var testInformation = testInformationList.OfType<TEntity>().ToList();

            try
            {
                var blob = new Byte[0];
                if ((testInformation != null) && (testInformation.Count > 0))
                {
                    // Arguments are: no known types, at most int.MaxValue objects, extension data
                    // kept, object references preserved, no surrogate. Preserving references
                    // writes shared objects once with ids, so the reader must use the same
                    // setting.
                    var serializer = new DataContractSerializer(typeof(List<TEntity>), null, int.MaxValue, false, true, null);
                    var stream = new MemoryStream();
                    serializer.WriteObject(stream, testInformation);
                    blob = stream.ToArray();
                }

                return blob;
            }
            catch (System.Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// A null or empty blob returns an empty list. Deserialized data that is not a
        /// List&lt;TEntity&gt; also leaves the result as an empty list.
        /// </summary>
        public static IEnumerable<ITestInformation> TransformTestInformation(byte[] blob)
        {
            var testInformation = new List<TEntity>();
            if (blob == null || !blob.Any())
                return testInformation;

            try
            {
                var serializer = new DataContractSerializer(typeof(List<TEntity>), null, int.MaxValue, false, true, null);
                var stream = new MemoryStream(blob);
                object result = serializer.ReadObject(stream);
                if (result != null && result is List<TEntity>)
                    testInformation = result as List<TEntity>;
            }
            catch (System.Exception)
            {
                throw;
            }

            return testInformation;
        }

    }
}

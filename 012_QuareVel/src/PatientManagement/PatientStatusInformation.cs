using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;

namespace QuareVel.PatientManagement {
    /// <summary>
    /// The PatientStatusInformation class represents the PatientStatusInformation database table.
    /// </summary>    
    public class PatientStatusInformation {
        /// <summary>
        /// The unique identifier of the entity
        /// </summary>
        public static readonly Guid EntitySignature = Signatures.RecordPatientStatusInformation;

        /// <summary>
        /// Filled lazily on first read of TestReferenceIdList and never rebuilt afterwards.
        /// </summary>
        private List<Guid> _testReferenceIdList;

        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>PatientId</c>
        /// </summary>
        public virtual Guid PatientId { get; set; }

        /// <summary>
        /// Database column <c>FacilityId</c>
        /// </summary>
        public virtual Guid? FacilityId { get; set; }

        /// <summary>
        /// Database column <c>UserAccountId</c>
        /// </summary>
        public virtual Guid? UserAccountId { get; set; }

        /// <summary>
        /// Database column <c>UserName</c>
        /// </summary>
        public virtual string UserName { get; set; }

        /// <summary>
        /// Database column <c>Role</c>
        /// </summary>
        public virtual int? Role { get; set; }
        
        /// <summary>
        /// Database column <c>RoleName</c>
        /// </summary>
        public virtual string RoleName { get; set; }

        /// <summary>
        /// Database column <c>Attendance</c>
        /// </summary>
        public virtual int? Attendance { get; set; }

        /// <summary>
        /// Database column <c>Reassessment</c>
        /// </summary>
        public virtual int? Reassessment { get; set; }

        /// <summary>
        /// Database column <c>ResultLeftEar</c>
        /// </summary>
        public virtual int? ResultLeftEar { get; set; }

        /// <summary>
        /// Database column <c>ResultRightEar</c>
        /// </summary>
        public virtual int? ResultRightEar { get; set; }

        /// <summary>
        /// Database column <c>IcdCodeLeftEar</c>
        /// </summary>
        public virtual string IcdCodeLeftEar { get; set; }

        /// <summary>
        /// Database column <c>IcdCodeRightEar</c>
        /// </summary>
        public virtual string IcdCodeRightEar { get; set; }

        /// <summary>
        /// Database column <c>Comment</c>
        /// </summary>
        public virtual string Comment { get; set; }


        /// <summary>
        /// Database column <c>TestReferences</c>.
        /// </summary>
        public virtual byte[] TestReferences { get; set; }

        /// <summary>
        /// Database column <c>StatusCreationDate</c>.
        /// </summary>
        public virtual DateTime? StatusCreationDate { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Gets the set of test reference ids.
        /// Each ID is represented as 16-byte sequence. The byte array <see cref="TestReferences"/> is simply concatenation of these sequences.
        /// </summary>
        public IEnumerable<Guid> TestReferenceIdList {
            get {
                // The list is built once; changing TestReferences after the first read is not
                // reflected here.
                if (_testReferenceIdList == null) {
                    _testReferenceIdList = new List<Guid>();
                    // A null or empty byte array yields an empty list, not null.
                    if (TestReferences != null && TestReferences.Any()) {
                        // Each 16-byte block becomes one Guid, e.g. 48 bytes give three ids. A
                        // length that is not a multiple of 16 makes Array.Copy throw on the last
                        // partial block.
                        for (int i = 0; i < TestReferences.Length; i += 16) {
                            var guidBytes = new byte[16];
                            Array.Copy(TestReferences, i, guidBytes, 0, 16);
                            // The Guid(byte[]) constructor uses the framework's mixed-endian byte
                            // layout, so the stored bytes must have been produced by
                            // Guid.ToByteArray.
                            _testReferenceIdList.Add(new Guid(guidBytes));
                        }
                    }
                }

                return _testReferenceIdList;
            }
        }

        #endregion Database columns

        #region Navigation Properties

        /// <summary>
        /// Navigation property to related entity <see cref="Patient"/>.
        /// </summary>
        public virtual Patient Patient { get; set; }

        #endregion Navigation Properties                
    }
}

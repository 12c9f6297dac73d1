/*
 * Describes one audiology test record that can be exchanged and that raises property change
 * notifications. It links to its parent audiology test and patient, and carries result, timing,
 * operator, probe, transducer, instrument, facility and location data, along with its comments.
 */
using QuareVel.DataExchange;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using QuareVel.AudiologyTest;
using QuareVel.InstrumentManagement;

namespace QuareVel.PatientManagement
{
    public interface ITestInformation : IExchangeEntityData, INotifyPropertyChanged
    {
        AudiologyTestInformation AudiologyTestInformation { get; set; }
        Guid AudiologyTestId { get; set; }

        Guid? PatientId { get; set; }

        /// <summary>
        /// This signature has only a getter, so it is fixed by the implementing type rather than
        /// set by callers.
        /// </summary>
        Guid DetailTestTypeSignature { get; }

        Guid Id { get; set; }

        /// <summary>
        /// Ear and TestResult are plain nullable ints rather than enums, so null means no value was
        /// recorded.
        /// </summary>
        int? Ear { get; set; }

        Guid? BinauralTestInformationId { get; set; }

        int? TestResult { get; set; }

        int? Version { get; set; }

        DateTime? TestTimeStamp { get; set; }

        int? Duration { get; set; }

        string TestName { get; set; }

        Guid? UserAccountId { get; set; }

        string UserName { get; set; }

        long? ProbeSerialNumber { get; set; }

        int? ProbeType { get; set; }

        int? ProbeCounter { get; set; }

        DateTime? ProbeCalibrationDate { get; set; }

        long[] TransducerSerialNumberList { get; set; }

        int[] TransducerTypeList { get; set; }

        string TransducerSerialsListAsString { get; }

        long? InstrumentSerialNumber { get; set; }

        int? FirmwareVersion { get; set; }

        /// <summary>
        /// HasComments and Comments are read-only, while the free text and predefined comment
        /// collections can be replaced whole through their setters.
        /// </summary>
        bool HasComments { get; }

        ObservableCollection<Comment> Comments { get; }

        ObservableCollection<FreeTextComment> FreeTextComments { get; set; }

        ObservableCollection<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }

        Guid? FacilityId { get; set; }

        Guid? LocationId { get; set; }

        /// <summary>
        /// TestType can only be read, while TestTypeCode is a settable nullable int.
        /// </summary>
        TestType TestType { get; }

        int? TestTypeCode { get; set; }

        Guid? SequenceId { get; set; }

        string TestPresetName { get; set; }
    }
}

/*
 * Turns a flat integer array of firmware data into ABR norm-area sets for one patient type and one
 * stimulus type, with one set for each transducer. CreateFromFirmwareBlob walks the fixed
 * transducer list and hands each transducer a 48-int block at the next offset. Private helpers
 * then check the combination, look up a fixed Guid for it in a static table, and build a display
 * name from resource strings. Sets for any patient other than Adult are flagged experimental,
 * which also appends an "estimated" suffix to the name. Each block is split into eight 6-int rows,
 * one per stimulus level from 80 down to 10, and each row gives average/deviation entries for
 * waves 1, 3 and 5. The Guid table and the transducer list are built once, when the type is
 * initialized, and are only read after that.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;
using QuareVel.Properties;
using QuareVel.UserInterface.Formatter;

namespace QuareVel.Abr.Service
{
    /// <summary>
    /// Stateless static service: all it holds is the read-only Guid table and transducer list, so
    /// calls share no changing state and need no particular order.
    /// </summary>
    public static class CreateNormAreaSetsByFirmwareDataService
    {
        /// <summary>
        /// Creates the norm area from firmware blob.
        /// </summary>
        /// <param name="patientType">Type of the patient.</param>
        /// <param name="stimulusType">Type of the stimulus.</param>
        /// <param name="firmwareImageRawData">The firmware image raw data.</param>
        public static List<NormAreaSet> CreateFromFirmwareBlob(NormAreaPatientType patientType, AbrStimulusType stimulusType, int[] firmwareImageRawData)
        {
            // Filled in transducer-list order, so the index of a set in the result matches the
            // position of its block in the firmware data.
            var normAreaSetList = new List<NormAreaSet>();

            // Start of the current transducer's block inside firmwareImageRawData, counted in
            // ints, not bytes.
            int firmwareDataOffset = 0;
            // Four passes, one per transducer. The patient and stimulus values never change
            // between passes, so if either is unsupported the first pass throws before any data is
            // read, and no partial list is returned.
            foreach (var transducerType in TransducerTypeList)
            {
                // The result can be null when no Guid is registered for the combination. That null
                // is still added, which keeps the list at one slot per transducer.
                var normAreaSet = CreateNormAreaFromFirmwareBlob(patientType, stimulusType, transducerType, firmwareImageRawData, firmwareDataOffset);
                // No filtering or de-duplication happens here: each pass adds exactly one element,
                // null or not.
                normAreaSetList.Add(normAreaSet);

                // Moves to the next transducer block. With four transducers the offsets are 0, 48,
                // 96 and 144, so the array must hold at least 192 ints. A shorter array makes
                // indexing in the row loop throw IndexOutOfRangeException partway through.
                firmwareDataOffset += FirmwareDataPerTransducerTypeCount;
            }

            // Holds one entry per element of TransducerTypeList, in the same order.
            return normAreaSetList;
        }

        #region Private Members
        /// <summary>
        /// Ints per transducer block. It must stay equal to the 6 × 8 = 48 that the builder
        /// computes as firmwareDataPerTransducer. This constant moves the offset between blocks,
        /// while the builder reads its own count, so a mismatch would make blocks overlap or skip
        /// data.
        /// </summary>
        private const int FirmwareDataPerTransducerTypeCount = 48;
        /// <summary>
        /// Static initializers run in the order they are declared, so this runs while
        /// TransducerTypeList is still null. InitializeNormAreaGuids must therefore not read that
        /// list.
        /// </summary>
        private static readonly NormAreaMap NormAreaGuids = InitializeNormAreaGuids();
        /// <summary>
        /// The order here is the order of the transducer blocks in the firmware data, and also the
        /// order of the sets returned. Headphone reads from offset 0, InsertEarPhone from 48,
        /// EarProbe from 96 and BoneConductor from 144. Membership in this list is also
        /// what IsSupported(GenericTransducerType) checks.
        /// </summary>
        private static readonly IReadOnlyList<GenericTransducerType> TransducerTypeList = new List<GenericTransducerType>
            {
                GenericTransducerType.Headphone,
                GenericTransducerType.InsertEarPhone,
                GenericTransducerType.EarProbe,
                GenericTransducerType.BoneConductor
            };

        /// <summary>
        /// Validates one patient/stimulus/transducer combination, finds its Guid and delegates to
        /// the builder overload. It returns null when the map has no entry for the key.
        /// </summary>
        private static NormAreaSet CreateNormAreaFromFirmwareBlob(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType, int[] firmwareImageRawData, int offset)
        {
            // Stays null unless the Guid lookup succeeds. That is the only path that leaves this
            // method with a null.
            NormAreaSet normAreaSet = null;
            // Any unsupported value throws instead of returning null, so the caller cannot tell
            // "unsupported" apart from "not in the map" by the result alone. When called from
            // CreateFromFirmwareBlob the transducer always comes from TransducerTypeList, so only
            // the patient or stimulus check can fail.
            if (!IsSupported(patientType) || !IsSupported(stimulusType) || !IsSupported(transducerType))
            {
                // The message names all three values, which helps identify which combination was
                // rejected.
                throw new ArgumentOutOfRangeException(String.Format("Unsupported combination: patientType {0}, stimulusType {1}, transducerTypeName {2}", patientType, stimulusType, transducerType));
            }

            // Key made of all three enum values. A Guid identifies one exact
            // patient/stimulus/transducer triple.
            var combinationKey = new CombinationKey(patientType, stimulusType, transducerType);

            // Filled by TryGetValue. It is only read when that call returns true.
            Guid normAreaGuid;
            // A failed lookup skips building and leaves the set null. No exception is raised for a
            // missing Guid.
            if (NormAreaGuids.TryGetValue(combinationKey, out normAreaGuid))
            {
                // The check above has already passed, so only the patient clause can change the
                // outcome here: Adult gives false, and every other accepted patient, None
                // included, gives true.
                var normAreaIsExperimental = IsNormAreaExperimental(patientType, stimulusType, transducerType);
                // For example, Adult with Headphone gives "<adult text> [<stimulus text>]
                // <headphone text>", built from resource strings and the enum formatter.
                var normAreaDetailName = GetNormAreaDetailName(patientType, stimulusType, transducerType);

                // Calls the builder overload, which takes the Guid first. Note that transducerType
                // comes before stimulusType in this overload, the reverse of the order in this
                // method's own signature.
                normAreaSet = CreateNormAreaFromFirmwareBlob(normAreaGuid, normAreaDetailName, patientType, transducerType, stimulusType, normAreaIsExperimental,
                    firmwareImageRawData, offset);
            }

            return normAreaSet;
        }

        /// <summary>
        /// Accepts exactly six patient values, None among them. Each of these has its own rows in
        /// the Guid table. Any other value makes the combination unsupported.
        /// </summary>
        private static bool IsSupported(NormAreaPatientType patientType)
        {
            // A plain equality chain rather than a set, so adding a patient type means editing
            // this list, GetPatientTypeName and the Guid table.
            var result = patientType == NormAreaPatientType.NewBorn
                         || patientType == NormAreaPatientType.Child2Month
                         || patientType == NormAreaPatientType.Child6Month
                         || patientType == NormAreaPatientType.Child12Month
                         || patientType == NormAreaPatientType.Adult
                         || patientType == NormAreaPatientType.None;

            return result;
        }

        /// <summary>
        /// Accepts twelve stimulus values. Each has one AddEntries row for each of the six accepted
        /// patient types.
        /// </summary>
        private static bool IsSupported(AbrStimulusType stimulusType)
        {
            // The order here does not matter. It is only a membership test, unlike
            // TransducerTypeList, where order sets the firmware offsets.
            var result = stimulusType == AbrStimulusType.Click
                         || stimulusType == AbrStimulusType.Chirp
                         || stimulusType == AbrStimulusType.ToneBurst1000
                         || stimulusType == AbrStimulusType.ToneBurst2000
                         || stimulusType == AbrStimulusType.ToneBurst4000
                         || stimulusType == AbrStimulusType.ToneBurst500
                         || stimulusType == AbrStimulusType.ToneBurst750
                         || stimulusType == AbrStimulusType.ToneBurst1500
                         || stimulusType == AbrStimulusType.ToneBurst3000
                         || stimulusType == AbrStimulusType.HiChirp
                         || stimulusType == AbrStimulusType.LoChirp
                         || stimulusType == AbrStimulusType.MidChirp;

            return result;
        }

        /// <summary>
        /// Checks membership in TransducerTypeList, so a transducer is supported exactly when it is
        /// iterated. Adding one would also need its own firmware block and four-plus Guid rows in
        /// the table.
        /// </summary>
        private static bool IsSupported(GenericTransducerType transducerType)
        {
            // A linear search over four entries, done on every call.
            var isSupported = TransducerTypeList.Contains(transducerType);
            return isSupported;
        }

        /// <summary>
        /// Decides whether a set is labelled experimental. The result feeds both the IsExperimental
        /// property and the name suffix in the builder.
        /// </summary>
        private static bool IsNormAreaExperimental(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType)
        {
            // True when the patient is not Adult, or when the stimulus or transducer is
            // unsupported. Called after validation, as it is here, the last two clauses are always
            // false.
            var isExperimental = !NormAreaPatientType.Adult.Equals(patientType) || !IsSupported(stimulusType) || !IsSupported(transducerType);
            return isExperimental;
        }

        /// <summary>
        /// Builds the base display name before any experimental suffix is added.
        /// </summary>
        private static string GetNormAreaDetailName(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType)
        {
            // For None, or any patient without a case in the switch, this is String.Empty, so the
            // name has no patient text before the bracket.
            var patientTypeName = GetPatientTypeName(patientType);
            var stimulusTypeName = GetStimulusTypeName(stimulusType);
            var transducerTypeName = GetTransducerTypeName(transducerType);

            // Format is "patient [stimulus] transducer", with single spaces. The stimulus is
            // always inside square brackets.
            var detailName = String.Format("{0} [{1}] {2}", patientTypeName, stimulusTypeName, transducerTypeName);

            return detailName;
        }

        /// <summary>
        /// Public, so callers outside this class can reuse the same patient captions. Unlike the
        /// transducer lookup, it has no default branch, which the initial value covers.
        /// </summary>
        public static string GetPatientTypeName(NormAreaPatientType patientType)
        {
            // Starting value. It is kept for None and for any patient value with no case below.
            var patientTypeName = String.Empty;
            // Each case maps one patient enum value to its resource string. None is deliberately
            // absent and falls through to the empty starting value.
            switch (patientType)
            {
                case NormAreaPatientType.Adult:
                    patientTypeName = AppResources.NormAreaFactory_PatientType_Adult;
                    break;
                case NormAreaPatientType.NewBorn:
                    patientTypeName = AppResources.NormAreaFactory_PatientType_NewBorn;
                    break;
                case NormAreaPatientType.Child2Month:
                    patientTypeName = AppResources.NormAreaFactory_PatientType_Child2Month;
                    break;
                case NormAreaPatientType.Child6Month:
                    patientTypeName = AppResources.NormAreaFactory_PatientType_Child6Month;
                    break;
                case NormAreaPatientType.Child12Month:
                    patientTypeName = AppResources.NormAreaFactory_PatientType_12Month;
                    break;
            }

            return patientTypeName;
        }

        /// <summary>
        /// Wraps the shared enum formatter so the stimulus part of the name is produced the same
        /// way as other enum text.
        /// </summary>
        private static string GetStimulusTypeName(AbrStimulusType stimulusType)
        {
            // The second argument is passed as null. Whatever text EnumFormatter.Format returns
            // for the stimulus value is placed inside the brackets.
            var stimulusTypeName = EnumFormatter.Format(stimulusType, null);
            return stimulusTypeName;
        }

        /// <summary>
        /// Maps each of the four listed transducers to its resource caption. Any other value gets
        /// an empty string, though this class's own flow never reaches that case, because
        /// unsupported transducers are rejected first.
        /// </summary>
        private static string GetTransducerTypeName(GenericTransducerType transducerType)
        {
            // Assigned on every switch path, default included, so no starting value is needed.
            string transducerTypeName;

            switch (transducerType)
            {
                case GenericTransducerType.Headphone:
                    transducerTypeName = AppResources.NormAreaFactory_TransducerType_Headphone;
                    break;
                case GenericTransducerType.InsertEarPhone:
                    transducerTypeName = AppResources.NormAreaFactory_TransducerType_InsertEarPhone;
                    break;
                case GenericTransducerType.EarProbe:
                    transducerTypeName = AppResources.NormAreaFactory_TransducerType_InsertEarProbe;
                    break;
                case GenericTransducerType.BoneConductor:
                    transducerTypeName = AppResources.NormAreaFactory_TransducerType_Bone;
                    break;
                // Reached only by values outside the four cases. It gives an empty transducer part
                // in the name instead of throwing.
                default:
                    transducerTypeName = String.Empty;
                    break;
            }

            return transducerTypeName;
        }

        /// <summary>
        /// Builds one NormAreaSet from a single 48-int transducer block starting at offset. The set
        /// gets 24 entities: 8 stimulus levels × 3 waves.
        /// </summary>
        private static NormAreaSet CreateNormAreaFromFirmwareBlob(Guid id, string name, NormAreaPatientType patientType, GenericTransducerType transducerType, AbrStimulusType stimulusType, bool isExperimental, int[] firmwareRawData, int offset)
        {
            // The name must be non-empty. Names built by GetNormAreaDetailName always contain the
            // brackets and spaces, so they pass even when the patient or transducer part is empty.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(name));
            // Rejects an empty array. That does not by itself ensure the 48 ints the loop reads.
            Contract.Requires<ArgumentNullException>(firmwareRawData.Length > 0);
            // Allows offset up to the array length. The loop still needs offset + 48 ints to be
            // present, or indexing throws IndexOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(offset <= firmwareRawData.Length);

            // Experimental sets get a space and the estimated resource text after the name. Other
            // sets keep the name as it is, since "{0}" only copies it.
            var nameFmt = isExperimental ? String.Format("{0} {1}", name, AppResources.NormAreaFactory_NormArea_Estimated) : String.Format("{0}", name);

            // The Guid and the final name go to the constructor. The object initializer sets the
            // metadata before any entities are added.
            var normArea = new NormAreaSet(id, nameFmt)
            {
                GenericTransducerType = transducerType,
                PatientType = patientType,
                StimulusType = stimulusType,
                IsExperimental = isExperimental
            };

            // The eight stimulus levels, in the order their rows appear in a block: row 0 is level
            // 80 and row 7 is level 10. Reordering this array would attach data to the wrong
            // levels.
            var firmwareStimulusList = new[] { 80, 70, 60, 50, 40, 30, 20, 10 };
            // Six ints per row (average and deviation for three waves) times eight levels gives
            // 48. It must match FirmwareDataPerTransducerTypeCount.
            var firmwareDataPerTransducer = 6 * firmwareStimulusList.Length;

            // Row counter. It moves once per 6-int row and selects the stimulus level for that
            // row.
            var firmwareStimulusIdx = 0;
            // Runs eight times, stepping by 6. With offset 48 (the second transducer), idx takes
            // the values 48, 54, … 90. The last row reads raw[90] through raw[95] for level 10.
            for (int idx = offset; idx < offset + firmwareDataPerTransducer; idx = idx + 6)
            {
                // Wave 1 takes the first pair of the row. For idx = 48 at level 80, the average is
                // raw[48] and the deviation is raw[49].
                normArea.Add(new NormAreaEntity { WaveNumber = 1, StimulusLevel = firmwareStimulusList[firmwareStimulusIdx], Average = firmwareRawData[idx], Deviation = firmwareRawData[idx + 1] });
                // Wave 3 takes the second pair, raw[idx + 2] and raw[idx + 3], at the same
                // stimulus level.
                normArea.Add(new NormAreaEntity { WaveNumber = 3, StimulusLevel = firmwareStimulusList[firmwareStimulusIdx], Average = firmwareRawData[idx + 2], Deviation = firmwareRawData[idx + 3] });
                // Wave 5 takes the third pair, raw[idx + 4] and raw[idx + 5]. This uses the whole
                // 6-int row before idx moves on.
                normArea.Add(new NormAreaEntity { WaveNumber = 5, StimulusLevel = firmwareStimulusList[firmwareStimulusIdx], Average = firmwareRawData[idx + 4], Deviation = firmwareRawData[idx + 5] });

                // Kept in step with idx: after eight rows it reaches 8 just as the loop ends, so
                // firmwareStimulusList is never indexed past its end.
                firmwareStimulusIdx += 1;
            }

            // Returns the set with 24 entities, ordered by stimulus level from 80 down and, within
            // each level, waves 1, 3 and 5.
            return normArea;
        }

        #region HardCoded Guids
        /// <summary>
        /// Builds the fixed table of Guids, one call per patient/stimulus pair. There are 72 rows:
        /// six patient types times twelve stimulus types, each supplying four Guids.
        /// </summary>
        private static NormAreaMap InitializeNormAreaGuids()
        {
            // Each AddEntries call returns the map, which lets the rows chain. Every
            // patient/stimulus pair accepted by the two IsSupported overloads has exactly one row
            // here, so adding a supported value needs a new row. Each Guid stays bound to its
            // combination across runs.
            return new NormAreaMap()
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.Click,
         new Guid("348419A3-1569-462B-BD3A-1162E8752DBB"), // Headphone
         new Guid("5857DC30-431C-4515-9C5E-A8FD72C6BA9A"), // InsertEarPhone
         new Guid("C9A69E71-516D-4A51-96C3-3562666E78C7"), // EarProbe
         new Guid("F684BC47-D9E4-4BCF-83EF-9C1C9674C145")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.Chirp,
         new Guid("38CDA774-06C0-40E1-B3D2-86E0FB1E6E87"), // Headphone
         new Guid("5489EDDF-82BB-46EE-832C-EB0FCD477B42"), // InsertEarPhone
         new Guid("09AF39B5-C84D-42EF-ABB5-7DAB4B9BD020"), // EarProbe
         new Guid("0A3F8BB8-CE05-4E7D-B7E8-39C13A6B3831")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst1000,
         new Guid("E8D97716-F6B1-47DD-96E4-8B4E2ECBFC01"), // Headphone
         new Guid("4AC7EB51-520C-4D1A-8EB1-9B561C449CB6"), // InsertEarPhone
         new Guid("C4157739-070D-4C9A-9EE6-6F2951FC54A8"), // EarProbe
         new Guid("D74AF0B3-0440-48CB-9B99-790D27D6D368")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst2000,
         new Guid("C94F06A4-B07F-47F9-AA8F-1ACD6A84CAA7"), // Headphone
         new Guid("DBE1791C-8AAA-4CE8-96CB-1B80A3C7129F"), // InsertEarPhone
         new Guid("1055C4F3-1FB8-4C59-878F-F9079B108CF3"), // EarProbe
         new Guid("C6352034-390D-47C3-B779-31E1605E595F")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst4000,
         new Guid("744B0425-8FB6-4DF0-881F-59C1A279DA16"), // Headphone
         new Guid("E4797A8F-7FF8-4424-BA9F-24865FBD87EC"), // InsertEarPhone
         new Guid("685B5715-1273-4CE6-BCE2-E3DB62A6EF16"), // EarProbe
         new Guid("F5175EAD-9E08-478D-A199-9ACD11D47F21")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst500,
         new Guid("2741D35F-5325-4DB9-9145-4F5F5B6DD64F"), // Headphone
         new Guid("0487A7EC-0E49-422A-BBF6-6FE9C67D41F0"), // InsertEarPhone
         new Guid("AA105646-54D9-4C24-A8AF-A284278A7E9F"), // EarProbe
         new Guid("5AB111C2-2307-416A-ABBB-7DEC4FC588E8")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst750,
         new Guid("114D71C0-2ECA-42D1-8C2E-D45EFFC5F559"), // Headphone
         new Guid("ECD0E901-B6F3-4E4E-AA92-224EF0D4EA4A"), // InsertEarPhone
         new Guid("27E94670-0656-43A8-B9CC-FEE9C2DF8438"), // EarProbe
         new Guid("764576C3-6A98-4779-A7EF-4E7B918B07D4")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst1500,
         new Guid("2F0FE8B5-9F0A-4102-B3B3-5469C2CE9AEF"), // Headphone
         new Guid("208D42A3-8CBA-4BC8-85EE-2801E2B29655"), // InsertEarPhone
         new Guid("8C14EE43-5293-4E7D-8043-E84D742C0343"), // EarProbe
         new Guid("81BAFB0E-8D9F-4F6E-A56D-856101A66087")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst3000,
         new Guid("95BE5F0E-724A-42EB-B365-BD91BB72A7A8"), // Headphone
         new Guid("EEC9FD84-33C2-41B8-BF85-0E9A3B84130A"), // InsertEarPhone
         new Guid("6A11909C-B7AD-4751-B4C2-A497E70D4254"), // EarProbe
         new Guid("4DA21D80-B440-4B34-B32B-5BD12FDECCD7")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.HiChirp,
         new Guid("0AC8549B-6DAB-492C-B5AE-165A4337F530"), // Headphone
         new Guid("D1E5290A-230E-4D0F-9A24-292CA84055C4"), // InsertEarPhone
         new Guid("0183E8D8-8B64-4A74-AA78-4FEACD459F45"), // EarProbe
         new Guid("A53C8A41-5D21-4650-862E-C3558B1C72EE")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.LoChirp,
         new Guid("06EA1170-6A74-4749-834B-1D108113D74A"), // Headphone
         new Guid("9C803725-D813-4EB3-B643-4FB6E115D70C"), // InsertEarPhone
         new Guid("12E08B53-92DC-440E-803B-2D60687A8FB0"), // EarProbe
         new Guid("63FEB1AE-E6AC-48C9-8DB0-D28F1E693F67")) // BoneConductor
     .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.MidChirp,
         new Guid("CB2299D4-2479-4D27-89AD-1A32D3EC5EBF"), // Headphone
         new Guid("5A06AA8B-852D-4699-9A3D-93C81B15ADE6"), // InsertEarPhone
         new Guid("7E9A4AA5-4A62-4407-B2CF-966D115FFC26"), // EarProbe
         new Guid("B61FC7D1-35C4-4F73-84E6-6E09C99DD153")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.Click,
         new Guid("F4CF2F0D-0347-45D7-BDCE-A5687E4F6536"), // Headphone
         new Guid("2A5CFDF8-61E0-4BAB-8737-3BB5D22237C3"), // InsertEarPhone
         new Guid("9E4C87C5-5369-4856-9309-FB895AE55D4F"), // EarProbe
         new Guid("E5896B8C-7B47-4BCC-BE58-48969528D071")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.Chirp,
         new Guid("07C44367-F115-4846-9E5B-A00CB5077821"), // Headphone
         new Guid("82162EF5-398C-4809-9D2A-D60E78EB38DA"), // InsertEarPhone
         new Guid("93DF6FC1-E309-4D7C-8C77-80D7AEAE94D9"), // EarProbe
         new Guid("E3386C49-105E-4901-A672-3C0D6E7E4882")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst1000,
         new Guid("BC305EBF-51E8-4E31-BF17-9FD89A8AE5F8"), // Headphone
         new Guid("96D86E79-C5FB-415F-A8D9-C58508FB2FE3"), // InsertEarPhone
         new Guid("6278C192-444F-402A-A4DD-EF18047F7F51"), // EarProbe
         new Guid("FAB7E70A-E130-46A7-97E4-0AF3800094E7")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst2000,
         new Guid("4942661C-91F1-4DC4-A8AD-7D18F445E433"), // Headphone
         new Guid("2DA93441-0F0B-40F5-8C06-0664F3E564A2"), // InsertEarPhone
         new Guid("043360AA-D6BA-4396-A18B-921A3DE3D61D"), // EarProbe
         new Guid("95A0F893-8755-4F3E-B078-94058BAA0151")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst4000,
         new Guid("E395B00D-2006-4A52-93F8-917F10645E82"), // Headphone
         new Guid("2BEE1131-DFC7-4E54-9EC0-B2B8DE78EA3B"), // InsertEarPhone
         new Guid("6419A2BD-95FE-4417-BA81-3F333625A8FD"), // EarProbe
         new Guid("149F756F-3096-4D16-8B81-FE3E7BD276D0")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst500,
         new Guid("6345370C-6D7C-470C-8006-3461E445EF07"), // Headphone
         new Guid("51B79425-C21F-43A9-BB19-53BB1B5081CA"), // InsertEarPhone
         new Guid("0630C73E-3663-4592-83FE-8A833E9C6F7B"), // EarProbe
         new Guid("35F9252F-94AE-427A-8B05-76818B7E849D")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst750,
         new Guid("C4A7C250-EBBF-4881-9A39-C2CCB8B27660"), // Headphone
         new Guid("22AA93D0-4C82-411A-B39E-B2039D45F099"), // InsertEarPhone
         new Guid("C0C6E83D-FAC6-460E-8AA4-D10A7CA37A18"), // EarProbe
         new Guid("DFF43D21-A070-4895-92E4-711BBA9357CB")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst1500,
         new Guid("4DEB64BB-0AA2-42F3-B4C9-49D2DAF07307"), // Headphone
         new Guid("89D64305-A826-44CC-AD43-497D37A65B10"), // InsertEarPhone
         new Guid("79B30F59-A677-4076-9A63-C1AC7091849B"), // EarProbe
         new Guid("645BB2B3-5EFC-4F20-9853-D48DE6B22C47")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst3000,
         new Guid("8BB154A5-465C-4DD7-8FB5-07756848C5AF"), // Headphone
         new Guid("D42CB6EE-AB70-44E6-A7D9-937622FD1E55"), // InsertEarPhone
         new Guid("A91ACDEE-BFC5-4FE6-8CAD-EF08ABC13E9C"), // EarProbe
         new Guid("FEBFAEEB-66D6-4FD2-8125-F71A1886796D")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.HiChirp,
         new Guid("DF9FEC05-2047-4BEE-89BC-CC5794327A4B"), // Headphone
         new Guid("C03901B4-4C19-4E98-BCD6-4BCCB828EE4E"), // InsertEarPhone
         new Guid("0E2556E2-0601-44C5-B704-DF409FCFD512"), // EarProbe
         new Guid("657DC8C0-E63E-4D88-90B8-6CE7217A14BE")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.LoChirp,
         new Guid("0794C75C-B597-4A76-9A29-67FB9B0D61BF"), // Headphone
         new Guid("70B558AB-C00B-43CA-98C6-5BCA12457A2D"), // InsertEarPhone
         new Guid("B018297D-5D98-4B0A-9F24-336FE517256F"), // EarProbe
         new Guid("6CF3CF2A-22C1-40EC-B540-207E67D39B97")) // BoneConductor
     .AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.MidChirp,
         new Guid("73878619-F1B2-40BF-A55E-366E9EA5A947"), // Headphone
         new Guid("C0DFD45C-2656-48B5-AC9E-8EEFA3EBE513"), // InsertEarPhone
         new Guid("5CBAF3B6-E2ED-4545-9E54-1E02FCDD6556"), // EarProbe
         new Guid("D01BA3D7-060F-4BD4-A027-5CB0E78B32ED")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.Click,
         new Guid("CF4B94F2-A6DA-4D24-BBA5-EBC9F84A4271"), // Headphone
         new Guid("0CF4B557-F1DE-41C5-B039-993ADA16414C"), // InsertEarPhone
         new Guid("04D00072-E88E-43A5-8626-00B1B4A52226"), // EarProbe
         new Guid("3DAC9EB7-909A-4045-B2B2-D91E9E5418F6")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.Chirp,
         new Guid("0804FA95-348C-4373-9880-CDEBFBDF18D5"), // Headphone
         new Guid("C8B04117-6F1B-4170-810B-C4792857BFC0"), // InsertEarPhone
         new Guid("927D9759-66F5-4AE4-BD0C-33190D205850"), // EarProbe
         new Guid("13BA5813-27C7-4834-9747-5F65481A3727")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst1000,
         new Guid("40BF9628-A217-4DA5-BE86-58B668230E5C"), // Headphone
         new Guid("673FDBB7-7EF1-44EF-B83B-082F6C150D53"), // InsertEarPhone
         new Guid("7AE604D9-DDED-487A-8EF8-CD40C3E0B7B5"), // EarProbe
         new Guid("AB7979C5-6C59-48B0-9A4A-2CAE7983E59B")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst2000,
         new Guid("A8351D7D-74A5-4943-BC20-AD137492CEEC"), // Headphone
         new Guid("83EDF05D-BCEA-4ECC-B8A0-0BF8989F564A"), // InsertEarPhone
         new Guid("4C011D3A-3F53-4252-8416-1BFB285E4BC4"), // EarProbe
         new Guid("FAAB123D-8BF3-4C26-AAD0-D11D0063155C")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst4000,
         new Guid("EDCAE726-A8C2-4391-BB8B-029B29A45677"), // Headphone
         new Guid("780D31EA-66A2-4D83-BFB5-C9C074DF913F"), // InsertEarPhone
         new Guid("C6AE2490-B1B6-457E-8E2A-F60A48E047FF"), // EarProbe
         new Guid("1FB94D64-8490-4F59-82B4-4593AD5D38F4")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst500,
         new Guid("EEB751A3-50F0-4CEE-8DB8-7C7DA465E027"), // Headphone
         new Guid("BF576DB9-0328-45C8-9DD4-1613681D18FB"), // InsertEarPhone
         new Guid("7A734044-5CFF-4C9A-8272-285D1ABAB2C6"), // EarProbe
         new Guid("C42ED6E6-8067-4747-8DE2-1CC01A6DD62F")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst750,
         new Guid("FD726740-24CA-4EBC-9098-7231E347CFD3"), // Headphone
         new Guid("9F4B3223-B598-405C-BCD4-E40FE9DFA2AD"), // InsertEarPhone
         new Guid("95F26521-C406-45F8-AA92-C32B736527D9"), // EarProbe
         new Guid("B933A101-128C-4CFE-A839-1B5A403B5FD3")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst1500,
         new Guid("2EB6179A-13D1-4B58-ABD7-9630B2825A6E"), // Headphone
         new Guid("B02DFA9A-9A5F-4880-AC46-DDEA708B55DE"), // InsertEarPhone
         new Guid("71C49A00-4365-4183-9E75-0BF68B35BF1F"), // EarProbe
         new Guid("CE0B5578-BE86-4E32-AD47-23254F9292CD")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst3000,
         new Guid("AB219117-C044-40EC-8AFD-C18CE5D7AC24"), // Headphone
         new Guid("F404DEA2-25D5-43AB-A252-1B9C5E7F903C"), // InsertEarPhone
         new Guid("2BCA251A-C906-4D1D-958B-8AEEDF5FE137"), // EarProbe
         new Guid("0566C07F-53CD-4B46-8C05-D43CF509A3A3")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.HiChirp,
         new Guid("DEB88798-59C5-4998-AA99-E3E8EE2124D0"), // Headphone
         new Guid("F70641E6-E61A-47B9-8E29-CEC8BE5BAA5C"), // InsertEarPhone
         new Guid("F30A2FC1-3BB1-4FC8-83A7-15398318F7AE"), // EarProbe
         new Guid("C4FF9E3B-ACD1-49FB-8FD4-C2C67D0BB498")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.LoChirp,
         new Guid("681AB8D9-6A34-4492-BA04-DB986DC7873C"), // Headphone
         new Guid("44BC1474-613F-40A5-898D-E654B728646E"), // InsertEarPhone
         new Guid("9933781F-5C47-4CB9-A4DB-C7A6772D97C7"), // EarProbe
         new Guid("E21A8D58-84B9-45FC-9C1D-5841F9924CA2")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.MidChirp,
         new Guid("0AA25975-A4C4-4E54-8980-2C00A2286189"), // Headphone
         new Guid("EA389473-0241-4A7A-B0B4-DAD4BE92F3F8"), // InsertEarPhone
         new Guid("7039F831-615E-4C37-99C2-5C4E5679B3F9"), // EarProbe
         new Guid("C7D17767-F4D1-4490-B42C-4D58E5D1DF0B")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.Click,
         new Guid("D6C55B46-7B84-43CA-81AE-0363A5248761"), // Headphone
         new Guid("E718599F-60CB-4096-B881-94D0F4020F67"), // InsertEarPhone
         new Guid("FADB637D-B835-4367-B1BF-250380826422"), // EarProbe
         new Guid("05C9971D-8B1B-43D1-82B9-1A717C04EA41")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.Chirp,
         new Guid("E65E8ACD-4775-4A4D-A546-A43CB0E7B90A"), // Headphone
         new Guid("78C1B906-CEE1-439D-A64A-7B855E22E212"), // InsertEarPhone
         new Guid("DFF8C28A-797A-4BCE-9D9D-493CDC671DC5"), // EarProbe
         new Guid("BB8223F9-FEC6-4842-BD05-C165B2270ECB")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst1000,
         new Guid("111D6CC8-B014-4582-8B18-5DB67B4410AB"), // Headphone
         new Guid("198C1A05-EBA3-4F22-8204-B10BD3321928"), // InsertEarPhone
         new Guid("065D2FBC-ED6C-433B-B688-1EE7AEA996BC"), // EarProbe
         new Guid("70DAA11A-5B0C-4B65-BC02-34E836E02450")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst2000,
         new Guid("701A7AA4-1CD5-467C-BC68-A556E25103DC"), // Headphone
         new Guid("F6A8EC44-097C-49EF-B0BD-4CD9061C7128"), // InsertEarPhone
         new Guid("6CC412AA-CBB1-456F-8AF3-DA74C972883E"), // EarProbe
         new Guid("065ABB3F-CB66-4999-BB74-DF065E612912")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst4000,
         new Guid("437A1F62-048A-48E1-A448-94EA78B49F8D"), // Headphone
         new Guid("8C303673-E0C7-4BAF-BD37-22CA58325BC6"), // InsertEarPhone
         new Guid("89D8FFE5-89F7-43A6-B8C7-96743B05B33E"), // EarProbe
         new Guid("8306F330-CB74-4071-970B-4A6F651F89AC")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst500,
         new Guid("F698915F-3079-47D7-B612-B673C2D83F73"), // Headphone
         new Guid("55C4F7FB-BFE6-4141-A1FD-10D5E71327A7"), // InsertEarPhone
         new Guid("3AC03CEC-8EFA-4725-BB82-F0B1BB09AAF0"), // EarProbe
         new Guid("64E13E12-D995-45A2-B945-3696D9E9EA78")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst750,
         new Guid("16C2A9FE-2049-4E0F-9728-BAABF6E3D372"), // Headphone
         new Guid("4D44A609-665F-45AB-A14A-EDF626FC6894"), // InsertEarPhone
         new Guid("76B7DECE-3C05-4688-96D0-F5F53D81A43A"), // EarProbe
         new Guid("0757DCDC-DCC8-4092-BF29-A181673A93B4")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst1500,
         new Guid("641754D3-35C4-4296-AD85-BDB4C8BB10FC"), // Headphone
         new Guid("8FDD3A22-A7A1-49E9-BEBB-1BF7FB9C4770"), // InsertEarPhone
         new Guid("2DC27F88-5D58-41D2-9D89-BF1E7F01BFD5"), // EarProbe
         new Guid("9CCD747E-905B-4521-A0BE-3BF20158CE3C")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst3000,
         new Guid("EF4E5C2F-00E4-44E9-9F9F-050C333193AB"), // Headphone
         new Guid("F39478EB-CCD7-4C97-80FE-11F8CABA9C5B"), // InsertEarPhone
         new Guid("59771B10-544C-4CF1-86E0-D37CA7FCFF00"), // EarProbe
         new Guid("4E9D1BF4-12BA-42B3-B6BD-78E0CD32DC7A")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.HiChirp,
         new Guid("352F49FA-79D8-4BDF-93DF-4DEADA82AD6E"), // Headphone
         new Guid("42EB73EA-F654-40B9-8A48-3769DA3B1025"), // InsertEarPhone
         new Guid("D3E63CA1-B298-41B3-9726-B15C7E25BB1C"), // EarProbe
         new Guid("AF8364A4-1049-466B-988E-D399AEA50FA7")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.LoChirp,
         new Guid("3B059A7C-8BCD-4EB6-9154-A49F0C2CBCD9"), // Headphone
         new Guid("53605FEC-738E-49E2-9962-BCFEDBF07F9B"), // InsertEarPhone
         new Guid("BC4259AC-7B37-4A6C-976D-8CC94466C147"), // EarProbe
         new Guid("B4C379F4-5FFB-4ECD-8DC2-4A5F7DE778B9")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.MidChirp,
         new Guid("CBCF4D51-E9CB-46E2-96A8-8608461E960F"), // Headphone
         new Guid("774D6D86-6692-492B-9783-0BEE9C875D00"), // InsertEarPhone
         new Guid("64C22F50-2CEE-4B79-BCDA-36CC74729EC6"), // EarProbe
         new Guid("76901B5E-A8E3-43A0-8C2C-829FE7708BA0")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.Click,
         new Guid("753EEAA8-1E76-4B91-8FCF-A9EAF424BCA6"), // Headphone
         new Guid("57C84D4E-5E2C-4E37-B8F1-06EDE9B81F2E"), // InsertEarPhone
         new Guid("0602D736-0946-480E-AE2E-DD1082052863"), // EarProbe
         new Guid("82523C5E-721B-4D45-A43F-91504161CE42")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.Chirp,
         new Guid("6DFCAB6E-400B-4D27-846B-A9155D79775C"), // Headphone
         new Guid("FA872F30-6FDA-48D4-9A31-C5D277000553"), // InsertEarPhone
         new Guid("9B3F03B4-B278-40B5-9628-1C7212C8FBB6"), // EarProbe
         new Guid("43738553-EBA4-4B8F-86CB-20096D174451")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst1000,
         new Guid("05780F30-F0FB-461B-BEE6-0691612BE02F"), // Headphone
         new Guid("B02013D2-7409-4017-8B08-71947A6834AA"), // InsertEarPhone
         new Guid("767265E3-AA0D-4350-89C5-BC92F46892B2"), // EarProbe
         new Guid("79E74115-B710-46DC-B609-D8191A428974")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst2000,
         new Guid("988690A5-07DB-4D91-8160-A1E3A2C9311A"), // Headphone
         new Guid("EF200783-E216-430C-9B84-366462E2BCB8"), // InsertEarPhone
         new Guid("786409A1-76FF-4132-910A-62D1202E6DBF"), // EarProbe
         new Guid("E357382C-A993-4761-90EB-07C8C4423B99")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst4000,
         new Guid("72ECDC19-23CB-4B66-821F-5DAD8728B818"), // Headphone
         new Guid("DE27A9DD-B52E-4A11-B1F1-8BDEF58DF4DF"), // InsertEarPhone
         new Guid("59D7FF3A-F203-45D2-902D-C0AEC9FB4DBC"), // EarProbe
         new Guid("BE0CCA57-9C05-4552-B03A-622F0828A702")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst500,
         new Guid("AE66E2DE-5C7C-4474-A1F5-2D21A84286A4"), // Headphone
         new Guid("E1ABC962-CA66-4504-AB35-81E032D8E8C1"), // InsertEarPhone
         new Guid("23C97DAB-CA55-4376-8057-BDD46180C6CE"), // EarProbe
         new Guid("1ECC2635-17F3-43D8-B9D7-E5C5BBFE9217")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst750,
         new Guid("C4CF1833-8FE0-442B-81FC-75E317AE624D"), // Headphone
         new Guid("CAE5289D-A935-46B6-AB03-AD65E7986F73"), // InsertEarPhone
         new Guid("C6E3B8D4-84A5-4812-9781-82F9EA7B24B2"), // EarProbe
         new Guid("52C7B016-3762-415D-BC83-6748BA1BF6CC")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst1500,
         new Guid("AD6B45EF-1E84-46F3-A596-178C74AD9036"), // Headphone
         new Guid("9DB88BD3-848F-490E-B0C5-C5B03C46D69A"), // InsertEarPhone
         new Guid("DA349B9A-EA8B-48F8-8BEA-57399CEC450C"), // EarProbe
         new Guid("201B2E6B-BE2F-48B0-8BBB-D53BE62B4E4B")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst3000,
         new Guid("A4ED3FA1-3137-4AF6-BFE3-3C12C7B305A8"), // Headphone
         new Guid("A81749C6-E65B-450E-AEB3-0823964C0A32"), // InsertEarPhone
         new Guid("19C04065-3560-4BAD-82B7-5BBB379C4FBB"), // EarProbe
         new Guid("4221A776-AF65-4493-96C6-14C256FEF3A5")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.HiChirp,
         new Guid("9193D5F9-12EC-4403-A712-1D50F73C0E52"), // Headphone
         new Guid("ABBE4729-4EFE-4244-8D85-FE3314039E71"), // InsertEarPhone
         new Guid("23A58CB5-4C29-4EB5-A977-90098A6561F1"), // EarProbe
         new Guid("C396D8B2-44BB-4FF4-85F3-AA6585FC2204")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.LoChirp,
         new Guid("8FBC1C6F-CDC2-4155-80C3-A71C2ED2E3A0"), // Headphone
         new Guid("18ED9C90-69B0-4369-A39A-FFF4B5DAEA99"), // InsertEarPhone
         new Guid("D242CCAB-E2C0-4D46-9947-50D4B3A17FF4"), // EarProbe
         new Guid("6A1616FA-5048-49D1-97CD-73F2C076B4A9")) // BoneConductor
     .AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.MidChirp,
         new Guid("F865229D-86AB-473A-8AAA-2AA708FAE822"), // Headphone
         new Guid("F11DD947-64C6-41A2-8F8D-9B516758FFC9"), // InsertEarPhone
         new Guid("F5A0F8B7-A415-4C90-943B-B35F7C8975BA"), // EarProbe
         new Guid("A1AA8905-7B36-4AAE-BDBE-7ACC05F9B7D6")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.Click,
         new Guid("E71615AD-FEBC-49FD-A943-D38302DD0FB4"), // Headphone
         new Guid("95E2599B-EBF0-4F0E-AE7E-2F75A60FB4EA"), // InsertEarPhone
         new Guid("C0FD8D31-C14A-40AB-8818-F9D58AE0D185"), // EarProbe
         new Guid("523F8BED-33AC-4FAA-9C1A-8C2808CE07E9")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.Chirp,
         new Guid("BF460945-70A0-4D58-B770-914D64F25EB8"), // Headphone
         new Guid("17BF2967-C794-427C-A991-17DC74AFAEA0"), // InsertEarPhone
         new Guid("504E68E6-39E5-4AB8-A7D5-92D78EF9B414"), // EarProbe
         new Guid("D975F613-51B5-40AA-A0AC-EDA4D6C012DD")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst1000,
         new Guid("74F5008E-6EAD-40C5-A8C8-9C594077504C"), // Headphone
         new Guid("D8B55E7C-49D7-40C6-BF39-3AC0758AE8CF"), // InsertEarPhone
         new Guid("BD6C1D7C-5EE0-47C1-8239-E877CDAB769E"), // EarProbe
         new Guid("67FB175F-63E0-4F78-AE65-4FD50C3ED8F5")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst2000,
         new Guid("E9387EB4-BDFF-41BB-B193-4CE00EDF8C5E"), // Headphone
         new Guid("52A4950C-023B-4E0F-8F2A-D514342B0845"), // InsertEarPhone
         new Guid("F8C48C3E-A124-49D3-98B8-A72F20811D0C"), // EarProbe
         new Guid("F2247E30-8C87-4B25-B546-A3182CE89F7D")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst4000,
         new Guid("7D316F5B-6D4F-42DB-8D04-A6088E07C94E"),  // Headphone
         new Guid("8DD088F0-C3D9-4C13-BB17-4EF28B3D79FD"), // InsertEarPhone
         new Guid("375A9B9B-E704-4818-99B0-719F116C9EC1"), // EarProbe
         new Guid("03662589-5CEE-48AD-B496-D2244D8C91C6")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst500,
         new Guid("3D330244-318E-4825-87F5-8D1D6CAA487F"), // Headphone
         new Guid("E0C54ED8-E857-488F-A676-3EEF209166B2"), // InsertEarPhone
         new Guid("420B38C5-2054-4619-B392-528C5785A668"), // EarProbe
         new Guid("62889999-F947-40B3-9BAF-4201F593661B")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst750,
         new Guid("DCDBEC16-C4E5-4965-9190-5DEB6127AD3F"), // Headphone
         new Guid("BF902D44-70CE-48DA-B22C-85352EB58913"), // InsertEarPhone
         new Guid("CA454E3E-7D20-4184-A3F0-FD95BC918DF6"), // EarProbe
         new Guid("82F5059D-6708-4C5A-AE06-80F1758C1006")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst1500,
         new Guid("2A4A8EEE-182F-4EC8-8CC3-EC60EC45996E"), // Headphone
         new Guid("18924A61-9FF2-4F04-8FCE-3B0DA8E0C989"), // InsertEarPhone
         new Guid("2062C127-D92F-4F03-B7AC-32D1AF01A6EB"), // EarProbe
         new Guid("9FF2BCBA-144E-44A7-B606-AF02BC859531")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.ToneBurst3000,
         new Guid("B4A7D78B-E42D-46F9-B3D3-B34A9F139E3E"), // Headphone
         new Guid("FCD4D662-9B96-4577-A5E3-21C307E92B33"), // InsertEarPhone
         new Guid("BFC17F0A-D343-4057-8BEF-CEEC00F75F01"), // EarProbe
         new Guid("C86BB698-B3A5-416A-A57A-2F7FB2458BE4")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.HiChirp,
         new Guid("C6D61884-3BC0-4733-8DB4-42A015DDCA3F"), // Headphone
         new Guid("6E8AA588-9C3B-4536-932A-97354E27A69D"), // InsertEarPhone
         new Guid("B7272DBB-1E4B-44D2-AEF3-998458C61EA9"), // EarProbe
         new Guid("40389B42-83EF-42DB-96FE-7FC59D2DD2CD")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.LoChirp,
         new Guid("FB2ADE9B-EE3C-4557-97DB-548611E128E6"), // Headphone
         new Guid("FB84B55D-A361-4E98-83C5-912C003D66EB"), // InsertEarPhone
         new Guid("FA364FA8-EF8A-4F13-8770-5273AB01E80C"), // EarProbe
         new Guid("B0A9AF51-3792-4595-8254-0341D84D08D1")) // BoneConductor
     .AddEntries(NormAreaPatientType.None, AbrStimulusType.MidChirp,
         new Guid("13384B2C-6267-4322-81AA-B91017C48822"), // Headphone
         new Guid("A135E37C-7A55-437A-8B36-065110777A68"), // InsertEarPhone
         new Guid("58491FDA-EC3D-4127-B2A0-F602F9F7DBC8"), // EarProbe
         new Guid("B92D1E9A-B4BC-4D39-83EF-B6069E5065B7")); // BoneConductor
        }
        #endregion
        #endregion
    }
}

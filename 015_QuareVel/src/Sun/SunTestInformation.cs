/*
 * Entity for one Sun test result, stored in the SunTestInformation table without history and
 * exported as a data-exchange record. Besides plain nullable columns, it keeps two arrays as raw
 * byte columns and exposes typed views of them. It also turns the stored language and
 * character-set ids into display strings from the test resources. All three signature properties
 * return the same Sun test-type Guid.
 */
namespace QuareVel.Sun
{
    #region Using Directives

    using QuareVel;
    using QuareVel.AudiologyTest;
    using QuareVel.DatabaseManagement.Attributes;
    using QuareVel.DataExchange.Description;
    using QuareVel.DataPersistence;
    using QuareVel.PatientManagement;
    using QuareVel.Properties;
    using QuareVel.Type1077.DataExchange.Column;
    using System;

    #endregion Using Directives

    /// <summary>
    /// The table attribute disables history rows, and the record attribute ties instances to the
    /// Sun record identifier used by data exchange.
    /// </summary>
    [DbTable(Name = "SunTestInformation", HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.SunRecord)]
    public class SunTestInformation : TestInformationBase
    {
        #region Public Properties

        /// <summary>
        /// Static so that code such as SunTestManager can compare signatures without an instance.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestSun;
            }
        }

        public override Guid DetailTestTypeSignature
        {
            get
            {
                return SunTestInformation.TestTypeSignature;
            }
        }

        /// <summary>
        /// TestType is fixed to Sun for every instance.
        /// </summary>
        public override TestType TestType
        {
            get
            {
                return TestType.Sun;
            }
        }

        /// <summary>
        /// Uses the same Guid as DetailTestTypeSignature, so the detail type and the exchange
        /// entity share one signature.
        /// </summary>
        public override Guid DataExchangeEntitySignature
        {
            get
            {
                return SunTestInformation.TestTypeSignature;
            }
        }

        /// <summary>
        /// Do not use [DataExchangeAttribute] here because Sun exports special IEEE754 representation for this field.
        /// </summary>
        [DataExchange.Description.DataExchangeColumn(Identifier = UniqueFieldNumbers.SunTestResult, DataType = DataExchange.DataTypes.Float)]
        public override int? TestResult
        {
            // The accessors only forward to the base, and the override exists to carry the
            // Float-typed column attribute.
            get
            {
                return base.TestResult;
            }

            set
            {
                base.TestResult = value;
            }
        }

        /// <summary>
        /// Do not use [DataExchangeAttribute] here because Sun exports special IEEE754 representation for this field.
        /// </summary>
        [DataExchange.Description.DataExchangeColumn(Identifier = UniqueFieldNumbers.SunVersion, DataType = DataExchange.DataTypes.Float)]
        public override int? Version
        {
            // The same forwarding override as TestResult, here for the version column.
            get
            {
                return base.Version;
            }

            set
            {
                base.Version = value;
            }
        }

        public virtual int? Score
        {
            get;
            set;
        }

        public virtual int? TotalNr
        {
            get;
            set;
        }

        public virtual int? NoiseRms
        {
            get;
            set;
        }

        /// <summary>
        /// Typed view over Progress. Each get converts the stored bytes to uint values, and each
        /// set replaces Progress with the bytes of the new array, so only Progress holds state.
        /// </summary>
        public uint[] ProgressList
        {
            get
            {
                return EntityFrameworkHelper.CastUInt32Array(this.Progress);
            }

            set
            {
                this.Progress = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        /// <summary>
        /// The raw bytes read by ProgressList, so writing them directly changes what ProgressList
        /// returns.
        /// </summary>
        public virtual byte[] Progress
        {
            get;
            set;
        }

        public virtual int? TestLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Read by Language, where its value selects the display string.
        /// </summary>
        public virtual int? LanguageId
        {
            get;
            set;
        }

        public virtual int? CharactersetId
        {
            get;
            set;
        }

        /// <summary>
        /// Exported as the derived display string rather than the raw id, and the property has no
        /// setter.
        /// </summary>
        [DataExchangeColumn]
        public string Language
        {
            get
            {
                // A null id falls back to the Italian default resource, which is a different
                // string from the one returned for the Italian id itself.
                if (this.LanguageId == null)
                {
                    return PathTestResources.SunTestInformation_TestLanguage_Italian_Default;
                }

                // Each case maps one fixed id to its resource string, and any id not listed lands
                // in the default branch.
                switch (this.LanguageId.Value)
                {
                    case 0x6465:
                        return PathTestResources.SunTestInformation_TestLanguage_German;
                    case 0x6974:
                        return PathTestResources.SunTestInformation_TestLanguage_Italian;
                    case 0x616D:
                        return PathTestResources.SunTestInformation_TestLanguage_English_US;
                    case 0x6672:
                        return PathTestResources.SunTestInformation_TestLanguage_French;
                    case 0x6573:
                        return PathTestResources.SunTestInformation_TestLanguage_Spanish;
                    case 0x7275:
                        return PathTestResources.SunTestInformation_TestLanguage_Russian;
                    case 0x6869:
                        return PathTestResources.SunTestInformation_TestLanguage_Hindi;
                    default:
                        return PathTestResources.SunTestInformation_TestLanguage_Italian_Default;
                }
            }
        }

        [DataExchangeColumn]
        public string Characterset
        {
            get
            {
                // Latin is preset and replaced only for ids 1 to 4, so a null id, 0 or any other
                // value yields Latin.
                string characterset = PathTestResources.SunTestInformation_CharacterSet_Latin;

                if (this.CharactersetId != null)
                {
                    switch (this.CharactersetId.Value)
                    {
                        case 1:
                            characterset = PathTestResources.SunTestInformation_CharacterSet_Greek;
                            break;
                        case 2:
                            characterset = PathTestResources.SunTestInformation_CharacterSet_Farsi;
                            break;
                        case 3:
                            characterset = PathTestResources.SunTestInformation_CharacterSet_Hindi;
                            break;
                        case 4:
                            characterset = PathTestResources.SunTestInformation_CharacterSet_Russian;
                            break;
                    }
                }

                return characterset;
            }
        }

        /// <summary>
        /// Same pattern as ProgressList, storing float values in the SignalNoiseRatios byte column.
        /// </summary>
        public float[] SignalNoiseRatiosList
        {
            get
            {
                return EntityFrameworkHelper.CastFloatArray(this.SignalNoiseRatios);
            }

            set
            {
                this.SignalNoiseRatios = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        /// <summary>
        /// The raw bytes read by SignalNoiseRatiosList.
        /// </summary>
        public virtual byte[] SignalNoiseRatios
        {
            get;
            set;
        }

        public virtual int? TrainingItems
        {
            get;
            set;
        }

        public virtual int? UseOldBroadBandNoise
        {
            get;
            set;
        }

        public virtual int? TestDuration
        {
            get;
            set;
        }

        public virtual int? LevelMode
        {
            get;
            set;
        }

        public virtual int? NotUnderstood
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}

/*
 * Maps one stored Maus result to a database table and to a data exchange record. Raw per-item
 * points are stored in the Points byte array, and PointList converts them to and from int[] on
 * every access. The report properties read PointList by fixed index ranges and pass each raw
 * score, with AgeRef and a category number from 0 to 5, to MausRawDataHelper.GetResultCode. Taken
 * together, the ranges expect 89 points: 0-18 for syllable sequences, 19-42 for words under noise,
 * 43-65 for phoneme discrimination and 66-88 for phoneme identification.
 */
using System.ComponentModel.DataAnnotations.Schema;
using QuareVel.DataExchange;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using Column = QuareVel.Type1077.DataExchange.Column;
using QuareVel.PatientManagement;
using System;
using QuareVel.DataPersistence;
using QuareVel.AudiologyTest;
using System.Xml.Serialization;
using System.Diagnostics.Contracts;
using QuareVel.Infrastructure;
using QuareVel.Logging;

namespace QuareVel.Maus
{
  [DbTable(Name = "MausTestInformation", HasHistory = false)]
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, Column.RecordIdentifiers.MausRecord)]
  public class MausTestInformation : TestInformationBase
  {
    public static Guid TestTypeSignature
    {
      get
      {
        return Signatures.TestMaus;
      }
    }

    public override Guid DetailTestTypeSignature
    {
      get
      {
        return MausTestInformation.TestTypeSignature;
      }
    }

    public override TestType TestType
    {
      get
      {
        return TestType.Maus;
      }
    }

    #region PluginDataDescription.xml

    public override Guid DataExchangeEntitySignature
    {
      get
      {
        return MausTestInformation.TestTypeSignature;
      }
    }

    [DataExchangeColumn(DataType = DataTypes.Int16, Identifier = Column.UniqueFieldNumbers.MausTestResult)]
    public override int? TestResult
    {
      get { return base.TestResult; }
      set { base.TestResult = value; }
    }

    [DataExchangeColumn(DataType = DataTypes.Int16, Identifier = Column.UniqueFieldNumbers.MausVersion)]
    public override int? Version
    {
      get { return base.Version; }
      set { base.Version = value; }
    }

    /// <summary>
    /// The exchange type is declared Int16Array while the CLR type is int[]. The persisted value is
    /// Points, and writing through this setter replaces it.
    /// </summary>
    [DataExchangeColumn(DataType = DataTypes.Int16Array, Identifier = Column.UniqueFieldNumbers.MausPointList)]
    public int[] PointList
    {
      get
      {
        return EntityFrameworkHelper.CastInt32Array(this.Points);
      }
      set
      {
        this.Points = EntityFrameworkHelper.CastByteArray(value);
      }
    }

    public virtual byte[] Points { get; set; }

    [DataExchangeColumn(DataType = DataTypes.Int16, Identifier = Column.UniqueFieldNumbers.MausAgeRef)]
    public virtual int? AgeRef { get; set; }

    #endregion 

    #region DataExchangeReport.xml

    [DataExchangeColumn]
    public int SyllableSequences
    {
      get
      {
        Contract.Requires(this.PointList != null);
        Contract.Requires(this.PointList.Length >= 19);

        // Start 0 and count 19 cover indices 0 to 18, matching the precondition of at least 19
        // points.
        return MausRawDataHelper.GetRawValues(this.PointList, 0, 19);
      }
    }

    [DataExchangeColumn]
    public int SyllableSequencesTestValueRange
    {
      get
      {
        // This is category 0. The later result codes use 1 to 5 in the order their raw values
        // appear below.
        return MausRawDataHelper.GetResultCode(this.SyllableSequences, this.AgeRef, 0);
      }
    }

    /// <summary>
    /// Indices 19-21, 25-27, 31-33 and 37-39 are the first block of each pair of three-point blocks
    /// between 19 and 42; leftWords holds the second block of each pair.
    /// </summary>
    private readonly int[] rightWords = { 19, 20, 21, 25, 26, 27, 31, 32, 33, 37, 38, 39 };

    [DataExchangeColumn]
    public int WordsUnderNoiseRightRawValue
    {
      get
      {
        int result = 0;
        // Sums twelve points by index with no contract check. PointList must therefore be non-null
        // and hold at least 40 entries (the highest index is 39), and each PointList read converts
        // Points again.
        for (int i = 0; i < 12; ++i)
        {
          result += this.PointList[this.rightWords[i]];
        }
        return result;
      }
    }

    [DataExchangeColumn]
    public int WordsUnderNoiseRightTestValueRange
    {
      get
      {
        return MausRawDataHelper.GetResultCode(this.WordsUnderNoiseRightRawValue, this.AgeRef, 1);
      }
    }

    /// <summary>
    /// Together with rightWords this covers indices 19 to 42 exactly once: the same 24 indices that
    /// WordsUnderNoiseRawValue hands to the helper as start 19, count 24.
    /// </summary>
    private readonly int[] leftWords = { 22, 23, 24, 28, 29, 30, 34, 35, 36, 40, 41, 42 };

    [DataExchangeColumn]
    public int WordsUnderNoiseLeftRawValue
    {
      get
      {
        int result = 0;
        // The highest index read here is 42, so PointList needs at least 43 entries.
        for (int i = 0; i < 12; ++i)
        {
          result += this.PointList[this.leftWords[i]];
        }
        return result;
      }
    }

    [DataExchangeColumn]
    public int WordsUnderNoiseLeftTestValueRange
    {
      get
      {
        return MausRawDataHelper.GetResultCode(this.WordsUnderNoiseLeftRawValue, this.AgeRef, 2);
      }
    }

    [DataExchangeColumn]
    public int WordsUnderNoiseRawValue
    {
      get
      {
        Contract.Requires(this.PointList != null);
        Contract.Requires(this.PointList.Length >= (19 + 24));

        // Start 19 and count 24 span indices 19 to 42, which is why the precondition asks for 43
        // points.
        return MausRawDataHelper.GetRawValues(this.PointList, 19, 24);
      }
    }

    [DataExchangeColumn]
    public int WordsUnderNoiseTestValueRange
    {
      get
      {
        return MausRawDataHelper.GetResultCode(this.WordsUnderNoiseRawValue, this.AgeRef, 3);
      }
    }

    [DataExchangeColumn]
    public int PhonemeDiscrimination
    {
      get
      {
        Contract.Requires(this.PointList != null);
        Contract.Requires(this.PointList.Length >= (43 + 23));

        // Start 43 and count 23 span indices 43 to 65.
        return MausRawDataHelper.GetRawValues(this.PointList, 43, 23);
      }
    }

    [DataExchangeColumn]
    public int PhonemeDiscriminationValueRange
    {
      get
      {
        return MausRawDataHelper.GetResultCode(this.PhonemeDiscrimination, this.AgeRef, 4);
      }
    }

    [DataExchangeColumn]
    public int PhonemeIdentification
    {
      get
      {
        Contract.Requires(this.PointList != null);
        Contract.Requires(this.PointList.Length >= (66 + 23));

        // Start 66 and count 23 span indices 66 to 88, so the full set of report values needs 89
        // points.
        return MausRawDataHelper.GetRawValues(this.PointList, 66, 23);
      }
    }

    [DataExchangeColumn]
    public int PhonemeIdentificationValueRange
    {
      get
      {
        return MausRawDataHelper.GetResultCode(this.PhonemeIdentification, this.AgeRef, 5);
      }
    }

    #endregion
  }

}

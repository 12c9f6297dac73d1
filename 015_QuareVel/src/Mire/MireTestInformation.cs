/*
 * Maps one Mire test result to the MireTestInformation table and to a data exchange record. Scalar
 * values are plain nullable columns. Each array value is persisted as a byte[] Blob property and
 * exposed through a typed wrapper that converts with EntityFrameworkHelper on every get and set.
 * The type, detail and exchange signatures all return the same Signatures.TestMire value.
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

namespace QuareVel.Mire
{
  [DbTable(Name = "MireTestInformation", HasHistory = false)]
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, Column.RecordIdentifiers.MireRecord)]
  public class MireTestInformation : TestInformationBase
  {
    public static Guid TestTypeSignature
    {
      get
      {
        return Signatures.TestMire;
      }
    }

    public override Guid DetailTestTypeSignature
    {
      get
      {
        return MireTestInformation.TestTypeSignature;
      }
    }

    public override TestType TestType
    {
      get
      {
        return TestType.Mire;
      }
    }

    #region PluginDataDescription.xml

    public override Guid DataExchangeEntitySignature
    {
      get
      {
        return MireTestInformation.TestTypeSignature;
      }
    }

    [DataExchangeColumn(DataType = DataTypes.Float, Identifier = Column.UniqueFieldNumbers.MireSNR)]
    public virtual double? SNR { get; set; }

    [DataExchangeColumn(DataType = DataTypes.Int16, Identifier = Column.UniqueFieldNumbers.MireType)]
    public virtual int? ProtectorType { get; set; }

    [DataExchangeColumn(DataType = DataTypes.Float, Identifier = Column.UniqueFieldNumbers.MireLevel)]
    public virtual double? Level { get; set; }

    /// <summary>
    /// Not virtual and without its own column: FrequenciesBlob holds the stored bytes, and setting
    /// this property overwrites that blob.
    /// </summary>
    [DataExchangeColumn(DataType = DataTypes.Int32Array, Identifier = Column.UniqueFieldNumbers.MireFrequencies)]
    public int[] Frequencies
    {
      get
      {
        return EntityFrameworkHelper.CastInt32Array(this.FrequenciesBlob);
      }
      set
      {
        this.FrequenciesBlob = EntityFrameworkHelper.CastByteArray(value);
      }
    }

    public virtual byte[] FrequenciesBlob { get; set; }

    /// <summary>
    /// Declared FloatArray for exchange while the CLR type is double[]. The conversion is done by
    /// EntityFrameworkHelper.CastDoubleArray.
    /// </summary>
    [DataExchangeColumn(DataType = DataTypes.FloatArray, Identifier = Column.UniqueFieldNumbers.MireResiduals)]
    public double[] Residuals
    {
      get
      {
        return EntityFrameworkHelper.CastDoubleArray(this.ResidualsBlob);
      }
      set
      {
        this.ResidualsBlob = EntityFrameworkHelper.CastByteArray(value);
      }
    }

    public virtual byte[] ResidualsBlob { get; set; }

    /// <summary>
    /// MicValuesInner and MicValuesOuter follow the same blob pattern as Residuals, each with its
    /// own byte[] column.
    /// </summary>
    [DataExchangeColumn(DataType = DataTypes.FloatArray, Identifier = Column.UniqueFieldNumbers.MireMicValuesInner)]
    public double[] MicValuesInner
    {
      get
      {
        return EntityFrameworkHelper.CastDoubleArray(this.MicValuesInnerBlob);
      }
      set
      {
        this.MicValuesInnerBlob = EntityFrameworkHelper.CastByteArray(value);
      }
    }

    public virtual byte[] MicValuesInnerBlob { get; set; }

    [DataExchangeColumn(DataType = DataTypes.FloatArray, Identifier = Column.UniqueFieldNumbers.MireMicValuesOuter)]
    public double[] MicValuesOuter
    {
      get
      {
        return EntityFrameworkHelper.CastDoubleArray(this.MicValuesOuterBlob);
      }
      set
      {
        this.MicValuesOuterBlob = EntityFrameworkHelper.CastByteArray(value);
      }
    }

    public virtual byte[] MicValuesOuterBlob { get; set; }

    #endregion 
  }
}

using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Numerics;

using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Tymp
{
    /// <summary>
    /// Audiology test-specific data for Tympanometry tests.
    /// </summary>
    [DbTable (Name = "TympTestInformation", HasHistory = false)]
    [DataExchangeRecord (DataExchangeSystem.Excel, Column.RecordIdentifiers.TympRecord)]
    public class TympTestInformation : TestInformationBase
    {
        /// <summary>
        /// The converted admittance magnitude trace.
        /// </summary>
        public double[] TraceY;

        /// <summary>
        /// The converted susceptance trace.
        /// </summary>
        public double[] TraceB;

        /// <summary>
        /// The converted conductance trace.
        /// </summary>
        public double[] TraceG;

        #region TestInformationBase
        /// <summary>
        /// Gets the type signature of the test type that the <see cref="DetailTestTypeSignature"/> refers to.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestTymp; }
        }


        /// <summary>
        /// Gets the type signature of the detail test type.
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Gets the test type of the test information.
        /// </summary>
        /// <value>
        /// The test type.
        /// </value>
        public override TestType TestType
        {
            get { return TestType.Tymp; }
        }
        #endregion

        #region DataExchange
        /// <summary>
        /// Gets the data exchange entity signature of the entity.
        /// </summary>
        /// <value>
        /// The data exchange entity signature.
        /// </value>
        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Gets or sets the type code of test.
        /// </summary>
        /// <value>
        /// The type code of test.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.RecordIdentifier, DataType = DataTypes.UInt32)]
        public override int? TestTypeCode {
            get { return base.TestTypeCode; }

            set { base.TestTypeCode = value; }
        }
		#endregion

        #region Test Specific
        /// <summary>
        /// Gets or sets the compliance volume.
        /// </summary>
        /// <value>
        /// The compliance volume.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympECV, DataType = DataTypes.Float)]
        public virtual double? ECV { get; set; }

        /// <summary>
        /// Gets or sets the peak compliance.
        /// </summary>
        /// <value>
        /// The peak compliance.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympPeakml, DataType = DataTypes.Float)]
        public virtual double? Peakml { get; set; }

        /// <summary>
        /// Gets or sets the peak pressure.
        /// </summary>
        /// <value>
        /// The peak pressure.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympPeakdaPa, DataType = DataTypes.Int32)]
        public virtual int? PeakdaPa { get; set; }

        /// <summary>
        /// Gets or sets the total number of compliance values in the trace.
        /// </summary>
        /// <value>
        /// The total number of compliance values in the trace.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympTraceLen, DataType = DataTypes.Int32)]
        public virtual int? TraceLen { get; set; }

        /// <summary>
        /// Gets or sets the EEPROM settings related to the test.
        /// </summary>
        /// <value>
        /// The EEPROM settings.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympSettings, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// Gets or sets the binary representation of the pressure trace related to the test.
        /// </summary>
        /// <value>
        /// The pressure trace binary.
        /// </value>
        public virtual byte[] TracedaPa { get; set; }

        /// <summary>
        /// Gets the converted pressure trace measured by the device.
        /// </summary>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympTracedaPa, DataType = DataTypes.Int32Array)]
        public int[] TracedaPaList
        {
            // The pressure trace is stored as raw bytes and exposed as Int32 values. Writing the
            // list replaces the whole byte array.
            get {
                return EntityFrameworkHelper.CastInt32Array (TracedaPa);
            }

            set {
                TracedaPa = EntityFrameworkHelper.CastByteArray (value);
            }
        }

        /// <summary>
        /// Gets or sets the array of real part of tympanometric measurements.
        /// </summary>
        /// <value>
        /// The real (Real) part of tympanometric measurements.
        /// </value>
        public virtual byte[] TraceRe { get; set; }

        /// <summary>
        /// Gets the array of unconverted real part of tympanometric measurements.
        /// </summary>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympTraceRe, DataType = DataTypes.Int32Array)]
        public int[] TraceReList
        {
            get {
                return EntityFrameworkHelper.CastInt32Array (TraceRe);
            }

            set {
                TraceRe = EntityFrameworkHelper.CastByteArray (value);
            }
        }

        /// <summary>
        /// Gets or sets the array of imaginary part of tympanometric measurements.
        /// </summary>
        /// <value>
        /// The imaginary (Im) part of tympanometric measurements.
        /// </value>
        public virtual byte[] TraceIm { get; set; }

        /// <summary>
        /// Gets the array of unconverted imaginary part of tympanometric measurements.
        /// </summary>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympTraceIm, DataType = DataTypes.Int32Array)]
        public int[] TraceImList
        {
            get {
                return EntityFrameworkHelper.CastInt32Array (TraceIm);
            }

            set {
                TraceIm = EntityFrameworkHelper.CastByteArray (value);
            }
        }

        /// <summary>
        /// The pressure of the pressure peak the probe recognized
        /// </summary>
        public virtual byte[] EtfPeakIndex
        {
            get;
            set;
        }

        /// <summary>
        /// The pressure of the pressure peak the probe recognized
        /// </summary>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympEtfPeakIndex, DataType = DataTypes.Int32Array)]
        public int[] EtfPeakIndexList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(EtfPeakIndex);
            }

            set
            {
                EtfPeakIndex = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        /// <summary>
        /// Gets or sets the state of tympanometric procedure.
        /// </summary>
        /// <value>
        /// The tymp state.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympState, DataType = DataTypes.UInt32)]
        public int? TympState { get; set; }

        /// <summary>
        /// Gets valid tympState depending on available data
        /// </summary>
        public int ValidTympState
        {
			get {
                // When the device did not report a state, one is derived: the trace is treated as
                // EcvValid, and PeakValid is added only if Peakml is above zero. A null Peakml fails
                // the comparison, so PeakValid is not set.
                if (TympState == null)
                {
                    var state = (int)TympStateType.EcvValid;

					if (Peakml > 0)
                    {
                        state |= (int)TympStateType.PeakValid;
                    }

                    return state;
                }

                return (int)TympState;
            }
        }

        /// <summary>
        /// Gets or sets the number of values in the traces.
        /// </summary>
        /// <value>
        /// The total number of values in the trace.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympTw, DataType = DataTypes.Int32)]
        public int? TympTw { get; set; }

        /// <summary>
        /// Gets or sets the reference calibration values.
        /// </summary>
        /// <value>
        /// The conversion constants from database.
        /// </value>
        [DataExchangeColumn (Identifier = Column.UniqueFieldNumbers.TympConversionConstants, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ConversionConstantsDB { get; set; }

        /// <summary>
        /// Gets the conversion tone frequency.
        /// </summary>
        [DataExchangeColumn]
        public ushort ToneFrequency { get { return SettingsParsed.tone_freq; } }

        /// <summary>
        /// Gets the pressure used to start tympanometric measurment.
        /// </summary>
        [DataExchangeColumn]
        public short StartPressure { get { return SettingsParsed.daPa_max; } }

        /// <summary>
        /// Gets the pressure used to end tympanometric measurment.
        /// </summary>
        [DataExchangeColumn]
        public short StopPressure { get { return SettingsParsed.daPa_min; } }

        /// <summary>
        /// Gets the pressure change rate used for tympanometric measurment.
        /// </summary>
        [DataExchangeColumn]
        public short PressureChangeSpeed { get { return SettingsParsed.daPa_per_sec; } }

		/// <summary>
		/// Gets the compliance peak pressure in excel format
		/// </summary>
		[DataExchangeColumn]
		public int? PeakPressureExcel
		{
			get
			{
				// Without a valid peak, the Excel export leaves the peak pressure cell empty
				// rather than exporting a meaningless value.
				if ((ValidTympState & (int)TympStateType.PeakValid) == 0)
                {
					return null;

				}
				else
				{
					return PeakdaPa;
				}
			}
		}

		/// <summary>
		/// Gets the compliance peak ML
		/// </summary>
		[DataExchangeColumn]
		public double? PeakComplianceExcel
		{
			get
			{
				if ((ValidTympState & (int)TympStateType.PeakValid) == 0)
                {
					return null;
				}
				else
				{
					return Peakml;
				}
			}
		}

		/// <summary>
		/// Gets the type of the tympanogram in excel format
		/// </summary>
		[DataExchangeColumn]
		public string TympTypeExcel
		{
			get
			{
                return TympHelper.GetTympType(this);
			}
		}
		#endregion /** Test Specific **/
		
        /// <summary>
        ///  Gets the `a` and `b` values for transfer function measured by the device.
		/// </summary>
		public Complex[] ConversionConstants
        {
			get {
				var a = new Complex(0, 0);
				var b = new Complex(0, 0);

				// Layout: a UInt16 frequency at offset 0, then single-precision floats at 4 and 8
				// for a, and at 12 and 16 for b. The buffer must hold at least 20 bytes.
				if (ConversionConstantsDB != null)
                {
					var a_f = BitConverter.ToUInt16(ConversionConstantsDB, 0);
					// The constants are used only when their frequency matches the test tone.
					// Otherwise a and b stay at zero.
					if (a_f == SettingsParsed.tone_freq)
                    {
						a = new Complex(BitConverter.ToSingle(ConversionConstantsDB, 4), BitConverter.ToSingle(ConversionConstantsDB, 8));
						b = new Complex(BitConverter.ToSingle(ConversionConstantsDB, 12), BitConverter.ToSingle(ConversionConstantsDB, 16));
					}
				}

				return new []{ a, b };
			}
		}

		/// <summary>
		/// Converts measured trace
		/// </summary>
		public void CalculateTraces()
		{
            // The conversion runs only once per instance. Changing the raw traces afterwards does
            // not recompute TraceY, TraceB or TraceG.
            if (TraceY == null)
            {
                var a = ConversionConstants[0];
                var b = ConversionConstants[1];
                var arr = TraceReList;
                var arr2 = TraceImList;
                // Only pairs present in both the Re and Im arrays are converted. Extra values in
                // the longer array are ignored.
                var length = Math.Min (arr.Length, arr2.Length);
                TraceY = new double[length];
                TraceB = new double[length];
                TraceG = new double[length];

                for (int i = 0; i < length; i++)
                {
                    var c = new Complex(arr[i], arr2[i]);
                    // The admittance is b divided by the measured complex value, minus a. A zero
                    // sample produces infinity or NaN values here, not an exception.
                    var temp = (b / c) - a;
                    TraceY[i] = temp.Magnitude;
                    TraceB[i] = temp.Imaginary;
                    TraceG[i] = temp.Real;
                }
            }
		}

		/// <summary>
		/// Converts measured trace
		/// </summary>
		public void calculateTraces()
		{
            if (TraceY == null)
            {
                var a = ConversionConstants[0];
                var b = ConversionConstants[1];
                var re = TraceReList;
                var im = TraceImList;
                var length = Math.Min (re.Length, im.Length);
                TraceY = new double[length];
                TraceB = new double[length];
                TraceG = new double[length];

                for (int i = 0; i < length; i++)
                {
                    var c = new Complex(re[i], im[i]);
                    var temp = (b / c) - a;
                    TraceY[i] = temp.Magnitude;
                    TraceB[i] = temp.Imaginary;
                    TraceG[i] = temp.Real;
                }
            }
		}

		/// <summary>
		/// Gets the settings of the test in parsed form.
		/// </summary>
		public TympEepromSettings SettingsParsed
		{
            get 
            {
                if (Settings != null)
                {
                    var size = Marshal.SizeOf (typeof (TympEepromSettings));
                    var buffer = Settings;
                    // A short settings blob is zero-padded up to the struct size, so fields beyond
                    // its end read as zero instead of faulting.
                    if (buffer.Length < size)
                    {
                        buffer = new byte[size];
                        Array.Copy (Settings, buffer, Settings.Length);
                    }

                    // The buffer is pinned so that its address stays fixed while the struct is
                    // marshalled. It is always released in the finally block.
                    var h = GCHandle.Alloc (buffer, GCHandleType.Pinned);
                    try
                    {
                        return (TympEepromSettings)Marshal.PtrToStructure (h.AddrOfPinnedObject (), typeof (TympEepromSettings));
                    }
                    finally
                    {
                        h.Free ();
                    }
                }

				// Without stored settings, the defaults are used: pressure from 200 down to -200
				// daPa at 100 daPa/s with a 226 Hz tone.
				return new TympEepromSettings {
                    daPa_max = 200, 
                    daPa_min = -200, 
                    daPa_per_sec = 100, 
                    tone_freq = 226
                }; //Default values as touchscreen
            }
		}
   }
}

/*
 * Defines the UST test detail entity, which holds the test-specific columns alongside the common
 * data of TestInformationBase. Three DataExchangeRecord attributes bind this one class to the UST,
 * live-speech and CD-player record identifiers of the same instrument system. Each column
 * attribute ties a property to a field number and a wire data type. Array columns are exposed as
 * int[] views computed from byte[] properties, which hold the stored form. Two reference-trace
 * blobs are decoded on demand into a fixed-size packed struct, and PercentageOfCorrectItem derives
 * per-level scores from the fixed-level arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Ust
{
	[DataExchangeRecord(DataExchangeSystem.Type1077Instrument, RecordIdentifiers.UstRecord)]
	[DataExchangeRecord(DataExchangeSystem.Type1077Instrument, RecordIdentifiers.LiveSpeechRecord)]
	[DataExchangeRecord(DataExchangeSystem.Type1077Instrument, RecordIdentifiers.CdPlayerRecord)]
	public class UstTestInformation : TestInformationBase
	{
		/// <summary>
		/// Sets the length of both float arrays in UstReferenceTraceStruct, and so the struct size
		/// that ParseReferenceTrace pads to.
		/// </summary>
		private const int MaxReferenceTraceItems = 25;

		public static Guid TestTypeSignature
		{
			get
			{
				return Signatures.TestUst;
			}
		}

		/// <summary>
		/// This property and DataExchangeEntitySignature both return the static Signatures.TestUst
		/// value, so the detail type and the exchange entity share one GUID.
		/// </summary>
		public override Guid DetailTestTypeSignature
		{
			get
			{
				return TestTypeSignature;
			}
		}

		public override TestType TestType
		{
			get
			{
				return TestType.Ust;
			}
		}

		public override Guid DataExchangeEntitySignature
		{
			get { return TestTypeSignature; }
		}

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30527)), DataType = DataTypes.Int16)]
		public virtual int? UstMode { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30526)), DataType = DataTypes.Int32)]
		public virtual int? VoiceHearingLevel { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30525)), DataType = DataTypes.Int32)]
		public virtual int? WordUnderstandingLevel { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30512)), DataType = DataTypes.Int64)]
		public virtual int? FixedLevelModeNrTestedLevels { get; set; }

		/// <summary>
		/// Each read recomputes the int[] from FixedLevelModeSpeechLevel through
		/// EntityFrameworkHelper. Only assigning a whole array runs the setter that replaces the
		/// stored bytes, so store changes by reassigning.
		/// </summary>
		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30511)), DataType = DataTypes.Int16Array)]
		public int[] FixedLevelModeSpeechLevelList { get { return EntityFrameworkHelper.CastInt32Array(FixedLevelModeSpeechLevel); } set { FixedLevelModeSpeechLevel = EntityFrameworkHelper.CastByteArray(value); } }

		/// <summary>
		/// Stored form behind FixedLevelModeSpeechLevelList; the noise, correct and total item
		/// arrays below use the same List and byte[] pairing.
		/// </summary>
		public virtual byte[] FixedLevelModeSpeechLevel { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30510)), DataType = DataTypes.Int16Array)]
		public int[] FixedLevelModeNoiseLevelList { get { return EntityFrameworkHelper.CastInt32Array(FixedLevelModeNoiseLevel); } set { FixedLevelModeNoiseLevel = EntityFrameworkHelper.CastByteArray(value); } }

		public virtual byte[] FixedLevelModeNoiseLevel { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30509)), DataType = DataTypes.UInt8Array)]
		public int[] FixedLevelModeNrCorrectItemsList { get { return EntityFrameworkHelper.CastInt32Array(FixedLevelModeNrCorrectItems); } set { FixedLevelModeNrCorrectItems = EntityFrameworkHelper.CastByteArray(value); } }

		public virtual byte[] FixedLevelModeNrCorrectItems { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30508)), DataType = DataTypes.UInt8Array)]
		public int[] FixedLevelModeNrTotalItemsList { get { return EntityFrameworkHelper.CastInt32Array(FixedLevelModeNrTotalItems); } set { FixedLevelModeNrTotalItems = EntityFrameworkHelper.CastByteArray(value); } }

		public virtual byte[] FixedLevelModeNrTotalItems { get; set; }

		/// <summary>
		/// Unlike the other numeric columns this one is a non-nullable double, so an unset value
		/// reads as 0.
		/// </summary>
		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30507)), DataType = DataTypes.Double)]
		public double FixedLevelModeThreshold { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-32720)), DataType = DataTypes.Int16)]
		public virtual int? SpeechCalType { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30528)), DataType = DataTypes.Int16)]
		public virtual int? ModulVersion { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30524)), DataType = DataTypes.Int16)]
		public virtual int? MaskingMode { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30513)), DataType = DataTypes.Int8)]
		public virtual int? UstTestType { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30480)), DataType = DataTypes.Int16)]
		public virtual int? TestCategory { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30506)), DataType = DataTypes.UInt8Array)]
		public virtual byte[] UstSymbols { get; set; }

		/// <summary>
		/// Members take the implicit values 0, 1 and 2.
		/// </summary>
		public enum MaskingModeEnum
		{
			maskOff,
			maskContra,
			maskIpsi,
		}

		public enum SpeechAudiogramSymbols
		{
			z_ll,
			z_kl,
			z_ff_o_hg,
			z_ff_m_hg,

			w_ll,
			w_kl,
			w_ff_o_hg,
			w_ff_m_hg,
			speech_no_symbol
		}

		/// <summary>
		/// Values start at 1, so 0 matches no category.
		/// </summary>
		public enum SpeechTestCategories
		{
			standard = 1,
			hsm = 2,
			dichotic = 3,
			us_spondees = 4,
			us_wordlist = 5,
			ust_livespeech = 6,
			ust_cdplayer = 7,
			ust_dutch_nva_test = 8,
			ust_ab_wordlist = 9
		}

		public string CptCode { get { return "todo"; } }

		/// <summary>
		/// Builds one string per speech level as 100 * correct / total in integer arithmetic. For
		/// example, 7 correct of 9 total gives 700 / 9 = 77 and the text of 77, while a total of 0
		/// leaves the NaN text. The correct and total lists are indexed up to the speech-level
		/// count, so they need at least as many entries as FixedLevelModeSpeechLevelList.
		/// </summary>
		public string[] PercentageOfCorrectItem
		{
			get
			{
				var output = new List<string>();

				for (int speechLevelIndex = 0; speechLevelIndex < FixedLevelModeSpeechLevelList.Length; speechLevelIndex++)
				{
					float value = float.NaN;
					if (FixedLevelModeNrTotalItemsList[speechLevelIndex] > 0)
					{
						value = 100 * FixedLevelModeNrCorrectItemsList[speechLevelIndex] / FixedLevelModeNrTotalItemsList[speechLevelIndex];
					}

					output.Add(value.ToString());
				}

				return output.ToArray();
			}
		}

		#region Referenzkurven

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30479)), DataType = DataTypes.UInt8Array)]
		public virtual byte[] ReferenceTrace1 { get; set; }

		[DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-30478)), DataType = DataTypes.UInt8Array)]
		public virtual byte[] ReferenceTrace2 { get; set; }

		/// <summary>
		/// The layout is sequential with Pack = 1: two UInt16 fields, then 25 floats each for x and
		/// y, giving 2 + 2 + 100 + 100 = 204 bytes with no padding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct UstReferenceTraceStruct
		{
			public UInt16 length;
			public UInt16 type;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxReferenceTraceItems)]
			public float[] x;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxReferenceTraceItems)]
			public float[] y;
		}

		/// <summary>
		/// Returns a default struct when no bytes are stored, with length and type 0 and both x and
		/// y null; ReferenceTrace2Parsed follows the same rule.
		/// </summary>
		public UstReferenceTraceStruct ReferenceTrace1Parsed
		{
			get
			{
				if (ReferenceTrace1 != null)
				{
					return ParseReferenceTrace(ReferenceTrace1);
				}
				return new UstReferenceTraceStruct();
			}
		}

		public UstReferenceTraceStruct ReferenceTrace2Parsed
		{
			get
			{
				if (ReferenceTrace2 != null)
				{
					return ParseReferenceTrace(ReferenceTrace2);
				}
				return new UstReferenceTraceStruct();
			}
		}

		/// <summary>
		/// Decodes raw bytes in the machine's native byte order. Input shorter than the struct is
		/// copied into a zeroed buffer of full size, so a 100-byte trace leaves the remaining
		/// floats at 0 and nothing is read past the array's end. Longer input is used as is, and
		/// only its first 204 bytes are read.
		/// </summary>
		private static UstReferenceTraceStruct ParseReferenceTrace(byte[] data)
		{
			var size = Marshal.SizeOf(typeof(UstReferenceTraceStruct));
			var buffer = data;
			if (buffer.Length < size)
			{
				buffer = new byte[size];
				Buffer.BlockCopy(data, 0, buffer, 0, data.Length);
			}

			// Pinning keeps the array from moving while PtrToStructure reads from its address; the
			// finally block releases the pin even when marshaling throws.
			var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			try
			{
				return (UstReferenceTraceStruct)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(UstReferenceTraceStruct));
			}
			finally
			{
				handle.Free();
			}
		}
		#endregion
	}
}

/*
 * Holds one flat record of a hearing test for export: who was tested, how and when the test ran,
 * summary levels, per-band signal and noise values, and a fixed grid of distortion product
 * readings with two noise figures at each listed frequency. Each property's DataExchangeColumn
 * attribute supplies its column identifier, length limit or output format, so what this type holds
 * is described by the attributes rather than by code. The string indexer reads or writes any
 * property by name at run time through NativePropertyHelper, turning an unknown name into a null
 * read or an ignored write. ToString gives a short summary of the name, test type and ear.
 */
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Property;
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange.HearingCoach
{
	/// <summary>
	/// Localizable(false) marks the string literals of this class as not for translation, which
	/// fits the fixed column identifiers and format strings below.
	/// </summary>
	[Localizable(false)]
	internal class HearingCoachExportEntity
	{
		/// <summary>
		/// A MaxLength of 100 appears on FamilyName, Forename and Idnumber only; no other string
		/// column in this class sets a length limit in its attribute.
		/// </summary>
		[DataExchangeColumn(MaxLength=100)]
		public string FamilyName
		{
			get;
			set;
		}

		[DataExchangeColumn(MaxLength=100)]
		public string Forename
		{
			get;
			set;
		}

		/// <summary>
		/// The column identifier is spelled "IDnumber", which differs from the property name in
		/// case, so a lookup that compares names exactly must use the identifier, not the property
		/// name.
		/// </summary>
		[DataExchangeColumn(Identifier="IDnumber", MaxLength=100)]
		public string Idnumber
		{
			get;
			set;
		}

		/// <summary>
		/// Each of the three format items applies its own custom date pattern to the same argument,
		/// and the slashes sit outside the braces as literal text, so they are not swapped for a
		/// culture's date separator: 5 March 2015 gives 2015/03/05.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:yyyy}/{0:MM}/{0:dd}")]
		public DateTime? DateOfBirth
		{
			get;
			set;
		}

		/// <summary>
		/// An attribute with no arguments sets no identifier, length limit or export format for
		/// this column; the same holds for the other bare attributes below.
		/// </summary>
		[DataExchangeColumn]
		public string MiddleName
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string MothersName
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string Gender
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string Status
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string TestType
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DTAfilename")]
		public string DtaFilename
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string ProtocolUsed
		{
			get;
			set;
		}

		/// <summary>
		/// Uses the same year/month/day pattern as DateOfBirth; the time of day for the test is
		/// kept separately in TimeOfTest.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:yyyy}/{0:MM}/{0:dd}")]
		public DateTime? DateOfTest
		{
			get;
			set;
		}

		/// <summary>
		/// Only the time of day is written, on a 24-hour clock: 14:07:09 for 2:07:09 BRANODEX. The
		/// date part of this value is not written, because DateOfTest carries it.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:HH}:{0:mm}:{0:ss}")]
		public DateTime? TimeOfTest
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string Ear
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public string StopReason
		{
			get;
			set;
		}

		/// <summary>
		/// An int? with no export format, so the value is written with whatever default number
		/// formatting the export applies.
		/// </summary>
		[DataExchangeColumn]
		public int? TestDuration
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as long? and named ProbeID in the exported column; HardwareType below uses the
		/// same type but keeps its property name.
		/// </summary>
		[DataExchangeColumn(Identifier="ProbeID")]
		public long? ProbeId
		{
			get;
			set;
		}

		[DataExchangeColumn]
		public long? HardwareType
		{
			get;
			set;
		}

		/// <summary>
		/// The "0.0" custom format rounds to one decimal place: 62.46 becomes 62.5 and 62 becomes
		/// 62.0. The point is the decimal separator of whichever culture does the formatting.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:0.0}")]
		public double? StimulusIntensity
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0.0}")]
		public double? ResponseLevel
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0.0}")]
		public double? NoiseLevel
		{
			get;
			set;
		}

		/// <summary>
		/// The "0" custom format rounds to a whole number with no decimals, so 12.6 is written as
		/// 13 even though the property holds a double; Reproducibility and both noise counts use
		/// the same format.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? StimulusStability
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? Reproducibility
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? LoNoiseCount
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? HiNoiseCount
		{
			get;
			set;
		}

		/// <summary>
		/// The identifiers write each band in kHz with a hyphen, so the 1500 Hz band becomes
		/// "Signal-1.5kHz"; the five signal bands at 1, 1.5, 2, 3 and 4 kHz are matched by five
		/// noise bands below.
		/// </summary>
		[DataExchangeColumn(Identifier="Signal-1kHz", ExportFormat="{0:0.0}")]
		public double? Signal_1000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Signal-1.5kHz", ExportFormat="{0:0.0}")]
		public double? Signal_1500Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Signal-2kHz", ExportFormat="{0:0.0}")]
		public double? Signal_2000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Signal-3kHz", ExportFormat="{0:0.0}")]
		public double? Signal_3000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Signal-4kHz", ExportFormat="{0:0.0}")]
		public double? Signal_4000Hz
		{
			get;
			set;
		}

		/// <summary>
		/// The noise bands repeat the signal band frequencies and the one-decimal format, so each
		/// Signal column has a Noise column at the same frequency.
		/// </summary>
		[DataExchangeColumn(Identifier="Noise-1kHz", ExportFormat="{0:0.0}")]
		public double? Noise_1000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise-1.5kHz", ExportFormat="{0:0.0}")]
		public double? Noise_1500Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise-2kHz", ExportFormat="{0:0.0}")]
		public double? Noise_2000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise-3kHz", ExportFormat="{0:0.0}")]
		public double? Noise_3000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise-4kHz", ExportFormat="{0:0.0}")]
		public double? Noise_4000Hz
		{
			get;
			set;
		}

		/// <summary>
		/// F1Level, F2Level and PointsPerOctave are written as whole numbers with the "0" format.
		/// </summary>
		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? F1Level
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? F2Level
		{
			get;
			set;
		}

		[DataExchangeColumn(ExportFormat="{0:0}")]
		public double? PointsPerOctave
		{
			get;
			set;
		}

		/// <summary>
		/// From here on, each frequency has three columns, DP, Noise2sd and Noise1sd, all using one
		/// decimal place. There are 27 fixed frequencies from 841 Hz to 8000 Hz, each about 1.09
		/// times the one before, so 1000 to 2000 Hz takes eight steps. The identifiers contain
		/// spaces and "@", so they cannot match the underscore property names.
		/// </summary>
		[DataExchangeColumn(Identifier="DP @ 841Hz", ExportFormat="{0:0.0}")]
		public double? DP_841Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 841Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_841Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 841Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_841Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 917Hz", ExportFormat="{0:0.0}")]
		public double? DP_917Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 917Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_917Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 917Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_917Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1000Hz", ExportFormat="{0:0.0}")]
		public double? DP_1000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1000Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1000Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1091Hz", ExportFormat="{0:0.0}")]
		public double? DP_1091Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1091Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1091Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1091Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1091Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1189Hz", ExportFormat="{0:0.0}")]
		public double? DP_1189Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1189Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1189Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1189Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1189Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1297Hz", ExportFormat="{0:0.0}")]
		public double? DP_1297Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1297Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1297Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1297Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1297Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1414Hz", ExportFormat="{0:0.0}")]
		public double? DP_1414Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1414Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1414Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1414Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1414Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1542Hz", ExportFormat="{0:0.0}")]
		public double? DP_1542Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1542Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1542Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1542Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1542Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1682Hz", ExportFormat="{0:0.0}")]
		public double? DP_1682Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1682Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1682Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1682Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1682Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 1834Hz", ExportFormat="{0:0.0}")]
		public double? DP_1834Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 1834Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_1834Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 1834Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_1834Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 2000Hz", ExportFormat="{0:0.0}")]
		public double? DP_2000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 2000Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_2000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 2000Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_2000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 2181Hz", ExportFormat="{0:0.0}")]
		public double? DP_2181Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 2181Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_2181Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 2181Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_2181Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 2378Hz", ExportFormat="{0:0.0}")]
		public double? DP_2378Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 2378Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_2378Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 2378Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_2378Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 2594Hz", ExportFormat="{0:0.0}")]
		public double? DP_2594Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 2594Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_2594Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 2594Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_2594Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 2828Hz", ExportFormat="{0:0.0}")]
		public double? DP_2828Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 2828Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_2828Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 2828Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_2828Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 3084Hz", ExportFormat="{0:0.0}")]
		public double? DP_3084Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 3084Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_3084Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 3084Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_3084Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 3364Hz", ExportFormat="{0:0.0}")]
		public double? DP_3364Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 3364Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_3364Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 3364Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_3364Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 3668Hz", ExportFormat="{0:0.0}")]
		public double? DP_3668Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 3668Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_3668Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 3668Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_3668Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 4000Hz", ExportFormat="{0:0.0}")]
		public double? DP_4000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 4000Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_4000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 4000Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_4000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 4362Hz", ExportFormat="{0:0.0}")]
		public double? DP_4362Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 4362Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_4362Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 4362Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_4362Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 4757Hz", ExportFormat="{0:0.0}")]
		public double? DP_4757Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 4757Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_4757Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 4757Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_4757Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 5187Hz", ExportFormat="{0:0.0}")]
		public double? DP_5187Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 5187Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_5187Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 5187Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_5187Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 5657Hz", ExportFormat="{0:0.0}")]
		public double? DP_5657Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 5657Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_5657Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 5657Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_5657Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 6169Hz", ExportFormat="{0:0.0}")]
		public double? DP_6169Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 6169Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_6169Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 6169Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_6169Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 6727Hz", ExportFormat="{0:0.0}")]
		public double? DP_6727Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 6727Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_6727Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 6727Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_6727Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 7336Hz", ExportFormat="{0:0.0}")]
		public double? DP_7336Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 7336Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_7336Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 7336Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_7336Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="DP @ 8000Hz", ExportFormat="{0:0.0}")]
		public double? DP_8000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise2sd @ 8000Hz", ExportFormat="{0:0.0}")]
		public double? Noise2sd_8000Hz
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier="Noise1sd @ 8000Hz", ExportFormat="{0:0.0}")]
		public double? Noise1sd_8000Hz
		{
			get;
			set;
		}

		/// <summary>
		/// Gives name-based access to the properties above. Both accessors handle only
		/// PropertyNotFoundException; any other exception from NativePropertyHelper reaches the
		/// caller.
		/// </summary>
		internal object this[[Localizable(false)] string propertyName]
		{
			get
			{
				object propertyValue;
				try
				{
					// The property's value is returned as object, so a nullable number that holds
					// a value comes back boxed as its underlying type, and one without a value
					// comes back null.
					propertyValue = NativePropertyHelper.GetPropertyValue(propertyName, this);
				}
				catch (QuareVel.Property.PropertyNotFoundException)
				{
					// An unknown name reads as null, the same result as a known property left
					// unset, so a null here does not tell the caller whether the name exists.
					propertyValue = null;
				}
				return propertyValue;
			}
			set
			{
				// SetValue takes its target by ref as object, so the instance goes through a
				// local. If the helper reassigns obj, the new object is discarded, because only
				// this local changes and this instance is left as the helper modified it.
				object obj = this;
				try
				{
					// A name that matches no property is dropped silently, so a misspelled name in
					// a caller loses that value without any error.
					NativePropertyHelper.SetValue(propertyName, value, ref obj);
				}
				catch (QuareVel.Property.PropertyNotFoundException)
				{
				}
			}
		}

		/// <summary>
		/// Every property starts as null, because each one is a string or a nullable value type, so
		/// a new instance reads null for every column until filled.
		/// </summary>
		public HearingCoachExportEntity()
		{
		}

		public override string ToString()
		{
			// The postcondition holds because string.Format never returns null, even when all four
			// arguments are null.
			Contract.Ensures(Contract.Result<string>() != null);
			// Null fields are formatted as empty text, so FamilyName "A", Forename "B", a null
			// TestType and Ear "L" give "Last Name: A Forename: B Test:  Ear: L", with two spaces
			// before "Ear".
			return string.Format("Last Name: {0} Forename: {1} Test: {2} Ear: {3}", new object[] { this.FamilyName, this.Forename, this.TestType, this.Ear });
		}
	}
}

/*
 * Gives typed access to a 128-byte transducer calibration image held in ProbeRawData, next to
 * fixed reference tables and plain selection state. The header fields at the front of the image
 * (type code, version, coupler, serial numbers, counters, date and additional frequencies) go
 * through GetValue, SetValue and GetDate, which pass the bytes to DataConverter. From byte 27 on,
 * levels are packed as two 12-bit values per three bytes in 1/20 dB steps. The private
 * GetSpeakerValue reads them and SetSpeakerValue writes them. The index-based GetSpeakerValue and
 * SetSpkValues route through the per-frequency properties, and SetSpeakerNormValues calls the
 * packing helpers directly. Each image access first requires exactly 128 bytes; with any other
 * size, reads give null or 0 and writes change nothing.
 */
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using System;
using System.Linq;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Besides the image, the class holds reference tables indexed like frequencies and transient
    /// state such as the selected speaker, signal and coupler. Of the members, ProbeRawData,
    /// TransducerType and ValidTransducerCalibration carry DataExchangeColumn.
    /// </summary>
    [DataExchangeRecord]
    [CLSCompliant(false)]
    public class AlphaTransducerInformation
    {
        /// <summary>
        /// The codes start at 1, so a ushort left at its default 0 matches neither mode.
        /// </summary>
        public enum CalibrationMode
        {
            SPL_Mode = 0x0001,
            HL_Mode = 0x0002
        }

        /// <summary>
        /// GetSpeakerValue and SetSpkValues compare their speaker argument with these codes:
        /// Speaker1 selects the left properties and Speaker2 the right ones. Mastoid and Forehead
        /// match no branch there, so they read 0 and write nothing.
        /// </summary>
        public enum CalibrationSpeaker
        {
            Speaker1 = 0x0000,
            Speaker2 = 0x0001,
            Mastoid = 0x0003,
            Forehead = 0x0004 
        }    
    
        /// <summary>
        /// These are the 16-bit codes stored at bytes 0-1 of the image. Headphones, BoneConductor,
        /// InsertEarphones and GetTransducerTypeString compare the stored code with them.
        /// </summary>
        public enum AlphaTransducerType
        {
            TDH39 = 0xF039, //61497
            B71 = 0xF071, //61553
            OtoInsert = 0xF010 //61456
        }    
    
        /// <summary>
        /// These are the byte codes that GetSpeakerNormValue and SetSpeakerNormValues switch on.
        /// BoneForehead has a code but neither method has a table for it, so it gets null from the
        /// first and no writes from the second.
        /// </summary>
        public enum AlphaCalibrationCouplerType
        {
            IEC_318_1 = 0x31, //49
            IEC_318_3 = 0x33, //51
            BoneMastoid = 0x20, //32
            BoneForehead = 0x21, //33
            IEC_126 = 0x26, //38
            IEC_711 = 0x11 //17
        }

        /// <summary>
        /// Only Sinus (3) and NarrowBandNoise (6) have branches in GetSpeakerValue and
        /// SetSpkValues. Every other code here, including the negative Mute, reads 0 and writes
        /// nothing through those methods.
        /// </summary>
        public enum SignalType
        {
            Sinus = 0x0003,
            NarrowBandNoise = 0x0006,
            SinusPulsed = 0x0007,
            CcittNoise = 0x000A,
            WhiteNoise = 0x000D,
            PinkNoise = 0x000E,
            SpeechWeightedNoise = 0x000F,
            Mute = -99,
        }
              
        /// <summary>
        /// These are instance readonly fields, not constants: 0x0007 sets bits in the low nibble of
        /// a byte and 0x0070 the matching bits in the high nibble.
        /// </summary>
        public readonly ushort LeftEar = 0x0007;
        public readonly ushort RightEar = 0x0070;
        /// <summary>
        /// Bounds both loops of SetSpeakerNormValues. It matches the 11 entries of every norm table
        /// and the 11 packed values per side and signal type.
        /// </summary>
        public readonly int NumOfFrequencies = 11;

        //alphas software works with headphone specific offsetvalues
        public double[] OffsetValueTable = new double[11];

        //values for adjusting ecc-speaker frequencies
        public double[] tempMicCorrection = { 0.2, 0.2, 0.1, 0.2, 0.1, -0.2, -0.2, -0.2, 0, 0, 0 };


        /// <summary>
        /// [dB] at 125, 250, 500, 1000, 2000, 3000 and 4000 Hz and for two left respectively right brand earphone HDA-200
        /// of serial no. 054982 and 055986 (courses example measurements., with an offset of -20 dB)
        /// </summary>
        private readonly double[] transducerSpkNormValues = new double[] {63.75, 70.455, 75.095, 83.26, 90.565, 88.05, 67.32, 57.455};

        /// <summary>
        /// [dB] at 125, 250, 500, 1000, 2000, 3000 and 4000 Hz and for one left respectively right ER-2 earphones
        /// with an offset of -20 dB 
        /// </summary>
        private readonly double[] eccSpkNormValues = new double[] {67.9, 75.1, 79.75, 89.37, 84.28, 75.78, 66.27, 41.95};
        
        /// <summary>
        /// [dB] at 125, 250, 500, 1000, 2000, 3000 and 4000 Hz (reference mic)
        /// </summary>
        private readonly double[] probeMicNormValues = new double[] {98.47, 204.15, 335.39, 876.88, 1099.23, 2200.4, 566.20, 952.35};

        /// <summary>
        /// Sets the index order shared with GetSpeakerValue, SetSpkValues and the norm and RETSPL
        /// rows: 0 is 250 Hz through 7 at 8000 Hz. Positions 8 to 10 line up with the Freq1 to
        /// Freq3 values and hold 0 here.
        /// </summary>
        public readonly int[] frequencies = new int[] { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000, 0, 0, 0 };

        //taken from norm
        public double[] retsplTdh39_3183 = new double[] { 25.5,  11.5, 7.0, 9,  10.0, 9.5,  15.5, 13.5, 0, 0, 0 };
        /// <summary>
        /// Each RETSPL row has 11 entries aligned with frequencies by index, and its last three
        /// entries are 0.
        /// </summary>
        public double[] retsplTdh39_3181 = new double[] { 27, 13.5, 7.5, 9,  11.5, 12.5, 16,   15.5, 0, 0, 0 };
        public double[] retsplOtoIns_711 = new double[] { 17.5, 9.5, 5.5, 11.5, 13,   15,   16,   15.5, 0, 0, 0 };
        public double[] retsplOtoIns_126 = new double[] { 14, 5.5, 0.0, 3,    3.5,   5.5, 2.0 , 0.0, 0, 0, 0 };
        /// <summary>
        /// The bone conduction rows already hold 0 from index 7 (8000 Hz) on, not only at the three
        /// extra positions.
        /// </summary>
        public double[] retsplB71Mast = new double[]    { 67, 58, 42.5, 31,   30,   35.5,   40,   0,   0, 0, 0 };
        public double[] retsplB71Fore = new double[]    { 79, 72, 51,   42.5, 42,   43.5,   51,   0,   0, 0, 0 };

        // offset for NB-noise measurement, thresholddifference between NBN and Sin (by measurement)
        public double[] NbnOffset = new double[] { 4, 5, 6.5, 7, 6.5, 6, 6, 5.5, 0, 0, 0 };

        /// <summary>
        /// Equals the length of every norm table. GetSpeakerNormValue indexes these arrays without
        /// a check, so an index of 11 or more, or a negative one, throws IndexOutOfRangeException.
        /// </summary>
        public readonly int NormTableLength = 11;

        //transducer table: 0-SinValue, 1-NbnValue (left), 2-SinValue, 3-NbnValue (right)
        public double[] normTableTdh39_3181 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };
        /// <summary>
        /// SetSpeakerNormValues writes the Nbn row of each pair into the block at NbnValue while
        /// its sine partner goes to SinValue; GetSpeakerNormValue reads only the sine rows. In each
        /// pair shown, both rows hold the same numbers.
        /// </summary>
        public double[] normNbnTableTdh39_3181 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };
        public double[] normTableTdh39_3183 = { 82.0, 82.0, 82.0, 83.0, 89.0, 83.0, 82.0, 74.0, 0, 0, 0 };
        public double[] normNbnTableTdh39_3183 = { 82.0, 82.0, 82.0, 83.0, 89.0, 83.0, 82.0, 74.0, 0, 0, 0 };
        /// <summary>
        /// GetSpeakerNormValue reads this row for BoneMastoid. SetSpeakerNormValues returns early
        /// for that coupler, so it does not copy this row into the image.
        /// </summary>
        public double[] normTableB71 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0};
        public double[] normTableOtoInsIEC126 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };
        public double[] normNbnTableOtoInsIEC126 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };
        public double[] normTableOtoInsIEC711 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };
        public double[] normNbnTableOtoInsIEC711 = { 85.2, 85.9, 85.2, 86.3, 92.8, 86.3, 85.6, 77.7, 0, 0, 0 };

        /// <summary>
        /// These are the start offsets of the packed blocks: 0x1B is 27 for sine and 0x3C is 60 for
        /// narrow-band noise. Each block spans 33 bytes, eleven three-byte groups holding 22 values
        /// (11 left, then 11 right). So the sine block ends at 59 just before NbnValue, and the
        /// impedance values continue at 93 = 60 + 33.
        /// </summary>
        const ushort SinValue = 0x1B;
        const ushort NbnValue = 0x3C;

        /// <summary>
        /// Backing field of OffsetValue. Only SetRoundedValue assigns it, so it holds the last
        /// value rounded to the digits asked for.
        /// </summary>
        private double _offSetValue = 0;

    #region ProbeRawdata

        public double TestValue { get; set; }

        /// <summary>
        /// This is the image every typed accessor reads and writes. Writes change this array in
        /// place through Array.SetValue and never replace it, so callers holding the same array see
        /// the changes.
        /// </summary>
        [DataExchangeColumn()]
        public byte[] ProbeRawData { get; set; }

        /// <summary>
        /// Schreibt 0xF071 in ProbeRawData falls der Transducer vom Type B71 ist
        /// </summary>
        [DataExchangeColumn()]
        public ushort? TransducerType
        {
            // Reads bytes 0-1 through GetValue as UInt16, and gives null when the image is not 128
            // bytes. BoneConductor, Headphones and InsertEarphones compare this value, so all
            // three read false then.
            get
            {
                return (ushort?)GetValue(DataTypes.UInt16, 0);
            }
            set
            {
                // Goes through SetValue, so nothing is stored unless the image is exactly 128
                // bytes.
                this.SetValue(DataTypes.UInt16, 0, value);
            }
        }

        public string TranducerTypeString
        {
            get
            {
                // Reads the same bytes 0-1 as TransducerType but maps the code to a display name;
                // any unknown code gives null.
                return GetTransducerTypeString(DataTypes.UInt16, 0);
            }
        }

        /// <summary>
        /// Schreibt die EEPROM-Version vom Probe (schreiben nicht moeglich?)
        /// </summary>
        public byte? EEpromVersion
        {
            get
            {
                // A single byte at offset 2. There is no setter, so it can only change by writing
                // ProbeRawData directly.
                return (byte?)GetValue(DataTypes.UInt8, 2);
            }
        }

        /// <summary>
        /// Schreibt 0x26 als Calibration Coupler falls der Transducer B71, TDH39 oder OtoInsert ist
        /// </summary>
        public byte? CalibrationCoupler
        {
            get
            {
                // A single byte at offset 3, in the byte form that the couplerType switches of
                // GetSpeakerNormValue and SetSpeakerNormValues compare with
                // AlphaCalibrationCouplerType.
                return (byte?)GetValue(DataTypes.UInt8, 3);
            }
            set
            {
                this.SetValue(DataTypes.UInt8, 3, value);
            }
        }


        public uint? SerialNumberSpkLeft
        {
            get
            {
                // Four bytes at 4-7, read-only here. The right serial follows directly at 8-11.
                return (uint?)GetValue(DataTypes.UInt32, 4);
            }
            //zurzeit wird nur eine Seriennummer unterstuetzt,
            //bei Seriennummer von -0XFFFF werden Left und Right im Alpha kalibriert
        }

        public uint? SerialNumberSpkRight
        {
            get
            {
                return (uint?)GetValue(DataTypes.UInt32, 8);
            }
        }

        /// <summary>
        /// Two bytes at 12-13, followed directly by CopyCounter at byte 14.
        /// </summary>
        public ushort? TestCounter
        {
            get
            {
                //12
                return (ushort?)GetValue(DataTypes.UInt16, 12);
            }
            set
            {
                this.SetValue(DataTypes.UInt16, 12, value);
            }
        }

        /// <summary>
        /// A single byte at 14, the last field before the date bytes at 15.
        /// </summary>
        public byte? CopyCounter
        {
            get
            {
                //14
                return (byte?)GetValue(DataTypes.UInt8, 14);
            }
            set
            {
                this.SetValue(DataTypes.UInt8, 14, value);
            }
        }

        public DateTime? CalibrationDate
        {
            get
            {
                //15 - 17
                return GetDate(DataTypes.Date, 15);
            }
            set
            {
                // A null date returns early, so the stored bytes keep whatever date was there.
                // This setter offers no way to clear the date.
                if (value == null)
                {
                    return;
                }

                // Writes the short date as the getter reads it (year - 1900, month, day) one byte
                // at a time at 15..17. The following loop then clears the unused 18..20 byte by
                // byte, so the additional frequencies from 21 on are kept.
                byte[] dateArray = { (byte)(value.Value.Year - 1900), (byte)value.Value.Month, (byte)value.Value.Day };
                // Each byte must fit a byte cast: the year field stores Year - 1900, so only years
                // 1900 to 2155 keep their value, and month and day always fit.
                for (int i = 0; (i < dateArray.Length) || i < 3;i++) 
                {
                    SetValue(DataTypes.Date, 15 + i, dateArray[i]);
                }
                //18-20 -> unused
                for (int i = 0; i < 3; i++)
                {
                    SetValue(DataTypes.Date, 18 + i, (byte)0);
                }

            }
        }

        public string CalibrationDateString
        {
            get
            {
                // Formats with the current culture's short date pattern, so the text differs
                // between machines. It is null whenever GetDate yields no date.
                if (CalibrationDate != null)
                {
                    return ((DateTime)CalibrationDate).ToShortDateString();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The three consecutive 16-bit slots end at byte 26, so the packed blocks start at 27
        /// directly after them.
        /// </summary>
        public ushort? AddditionalFrequency1
        {
            get
            {
                //21-22
                return (ushort?)GetValue(DataTypes.UInt16, 21);
            }
            set
            {
                this.SetValue(DataTypes.UInt16, 21, value);
            }
        }

        public ushort? AddditionalFrequency2
        {
            get
            {
                //23-24
                return (ushort?)GetValue(DataTypes.UInt16, 23);
            }
            set
            {
                this.SetValue(DataTypes.UInt16, 23, value);
            }
        }

        public ushort? AddditionalFrequency3
        {
            get
            {
                //25-26
                return (ushort?)GetValue(DataTypes.UInt16, 25);
            }
            set
            {
                this.SetValue(DataTypes.UInt16, 25, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 250 Hz
        /// </summary>
        public double? SpkValueLeft250
        {
            // Reads the even slot of the group at 27-29: byte 27 gives the low 8 bits and the low
            // nibble of byte 28 the top 4. The private GetSpeakerValue returns a plain double, so
            // this property reads 0, never null, when no valid image is loaded.
            get
            {
                //27-28
                return GetSpeakerValue(SinValue, 0);
            }
            set
            {
                // SetSpeakerValue scales by 20 and rewrites byte 27 and only the low nibble of 28.
                // The high nibble of 28 belongs to SpkValueLeft500 and is kept.
                this.SetSpeakerValue(DataTypes.UInt16, SinValue, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 500 Hz
        /// </summary>
        public double? SpkValueLeft500
        {
            // Reads the odd slot of the same group: the high nibble of byte 28 gives the low 4
            // bits and byte 29 the upper 8.
            get
            {
                //28-29
                return GetSpeakerValue(SinValue, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 1000 Hz
        /// </summary>
        public double? SpkValueLeft1000
        {
            // SinValue + 3 = 30 starts the next three-byte group. Each further pair of frequencies
            // steps three bytes on, with index 0 for the even slot and 1 for the odd slot.
            get
            {
                //30-31
                return GetSpeakerValue(SinValue+3, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue+3, 0, value); ; 
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 2000 Hz
        /// </summary>
        public double? SpkValueLeft2000
        {
            get
            {
                //31-32
                return GetSpeakerValue(SinValue + 3, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 3, 1, value); ;
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 3000 Hz
        /// </summary>
        public double? SpkValueLeft3000
        {
            // Reads the even slot of the group at 33-35.
            get
            {
                //33-34
                return GetSpeakerValue(SinValue + 6, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 6, 0, value); ;
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 4000 Hz
        /// </summary>
        public double? SpkValueLeft4000
        {
            get
            {
                //34-35
                return GetSpeakerValue(SinValue + 6, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 6, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 6000 Hz
        /// </summary>
        public double? SpkValueLeft6000
        {
            // Reads the even slot of the group at 36-38. Its odd partner in the same group is the
            // 8000 Hz value.
            get
            {
                //36-37
                return GetSpeakerValue(SinValue + 9, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 9, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von 8000 Hz
        /// </summary>
        public double? SpkValueLeft8000
        {
            get
            {
                //37-38
                return GetSpeakerValue(SinValue + 9, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 9, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von frequencyAddition1
        /// </summary>
        public double? SpkValueLeftFreq1
        {
            // The additional-frequency values continue the same pattern at the group 39-41.
            get
            {
                //39-40
                return GetSpeakerValue(SinValue + 12, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 12, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von frequencyAddition2
        /// </summary>
        public double? SpkValueLeftFreq2
        {
            get
            {
                //40-41
                return GetSpeakerValue(SinValue + 12, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 12, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Left Speaker bei einer Frequenz von frequencyAddition3
        /// </summary>
        public double? SpkValueLeftFreq3
        {
            // Left Freq3 takes the even slot of the group at 42-44, and SpkValueRight250 takes the
            // odd slot of that same group. So the right side starts in the middle of a group.
            get
            {
                //42-43
                return GetSpeakerValue(SinValue + 15, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 15, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 250 Hz
        /// </summary>
        public double? SpkValueRight250
        {
            // Shares byte 43 with SpkValueLeftFreq3: this value owns its high nibble and the left
            // one its low nibble. Writing either value keeps the other intact.
            get
            {
                //43-44
                return GetSpeakerValue(SinValue + 15, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 15, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 500 Hz
        /// </summary>
        public double? SpkValueRight500
        {
            // From here on each right value pair starts at the even slot of a new group (45, 48,
            // ... 57), one slot later than the left sequence.
            get
            {
                //45-46
                return GetSpeakerValue(SinValue + 18, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 18, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 1000 Hz
        /// </summary>
        public double? SpkValueRight1000
        {
            get
            {
                //46-47
                return GetSpeakerValue(SinValue + 18, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 18, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 2000 Hz
        /// </summary>
        public double? SpkValueRight2000
        {
            get
            {
                //48-49
                return GetSpeakerValue(SinValue + 21, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 21, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 3000 Hz
        /// </summary>
        public double? SpkValueRight3000
        {
            get
            {
                //49-50
                return GetSpeakerValue(SinValue + 21, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 21, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 4000 Hz
        /// </summary>
        public double? SpkValueRight4000
        {
            get
            {
                //51-52
                return GetSpeakerValue(SinValue + 24, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 24, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 6000 Hz
        /// </summary>
        public double? SpkValueRight6000
        {
            get
            {
                //52-53
                return GetSpeakerValue(SinValue + 24, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 24, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von 8000 Hz
        /// </summary>
        public double? SpkValueRight8000
        {
            get
            {
                //54-55
                return GetSpeakerValue(SinValue + 27, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 27, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von frequencyAddition1
        /// </summary>
        public double? SpkValueRightFreq1
        {
            get
            {
                //55-56
                return GetSpeakerValue(SinValue + 27, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 27, 1, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von frequencyAddition2
        /// </summary>
        public double? SpkValueRightFreq2
        {
            get
            {
                //57-58
                return GetSpeakerValue(SinValue + 30, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 30, 0, value);
            }
        }

        /// <summary>
        /// DiffValues fuer Right Speaker bei einer Frequenz von frequencyAddition3
        /// </summary>
        public double? SpkValueRightFreq3
        {
            // Reads the odd slot of the last sine group at 57-59. Byte 59 is the final byte before
            // NbnValue.
            get
            {
                //58-59
                return GetSpeakerValue(SinValue + 30, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, SinValue + 30, 1, value);
            }
        }

        /// <summary>
        /// Gibt alle DiffValues für die rechte Seite zurück
        /// </summary>
        public double?[] SpkValuesRight
        {
            // Builds a new array on every read, so changing its entries does not touch the image.
            get
            {
                return GetSpkValuesRight();
            }
        }

        /// <summary>
        /// Gibt alle DiffValues für die rechte Seite zurück
        /// </summary>
        private double?[] GetSpkValuesRight()
        {
            // Entries run in the same index order as GetSpeakerValue and frequencies: 250 Hz to
            // 8000 Hz, then Freq1 to Freq3. Each getter yields 0 rather than null without a valid
            // image, so the array always holds 11 numbers.
            return new double?[] { SpkValueRight250, SpkValueRight500, SpkValueRight1000, SpkValueRight2000, SpkValueRight3000, SpkValueRight4000, SpkValueRight6000, SpkValueRight8000, SpkValueRightFreq1, SpkValueRightFreq2, SpkValueRightFreq3 };
        }

        /// <summary>
        /// Gibt je nach speaker, signalType usw. einen bestimmten Wert zurueck
        /// </summary>
        /// <param name="signalType"></param>
        /// <param name="speaker"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public double? GetSpeakerValue(ushort signalType, ushort speaker, int index)
        {
            // Starts at 0, so a speaker or signal code outside the four handled pairs, or an index
            // outside 0 to 10, returns 0 rather than null. The two-argument overload of the same
            // name is the private raw reader that the properties call.
            double? value = 0;
            // The four conditions exclude each other, so at most one switch assigns a value.
            // Speaker1 maps to the Left properties and Speaker2 to the Right ones.
            if (speaker == (ushort)CalibrationSpeaker.Speaker1 && signalType == (ushort)SignalType.Sinus)
            { 
                switch (index)
                {
                    case 0: value = SpkValueLeft250;
                        break;
                    case 1: value = SpkValueLeft500;
                        break;
                    case 2: value = SpkValueLeft1000;
                        break;
                    case 3: value = SpkValueLeft2000;
                        break;
                    case 4: value = SpkValueLeft3000;
                        break;
                    case 5: value = SpkValueLeft4000;
                        break;
                    case 6: value = SpkValueLeft6000;
                        break;
                    case 7: value = SpkValueLeft8000;
                        break;
                    case 8: value = SpkValueLeftFreq1;
                        break;
                    case 9: value = SpkValueLeftFreq2;
                        break;
                    case 10: value = SpkValueLeftFreq3;
                        break;
                }
            }
            if (speaker == (ushort)CalibrationSpeaker.Speaker2 && signalType == (ushort)SignalType.Sinus)
            {
                switch(index)
                {
                    case 0: value = SpkValueRight250;
                        break;
                    case 1: value = SpkValueRight500;
                        break;
                    case 2: value = SpkValueRight1000;
                        break;
                    case 3: value = SpkValueRight2000;
                        break;
                    case 4: value = SpkValueRight3000;
                        break;
                    case 5: value = SpkValueRight4000;
                        break;
                    case 6: value = SpkValueRight6000;
                        break;
                    case 7: value = SpkValueRight8000;
                        break;
                    case 8: value = SpkValueRightFreq1;
                        break;
                    case 9: value = SpkValueRightFreq2;
                        break;
                    case 10:value = SpkValueRightFreq3;
                        break;
                }
            }

            // Narrow-band noise uses the same index order, read from the block at NbnValue.
            if (speaker == (ushort)CalibrationSpeaker.Speaker1 && signalType == (ushort)SignalType.NarrowBandNoise)
            {
                switch (index)
                {
                    case 0: value = NbnValueLeft250;
                        break;
                    case 1: value = NbnValueLeft500;
                        break;
                    case 2: value = NbnValueLeft1000;
                        break;
                    case 3: value = NbnValueLeft2000;
                        break;
                    case 4: value = NbnValueLeft3000;
                        break;
                    case 5: value = NbnValueLeft4000;
                        break;
                    case 6: value = NbnValueLeft6000;
                        break;
                    case 7: value = NbnValueLeft8000;
                        break;
                    case 8: value = NbnValueLeftFreq1;
                        break;
                    case 9: value = NbnValueLeftFreq2;
                        break;
                    case 10: value = NbnValueLeftFreq3;
                        break;
                }
            }
            // Example: signal 6 with speaker 1 and index 2 lands here and reads NbnValueRight1000,
            // the odd slot of the group at 78-80.
            if (speaker == (ushort)CalibrationSpeaker.Speaker2 && signalType == (ushort)SignalType.NarrowBandNoise)
            {
                switch(index)
                {
                    case 0: value = NbnValueRight250;
                        break;
                    case 1: value = NbnValueRight500;
                        break;
                    case 2: value = NbnValueRight1000;
                        break;
                    case 3: value = NbnValueRight2000;
                        break;
                    case 4: value = NbnValueRight3000;
                        break;
                    case 5: value = NbnValueRight4000;
                        break;
                    case 6: value = NbnValueRight6000;
                        break;
                    case 7: value = NbnValueRight8000;
                        break;
                    case 8: value = NbnValueRightFreq1;
                        break;
                    case 9: value = NbnValueRightFreq2;
                        break;
                    case 10: value = NbnValueRightFreq3;
                        break;
                }
            }
            
            return value;
        }
 
        /// <summary>
        /// Returns the sine norm entry for the coupler at index; the result depends only on
        /// couplerType and index. Unknown couplers, including BoneForehead, give null. Example:
        /// couplerType 0x33 (IEC_318_3) with index 4 returns 89.0.
        /// </summary>
        public double? GetSpeakerNormValue(ushort signalType, byte couplerType, int index)
        {
            double? value = 0;

            switch (couplerType)
            {
                case (byte)AlphaCalibrationCouplerType.IEC_318_1:
                    value = normTableTdh39_3181[index];
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_318_3:
                    value = normTableTdh39_3183[index];
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_126:
                    value = normTableOtoInsIEC126[index];
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_711:
                    value = normTableOtoInsIEC711[index];
                    break;
                case (byte)AlphaCalibrationCouplerType.BoneMastoid:
                    value = normTableB71[index];
                    break;
                default:
                    value = null;
                    break;
            } 
            
            return value;
        }

        /// <summary>
        /// Copies one coupler's sine and narrow-band norm rows into both packed blocks, using the
        /// same row for the left and the right side. addindex is shared by both loops: the first
        /// loop leaves it at 15. The second loop then continues with the right side at the odd slot
        /// of the group at 42, where the left Freq3 value already sits in the even slot.
        /// </summary>
        public void SetSpeakerNormValues(byte couplerType)
        {
            int addindex = 0;
            double[] speakerNormValues = new double[normTableTdh39_3181.Length];
            double[] nbnNormValues = new double[normTableTdh39_3181.Length];

            switch (couplerType)
            {
                case (byte)AlphaCalibrationCouplerType.IEC_318_1: speakerNormValues = normTableTdh39_3181;
                    nbnNormValues = normNbnTableTdh39_3181;
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_318_3: speakerNormValues = normTableTdh39_3183;
                    nbnNormValues = normNbnTableTdh39_3183;
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_126: speakerNormValues = normTableOtoInsIEC126;
                    nbnNormValues = normNbnTableOtoInsIEC126;
                    break;
                case (byte)AlphaCalibrationCouplerType.IEC_711: speakerNormValues = normTableOtoInsIEC711;
                    nbnNormValues = normNbnTableOtoInsIEC711;
                    break;
                // Returns before any write for BoneMastoid and every unlisted code, so the image
                // keeps its current values.
                case (byte)AlphaCalibrationCouplerType.BoneMastoid: //ambivalent fuer B71 fixe Tabelle oder Tabelle mit eigenen Werten
                    return;
                default: 
                    return;
            }

            // Left side: an even i fills the even slot of the current group, and an odd i fills
            // the odd slot and then moves three bytes on. The last step, i = 10, writes the even
            // slot at offset base + 15 (byte 42 for sine), with addindex at 15.
            for (int i=0;i<NumOfFrequencies;i++)
            {
                if ((i % 2) == 0)
                {
                    // Each call packs value × 20. For example, 85.2 dB becomes 1704 (0x6A8), well
                    // inside the 12-bit limit of 4095.
                    this.SetSpeakerValue(DataTypes.UInt16, SinValue + addindex, 0, speakerNormValues[i]);
                    this.SetSpeakerValue(DataTypes.UInt16, NbnValue + addindex, 0, nbnNormValues[i]);
                }
                else
                {
                    this.SetSpeakerValue(DataTypes.UInt16, SinValue + addindex, 1, speakerNormValues[i]);
                    this.SetSpeakerValue(DataTypes.UInt16, NbnValue + addindex, 1, nbnNormValues[i]);
                    addindex = addindex + 3;
                }
            }
            // Right side, one slot later: an even i fills the odd slot and then advances, and an
            // odd i fills the even slot of the new group. Trace: i = 0 writes the odd slot at 42
            // and moves addindex to 18, i = 1 writes the even slot at 45, and i = 10 writes the
            // odd slot at 57, the SpkValueRightFreq3 position.
            for (int i = 0; i < NumOfFrequencies; i++)
            {
                if ((i % 2) == 0)
                {
                    this.SetSpeakerValue(DataTypes.UInt16, SinValue + addindex, 1, speakerNormValues[i]);
                    this.SetSpeakerValue(DataTypes.UInt16, NbnValue + addindex, 1, nbnNormValues[i]);
                    addindex = addindex + 3;
                }
                else
                {
                    this.SetSpeakerValue(DataTypes.UInt16, SinValue + addindex, 0, speakerNormValues[i]);
                    this.SetSpeakerValue(DataTypes.UInt16, NbnValue + addindex, 0, nbnNormValues[i]);
                }
            }
     }

        /// <summary>
        /// setzt je nach speaker, signaltype usw. einen bestimmten Wert
        /// </summary>
        /// <param name="signalType"></param>
        /// <param name="speaker"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetSpkValues(int signalType, int speaker, int index, object value)
        {
            // Mirrors the public GetSpeakerValue but takes int codes and an object. value must
            // hold a boxed double, because (double)value unboxes; a boxed int or float throws
            // InvalidCastException. Unhandled combinations and indexes outside 0 to 10 change
            // nothing.
            if (speaker == (int)CalibrationSpeaker.Speaker1 && signalType == (int)SignalType.Sinus)
            { 
                switch (index)
                {
                    case 0: SpkValueLeft250 = (double)value;
                        break;
                    case 1: SpkValueLeft500 = (double)value;
                        break;
                    case 2: SpkValueLeft1000 = (double)value;
                        break;
                    case 3: SpkValueLeft2000 = (double)value;
                        break;
                    case 4: SpkValueLeft3000 = (double)value;
                        break;
                    case 5: SpkValueLeft4000 = (double)value;
                        break;
                    case 6: SpkValueLeft6000 = (double)value;
                        break;
                    case 7: SpkValueLeft8000 = (double)value;
                        break;
                    case 8: SpkValueLeftFreq1 = (double)value;
                        break;
                    case 9: SpkValueLeftFreq2 = (double)value;
                        break;
                    case 10: SpkValueLeftFreq3 = (double)value;
                        break;
                }
            }
            // Right-side sine values follow the same index order as in the left-side switch above.
            if (speaker == (int)CalibrationSpeaker.Speaker2 && signalType == (int)SignalType.Sinus)
            {
                switch(index)
                {
                    case 0: SpkValueRight250 = (double)value;
                        break;
                    case 1: SpkValueRight500 = (double)value;
                        break;
                    case 2: SpkValueRight1000 = (double)value;
                        break;
                    case 3: SpkValueRight2000 = (double)value;
                        break;
                    case 4: SpkValueRight3000 = (double)value;
                        break;
                    case 5: SpkValueRight4000 = (double)value;
                        break;
                    case 6: SpkValueRight6000 = (double)value;
                        break;
                    case 7: SpkValueRight8000 = (double)value;
                        break;
                    case 8: SpkValueRightFreq1 = (double)value;
                        break;
                    case 9: SpkValueRightFreq2 = (double)value;
                        break;
                    case 10: SpkValueRightFreq3 = (double)value;
                        break;
                }
            }

            // Narrow-band writes land in the block at NbnValue. Each setter touches only its own
            // 12 bits of a shared group.
            if (speaker == (int)CalibrationSpeaker.Speaker1 && signalType == (int)SignalType.NarrowBandNoise)
            {
                switch (index)
                {
                    case 0: NbnValueLeft250 = (double)value;
                        break;
                    case 1: NbnValueLeft500 = (double)value;
                        break;
                    case 2: NbnValueLeft1000 = (double)value;
                        break;
                    case 3: NbnValueLeft2000 = (double)value;
                        break;
                    case 4: NbnValueLeft3000 = (double)value;
                        break;
                    case 5: NbnValueLeft4000 = (double)value;
                        break;
                    case 6: NbnValueLeft6000 = (double)value;
                        break;
                    case 7: NbnValueLeft8000 = (double)value;
                        break;
                    case 8: NbnValueLeftFreq1 = (double)value;
                        break;
                    case 9: NbnValueLeftFreq2 = (double)value;
                        break;
                    case 10: NbnValueLeftFreq3 = (double)value;
                        break;
                }
            }
            if (speaker == (int)CalibrationSpeaker.Speaker2 && signalType == (int)SignalType.NarrowBandNoise)
            {
                switch(index)
                {
                    case 0: NbnValueRight250 = (double)value;
                        break;
                    case 1: NbnValueRight500 = (double)value;
                        break;
                    case 2: NbnValueRight1000 = (double)value;
                        break;
                    case 3: NbnValueRight2000 = (double)value;
                        break;
                    case 4: NbnValueRight3000 = (double)value;
                        break;
                    case 5: NbnValueRight4000 = (double)value;
                        break;
                    case 6: NbnValueRight6000 = (double)value;
                        break;
                    case 7: NbnValueRight8000 = (double)value;
                        break;
                    case 8: NbnValueRightFreq1 = (double)value;
                        break;
                    case 9: NbnValueRightFreq2 = (double)value;
                        break;
                    case 10: NbnValueRightFreq3 = (double)value;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Gibt alle DiffValues für die Linke Seite zurück
        /// </summary>
        public double?[] SpkValuesLeft
        {
            // Builds a new array on every read. Writing into it does not change the image.
            get
            {
                return GetSpkValuesLeft();
            }
        }

        /// <summary>
        /// Gibt alle DiffValues für die Linke Seite zurück
        /// </summary>
        private double?[] GetSpkValuesLeft()
        {
            // The order matches GetSpkValuesRight and frequencies, with 250 Hz at index 0.
            return new double?[] { SpkValueLeft250, SpkValueLeft500, SpkValueLeft1000, SpkValueLeft2000, SpkValueLeft3000, SpkValueLeft4000, SpkValueLeft6000, SpkValueLeft8000, SpkValueLeftFreq1, SpkValueLeftFreq2, SpkValueLeftFreq3 };
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 250 Hz
        /// </summary>
        public double? NbnValueLeft250
        {
            // Uses the same packing as the sine block, starting at NbnValue = 60: the even slot
            // takes byte 60 and the low nibble of 61.
            get
            {
                //60-61
                return GetSpeakerValue(NbnValue, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 500 Hz
        /// </summary>
        public double? NbnValueLeft500
        {
            // The odd slot takes the high nibble of 61 and byte 62.
            get
            {
                //60-61
                return GetSpeakerValue(NbnValue, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 1000 Hz
        /// </summary>
        public double? NbnValueLeft1000
        {
            // NbnValue + 3 = 63 starts the next group, mirroring SinValue + 3 in the sine block.
            get
            {
                //63-64
                return GetSpeakerValue(NbnValue + 3, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 3, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 2000 Hz
        /// </summary>
        public double? NbnValueLeft2000
        {
            get
            {
                //63-64
                return GetSpeakerValue(NbnValue + 3, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 3, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 3000 Hz
        /// </summary>
        public double? NbnValueLeft3000
        {
            // Reads the even slot of the group at 66-68.
            get
            {
                //66-67
                return GetSpeakerValue(NbnValue + 6, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 6, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 4000 Hz
        /// </summary>
        public double? NbnValueLeft4000
        {
            get
            {
                //66-67
                return GetSpeakerValue(NbnValue + 6, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 6, 1, value);
            }
        }

        

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 6000 Hz
        /// </summary>
        public double? NbnValueLeft6000
        {
            get
            {
                //69-70
                return GetSpeakerValue(NbnValue + 9, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 9, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von 8000 Hz
        /// </summary>
        public double? NbnValueLeft8000
        {
            get
            {
                //69-70
                return GetSpeakerValue(NbnValue + 9, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 9, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von frequencyAddition1
        /// </summary>
        public double? NbnValueLeftFreq1
        {
            get
            {
                //72-73
                return GetSpeakerValue(NbnValue + 12, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 12, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von frequencyAddition2
        /// </summary>
        public double? NbnValueLeftFreq2
        {
            get
            {
                //72-73
                return GetSpeakerValue(NbnValue + 12, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 12, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Left fuer eine Frequenz von frequencyAddition3
        /// </summary>
        public double? NbnValueLeftFreq3
        {
            // As in the sine block, left Freq3 and right 250 share one group, here at 75-77.
            get
            {
                //75-76
                return GetSpeakerValue(NbnValue + 15, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 15, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow right fuer eine Frequenz von 250 Hz
        /// </summary>
        public double? NbnValueRight250
        {
            // Owns the high nibble of byte 76 and byte 77, next to NbnValueLeftFreq3 in the same
            // group.
            get
            {
                //75-76
                return GetSpeakerValue(NbnValue + 15, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 15, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 500 Hz
        /// </summary>
        public double? NbnValueRight500
        {
            // Reads the even slot of the group at 78-80. From here on the right values pair up
            // within groups 78 to 90.
            get
            {
                //78-79
                return GetSpeakerValue(NbnValue + 18, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 18, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 1000 Hz
        /// </summary>
        public double? NbnValueRight1000
        {
            get
            {
                //78-79
                return GetSpeakerValue(NbnValue + 18, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 18, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 2000 Hz
        /// </summary>
        public double? NbnValueRight2000
        {
            get
            {
                //81-82
                return GetSpeakerValue(NbnValue + 21, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 21, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 3000 Hz
        /// </summary>
        public double? NbnValueRight3000
        {
            get
            {
                //81-82
                return GetSpeakerValue(NbnValue + 21, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 21, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 4000 Hz
        /// </summary>
        public double? NbnValueRight4000
        {
            get
            {
                //84-85
                return GetSpeakerValue(NbnValue + 24, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 24, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 6000 Hz
        /// </summary>
        public double? NbnValueRight6000
        {
            get
            {
                //84-85
                return GetSpeakerValue(NbnValue + 24, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 24, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von 8000 Hz
        /// </summary>
        public double? NbnValueRight8000
        {
            get
            {
                //87-88
                return GetSpeakerValue(NbnValue + 27, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 27, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von frequencyAddition1
        /// </summary>
        public double? NbnValueRightFreq1
        {
            get
            {
                //87-88
                return GetSpeakerValue(NbnValue + 27, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 27, 1, value);
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von frequencyAddition2
        /// </summary>
        public double? NbnValueRightFreq2
        {
            get
            {
                //90-91
                return GetSpeakerValue(NbnValue + 30, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 30, 0, value); ;
            }
        }

        /// <summary>
        /// Noise Bands Narrow Right fuer eine Frequenz von frequencyAddition3
        /// </summary>
        public double? NbnValueRightFreq3
        {
            // Reads the odd slot of the group at 90-92, which ends the narrow-band block just
            // before the impedance group at 93.
            get
            {
                //90-91
                return GetSpeakerValue(NbnValue + 30, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, NbnValue + 30, 1, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 250 Hz
        /// </summary>
        public double? ImpValue250
        {
            // The impedance values use the same 12-bit packing and 0.05 dB scale. Their offsets
            // are literal numbers, stepping by three from 93, rather than a named base.
            get
            {
                //93-94
                return GetSpeakerValue(93, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 93, 0, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 500 Hz
        /// </summary>
        public double? ImpValue500
        {
            // Reads the odd slot of the group at 93-95: the high nibble of 94 and byte 95.
            get
            {
                //93-94
                return GetSpeakerValue(93, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 93, 1, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 1000 Hz
        /// </summary>
        public double? ImpValue1000
        {
            // Reads the even slot of the group at 96-98.
            get
            {
                //96-97
                return GetSpeakerValue(96, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 96, 0, value); ;
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 2000 Hz
        /// </summary>
        public double? ImpValue2000
        {
            get
            {
                //96-97
                return GetSpeakerValue(96, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 96, 1, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 3000 Hz
        /// </summary>
        public double? ImpValue3000
        {
            get
            {
                //99-100
                return GetSpeakerValue(99, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 99, 0, value); ;
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 4000 Hz
        /// </summary>
        public double? ImpValue4000
        {
            get
            {
                //99-100
                return GetSpeakerValue(99, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 99, 1, value);
            }
        }

        

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 6000 Hz
        /// </summary>
        public double? ImpValue6000
        {
            get
            {
                //102-103
                return GetSpeakerValue(102, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 102, 0, value); ;
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von 8000 Hz
        /// </summary>
        public double? ImpValue8000
        {
            get
            {
                //102-103
                return GetSpeakerValue(102, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 102, 1, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von frequencyAddition1
        /// </summary>
        public double? ImpValueFreq1
        {
            get
            {
                //105-106
                return GetSpeakerValue(105, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 105, 0, value); ;
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von frequencyAddition2
        /// </summary>
        public double? ImpValueFreq2
        {
            get
            {
                //105-106
                return GetSpeakerValue(105, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 105, 1, value);
            }
        }

        /// <summary>
        /// Impedanz Left fuer eine Frequenz von frequencyAddition3
        /// </summary>
        public double? ImpValueFreq3
        {
            get
            {
                //108-109
                return GetSpeakerValue(108, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 108, 0, value); ;
            }
        }
        
        /// <summary>
        /// SpeechValue Left
        /// </summary>
        public double? SpeechValueLeft
        {
            // Shares the group at 108-110 with ImpValueFreq3 and takes its odd slot.
            get
            {
                //108-109
                return GetSpeakerValue(108, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 108, 1, value);
            }
        }
        
        
        /// <summary>
        /// SpeechValue Right
        /// </summary>
        public double? SpeechValueRight
        {
            // From here the values pair up across sides: SpeechValueRight and SwnValueLeft share
            // 111-113, and SwnValueRight and WnValueLeft share 114-116.
            get
            {
                //111-112
                return GetSpeakerValue(111, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 111, 0, value); ;
            }
        }
        
        /// <summary>
        /// SwnValue Left
        /// </summary>
        public double? SwnValueLeft
        {
            get
            {
                //111-112
                return GetSpeakerValue(111, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 111, 1, value);
            }
        }
        
        
        /// <summary>
        /// SwnValue Right
        /// </summary>
        public double? SwnValueRight
        {
            get
            {
                //114-115
                return GetSpeakerValue(114, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 114, 0, value); ;
            }
        }
        
        /// <summary>
        /// WnValue Left
        /// </summary>
        public double? WnValueLeft
        {
            // Reads the odd slot of the group at 114-116: the high nibble of 115 and byte 116.
            get
            {
                //114-115
                return GetSpeakerValue(114, 1);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 114, 1, value);
            }
        }
        
        /// <summary>
        /// WnValue Right
        /// </summary>
        public double? WnValueRight
        {
            // The last packed value, in the even slot of the group at 117-119. It uses byte 117
            // and the low nibble of 118.
            get
            {
                //117-118
                return GetSpeakerValue(117, 0);
            }
            set
            {
                this.SetSpeakerValue(DataTypes.UInt16, 117, 0, value);
            }
        }
    #endregion



        /// <summary>
        /// Liest dataType ab Stelle offSet aus dem ProbeRawData und gibt es zurueck
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="offSet"></param>
        /// <returns></returns>
        private object GetValue(DataTypes dataType, int offSet)
        {
            // Passes DataConverter a copy of the image from offSet to its end, so the converter
            // reads from index 0 of that copy. The typed getters then cast the object to their
            // nullable type.
            object value = null;
            // Every accessor requires the image to be exactly 128 bytes. Otherwise it yields null,
            // which the typed getters return as their null.
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128)
            { 
                var temp = ProbeRawData.Skip(offSet);
                value = DataConverter.GetValue(dataType, temp.ToArray());
                
            }
            return value;
        }

        /// <summary>
        /// Reads one 12-bit value from the three-byte group starting at offSet. A frequencyIndex of
        /// 0 selects the even slot and 1 the odd slot. The offset arithmetic keeps offSet at the
        /// group start for both (+0 and +1-1), while larger indexes shift the group start.
        /// </summary>
        private double GetSpeakerValue(int offSet, int frequencyIndex)
        {
            bool even = false;

            int firstValue = 0;
            double secondValue = 0;

            if ((frequencyIndex % 2) == 0)
            {
                offSet = offSet + frequencyIndex;
                even = true;
            }
            else
            {
                offSet = offSet + frequencyIndex - 1;
            }
            byte[] temp;
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128)
            {
                temp = ProbeRawData.Skip(offSet).ToArray();
            }
            else
            {
                // Without a 128-byte image it returns 0. The double? properties pass this on as 0,
                // not null.
                return secondValue;
            }

            // Even slot: the low 8 bits come from offSet and the top 4 from the low nibble of
            // offSet + 1. Odd slot: the low 4 bits come from the high nibble of offSet + 1 and the
            // top 8 from offSet + 2. Example bytes 0x34, 0x52, 0x1A: the even slot gives 0x234 =
            // 564 and the odd slot 0x1A5 = 421.
            if (even)
            {
                firstValue = ProbeRawData[offSet];
                secondValue = (((ProbeRawData[offSet + 1]) << 8) & 0xf00) | firstValue;
            }
            else
            {
                firstValue = ProbeRawData[offSet + 1];
                firstValue = firstValue >> 4;
                secondValue = (ProbeRawData[offSet + 2] << 4) | firstValue;
            }

            //(* wegen AlphaScit) 
            secondValue = secondValue * 0.05;
            // The count is in 1/20 dB, so 564 reads as 28.2 and 421 as 21.05. The largest 12-bit
            // count, 4095, reads as 204.75. Two decimals are enough for every 0.05 step.
            secondValue = Math.Round(secondValue, 2);
            //wert steht in 1/20 db
            return secondValue;
        }

        private void SetSpeakerValue(DataTypes dataType, int offSet, int frequencyIndex, object value)
        {
            bool even = false;            
            int firstValue=0;
            int secondValue=0;

            // Converts dB to a 1/20 dB count before the image check, so a bad value fails even
            // without an image. value must be a boxed double, and Convert.ToUInt16 rounds half to
            // even and throws OverflowException outside the UInt16 range. Example: 28.2 × 20 =
            // 564. Counts from 4096 to 65535 pass here but lose their upper bits in the masks
            // below.
            secondValue = Convert.ToUInt16(Math.Round((double)(value) * 20, 2));

            //(*wegen AlphaSoft 17.7dBSPL NormalHear -> 0dB, ... Bereichsbegrenzung der 12 Bit Werte (0..4095)*)
            if ((frequencyIndex % 2) == 0)
            {
                offSet = offSet + frequencyIndex;
                even = true;
            }
            else
            {
                offSet = offSet + frequencyIndex - 1;
            }
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128)
            {
                if (even)
                {
                    // Even slot: count & 0xFF goes to offSet, and bits 8-11 go into the low nibble
                    // of offSet + 1. The high nibble of offSet + 1 belongs to the odd slot and is
                    // kept. 564 = 0x234 writes 0x34 and sets that nibble to 2.
                    firstValue = secondValue & 0xf00;
                    firstValue = firstValue >> 8;
                    int second = secondValue & 0xff;
                    byte[] valueArray = DataConverter.GetByteArray(((ProbeRawData[offSet + 1] & 0xf0) | firstValue));
                    byte[] value2Array = DataConverter.GetByteArray(second);
                    
                    ProbeRawData.SetValue(valueArray[0], offSet + 1);
                    ProbeRawData.SetValue(value2Array[0], offSet);
                }
                else
                {
                    // Odd slot: bits 4-11 go to offSet + 2, and bits 0-3 go into the high nibble
                    // of offSet + 1, keeping its low nibble for the even slot. 421 = 0x1A5 writes
                    // 0x1A and sets that nibble to 5.
                    firstValue = secondValue & 0xff0;
                    firstValue = firstValue >> 4;
                    int second = secondValue & 0xf;
                    second = second << 4;
                    int firstSum = ProbeRawData[offSet + 1] & 0xf;
                    int combinedValue = firstSum | second;
                    byte[] valueArray = DataConverter.GetByteArray(firstValue);
                    byte[] value2Array = DataConverter.GetByteArray(combinedValue);
                    ProbeRawData.SetValue(valueArray[0], offSet + 2);
                    ProbeRawData.SetValue(value2Array[0], offSet + 1);
                }
            }    
        }

        /// <summary>
        /// Reads a signed byte count in 3/8 dB steps and rounds to whole dB; the converter's result
        /// must be a boxed sbyte for the cast to succeed. Math.Round rounds halves to even, so a
        /// raw 4 (1.5 dB) gives 2, a raw 12 (4.5 dB) gives 4 and a raw -16 gives -6. It returns 0
        /// without a 128-byte image.
        /// </summary>
        private sbyte GetValueDezibel(DataTypes dataType, int offSet)
        {
            sbyte ret = 0;
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128)
            {
                var temp = ProbeRawData.Skip (offSet);
                ret = (sbyte)DataConverter.GetValue(dataType, temp.ToArray());
                ret = (sbyte)Math.Round(((ret*3d)/8d),0);

            }
            return ret;
        }

        /// <summary>
        /// Uses the same 3/8 dB scaling but keeps one decimal: a raw 5 gives 1.875, returned as
        /// 1.9, and a raw -3 gives -1.125, returned as -1.1.
        /// </summary>
        private double GetValueDezibelDezimal(DataTypes dataType, int offSet)
        {
            double ret = 0;
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count()==128)
            { 
                var temp = ProbeRawData.Skip(offSet);
                ret = (sbyte)DataConverter.GetValue(dataType, temp.ToArray());
                ret = ret * 3;
                ret = ret / 8;
                ret = Math.Round(ret, 1);
            }
            return ret;
        }

        /// <summary>
        /// Berechnet die offsetValues vom gewaehlten digit
        /// </summary>
        /// <param name="value"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        private double SetRoundedValue(object value, int digit)
        { 
            // Rounds to digit decimals, with halves to even, and stores the result in _offSetValue
            // as a side effect. For example, 3.14159 with digit 2 stores and returns 3.14. value
            // must box a double.
            double ret = 0;
            ret = Math.Round((double)value, digit);
            _offSetValue = ret;
            return ret;
        }

        /// <summary>
        /// Liefert den TransducerType als String
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="offSet"></param>
        /// <returns></returns>
        private string GetTransducerTypeString(DataTypes dataType, int offSet)
        {
            // typeValue stays 0 when the image is not 128 bytes. 0 matches no type code, so the
            // result is null, as for any unknown code. The three codes differ, so at most one of
            // the ifs below sets the name.
            ushort typeValue=0;
            string value=null;
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128)
            { 
                var temp = ProbeRawData.Skip(offSet);
                typeValue = (ushort)DataConverter.GetValue(dataType, temp.ToArray());
            }
            if (typeValue == (ushort)AlphaTransducerType.TDH39)
            { 
                value = "Telephonics TDH 39";
            }
            if (typeValue == (ushort)AlphaTransducerType.OtoInsert)
            {
                value = "Insert Earphones";
            }
            if (typeValue == (ushort)AlphaTransducerType.B71)
            {
                value = "RadioEar B-71";
            }
            return value;     
        }

        /// <summary>
        /// Reads year as an offset from 1900, then month and day, from three consecutive bytes. An
        /// absent or wrongly sized image, or an invalid date as in an erased image, gives null.
        /// </summary>
        private DateTime? GetDate(DataTypes dataType, int offSet)
        {
            return ProbeRawData != null && ProbeRawData.Skip(0).Count() == 128 ? DataConverter.ToDateTime(ProbeRawData.Skip(offSet).Take(3).ToArray(), 0) : null;
        }

        /// <summary>
        /// Writes the converter's bytes one by one from offSet upward. If the converted array
        /// reaches past byte 127, Array.SetValue throws IndexOutOfRangeException after the earlier
        /// bytes are already written. An empty array, or an image of another length, writes
        /// nothing.
        /// </summary>
        private void SetValue(DataTypes dataType,int offSet, object value)
        {
            if (ProbeRawData != null && ProbeRawData.Skip(0).Count()==128)
            { 
                byte[] temp = DataConverter.GetByteArray(value);
                if(temp.Length > 0)
                {
                    int index=0;
                    foreach (byte tempVal in temp)
                    {
                        ProbeRawData.SetValue(tempVal, offSet + index);
                        index++;
                    }    
                }
            }
        }

        /// <summary>
        /// Plain auto properties. Setting them does not change ProbeRawData.
        /// </summary>
        public ushort SelectedSpeaker { get; set; }

        public ushort SelectedSignalType { get; set; }

        public ushort SelectedCalMode { get; set; }

        public byte SelectedCouplerType { get; set; }

        public double[] SelectedRetspl { get; set; }

        public double SelectedMicCorrection { get; set; }

        public double[] MicCorrectionTable { get; set; }


        /// <summary>
        /// Checks Probe if type is B71
        /// </summary>
        public bool BoneConductor
        {
            get
            {
                // Computed on every read from the type code at bytes 0-1, so it follows changes to
                // ProbeRawData at once. It is false when the image is absent or not 128 bytes.
                return CheckBoneConductor();
            }
        }

        private bool CheckBoneConductor()
        {
            bool value = false;
            if (this.TransducerType != null)
            {
                // The lifted comparison of ushort? with the int code 0xF071 is true only for that
                // exact stored value; a null TransducerType would also compare false.
                if ( this.TransducerType == (int)AlphaTransducerInformation.AlphaTransducerType.B71)
                {
                    value = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Checks Probe if type is TDH39
        /// </summary>
        public bool Headphones
        {
            get
            {
                // Computed on every read from the stored type code. It is true only for the TDH39
                // code 0xF039.
                return CheckHeadphone();
            }
        }

        private bool CheckHeadphone()
        {
            bool value = false;
            if (this.TransducerType != null)
            {
                if ( this.TransducerType == (int)AlphaTransducerInformation.AlphaTransducerType.TDH39)
                {
                    value = true;                
                }
            }
            return value;
        }       

        /// <summary>
        /// Checks Probe if type is INSERT EARPHONES
        /// </summary>
        public bool InsertEarphones
        {
            get
            {
                // Computed on every read from the stored type code. It is true only for the
                // OtoInsert code 0xF010.
                return CheckInsertEarphones();
            }
        }

        private bool CheckInsertEarphones()
        {
            bool value = false;
            if (this.TransducerType != null)
            {
                if (this.TransducerType == (int)AlphaTransducerInformation.AlphaTransducerType.OtoInsert)
                {
                    value = true;                
                }
            }
            return value;
        }

        /// <summary>
        /// target level of a tone
        /// </summary>
        public double CurrentTargetLevel { get; set; }

        /// <summary>
        /// Gibt an ob die Transducerdaten erfolgreich eingelesen worden sind
        /// </summary>
        [DataExchangeColumn()]
        public bool ValidTransducerCalibration { get; set; }

        //True Daten werden an die Hardware uebergeben False noch keine Daten oder alle geschickt
        public bool SendingTransducerDataSuccessful { get; set; }

        //True Daten werden ausgedruckt False Daten nicht ausgedruckt oder alle ausgedruckt
        public bool PrintingTransducerDataSuccessful { get; set; }

        //zeigt an ob der Couplertype vom aktuellen abweicht
        public bool CouplerChange { get; set; }

        public double OffsetValue
        {
            get 
            { 
                // Returns the value as rounded on set. Reading back after setting 3.14159 gives
                // 3.14.
                return this._offSetValue;
            }
            set
            {
                // Goes through SetRoundedValue, which writes the rounded value into _offSetValue.
                // The image is not touched.
                this.SetRoundedValue(value, 2);
            }
        }

        public double OffsetValueInc { get; set; }
    }
}

// Stand-in of GemBox.Spreadsheet (ExcelCell and its style), see README "Stand-ins".
// A cell's value and style are ClosedXML's.
namespace GemBox.Spreadsheet
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using ClosedXML.Excel;

    /// <summary>
    /// A cell of a worksheet.
    /// </summary>
    public sealed class ExcelCell
    {
        #region Fields

        private readonly IXLCell _cell;

        #endregion

        #region Constructor

        internal ExcelCell(IXLCell cell)
        {
            _cell = cell;
            Style = new CellStyle(cell.Style);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value: <see langword="null"/> for an empty cell, otherwise a
        /// <see cref="string"/>, <see cref="double"/>, <see cref="bool"/>, <see cref="DateTime"/> or
        /// <see cref="TimeSpan"/>. A value of another numeric type is stored as a number, one of any
        /// other type as its text.
        /// </summary>
        public object Value
        {
            get
            {
                var value = _cell.Value;
                switch (value.Type)
                {
                    case XLDataType.Blank:
                        return null;
                    case XLDataType.Boolean:
                        return value.GetBoolean();
                    case XLDataType.Number:
                        return value.GetNumber();
                    case XLDataType.DateTime:
                        return value.GetDateTime();
                    case XLDataType.TimeSpan:
                        return value.GetTimeSpan();
                    case XLDataType.Text:
                        return value.GetText();
                    default:
                        return value.ToString(CultureInfo.InvariantCulture);
                }
            }

            set
            {
                _cell.Value = XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the style of the cell.
        /// </summary>
        public CellStyle Style { get; private set; }

        #endregion
    }

    /// <summary>
    /// The style of a cell.
    /// </summary>
    public sealed class CellStyle
    {
        #region Constructor

        internal CellStyle(IXLStyle style)
        {
            FillPattern = new FillPattern(style.Fill);
            Font = new ExcelFont(style.Font);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the fill of the cell.
        /// </summary>
        public FillPattern FillPattern { get; private set; }

        /// <summary>
        /// Gets the font of the cell.
        /// </summary>
        public ExcelFont Font { get; private set; }

        #endregion
    }

    /// <summary>
    /// The fill of a cell.
    /// </summary>
    public sealed class FillPattern
    {
        #region Fields

        private readonly IXLFill _fill;

        #endregion

        #region Constructor

        internal FillPattern(IXLFill fill)
        {
            _fill = fill;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the cell with one solid <paramref name="color"/>.
        /// </summary>
        public void SetSolid(Color color)
        {
            _fill.PatternType = XLFillPatternValues.Solid;
            _fill.BackgroundColor = XLColor.FromArgb(color.ToArgb());
        }

        #endregion
    }

    /// <summary>
    /// The font of a cell.
    /// </summary>
    public sealed class ExcelFont
    {
        #region Constants

        /// <summary>
        /// The weight of a bold font.
        /// </summary>
        public const int BoldWeight = 700;

        private const int NormalWeight = 400;

        #endregion

        #region Fields

        private readonly IXLFont _font;

        #endregion

        #region Constructor

        internal ExcelFont(IXLFont font)
        {
            _font = font;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the weight of the font; from <see cref="BoldWeight"/> on the font is bold.
        /// </summary>
        public int Weight
        {
            get { return _font.Bold ? BoldWeight : NormalWeight; }
            set { _font.Bold = value >= BoldWeight; }
        }

        #endregion
    }
}

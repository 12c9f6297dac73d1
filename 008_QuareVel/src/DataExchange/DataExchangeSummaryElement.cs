using System;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Represents a summary element of a the result summary of a data exchange
    /// </summary>
    public class DataExchangeSummaryElement
    {
        #region Properties

        /// <summary>
        /// The timestamp of when this element was written.
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Severity of the message, set once by the constructor.
        /// </summary>
        public Severity Severity { get; private set; }

        /// <summary>
        /// The text that shows the information. (could contain error messages and information messages)
        /// </summary>
        public string Text { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The values are stored exactly as given. The timestamp is not set to now, and the text
        /// may be null.
        /// </summary>
        public DataExchangeSummaryElement(DateTime timeStamp, Severity severity, string text)
        {
            TimeStamp = timeStamp;
            Severity = severity;
            Text = text;
        }

        #endregion Constructors
    }
}

using QuareVel.DataExchange;
using System;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Defines an element providing progress information.
    /// </summary>
    public interface IProvideProgressInformation
    {  
        /// <summary>
        /// The progressing event informing about progress events
        /// </summary>
        event EventHandler<ProgressingEventArgs> Progressing;
    }
}

using QuareVel.Contracts.Views;

namespace QuareVel.DocumentManagement.Contracts.Services
{
    /// <summary>
    /// Interface for the gui service that be able to show a report or document.
    /// </summary>
    public interface IProvideDocumentViewer:IView
    {
        /// <summary>
        /// Starts this instance.
        /// </summary>
        /// <param name="activeObject">The active object.</param>
        bool Start(object activeObject=null);
    }
}

using System;

namespace QuareVel.UserInterface.ModelViewController
{
    /// <summary>
    /// A model represents the data of an object, for example a persistent object or an in-memory object of one group item
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// The model holds a reference to every handler, so subscribers should unsubscribe when
        /// they are disposed.
        /// </summary>
        event EventHandler<ModelChangedEventArgs> Changed;

        void Refresh();
    }
}

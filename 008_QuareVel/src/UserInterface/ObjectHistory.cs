using System.Collections.Generic;
using QuareVel.Singleton;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The history of the objects changed in the user interface, kept beside the command history
    /// of the CommandManager and cleared with it.
    /// </summary>
    public class ObjectHistory
    {
        /// <summary>
        /// Gets the one instance, created by Singleton&lt;T&gt; through the private constructor.
        /// </summary>
        public static ObjectHistory Instance
        {
            get { return Singleton<ObjectHistory>.Instance; }
        }

        private readonly List<object> changedObjects = new List<object>();

        private ObjectHistory()
        {
        }

        /// <summary>
        /// Forgets all changed objects.
        /// </summary>
        public void Reset()
        {
            this.changedObjects.Clear();
        }
    }
}

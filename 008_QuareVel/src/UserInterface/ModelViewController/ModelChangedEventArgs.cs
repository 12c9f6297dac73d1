using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;

namespace QuareVel.UserInterface.ModelViewController
{
    /// <summary>
    /// Tells the views of a model what changed: one object, or a list of objects, of a type.
    /// </summary>
    [DebuggerDisplay("{ChangeType}: {Type} (list: {IsList})")]
    public class ModelChangedEventArgs : EventArgs
    {
        #region propertys

        /// <summary>
        /// Gets the changed object, or the changed list.
        /// </summary>
        public object ChangedObject { get; private set; }

        /// <summary>
        /// Gets the type of the changed object, or of the items of the changed list.
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// Gets whether a list changed.
        /// </summary>
        public bool IsList { get; private set; }

        /// <summary>
        /// Gets what kind of change happened.
        /// </summary>
        public ChangeType ChangeType { get; private set; }

        #endregion

        #region construction and finalization

        private ModelChangedEventArgs()
        {
        }

        /// <summary>
        /// Creates the arguments for a changed object of type T; a T that lists items (other than a
        /// string) makes them the arguments of a changed list of that item type.
        /// </summary>
        public static ModelChangedEventArgs Create<T>(T changedObject, ChangeType changeType)
        {
            var listType = typeof(T) == typeof(string) ? null
                : new[] { typeof(T) }.Concat(typeof(T).GetInterfaces())
                                      .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));

            return new ModelChangedEventArgs
            {
                ChangedObject = changedObject,
                Type = listType != null ? listType.GetGenericArguments()[0] : typeof(T),
                IsList = listType != null || (changedObject is IEnumerable && !(changedObject is string)),
                ChangeType = changeType
            };
        }

        #endregion
    }
}

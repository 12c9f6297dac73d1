using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.Tap
{
    /// <summary>
    /// Defines a collection of named objects, which allow to configure command
    /// execution while setting up and making use of commands.
    /// </summary>
    public class CommandParameterSet
    {
        #region Fields

        private readonly object _commandParameterLocker;

        private readonly Dictionary<string, object> _commandParameters;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor for <see cref="CommandParameterSet"/>.
        /// </summary>
        public CommandParameterSet()
        {
            _commandParameters = new Dictionary<string, object>();
            this._commandParameterLocker = new object();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CommandParameterSet"/> as a copy
        /// of the provided <paramref name="parameters"/>.
        /// </summary>
        /// <param name="parameters">The source set of parameters.</param>
        public CommandParameterSet(CommandParameterSet parameters)
            : this()
        {

            if (parameters != null && parameters._commandParameters != null)
            {
                // Shallow copy: the dictionary is new, but value objects and provider delegates
                // are shared with the source. The empty dictionary from this() is replaced. A null
                // source gives an empty set.
                this._commandParameters = new Dictionary<string, object>(parameters._commandParameters);
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Adds a parameter to this set (or overwrites an existing one).
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public void Add([Localizable(false)] string name, object value)
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(name));

            // Existing names are overwritten, so Add never throws for a duplicate name.
            if (this._commandParameters.ContainsKey(name))
            {
                lock (this._commandParameterLocker)
                {
                    this._commandParameters[name] = value;
                }
            }
            else
            {
                lock (this._commandParameterLocker)
                {
                    this._commandParameters.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Adds a parameter to this set (or overwrites an existing one).
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public void Add([Localizable(false)] string name, System.Func<object> value)
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(name));

            // The delegate itself is stored, not its result. Get calls it on every read, so the
            // value is computed late and can differ between reads.
            if (this._commandParameters.ContainsKey(name))
            {
                lock (this._commandParameterLocker)
                {
                    this._commandParameters[name] = value;
                }
            }
            else
            {
                lock (this._commandParameterLocker)
                {
                    this._commandParameters.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Adds all parameters from one set to this instance.
        /// </summary>
        /// <param name="parameters">The parameters to add.</param>
        public void AddRange(CommandParameterSet parameters)
        {
            if (parameters == null || parameters._commandParameters == null) return;

            foreach (var parameter in parameters._commandParameters)
            {
                // Unlike Add, a name already present makes Dictionary.Add throw ArgumentException,
                // and the entries copied before it stay in place. Provider delegates are copied as
                // delegates.
                this._commandParameters.Add(parameter.Key, parameter.Value);
            }
        }

        /// <summary>
        /// Try get method to access the value of a parameter. Handles the delegate case
        /// that the value may be a parameter object provider (so the output is the value
        /// of the provider).
        /// </summary>
        /// <typeparam name="T">Restricts the output value to a reference type.</typeparam>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <returns>true if successful - false otherwise.</returns>
        public bool Get<T>([Localizable(false)] string name, out T value) where T : class
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(name));

            value = default(T);

            if (this._commandParameters.TryGetValue(name, out var result))
            {
                // Any stored Func<object> counts as a provider, whichever Add overload stored it.
                if (result is System.Func<object>)
                {
                    var provider = result as System.Func<object>;

                    // Returns true even when the provider yields null or a value that is not a T;
                    // value is then null.
                    value = provider?.Invoke() as T;
                    return true;
                }

                // Also true, with value null, when the stored object is null or of another type. A
                // false result means only that the name is absent.
                value = result as T;
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}

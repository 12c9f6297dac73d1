#region Using directives

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Represents a dictionary of unique PrintParameters
    /// </summary>
    public class PrintParameterDictionary : IEnumerable
    {
        /// <summary>
        /// Creates a new dictionary for holding PrintParameter objects.
        /// </summary>
        public PrintParameterDictionary()
        {
            _printParameters = new Dictionary<string, PrintParameter>();
            _printParametersLocker = new object();
        }

        /// <summary>
        /// Returns an enumerator over the name and parameter pairs of the collection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator>() != null);

            // Items are KeyValuePair<string, PrintParameter>, which AddRange relies on. Adding to
            // the dictionary while it is being enumerated makes the enumerator throw
            // InvalidOperationException.
            return _printParameters.GetEnumerator();
        }

        /// <summary>
        /// Adds a new parameter or updates an existing one. 
        /// </summary>
        /// <param name="printParameter">The parameter to add or update</param>
        public void Add(PrintParameter printParameter)
        {
            // An entry with the same name is replaced by the new object; values are never merged.
            // C# locks are re-entrant, so the nested locks in AddNewParameter and UpdateParameter
            // on this thread do not deadlock.
            lock (_printParametersLocker)
            {
                if (!_printParameters.ContainsKey(printParameter.Name))
                {
                    AddNewParameter(printParameter);
                }
                else
                {
                    UpdateParameter(printParameter);
                }
            }
        }

        /// <summary>
        /// Adds the given PrintParameterDictionray to the current one.
        /// New parameters are added.
        /// Existing parameters are updated.
        /// </summary>
        /// <param name="printParameters">The parameters to add</param>
        public void AddRange(PrintParameterDictionary printParameters)
        {
            // A null source is ignored instead of throwing.
            if (printParameters == null)
            {
                return;
            }

            // Each entry goes through Add, so names already present are overwritten by the
            // incoming parameter.
            foreach (KeyValuePair<string, PrintParameter> printParameter in printParameters)
            {
                Add(printParameter.Value);
            }
        }

        /// <summary>
        /// Returns the parameter with the given name
        /// </summary>
        /// <param name="name">The name of the parameter in question</param>
        /// <returns>Null if the parameter is not found.
        /// The parameter otherwise.</returns>
        public PrintParameter GetPrintParameter(string name)
        {
            // A missing name returns null rather than throwing KeyNotFoundException. A null name
            // still throws ArgumentNullException from Dictionary.
            lock (_printParametersLocker)
            {
                if (_printParameters.ContainsKey(name))
                {
                    return _printParameters[name];
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the parameter with the given name on a type unsafe basis
        /// </summary>
        /// <param name="name">The name of the parameter in question</param>
        /// <returns>Null if the parameter is not found.
        /// The parameter otherwise.</returns>
        public object Get(string name)
        {
            lock (_printParametersLocker)
            {
                if (_printParameters.ContainsKey(name))
                {
                    // A null result can mean either an unknown name or a parameter whose Value is
                    // null.
                    return _printParameters[name].Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the parameter with the given name on a type safe basis
        /// </summary>
        /// <param name="name">The name of the parameter in question</param>
        /// <returns>Null if the parameter is not found.
        /// The parameter otherwise.</returns>
        public T Get<T>(string name) where T : class
        {
            lock (_printParametersLocker)
            {
                if (_printParameters.ContainsKey(name))
                {
                    // The as cast yields null when the stored value is not a T, so a type mismatch
                    // looks the same as a missing name.
                    return _printParameters[name].Value as T;
                }

                return default(T);
            }
        }

        /// <summary>
        /// Returns the number of parameters currently added
        /// </summary>
        /// <returns>The number of parameters.</returns>
        public int Count()
        {
            return _printParameters.Count;
        }

        /// <summary>
        /// Adds a new parameter to the collection
        /// </summary>
        /// <param name="printParameter">The parameter to add</param>
        private void AddNewParameter(PrintParameter printParameter)
        {
            lock (_printParametersLocker)
            {
                // The name is checked again under the lock, and if it is already present the call
                // falls back to replacing it.
                if (!_printParameters.ContainsKey(printParameter.Name))
                {
                    _printParameters.Add(printParameter.Name, printParameter);
                }
                else
                {
                    UpdateParameter(printParameter);
                }
            }
        }

        /// <summary>
        /// Updatees an existing parameter. If the parameter is new it will be added instead.
        /// </summary>
        /// <param name="printParameter">The parameter to update</param>
        private void UpdateParameter(PrintParameter printParameter)
        {
            lock (_printParametersLocker)
            {
                if (!_printParameters.ContainsKey(printParameter.Name))
                {
                    AddNewParameter(printParameter);
                }
                else
                {
                    // The old parameter object is swapped out, so references taken earlier keep
                    // the old value.
                    _printParameters[printParameter.Name] = printParameter;
                }
            }
        }

        #region Fields

        private Dictionary<string, PrintParameter> _printParameters;
        private object _printParametersLocker;

        #endregion
    }
}

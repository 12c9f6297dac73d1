/*
 * Combines guards into one that passes only when every member passes, and can itself be nested
 * inside another composition. Its Name is the member names joined by a comma and a space, rebuilt
 * after each Add; for example, guards named A and B give "A, B".
 */
using QuareVel.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.Automaton.Guard
{
    [DebuggerDisplay("{this.Name}")]
    public class GuardComposition : GuardBase, IEnumerable
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private List<IGuard> guards;

        /// <summary>
        /// Null entries are dropped. A null array leaves the list unset, so Count is 0 and ToString
        /// falls back to "No guards", while an empty array gives an empty Name instead.
        /// </summary>
        public GuardComposition(params IGuard[] guards)
        {
            if (guards != null)
            {
                this.guards = new List<IGuard>(guards.Where(g => g != null));
                Name = String.Join(", ", this.guards.Select(g => g.Name).ToArray());
            }
        }

        public int Count { get { int count = 0; if (this.guards != null) { count = this.guards.Count; } return count; } }

        public void Add(IGuard guard)
        {
            if (guard == null)
            {
                return;
            }
            if (this.guards == null)
            {
                this.guards = new List<IGuard>();
            }
            this.guards.Add(guard);
            Name = String.Join(", ", guards.Select(g => g.Name).ToArray());
        }

        public override bool Execute(TriggerEventArgs e)
        {
            try
            {
                if (this.guards == null || this.guards.Count == 0)
                {
                    return true;
                }
                // All stops at the first guard that returns false, so later guards are not
                // evaluated; an empty composition passes.
                return this.guards.All(g => g.Execute(e));
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while executing guard composition.");
                throw;
            }
        }

        /// <summary>
        /// Collects direct members of type TGuard and, recursively, those inside nested
        /// compositions; direct matches come before nested ones in the result.
        /// </summary>
        public List<IGuard> GetGuards<TGuard>() where TGuard : IGuard
        {
            List<IGuard> result = new List<IGuard>();
            result.AddRange(this.guards.OfType<TGuard>().Cast<IGuard>());
            result.AddRange(this.guards.OfType<GuardComposition>().SelectMany(g => g.GetGuards<TGuard>()).ToList());

            return result;
        }

        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            return Name ?? "No guards";
        }
        public IEnumerator GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator>() != null);
            return guards.GetEnumerator();
        }
    }
}

/*
 * Hands each reported value to the handler on a newly started task, so Report returns at once and
 * handlers may overlap or finish out of order; a null handler ignores reports.
 */
using System;
using System.Threading.Tasks;

namespace QuareVel.Tap
{
    /// <summary>
    /// Provider for progress updates
    /// </summary>
    public class Progress<T> : IProgress<T>
    {
        private readonly Action<T> actionHandler;

        public Progress(Action<T> handler)
        {
            this.actionHandler = handler;
        }

        public void Report(T value)
        {
            this.OnReport(value);
        }

        protected virtual void OnReport(T value)
        {
            if (this.actionHandler != null)
            {
                var t = new Task(() => this.actionHandler(value));
                t.Start();
            }
        }
    }
}

#region Using directives

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using QuareVel.Reflection;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls
{
    /// <summary>
    /// Collects two-way bindings of controls to members of a <typeparamref name="T"/>, named by
    /// expressions, and binds them all to one data source. Each control property follows the
    /// member and writes its changes back as soon as they are made.
    /// </summary>
    /// <typeparam name="T">The type of the data bound.</typeparam>
    public class DataBindingHelper<T>
    {
        #region Fields

        /// <summary>
        /// The bindings: control, control property, member path.
        /// </summary>
        private readonly List<Tuple<Control, string, string>> bindings = new List<Tuple<Control, string, string>>();

        #endregion

        #region Methods

        /// <summary>
        /// Binds the <c>Value</c> of an editor of this framework to a member.
        /// </summary>
        /// <param name="control">The editor.</param>
        /// <param name="member">The member, e.g. <c>x =&gt; x.Name</c>.</param>
        public void AddValue(Control control, Expression<Func<T, object>> member)
        {
            this.Add(control, "Value", member);
        }

        /// <summary>
        /// Binds the <c>Checked</c> state of a check box or check button to a member.
        /// </summary>
        /// <param name="control">The check box.</param>
        /// <param name="member">The member.</param>
        public void AddChecked(Control control, Expression<Func<T, object>> member)
        {
            this.Add(control, "Checked", member);
        }

        /// <summary>
        /// Binds the <c>Text</c> of a control to a member.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="member">The member.</param>
        public void AddText(Control control, Expression<Func<T, object>> member)
        {
            this.Add(control, "Text", member);
        }

        /// <summary>
        /// Binds every control collected to <paramref name="dataSource"/> (a
        /// <see cref="BindingSource"/> or an object of <typeparamref name="T"/>), in place of its
        /// former binding of the same property.
        /// </summary>
        /// <param name="dataSource">The data.</param>
        public void ApplyDataSource(object dataSource)
        {
            foreach (var binding in this.bindings)
            {
                var control = binding.Item1;
                var former = control.DataBindings[binding.Item2];
                if (former != null)
                {
                    // Mono's binding keeps listening to the control once removed: it must write no
                    // value of the next data into the former data.
                    former.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                    control.DataBindings.Remove(former);
                }

                if (dataSource != null)
                {
                    control.DataBindings.Add(binding.Item2, dataSource, binding.Item3, true, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// Collects one binding.
        /// </summary>
        private void Add(Control control, string propertyName, Expression<Func<T, object>> member)
        {
            if (control == null || member == null)
            {
                return;
            }

            this.bindings.Add(Tuple.Create(control, propertyName, ExpressionHelper.GetPropertyName(member)));
        }

        #endregion
    }
}

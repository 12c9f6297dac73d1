#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel.Reflection;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// Collects bindings of report controls to members of a <typeparamref name="T"/>, named by
    /// expressions, and binds them all to one data source. A control may get several bindings,
    /// each with a condition on the data: the first whose condition holds fills the control.
    /// </summary>
    /// <typeparam name="T">The type of the data bound.</typeparam>
    public class XrBindingHelper<T> where T : class
    {
        #region Nested Types

        /// <summary>
        /// One binding: the control, its property, the member path, the format and the condition.
        /// </summary>
        private sealed class Rule
        {
            public XRControl Control { get; set; }

            public string PropertyName { get; set; }

            public string Member { get; set; }

            public string Format { get; set; }

            public Func<T, bool> Condition { get; set; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The bindings, in the order they were added.
        /// </summary>
        private readonly List<Rule> rules = new List<Rule>();

        #endregion

        #region Methods

        /// <summary>
        /// Binds the text of <paramref name="control"/> to a member.
        /// </summary>
        /// <param name="control">The label or table cell.</param>
        /// <param name="member">The member, e.g. <c>p =&gt; p.Contact.FullName</c>.</param>
        /// <param name="format">The composite format of the value, e.g. "{0:d}", or <c>null</c>.</param>
        /// <param name="condition">When the binding applies, or <c>null</c> for always.</param>
        public void AddText(XRControl control, Expression<Func<T, object>> member, string format = null, Func<T, bool> condition = null)
        {
            this.Add(control, "Text", member, format, condition);
        }

        /// <summary>
        /// Binds the image of <paramref name="pictureBox"/> to a member.
        /// </summary>
        /// <param name="pictureBox">The picture box.</param>
        /// <param name="member">The member.</param>
        /// <param name="condition">When the binding applies, or <c>null</c> for always.</param>
        public void AddImage(XRPictureBox pictureBox, Expression<Func<T, object>> member, Func<T, bool> condition = null)
        {
            this.Add(pictureBox, "Image", member, null, condition);
        }

        /// <summary>
        /// Drops the bindings of <paramref name="control"/>, so it stays empty.
        /// </summary>
        /// <param name="control">The control.</param>
        public void RemoveBinding(XRControl control)
        {
            this.rules.RemoveAll(r => r.Control == control);
            if (control != null)
            {
                control.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Binds every control to <paramref name="dataSource"/> (a <see cref="BindingSource"/>, a
        /// list or a <typeparamref name="T"/>) through the first of its bindings whose condition
        /// holds for the current data; a control none applies to is left unbound.
        /// </summary>
        /// <param name="dataSource">The data.</param>
        public void ApplyDataSource(object dataSource)
        {
            var current = GetCurrent(dataSource);
            foreach (var control in this.rules.Select(r => r.Control).Distinct().ToList())
            {
                control.DataBindings.Clear();
                var rule = this.rules.FirstOrDefault(r => r.Control == control && (r.Condition == null || (current != null && r.Condition(current))));
                if (rule != null && dataSource != null)
                {
                    control.DataBindings.Add(new XRBinding(rule.PropertyName, dataSource, rule.Member, rule.Format ?? string.Empty));
                }
            }
        }

        /// <summary>
        /// Collects one binding.
        /// </summary>
        private void Add(XRControl control, string propertyName, Expression<Func<T, object>> member, string format, Func<T, bool> condition)
        {
            if (control == null || member == null)
            {
                return;
            }

            this.rules.Add(new Rule { Control = control, PropertyName = propertyName, Member = ExpressionHelper.GetPropertyName(member), Format = format, Condition = condition });
        }

        /// <summary>
        /// The data the conditions are checked on: the current item of a binding source, the
        /// first item of a list, or the data itself.
        /// </summary>
        private static T GetCurrent(object dataSource)
        {
            var bindingSource = dataSource as BindingSource;
            if (bindingSource != null)
            {
                return bindingSource.Current as T ?? bindingSource.DataSource as T;
            }

            var list = dataSource as IList;
            if (list != null && !(dataSource is T))
            {
                return list.Count > 0 ? list[0] as T : null;
            }

            return dataSource as T;
        }

        #endregion
    }
}

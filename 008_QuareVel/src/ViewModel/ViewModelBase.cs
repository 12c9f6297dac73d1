using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuareVel.Contracts.ViewModels;


namespace QuareVel.ViewModel
{
    /// <summary>
    /// Base for screen models: raises changing and changed notifications for derived properties and
    /// gives Initialize as an empty hook to override.
    /// </summary>
    public class ViewModelBase : IViewModel, INotifyPropertyChanged, INotifyPropertyChanging
    {
        private bool? _isAsync;
        public Events.EventLog EventLog { get; set; }

        /// <summary>
        ///     Indicator if data preloading in the background shall be performed
        ///     or if all data needed by this View Model must be loaded synchronously.
        ///     Expensive data for drop down lists, combo boxes and master tables
        ///     can be preloaded asynchronously.
        /// </summary>
        public virtual bool? IsAsync
        {
            // The getter never returns null: an unset or null value is stored as true on first
            // read, so background preloading is the default until a caller sets false.
            get { return _isAsync ?? (_isAsync = true); }
            set { _isAsync = value; }
        }

        #region INotifyPropertyChanged Member

        /// <summary>
        ///     Event that is raised if a property changed value
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Method protected to raise the property changed event for derived classes
        /// </summary>
        /// <param name="propertyName">
        ///     name of the property that changed
        /// </param>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers nothing is raised. Called from a property setter without an
            // argument, propertyName is that property's name through CallerMemberName.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Raises the property changed event for the property that <paramref name="propertyExpression"/> reads
        /// </summary>
        protected void NotifyPropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression)
        {
            NotifyPropertyChanged(ViewModelPropertyUtility.GetName(propertyExpression));
        }

        #endregion

        #region INotifyPropertyChanging Member

        /// <summary>
        ///     Event that is raised if a property changes
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        ///     Method protected to raise the property changing event for derived classes
        /// </summary>
        /// <param name="propertyName">
        ///     name of the property that will be changed
        /// </param>
        protected void NotifyPropertyChanging([CallerMemberName] string propertyName = null)
        {
            // Call before the backing field changes so listeners can still read the old value;
            // with no subscribers nothing is raised.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Raises the property changing event for the property that <paramref name="propertyExpression"/> reads
        /// </summary>
        protected void NotifyPropertyChanging<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression)
        {
            NotifyPropertyChanging(ViewModelPropertyUtility.GetName(propertyExpression));
        }

        #endregion

        #region IViewModel Member

        /// <summary>
        ///     Initialization method. Parameters can be passed as composite type.
        /// </summary>
        /// <param name="parameter">any in parameter type</param>
        public virtual void Initialize(object parameter)
        {
        }

        #endregion
    }
}

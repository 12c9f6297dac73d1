using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using JetBrains.Annotations;
using QuareVel.SystemConfiguration;
using QuareVel.Properties;
using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Events;
using QuareVel.UserInterface;
using QuareVel;
using System.Diagnostics.Contracts;
using QuareVel.Logging;

namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    /// Backend code manager for the user interface control.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SiteFacilityViewModel : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Writes to the same SiteFacilityManagement log as the data exchange manager.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SiteFacilityManagement);

        private Repository<IApplicationModelContext, Site> _siteRepository;

        /// <summary>
        /// The sites.
        /// </summary>
        private ObservableCollection<Site> _sites;

        private readonly IDialogService _dialogService;

        /// <summary>
        /// Gets or sets the sites.
        /// </summary>
        /// <value>
        /// The sites.
        /// </value>
        [UsedImplicitly]
        public ObservableCollection<Site> Sites
        {
            get
            {
                return _sites;
            }
            // Private, so only this class replaces the collection. Both notifications fire on
            // every assignment, even when the same instance is assigned again.
            private set
            {
                // PropertyChanging is raised before the field changes and PropertyChanged after,
                // so handlers see the old value first and then the new one.
                NotifyPropertyChanging("Sites");
                _sites = value;
                NotifyPropertyChanged("Sites");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: SuppressMessage("Microsoft.Design", "CA1003")]
        [UsedImplicitly]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="E:PropertyChanged" />.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged([Localizable(false)] string propertyName)
        {
            // Callers must pass a non-empty property name. Code Contracts enforces this only when
            // contract checking is enabled for the build.
            Contract.Requires(!String.IsNullOrEmpty(propertyName));

            // Nothing is raised when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region INotifyPropertyChanging Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: SuppressMessage("Microsoft.Design", "CA1003")]
        [UsedImplicitly]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises <see cref="E:PropertyChanging" />.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanging([Localizable(false)] string propertyName)
        {
            // Same precondition as NotifyPropertyChanged: the name must be non-empty.
            Contract.Requires(!String.IsNullOrEmpty(propertyName));

            if (PropertyChanging != null)
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        #endregion
    }
}

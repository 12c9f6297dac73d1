/*
 * Holds four context flags as observable properties and copies them onto an Entity Framework
 * ObjectContext through Apply. The constructor turns lazy loading and proxy creation on and the
 * legacy preserve-changes behavior off, while the consistent null reference flag keeps the bool
 * default of false. ObjectContextOptionsBackup reads and restores three of these flags, leaving
 * out the null reference one.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Text;

namespace QuareVel.DataPersistence
{
    public class UnitOfWorkOptions : INotifyPropertyChanged
    {
        private bool _lazyLoadingEnabled;
        private bool _proxyCreationEnabled;
        private bool _useLegacyPreserveChangesBehavior;
        private bool _useConsistentNullReferenceBehavior;

        /// <summary>
        /// DefaultValue only describes the default to designers and serializers; the actual true
        /// value is set by the constructor.
        /// </summary>
        [DefaultValue(true)]
        public bool LazyLoadingEnabled
        {
            get
            {
                return _lazyLoadingEnabled;
            }
            set
            {
                // PropertyChanged is raised on every assignment, even when the new value equals
                // the old one.
                _lazyLoadingEnabled = value;
                NotifyPropertyChagned("LazyLoadingEnabled");
            }
        }
        [DefaultValue(true)]
        public bool ProxyCreationEnabled
        {
            get
            {
                return _proxyCreationEnabled;
            }
            set
            {
                _proxyCreationEnabled = value;
                NotifyPropertyChagned("ProxyCreationEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this context should use legacy behavior when preserving
        /// changes from detached objects.
        /// </summary>
        public bool UseLegacyPreserveChangesBehavior
        {
            get
            {
                return _useLegacyPreserveChangesBehavior;
            }
            set
            {
                _useLegacyPreserveChangesBehavior = value;
                NotifyPropertyChagned("UseLegacyPreserveChangesBehavior");
            }
        }

        public bool UseConsistentNullReferenceBehavior
        {
            get
            {
                return _useConsistentNullReferenceBehavior;
            }
            set
            {
                _useConsistentNullReferenceBehavior = value;
                NotifyPropertyChagned("UseConsistentNullReferenceBehavior");
            }
        }
        /// <summary>
        /// These assignments go through the setters, so they raise PropertyChanged, which has no
        /// subscribers yet during construction.
        /// </summary>
        public UnitOfWorkOptions()
        {
            UseLegacyPreserveChangesBehavior = false;
            ProxyCreationEnabled = true;
            LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Copies all four options onto the context.
        /// </summary>
        public void Apply(ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            context.ContextOptions.LazyLoadingEnabled = LazyLoadingEnabled;
            context.ContextOptions.ProxyCreationEnabled = ProxyCreationEnabled;
            context.ContextOptions.UseLegacyPreserveChangesBehavior = UseLegacyPreserveChangesBehavior;
            context.ContextOptions.UseConsistentNullReferenceBehavior = UseConsistentNullReferenceBehavior;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only lazy loading and proxy creation appear in the text; for example, the defaults give
        /// "Context Options:  LazyLoading [True] ProxyCreation [True]".
        /// </summary>
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("Context Options: ");
            builder.AppendFormat(" LazyLoading [{0}]", _lazyLoadingEnabled);
            builder.AppendFormat(" ProxyCreation [{0}]", _proxyCreationEnabled);
            return builder.ToString();
        }

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached.
        /// Names are passed as string literals, so renaming a property means changing its literal
        /// too.
        /// </summary>
        private void NotifyPropertyChagned([Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

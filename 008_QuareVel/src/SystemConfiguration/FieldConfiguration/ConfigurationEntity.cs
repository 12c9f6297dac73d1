/*
 * Holds one named configuration field: a field name, a display name and a value of type T, and
 * tells observers about each change. Every setter raises PropertyChanging before storing and
 * PropertyChanged after it, so a handler of the first event still reads the old value and a
 * handler of the second reads the new one.
 */
namespace QuareVel.SystemConfiguration.FieldConfiguration
{
    using System;
    using System.ComponentModel;

    public class ConfigurationEntity<T> : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private string fieldName;

        private string displayName;

        private T value;

        public string FieldName
        {
            get
            {
                return this.fieldName;
            }

            set
            {
                // The events fire only when the text differs under an invariant-culture
                // comparison: assigning "Port" twice raises them once, while null and an empty
                // string count as different.
                if (string.Compare(this.fieldName, value, StringComparison.InvariantCulture) != 0)
                {
                    this.NotifiyPropertyChanging("FieldName");
                    this.fieldName = value;
                    this.NotifyPropertyChanged("FieldName");
                }
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }

            set
            {
                if (string.Compare(this.displayName, value, StringComparison.InvariantCulture) != 0)
                {
                    this.NotifiyPropertyChanging("DisplayName");
                    this.displayName = value;
                    this.NotifyPropertyChanged("DisplayName");
                }
            }
        }

        public T Value
        {
            get
            {
                return this.value;
            }

            // Unlike the two name properties, Value raises both events on every assignment, even
            // when the same value is assigned again.
            set
            {
                this.NotifiyPropertyChanging("Value");
                this.value = value;
                this.NotifyPropertyChanged("Value");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([Localizable(false)] string propertyName)
        {
            // Both notifiers require a non-empty property name and raise nothing when no handler
            // is subscribed.
            this.Require(!String.IsNullOrEmpty(propertyName), "!String.IsNullOrEmpty(propertyName)");

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        private void NotifiyPropertyChanging([Localizable(false)] string propertyName)
        {
            this.Require(!String.IsNullOrEmpty(propertyName), "!String.IsNullOrEmpty(propertyName)");

            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }
    }
}

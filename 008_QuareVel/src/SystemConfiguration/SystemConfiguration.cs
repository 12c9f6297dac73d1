using System;
using System.ComponentModel;
using System.Diagnostics;
using QuareVel.Exception;

namespace QuareVel.SystemConfiguration
{
	/// <summary>
	/// Stellt eine dynamische Konfiguration zur Verfügung.
	/// </summary>
	[DebuggerDisplay("{this.Key}: {this.Value}")]
	public class SystemConfiguration : INotifyPropertyChanged
	{
		private Guid id;
		private Guid componentId;
		private string key;
		private string value;

		/// <summary>
		/// Gibt den eindeutigen Bezeichner der Entität an.
		/// </summary>
		public virtual Guid Id {
			get { return this.id; }
			set
			{
				this.id = value;
				this.RaisePropertyChanged("Id");
			}
		}

		/// <summary>
		/// Gibt den Bezeichner für die Komponente an, angewählt wird.
		/// </summary>
		public virtual Guid ComponentId {
			get { return this.componentId; }
			set
			{
				this.componentId = value;
				this.RaisePropertyChanged("ComponentId");
			}
		}
		
		/// <summary>
		/// Gibt den SChlüssel des Eintrags an.
		/// </summary>
		public virtual string Key {
			get { return this.key; }
			set
			{
				this.key = value;
				this.RaisePropertyChanged("Key");
			}
		}

		/// <summary>
		/// Gibt den Wert des Eintrags an.
		/// </summary>
		public virtual string Value {
			get { return this.value; }
			set
			{
				this.value = value;
				this.RaisePropertyChanged("Value");
			}
		}

		/// <summary>
		/// Gibt den Eintrag als ganze Zahl an.
		/// </summary>
		public virtual int? NumericValue {
			// Returns null when Value is null. Parsing uses the current culture; a value that is
			// not an int throws ArgumentOutOfRangeException.
			get
			{
				if (this.Value == null)
				{
					return null;
				}

				int numericValue = 0;
				if (int.TryParse(this.Value, out numericValue))
				{
					return numericValue;
				}

				throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>();
			}
			set
			{
				this.Value = value.HasValue ? Convert.ToString(value.Value) : null;
			}
		}

		/// <summary>
		/// Gibt den Eintrag als boolsch'er Wert an.
		/// </summary>
		public virtual bool? BooleanValue {
			get
			{
				if (this.Value == null)
				{
					return null;
				}

				bool booleanValue = false;
				// bool.TryParse accepts "True"/"False" in any case. The setter writes
				// "True"/"False", so values round-trip.
				if (bool.TryParse(this.Value, out booleanValue))
				{
					return booleanValue;
				}

				throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>();
			}
			set
			{
				this.Value = value.HasValue ? Convert.ToString(value.Value) : null;
			}
		}
		
		/// <summary>
		/// Gibt den Eintrag als <see cref="Guid"/> an.
		/// </summary>
		public virtual Guid? GuidValue {
			get
			{
				if (this.Value == null)
				{
					return null;
				}

				Guid guidValue = Guid.Empty;
				// Guid.Empty parses successfully but is still rejected here, so an all-zero
				// identifier throws like an unparseable one.
				if (Guid.TryParse(this.Value, out guidValue) && guidValue != Guid.Empty)
				{
					return guidValue;
				}

				throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>();
			}
			set
			{
				// Each typed setter goes through Value, so PropertyChanged is raised for "Value"
				// and not for the typed property.
				this.Value = value.HasValue ? Convert.ToString(value.Value) : null;
			}
		}

		#region INotifyPropertyChanged members
		
		/// <summary>
		/// Wird ausgelöst, sobald sich der Wert einer Eigenschaft verändert.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Löst das Ereignis <see cref="PropertyChanged"/> aus.
		/// </summary>
		/// <param name="propertyName">Der Name der aktualisierten Eigenschaft.</param>
		private void RaisePropertyChanged([Localizable(false)] string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}

/*
 * Base for objects that report property changes: a derived setter calls OnPropertyChanged, which
 * takes the caller's member name by default and raises PropertyChanged when anyone has subscribed.
 */
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using QuareVel.Annotations;

namespace QuareVel.Infrastructure.Model
{
	public abstract class ObservableObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

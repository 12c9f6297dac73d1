using System.ComponentModel;
using System.Windows.Input;

namespace QuareVel.Mira.ViewModel
{
	/// <summary>
	/// Defines the viewmodel interface for the tray icon.
	/// </summary>
    public interface ITrayViewModel : INotifyPropertyChanged
    {
		/// <summary>
		/// Gets the report information.
		/// </summary>
		/// <value>The report information.</value>
        string ReportInformation { get; }

		/// <summary>
		/// Gets the daemon state information.
		/// </summary>
		/// <value>The daemon state information.</value>
        string DaemonStateInformation { get; }

		/// <summary>
		/// Gets the daemon state image.
		/// </summary>
		/// <value>The daemon state image.</value>
        object DaemonStateImage { get; }

		/// <summary>
		/// Gets the start daemons command.
		/// </summary>
		/// <value>The start daemons command.</value>
        ICommand StartDaemonsCommand { get; }

		/// <summary>
		/// Gets the stop daemons command.
		/// </summary>
		/// <value>The stop daemons command.</value>
        ICommand StopDaemonsCommand { get; }

		/// <summary>
		/// Gets the print job.
		/// </summary>
		/// <value>The print job.</value>
        PrintJob PrintJob { get; }

    }
}

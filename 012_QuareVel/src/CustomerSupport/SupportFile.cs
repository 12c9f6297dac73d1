using System.Collections.Generic;

using QuareVel.Events;

//********************************************************************************
namespace QuareVel.CustomerSupport
{
	//********************************************************************************
	/// <summary>
	/// Class SupportFile.
	/// </summary>
	public class SupportFile
	{
		/// <summary>
		/// Gets the blobs.
		/// </summary>
		/// <value>The blobs.</value>
		public Dictionary<string, byte[]> Blobs { get; private set; }
		/// <summary>
		/// Gets the event logs.
		/// </summary>
		/// <value>The event logs.</value>
		public List<EventLog> EventLogs { get; private set; }
		/// <summary>
		/// Gets the text data.
		/// </summary>
		/// <value>The text data.</value>
		public List<string> TextData { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SupportFile"/> class.
		/// </summary>
		public SupportFile()
		{
			// All three collections start empty and have private setters, so callers can rely on
			// them being non-null after construction.
			Blobs = new Dictionary<string, byte[]>();
			EventLogs = new List<EventLog>();
			TextData = new List<string>();
		}
	}
}

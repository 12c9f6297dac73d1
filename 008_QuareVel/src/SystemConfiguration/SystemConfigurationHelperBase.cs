using System;
using System.Globalization;

namespace QuareVel.SystemConfiguration
{
	/// <summary>
	/// Stellt die Basis für den Systemkonfigurationshelfer zur Verfügung.
	/// </summary>
	public abstract class SystemConfigurationHelperBase
	{
		#region Eigenschaften

		/// <summary>
		/// Gibt den Namen der Anwendung an.
		/// </summary>
		public string ProductName { get; set; }

		/// <summary>
		/// Gibt die Version der Anwendung an.
		/// </summary>
		public string ProductVersion { get; set; }

		/// <summary>
		/// Gibt das Haupt-Datenverzeichnis der Anwendung an.
		/// </summary>
		public string ApplicationDataDirectory { get; set; }

		/// <summary>
		/// Gibt das Haupt-Anwendungsverzeichnis der Anwendung an.
		/// </summary>
		public string ApplicationExecutionDirectoy { get; set; }

		/// <summary>
		/// Gibt die Ressourcensprache der Anwendung an.
		/// </summary>
		public CultureInfo NativeExceptionCulture { get; set; }

		/// <summary>
		/// Gibt die Basissprache der Anwendung an.
		/// </summary>
		public string BaseLanguage { get; set; }

		/// <summary>
		/// Gibt die weiteren Sprachen der Anwendung an.
		/// </summary>
		public string OtherLanguages { get; set; }

		/// <summary>
		/// Legt die Datenbankanbieter Id. fest.
		/// </summary>
		public Guid DatabaseProviderId { get; set; }

		/// <summary>
		/// Gibt die Verbindungszeichenfolge für die Datenbank an.
		/// </summary>
		public string DatabaseConnectionString { get; set; }

		/// <summary>
		/// Set's the loginProvider's id.
		/// </summary>
		public Guid LoginVerifierId { get; set; }

		/// <summary>
		/// Gibt die Id. der Berechtigungsverwaltung an.
		/// </summary>
		public Guid PermissionManagerId { get; set; }

		#endregion

		/// <summary>
		/// Sammelt alle Informationen für Datenbankunterstützung.
		/// </summary>
		public abstract void ConfigureApplication();

		#region Constructors

		/// <summary>
		/// Erstellt eine neue Instanz der Klasse <see cref="SystemConfigurationHelperBase"/>.
		/// </summary>
		protected SystemConfigurationHelperBase() { }

		#endregion
	}
}

namespace QuareVel.Mira.ViewModel
{
	/// <summary>
	/// Defines the printer target enumeration.
	/// </summary>
    public enum PrintTarget
    {
		/// <summary>
		/// Undefined target.
		/// </summary>
		None,

		/// <summary>
		/// Defines the print preview tartget enumeration.
		/// </summary>
		PrintPreview,

		/// <summary>
		/// Defines the default printer tartget enumeration.
		/// </summary>
		DefaultPrinter
    }
}

using System;
using QuareVel.UserInterface.Fields;
using ru = QuareVel.Properties.Resources;

namespace QuareVel.FileSystem
{
	public class UriValidator : ICustomValidator
	{
		/// <summary>
		/// Accepts only absolute http, https or net.tcp addresses. Anything that is not a string,
		/// including null, fails.
		/// </summary>
		public bool Validate(object value) {
			if (value is string) {
				var stringValue = value as string;
				if (Uri.IsWellFormedUriString(stringValue, UriKind.Absolute)) {
					var uri = new Uri(stringValue);
					if (uri.Scheme == Uri.UriSchemeHttp ||
						uri.Scheme == Uri.UriSchemeHttps ||
						uri.Scheme == Uri.UriSchemeNetTcp) {
						return true;
					}
					return false;
				}
				return false;
			}
			return false;
		}

		public string ErrorText { get; set; }
	}
}

using QuareVel.UserInterface.Fields;

namespace QuareVel.FileSystem
{
	public class FolderNameValidator : ICustomValidator
	{
		/// <summary>
		/// Accepts a string that is a valid folder name; the folder need not exist. Anything that is
		/// not a string, including null, fails.
		/// </summary>
		public bool Validate(object value) {
			return value is string && FileSystemHelper.IsDirectoryNameValid(value as string);
		}

		public string ErrorText { get; set; }
	}
}

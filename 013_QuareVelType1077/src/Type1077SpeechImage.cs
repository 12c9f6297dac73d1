/*
 * Carries a speech image as a byte payload together with its identifying and versioning data, all
 * exposed through virtual properties.
 */
using System;

namespace QuareVel.Type1077
{
	public class Type1077SpeechImage
	{
		public virtual Guid Id
		{
			get;
			set;
		}

		public virtual string ModuleName
		{
			get;
			set;
		}

		public virtual string Language
		{
			get;
			set;
		}

		public virtual long Version
		{
			get;
			set;
		}

		public virtual byte[] Image
		{
			get;
			set;
		}

		public virtual int ImageLength
		{
			get
			{
				// Reports zero when no image is set, rather than failing on a null payload.
				return null != Image ? Image.Length : 0;
			}
		}

		public virtual DateTime Created
		{
			get;
			set;
		}

		public virtual DateTime Modified
		{
			get;
			set;
		}
	}
}

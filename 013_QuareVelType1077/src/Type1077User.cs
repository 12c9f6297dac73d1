using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;

namespace QuareVel.Type1077
{
    /// <summary>
    /// The User record identifier ties this layout to user records. The common header fields are
    /// inherited from Type1077RecordBase.
    /// </summary>
    [DataExchangeRecord(Identifier = Column.RecordIdentifiers.User)]
	[System.Diagnostics.DebuggerDisplay("Name={LoginName} Profile={ProfileId}")]
	internal class Type1077User : Type1077RecordBase
	{
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LoginName, DataType = DataTypes.UTF16String)]
		public string LoginName
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Forename, DataType = DataTypes.UTF16String)]
		public string Forename
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Surname, DataType = DataTypes.UTF16String)]
		public string Surname
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a user can be held without a profile. The debugger display shows it next to
		/// LoginName.
		/// </summary>
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.ProfileId, DataType = DataTypes.GUID)]
		public Guid? ProfileId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LoginId, DataType = DataTypes.UTF16String)]
		public string LoginId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Language, DataType = DataTypes.UTF16String)]
		public string Language
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Password, DataType = DataTypes.GUID)]
		public string Password
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PasswordSalt, DataType = DataTypes.GUID)]
		public Guid? PasswordSalt
		{
			get;
			set;
		}
	}
}

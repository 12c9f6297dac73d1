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
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LoginName, DataType = DataTypes.String)]
		public string LoginName
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Forename, DataType = DataTypes.String)]
		public string Forename
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Surname, DataType = DataTypes.String)]
		public string Surname
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a user can be held without a profile. The debugger display shows it next to
		/// LoginName.
		/// </summary>
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.ProfileId, DataType = DataTypes.Guid)]
		public Guid? ProfileId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LoginId, DataType = DataTypes.String)]
		public string LoginId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Language, DataType = DataTypes.String)]
		public string Language
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Password, DataType = DataTypes.Guid)]
		public string Password
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PasswordSalt, DataType = DataTypes.Guid)]
		public Guid? PasswordSalt
		{
			get;
			set;
		}
	}
}

/*
 * Holds one user record as exchange columns on top of the shared header from Type1077RecordBase.
 * Its properties are plain auto-properties with no checks, so any value, null included, passes
 * through unchanged. The debugger view shows LoginName and ProfileId.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    [DataExchangeRecord(Identifier = Column.RecordIdentifiers.User)]
	[System.Diagnostics.DebuggerDisplay("Name={LoginName} Profile={ProfileId}")]
	internal class Type1077User : Type1077RecordBase
	{
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserLoginName, DataType = DataTypes.String)]
		public string LoginName
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserForename, DataType = DataTypes.String)]
		public string Forename
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserSurname, DataType = DataTypes.String)]
		public string Surname
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a user record can be exchanged with no profile set.
		/// </summary>
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserProfileId, DataType = DataTypes.Guid)]
		public Guid? ProfileId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserLoginId, DataType = DataTypes.String)]
		public string LoginId
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserLanguage, DataType = DataTypes.String)]
		public string Language
		{
			get;
			set;
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserPassword, DataType = DataTypes.Guid)]
		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable like ProfileId, so the salt column may be left unset.
		/// </summary>
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.UserPasswordSalt, DataType = DataTypes.Guid)]
		public Guid? PasswordSalt
		{
			get;
			set;
		}
	}
}

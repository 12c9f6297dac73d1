/*
 * Holds one predefined-comment record whose name columns are mapped to exchange columns by
 * attributes, with the common header columns inherited from Type1077RecordBase. The five name
 * properties are views onto slots 0 to 4 of a single array. Setting them one by one and filling
 * them through AssignTranslationNames change the same storage, so whichever writes last wins.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;
using QuareVel.DataExchange;

namespace QuareVel.Type1077
{
    [DataExchangeRecord(Identifier = Column.RecordIdentifiers.PredefinedComment)]
	internal class Type1077PredefinedComment : Type1077RecordBase
	{
		/// <summary>
		/// Always has length MaxNumberOfTranslations, both after the constructor and after each
		/// non-empty assignment, so the fixed indices 0 to 4 used by the properties stay in range.
		/// </summary>
		private string[] _predefinedCommentTranslations;

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentName0, DataType = DataTypes.String)]
		public string PredefinedCommentName0
		{
			get { return _predefinedCommentTranslations[0]; }
			set { _predefinedCommentTranslations[0] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentName1, DataType = DataTypes.String)]
		public string PredefinedCommentName1
		{
			get { return _predefinedCommentTranslations[1]; }
			set { _predefinedCommentTranslations[1] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentName2, DataType = DataTypes.String)]
		public string PredefinedCommentName2
		{
			get { return _predefinedCommentTranslations[2]; }
			set { _predefinedCommentTranslations[2] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentName3, DataType = DataTypes.String)]
		public string PredefinedCommentName3
		{
			get { return _predefinedCommentTranslations[3]; }
			set { _predefinedCommentTranslations[3] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentName4, DataType = DataTypes.String)]
		public string PredefinedCommentName4
		{
			get { return _predefinedCommentTranslations[4]; }
			set { _predefinedCommentTranslations[4] = value; }
		}

        private const int MaxNumberOfTranslations = 5;

		public Type1077PredefinedComment()
		{
			_predefinedCommentTranslations = new string[MaxNumberOfTranslations];
		}


		public void AssignTranslationNames(string[] names)
		{
			// A null list breaks this Code Contracts precondition.
			Contract.Requires<ArgumentNullException>(names != null);

			// An empty list leaves the current names untouched instead of clearing them.
			if (!names.Any())
			{
				return;
			}

			// A fresh array drops every earlier name. With three names, slots 0 to 2 are filled
			// and slots 3 and 4 become null, while names beyond the fifth are ignored.
			_predefinedCommentTranslations = new string[MaxNumberOfTranslations];

			for (int i = 0; i < MaxNumberOfTranslations; i++)
			{
				if (i >= names.Length)
				{
					break;
				}

				_predefinedCommentTranslations[i] = names[i];
			}
		}
	}
}

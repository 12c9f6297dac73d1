/*
 * Holds one risk-indicator record whose five names are each exposed as their own exchange column,
 * plus the header columns inherited from Type1077RecordBase. The name properties and
 * AssignTranslationNames share one backing array, so whichever writes last determines the stored
 * names.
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
    [DataExchangeRecord(Identifier = Column.RecordIdentifiers.RiskIndicator)]
	internal class Type1077RiskIndicator : Type1077RecordBase
	{
		/// <summary>
		/// Its length is always MaxNumberOfRiskIndicatorNames, which keeps the fixed indices 0 to 4
		/// in the properties valid.
		/// </summary>
		private string[] _riskIndicatorNames;

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorName0, DataType = DataTypes.String)]
		public string RiskIndicatorName0
		{
			get { return _riskIndicatorNames[0]; }
			set { _riskIndicatorNames[0] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorName1, DataType = DataTypes.String)]
		public string RiskIndicatorName1
		{
			get { return _riskIndicatorNames[1]; }
			set { _riskIndicatorNames[1] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorName2, DataType = DataTypes.String)]
		public string RiskIndicatorName2
		{
			get { return _riskIndicatorNames[2]; }
			set { _riskIndicatorNames[2] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorName3, DataType = DataTypes.String)]
		public string RiskIndicatorName3
		{
			get { return _riskIndicatorNames[3]; }
			set { _riskIndicatorNames[3] = value; }
		}

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorName4, DataType = DataTypes.String)]
		public string RiskIndicatorName4
		{
			get { return _riskIndicatorNames[4]; }
			set { _riskIndicatorNames[4] = value; }
		}

        private const int MaxNumberOfRiskIndicatorNames = 5;

		public Type1077RiskIndicator()
		{
			_riskIndicatorNames = new string[MaxNumberOfRiskIndicatorNames];
		}


		public void AssignTranslationNames(string[] names)
		{
			// A null list breaks this Code Contracts precondition.
			Contract.Requires<ArgumentNullException>(names != null);

			// With an empty list the method returns early and the existing names survive.
			if (!names.Any())
			{
				return;
			}

			_riskIndicatorNames = new string[MaxNumberOfRiskIndicatorNames];

			// Copies at most five entries into the new array. A list of two fills slots 0 and 1
			// and leaves 2 to 4 null, and a list of eight keeps only the first five.
			for (int i = 0; i < MaxNumberOfRiskIndicatorNames; i++)
			{
				if (i >= names.Length)
				{
					break;
				}

				_riskIndicatorNames[i] = names[i];
			}
		}
	}
}

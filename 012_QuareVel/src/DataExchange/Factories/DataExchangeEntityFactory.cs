using System;

namespace QuareVel.DataExchange.Factories
{
	//********************************************************************************
	/// <summary>Class DataExchangeEntityFactory.</summary>
	public static class DataExchangeEntityFactory
	{
		//********************************************************************************
		/// <summary>Creates the specified reference id.</summary>
		/// <param name="referenceId">The reference id.</param>
		/// <param name="entityTypeSignature">The enity type signature.</param>
		/// <returns>DataExchangeEntity.</returns>
		public static DataExchangeEntity Create(Guid referenceId, Guid entityTypeSignature)
		{
			// Argument order differs from the constructor: the type signature goes first and the
			// reference id second.
			return new DataExchangeEntity(entityTypeSignature, referenceId);
		}
	}
}

/*
 * Records entity IDs on a transmission as exported, creating one DataExchangeEntity per ID through
 * DataExchangeEntityFactory.
 */
using System;
using System.Linq;

using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.Contracts.Services;

namespace QuareVel.DataExchange.Services
{
	//********************************************************************************
	/// <summary>Class MarkEntitiesAsExportedService.</summary>
	public class MarkEntitiesAsExportedService : IMarkEntitiesAsExported
	{
		/// <summary>Adds the exported tests.</summary>
		/// <param name="dataExchangeTransmission">The data exchange transmission.</param>
		/// <param name="exportedEntityIds">The exported test ids.</param>
		/// <param name="entityTypeSignature">The enity type signature.</param>
		public void AddExportedEntities(DataExchangeTransmission dataExchangeTransmission, System.Collections.Generic.IEnumerable<Guid> exportedEntityIds, Guid entityTypeSignature)
		{
			// A null transmission or ID list throws, but an empty signature or an empty list
			// returns without adding anything.
			if (dataExchangeTransmission == null)
				throw new ArgumentNullException("dataExchangeTransmission");
			if (exportedEntityIds == null)
				throw new ArgumentNullException("exportedEntityIds");

			if (entityTypeSignature == Guid.Empty || !exportedEntityIds.Any()) return;
			// IDs are not de-duplicated, so an ID that appears twice adds two entities.
			foreach (var testId in exportedEntityIds)
			{
				var dataExchangeEntitiy = DataExchangeEntityFactory.Create(testId, entityTypeSignature);
				dataExchangeTransmission.AddEntity(dataExchangeEntitiy);
			}
		}
	}
}

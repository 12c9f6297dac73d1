using QuareVel.InstrumentManagement;
using QuareVel.UserProfileManagement;

namespace QuareVel.DataExchange.EntityProvenance
{
	//********************************************************************************
	/// <summary>Class ResolveEntityProvenanceByInstrument.</summary>
	public class ResolveEntityProvenanceByInstrument : IResolveEntityProvenance<Instrument>
	{
		#region IResolveEntityProvenance

		/// <summary>Gets or sets the source.</summary>
		/// <value>The source.</value>
		public Instrument Source { get; set; }

		//********************************************************************************
		/// <summary>Resolves the specified provenance type.</summary>
		/// <param name="provenanceType">Type of the provenance.</param>
		/// <param name="id">The id.</param>
		/// <returns>System.Nullable{Guid}.</returns>
		public bool TryResolve(EntityProvenanceType provenanceType, out System.Guid? id)
		{
			// Starts null so any unhandled provenance type, or a null Source, makes the method
			// return false.
			id = null;
			if (Source != null)
				switch (provenanceType)
				{
					case EntityProvenanceType.SiteId:
						id = Source.SiteId;
						break;
					case EntityProvenanceType.FacilityId:
						id = Source.FacilityId;
						break;
				}
			// True only when the matched id is non-null, so a Source whose SiteId or FacilityId is
			// null also yields false.
			return id.HasValue;
		}

		#endregion
	}

	//********************************************************************************
	/// <summary>Class ResolveEntityProvenanceByUser.</summary>
	public class ResolveEntityProvenanceByUser : IResolveEntityProvenance<User>
	{
		#region IResolveEntityProvenance

		/// <summary>Gets or sets the source.</summary>
		/// <value>The source.</value>
		public User Source { get; set; }

		//********************************************************************************
		/// <summary>Resolves the specified provenance type.</summary>
		/// <param name="provenanceType">Type of the provenance.</param>
		/// <param name="id">The id.</param>
		/// <returns>System.Nullable{Guid}.</returns>
		public bool TryResolve(EntityProvenanceType provenanceType, out System.Guid? id)
		{
			// Starts null so any unhandled provenance type, or a null Source, makes the method
			// return false.
			id = null;
			if (Source != null)
				switch (provenanceType)
				{
					case EntityProvenanceType.SiteId:
						id = Source.SiteId;
						break;
					case EntityProvenanceType.FacilityId:
						id = Source.FacilityId;
						break;
				}
			// True only when the matched id is non-null, so a Source whose SiteId or FacilityId is
			// null also yields false.
			return id.HasValue;
		}
		#endregion
	}
}

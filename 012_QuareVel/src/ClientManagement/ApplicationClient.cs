using System;
using System.Collections.Generic;
using System.Drawing;
using QuareVel.InstrumentManagement;
using QuareVel.SiteAndFacilityManagement;

namespace QuareVel.ClientManagement
{
    /// <summary>
    /// object typed entity which represents instruments and also the patient application.
    /// </summary>
    public class ApplicationClient : IClient
    {
        #region properties

        /// <summary>
        /// Virtual so Entity Framework can override it in a proxy type. The same holds for SiteId,
        /// LastConnected, LastUpdated and the navigation properties.
        /// </summary>
        public virtual Guid Id { get; set; }

        public string Name { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Nullable, so a client can exist without a signature value.
        /// </summary>
        public Guid? ClientSignature { get; set; }

        public Bitmap Image { get; set; }

        /// <summary>
        /// Nullable, so a client need not belong to a site. By Entity Framework naming convention
        /// it is the key of the Site navigation property below.
        /// </summary>
        public virtual Guid? SiteId { get; set; }

        public virtual DateTime? LastConnected { get; set; }

        public virtual DateTime? LastUpdated { get; set; }

        public string OperatingSystem { get; set; }

        public string ComputerName { get; set; }

        /// <summary>
        ///     Gets or sets the version of the software.
        ///     Could be the version of the instrument software or the version of the client (patient application) used for the
        ///     communication.
        /// </summary>
        /// <value>
        ///     The software version. (in format x.y.z.w)
        /// </value>
        public virtual string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the instrument user associations.
        /// </summary>
        /// <value>The instrument user associations.</value>
        public virtual ICollection<InstrumentUserAssociation> InstrumentUserAssociations { get; set; }

        /// <summary>
        /// Gets or sets the site.
        /// </summary>
        /// <value>The site.</value>
        public virtual Site Site { get; set; }

        #endregion

    }
}

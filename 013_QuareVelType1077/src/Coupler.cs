using System;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.Type1077
{
   /// <summary>
   /// Entity class Coupler.
   /// </summary>
   public class Coupler
   {
      /// <summary>
      /// Gets or sets the ID.
      /// <remarks>Id</remarks>
      /// </summary>
      /// <value>
      /// The ID.
      /// </value>
      [DbPrimaryKeyColumn]
      public Guid Id { get; set; }

      /// <summary>
      /// Gets or sets the name.
      /// <remarks>Name</remarks>
      /// </summary>
      /// <value>
      /// The name.
      /// </value>
      [DbColumn]
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the serial number.
      /// <remarks>SerialNumber</remarks>
      /// </summary>
      /// <value>
      /// The serial number.
      /// </value>
      [DbColumn]
      public string SerialNumber { get; set; }

      /// <summary>
      /// Gets or sets the coupler type ID.
      /// <remarks>CouplerTypeId</remarks>
      /// </summary>
      /// <value>
      /// The coupler type ID.
      /// </value>
      [DbColumn]
      public Guid CouplerTypeId { get; set; }

      /// <summary>
      /// Gets or sets the microphone ID.
      /// <remarks>MicrophoneId</remarks>
      /// </summary>
      /// <value>
      /// The microphone ID.
      /// </value>
      [DbColumn]
      public Guid MicrophoneId { get; set; }

      /// <summary>
      /// Gets or sets the created.
      /// <remarks>Created</remarks>
      /// </summary>
      /// <value>
      /// The created.
      /// </value>
      [DbTimestampColumn(TimestampSetOption.OnInsert)]
      public DateTime Created { get; set; }

      /// <summary>
      /// Gets or sets the modified.
      /// <remarks>Modified</remarks>
      /// </summary>
      /// <value>
      /// The modified.
      /// </value>
      [DbTimestampColumn(TimestampSetOption.OnUpdate)]
      public DateTime Modified { get; set; }

      /// <summary>
      /// Gets or sets the load information.
      /// </summary>
      /// <value>
      /// The load information.
      /// </value>
      public EntityLoadInformation LoadInformation { get; set; }
   }
}

/*
 * Holds two fixed Guid identifiers, one for the permission to view the system configuration and
 * one for the permission to edit it.
 */
using System;

namespace QuareVel.SystemConfiguration
{
  /// <summary>
  /// Permissions to administration station modules.
  /// </summary>
  public class SystemConfigurationPermissions
  {
    #region View

    /// <summary>
    /// Because the field is static readonly, its Guid is parsed once for the type and cannot be
    /// reassigned afterwards.
    /// </summary>
    public static readonly Guid ViewConfiguration = new Guid("3AAE3BDD-F2A1-456b-B042-41F68A12C6CB");
    #endregion

    #region Edit
    public static readonly Guid EditConfiguration = new Guid("486BEA8A-EE94-4610-AB58-3E70BFA12BC9");
    #endregion

  }
}

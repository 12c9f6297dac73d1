/*
 * Abstract plugin base: subclasses supply the Context unit of work and set Name, Description and
 * Fingerprint; the debugger shows Name.
 */
using QuareVel.DataPersistence;
using System;
using System.Diagnostics;

namespace QuareVel.Plugin
{
  [DebuggerDisplay("{Name,nq}")]
  public abstract class PluginBase : IPlugin
  {
    #region Public members

    public abstract UnitOfWork Context { get; set; }

    public string Name { get; protected set; }

    public string Description { get; protected set; }

    public Guid Fingerprint { get; protected set; }

    #endregion
  }
}

/*
 * Keeps a process-wide list of types loaded by name from assemblies known to AssemblyManager, and
 * creates objects only for types in that list. Callers register a type with RegisterType before
 * asking CreateInstance for it. Lookups match on the type's full name, so RegisterType keeps one
 * entry per full name whatever its assembly. Creation returns the value of a class-typed public
 * Instance property when the type has one and otherwise calls the parameterless constructor; the
 * overload with arguments hands construction to ReflectionHelper.
 */
using QuareVel.Exception;
using QuareVel.Reflection;
using QuareVel.Singleton;
using QuareVel.SystemConfiguration.Assembly;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using QuareVel.Logging;

namespace QuareVel.Plugin
{
  public class TypeManager
  {
    #region Ctor

    /// <summary>
    /// Private so that the one instance comes from Singleton&lt;TypeManager&gt;.
    /// </summary>
    private TypeManager()
    {
      _registeredTypes = new List<Type>();
    }

    #endregion

    #region Singleton

    public static TypeManager Instance { get { return Singleton<TypeManager>.Instance; } }

    #endregion

    #region Private members

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
    private readonly List<Type> _registeredTypes;

    #endregion

    #region Public members

    /// <summary>
    /// After clearing, CreateInstance throws for every name until it is registered again.
    /// </summary>
    public void Reset()
    {
      if (_registeredTypes == null) return;
      if (_registeredTypes.Any())
        _registeredTypes.Clear();
    }

    /// <summary>
    /// Matches on the type's full name alone; assemblyName takes no part in the lookup.
    /// </summary>
    public bool IsRegistered(String assemblyName, String typeName)
    {
      return
        _registeredTypes.Any(t => !String.IsNullOrEmpty(t.FullName) && String.Compare(t.FullName, typeName, StringComparison.InvariantCulture) == 0);
    }

    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    public bool RegisterType(String assemblyName, String typeName)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(assemblyName));
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(typeName));

      // A type already registered under the same full name counts as success, even if it came from
      // an assembly other than assemblyName.
      Type foundType =
        _registeredTypes.FirstOrDefault(
          t => !String.IsNullOrEmpty(t.FullName) && String.Compare(t.FullName, typeName, StringComparison.InvariantCulture) == 0);
      if (foundType != null)
      {
        Logger.Debug("Skipping registration of type \"{0}\" since it is already registered (assembly: \"{1}\").", typeName, foundType.Assembly.FullName);
        return true;
      }
      // An assembly unknown to AssemblyManager or a type missing from it returns false; other
      // exceptions from GetType are logged and rethrown.
      Assembly assembly = AssemblyManager.Instance.Get(assemblyName);
      if (assembly == null)
      {
        Logger.Debug("Can't register type \"{0}\" since the requested assembly \"{1}\" isn't registered.", typeName, assemblyName);
        return false;
      }
      try
      {
        var type = assembly.GetType(typeName);
        if (type == null)
        {
          Logger.Error("The type {0} of assembly {1} shall be registered but can't be found.", typeName, assemblyName);
          return false;
        }
        _registeredTypes.Add(type);
        return true;
      }
      catch (System.Exception ex)
      {
        Logger.Error(ex, "An error occurred when registering type \"{0}\" of assembly \"{1}\"", typeName, assemblyName);
        throw;
      }
    }

    public void Dump()
    {
      // Does nothing unless debug logging is on, so the list is not walked otherwise.
      if (!Logger.IsDebugEnabled)
        return;
      if (_registeredTypes == null)
        return;
      if (_registeredTypes.Any() == false)
        return;
      Logger.Debug(">>> Starting dump of registered types");
      foreach (var registeredType in _registeredTypes)
      {
        if (registeredType == null) continue;
        Logger.Debug("Registered type {0}", registeredType.FullName);
      }
      Logger.Debug(">>> Completed dump of registered types");
    }

    public object CreateInstance(string registeredTypeName)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(registeredTypeName));

      // Exact, case-sensitive full-name match; an unregistered name is logged and thrown as
      // InvalidOperationException.
      Type type = _registeredTypes.FirstOrDefault(t => t.FullName != null && t.FullName.Equals(registeredTypeName));
      if (type == null)
      {
        Logger.Error("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", registeredTypeName);
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(String.Format("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", registeredTypeName));
      }

      PropertyInfo instanceInfo = null;
      // Several properties named Instance are ignored, so creation falls back to the constructor.
      try
      {
        instanceInfo = type.GetProperty("Instance");
      }
      catch (AmbiguousMatchException)
      {
      }

      object instance = null;
      try
      {
        // A class-typed Instance property is read with a null target, as a static property, so
        // singleton-style types hand back their shared object; otherwise Activator needs a public
        // parameterless constructor.
        if ((instanceInfo != null) && instanceInfo.PropertyType.IsClass)
          instance = instanceInfo.GetValue(null, null);
        else
          instance = Activator.CreateInstance(type);
      }
      catch (TargetInvocationException tie)
      {
        // Only exceptions raised inside the getter or constructor reach this log; all are rethrown
        // unchanged.
        Logger.Error(tie, "Failure while creating instance of requested type \"{0}\"", registeredTypeName);
        throw;
      }

      return instance;
    }

    /// <summary>
    /// Same lookup and creation as the string overload, keyed by instanceType.FullName, so the
    /// registered Type is the one instantiated.
    /// </summary>
    public object CreateInstance(Type instanceType)
    {
      Type type = _registeredTypes.FirstOrDefault(t => t.FullName != null && t.FullName.Equals(instanceType.FullName));
      if (type == null)
      {
        Logger.Error("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", instanceType.FullName);
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(String.Format("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", instanceType.FullName));
      }

      PropertyInfo instanceInfo = null;
      try
      {
        instanceInfo = type.GetProperty("Instance");
      }
      catch (AmbiguousMatchException)
      {
      }

      object instance = null;
      try
      {
        if ((instanceInfo != null) && instanceInfo.PropertyType.IsClass)
          instance = instanceInfo.GetValue(null, null);
        else
          instance = Activator.CreateInstance(type);
      }
      catch (TargetInvocationException tie)
      {
        Logger.Error(tie, "Failure while creating instance of requested type \"{0}\"", instanceType.FullName);
        throw;
      }
      return instance;
    }

    /// <summary>
    /// Same registered-type lookup, but the Instance property is not consulted and construction
    /// with args is left to ReflectionHelper.CreateInstanceOrDefault.
    /// </summary>
    public object CreateInstance(string registeredTypeName, object[] args)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(registeredTypeName));

      Type type = _registeredTypes.FirstOrDefault(t => t.FullName != null && t.FullName.Equals(registeredTypeName));
      if (type == null)
      {
        Logger.Error("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", registeredTypeName);
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(String.Format("An instance of type \"{0}\" can't be created since it hasn't been registered upfront.", registeredTypeName));
      }
      return ReflectionHelper.CreateInstanceOrDefault(type, args);
    }

    #endregion
  }
}

/*
 * Copies scalar property values from a new entity onto an existing one, deciding per property
 * whether to keep the old value or take the new one. Migrate reflects over the public instance
 * properties of TEntity and drops those that are non-string reference types, arrays, common
 * generic collections, indexers or lack a public setter. It applies the session's field filter and
 * passes each remaining property to SetEntityValue. That method reads both values and asks
 * GetBestObjectValue, which routes strings and other values to two GetBestValue overloads steered
 * by the DataExchangeOverwriteOptions flags given at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using QuareVel.DataExchange;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.Logging;
using QuareVel.Migration;
using QuareVel.Properties;

namespace QuareVel.Migration
{
  public class IncreaseExistingDataMigrator : ISupportDataMigration
  {
    /// <summary>
    /// Fixed at construction, so one instance applies one overwrite policy to every property it
    /// migrates.
    /// </summary>
    public DataExchangeOverwriteOptions DataExchangeOverwriteOptions { get; private set; }

    public IncreaseExistingDataMigrator(DataExchangeOverwriteOptions overwriteOptions = DataExchangeOverwriteOptions.None)
    {
      DataExchangeOverwriteOptions = overwriteOptions;
    }

    #region Private members

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
    /// <summary>
    /// Static and keyed by the type's full name; Migrate only reads it and falls back to reflection
    /// when no entry exists.
    /// </summary>
    private static readonly Dictionary<string, PropertyInfo[]> PropertyInformationCache = new Dictionary<string, PropertyInfo[]>();

    #endregion

    #region Implementation of ISupportDataMigration

    /// <summary>
    /// All four reference arguments must be non-null. Properties come from the static type TEntity,
    /// not from the runtime type of either entity.
    /// </summary>
    public void Migrate<TEntity>(object existingEntity, TEntity newEntity, Boolean overwriteExistingEntity, DataExchangeSessionConfiguration sessionConfiguration, EventLog eventLog) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(existingEntity != null);
      Contract.Requires<ArgumentNullException>(newEntity != null);
      Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
      Contract.Requires<ArgumentNullException>(eventLog != null);

      Type type = typeof(TEntity);

      PropertyInfo[] properties = null;
      string typeName = type.FullName;
      // A type without a full name leaves properties null, so the method returns without migrating
      // anything.
      if (!String.IsNullOrEmpty(typeName))
      {
        if (!PropertyInformationCache.TryGetValue(typeName, out properties))
          properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty);
      }
      if (properties != null && properties.Any())
      {
        int propertyIndex = -1;
        foreach (PropertyInfo information in properties)
        {
          propertyIndex++;
          if (information == null)
            continue;

          string reflectedTypeName = (information.ReflectedType != null) ? information.ReflectedType.FullName : String.Empty;
          // Qualified name such as Namespace.Customer.Email, used for the filter rule and the
          // failure message; an unknown reflected type yields .Email.
          string fieldName = String.Format("{0}.{1}", reflectedTypeName, information.Name);

          try
          {
            // Strings pass because their TypeCode is String; other reference types, indexers and
            // properties without a public setter are nulled out and skipped.
            if ((information == null) ||
              ((information.PropertyType.IsClass &&
                Type.GetTypeCode(information.PropertyType) == TypeCode.Object) ||
               information.GetIndexParameters().Any() ||
               (information.GetSetMethod() == null)))
            {
              properties[propertyIndex] = null;
              continue;
            }
            // Also catches IEnumerable<T> and ICollection<T> properties, which are interfaces and
            // so get past the IsClass test above.
            if (information.PropertyType.IsArray ||
              (information.PropertyType.IsGenericType &&
               (information.PropertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ||
                information.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                information.PropertyType.GetGenericTypeDefinition() == typeof(ICollection<>))))
            {
              properties[propertyIndex] = null;
              continue;
            }

            if (sessionConfiguration.Options.FilterRule != null)
            {
              if (sessionConfiguration.Options.FilterRule.IsFieldAllowed(fieldName))
                SetEntityValue(existingEntity, newEntity, overwriteExistingEntity, information, eventLog);
            }
            else
              SetEntityValue(existingEntity, newEntity, overwriteExistingEntity, information, eventLog);
          }
          catch (System.Exception ex)
          {
            // Errors here, such as from the filter rule, end the loop wrapped in
            // InvalidOperationException; errors reading or writing values are handled inside
            // SetEntityValue instead.
            Logger.Error(ex, "Failure while migrating data from field {0}", fieldName);
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(String.Format(Resources.Migrator_FieldMigrationFailure, fieldName), ex);
          }
        }
      }
    }

    /// <summary>
    /// Dispatch looks only at the existing value: a null existing value takes the object overload
    /// even when the new value is a string, and a non-string new value arrives as null in the
    /// string overload.
    /// </summary>
    public object GetBestObjectValue(object existingValue, object newValue, bool overwriteExistingValue)
    {
      if (existingValue is string)
        return GetBestValue(existingValue as string, newValue as string, overwriteExistingValue);
      else
        return GetBestValue(existingValue, newValue, overwriteExistingValue);
    }

    #endregion

    #region Private members

    /// <summary>
    /// Any exception while getting or setting becomes an Error entry in the event log and is not
    /// rethrown, so Migrate continues. On success an Information entry is written even when the
    /// existing value was kept.
    /// </summary>
    private void SetEntityValue<TEntity>(TEntity existingEntity, TEntity newEntity, Boolean overwriteExistingEntity, PropertyInfo propertyInformation, EventLog eventLog) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(existingEntity != null);
      Contract.Requires<ArgumentNullException>(newEntity != null);
      Contract.Requires<ArgumentNullException>(propertyInformation != null);
      try
      {
        var existingValue = (existingEntity != null) ? propertyInformation.GetValue(existingEntity, null) : null;
        var newValue = (newEntity != null) ? propertyInformation.GetValue(newEntity, null) : null;
        existingValue = GetBestObjectValue(existingValue, newValue, overwriteExistingEntity);
        propertyInformation.SetValue(existingEntity, existingValue, null);

        string message = String.Format(Resources.Migrator_ChangeValueMessage, existingEntity.GetType(), existingValue, newValue);
        EventLogHelper.Add(eventLog, EventSeverity.Information, message);
      }
      catch (System.Exception ex)
      {
        string message = String.Format(Resources.Migrator_SetValueFailed, existingEntity.GetType());
        EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
      }
    }

    /// <summary>
    /// Both null gives null; AlwaysOverwriteNullValues fills a null existing value; with
    /// overwriting requested a non-null new value wins, and a null one only under
    /// OverwriteNoneNullValueWithNullValue. Example: existing 3, new null, overwrite true, flag
    /// unset returns 3.
    /// </summary>
    private object GetBestValue(object existingValue, object newValue, Boolean overwriteExistingValue)
    {
      if ((existingValue == null) && (newValue == null))
        return null;
      if (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwriteNullValues))
      {
        if ((existingValue == null) && (newValue != null))
          return newValue;
      }
      if (overwriteExistingValue)
      {
        if ((newValue == null) && (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.OverwriteNoneNullValueWithNullValue)))
          return null;
        if (newValue != null)
          return newValue;
      }
      return existingValue;
    }

    /// <summary>
    /// Same precedence as the object overload with empty treated like null, and TrimStrings trims
    /// whichever value is returned. Example with TrimStrings and overwrite true: existing "abc",
    /// new " x " returns "x".
    /// </summary>
    private String GetBestValue(String existingValue, String newValue, Boolean overwriteExistingValue)
    {
      if (String.IsNullOrEmpty(existingValue) && String.IsNullOrEmpty(newValue))
        return existingValue;

      if (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwriteNullValues))
      {
        // A whitespace-only new value does not fill an empty one here, but can still win below
        // when overwriting, since that test only rejects empty strings.
        if (String.IsNullOrEmpty(existingValue) && !String.IsNullOrWhiteSpace(newValue))
        {
          if (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.TrimStrings))
            return newValue.Trim();
          return newValue;
        }
      }

      if (overwriteExistingValue)
      {
        // An empty new value replaces a non-empty existing one with null, not with "".
        if (String.IsNullOrEmpty(newValue) && (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.OverwriteNoneNullValueWithNullValue)))
          return null;
        if (!String.IsNullOrEmpty(newValue))
        {
          if (DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.TrimStrings))
            return newValue.Trim();
          return newValue;
        }
      }
      if (!String.IsNullOrEmpty(existingValue) && DataExchangeOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.TrimStrings))
        return existingValue.Trim();
      return existingValue;
    }

    #endregion
  }
}

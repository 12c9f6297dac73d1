using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.SystemConfiguration
{
  /// <summary>
  /// Entity for one row of the SystemConfiguration table, mapped for both LINQ to SQL and the
  /// DbTable adapter. Two entries are equal when their Ids match, whatever their Key or Value.
  /// </summary>
  [System.Data.Linq.Mapping.Table(Name = "SystemConfiguration")]
  [DebuggerDisplay("{Key}: {Value}")]
  [DbTable(Name = "SystemConfiguration")]
  public class SystemConfigurationEntry : INotifyPropertyChanged, INotifyPropertyChanging
  {

    #region Table Description
    /// <summary>
    /// Used during serialization
    /// CREATE TABLE SystemConfiguration
    /// (
    /// Id char(36) not null primary key,
    /// ComponentId char(36) null,
    /// Key varchar(100) not null,
    /// Value varchar(500) not null
    /// )
    /// </summary>
    #endregion
    /// <summary>
    /// Primary Key. A unique id.
    /// </summary>
    [DbPrimaryKeyColumn]
    public Guid Id { get; set; }

    /// <summary>
    /// If not null, refers to a component with which this
    /// key is associated.
    /// </summary>
    [DbColumn]
    public Guid? ComponentId { get; set; }

    /// <summary>
    /// The key identifying this parameter.
    /// </summary>
    [DbColumn]
    public string Key { get; set; }

    /// <summary>
    /// The (text) value.
    /// </summary>
    [DbColumn]
    public string Value
    {
      get { return _value; }
      set
      {
        // Changing is raised before the field is written and Changed after, even when the new
        // value equals the old one. IsChanged is not set here; callers must set it themselves.
        NotifiyPropertyChanging("Value");
        _value = value;
        NotifyPropertyChanged("Value");
      }
    }private string _value;

    /// <summary>
    /// If true, the enty was changed.
    /// </summary>
    public bool IsChanged { get; set; }

    /// <summary>
    /// Contains information about how and when the data
    /// was loaded.
    /// </summary>
    public EntityLoadInformation LoadInformation { get; set; }

    #region Set

    /// <summary>
    /// Sets the value based on a Guid.
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(Guid? value)
    {
      if (value != null)
      {
        // Convert.ToString gives the hyphenated 36-character form, which GetValueAsGuid parses
        // back.
        Value = Convert.ToString(value.Value);
      }
      else
      {
        Value = null;
      }
    }

    /// <summary>
    /// Sets the value based on an integer.
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(int? value)
    {
      // A null int is stored as null, so GetValueAsInt reads it back as null.
      Value = value != null ? Convert.ToString(value.Value) : null;
    }

    /// <summary>
    /// Sets the value based on a String.
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(string value)
    {
      Value = value;
    }
    
    #endregion

    #region Get 

    /// <summary>
    /// The value of the entry converted to an integer
    /// </summary>
    /// <returns></returns>
    public int? GetValueAsInt()
    {
       if (Value != null)
       {
         // Throws FormatException for any non-integer text, including the empty string that Create
         // stores, and OverflowException outside the int range.
         return Convert.ToInt32(Value);  
       }
      return null;
    }

    /// <summary>
    /// The vlaue of the entry converted to a Guid
    /// </summary>
    /// <returns></returns>
    public Guid? GetValueAsGuid()
    {
      if (Value != null)
      {
        Guid parsedGuid;
        // Unlike GetValueAsInt, text that does not parse yields null instead of throwing.
        var parseSuccessful = Guid.TryParse(Value, out parsedGuid);
        if (parseSuccessful)
        {
          return parsedGuid;
        }
      }
      return null;
    }

    /// <summary>
    /// The vlaue of the entry converted to a string
    /// </summary>
    /// <returns></returns>
    public string GetValueAsString()
    {
      if (Value != null)
      {
        return Value;
      }
      return null;
    }
    #endregion

    /// <summary>
    /// Based on Id.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      var otherEntry = obj as SystemConfigurationEntry;
      if (otherEntry != null)
      {
        return Id.Equals(otherEntry.Id);
      }
      return false;
    }

    /// <summary>
    /// Based on Id.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      return GetType().GetHashCode() + Id.GetHashCode();
    }

    #region Property Change Events

    /// <summary>
    /// The event that is fired when the value of a property has changed
    /// so user interfaces can refresh accordingly.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Allows simple notifications of other objects that a specific property has changed.
    /// Invokes the PropertyChanged event.
    /// <param name="propertyName">The name of the changed property.</param>
    /// </summary>
    private void NotifyPropertyChanged(
      [Localizable(false)]string propertyName)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
      // Copied to a local so that a handler removed after the null check cannot cause a
      // NullReferenceException.
      var handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Not serialized, so subscribers are not carried along when an entry is serialized.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;

    /// <summary>
    /// Allows simple notifications of other objects that a specific property is changing.
    /// Invokes the PropertyChanging event.
    /// <param name="propertyName">The name of the changing property.</param>
    /// </summary>
    private void NotifiyPropertyChanging(
      [Localizable(false)]string propertyName)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
      var handler = PropertyChanging;
      if (handler != null)
      {
        handler(this, new PropertyChangingEventArgs(propertyName));
      }
    }
    #endregion

    #region Factory

    /// <summary>
    /// Creates a novel Entry, with a new Id and an empty Value.
    /// </summary>
    /// <param name="componentId"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static SystemConfigurationEntry Create(Guid componentId,
                                                  string key)
    {
      // With the empty Value, GetValueAsGuid returns null and GetValueAsInt throws until a value
      // is set.
      return new SystemConfigurationEntry()
               {
                 Id = Guid.NewGuid(),
                 ComponentId = componentId,
                 Key = key,
                 Value = String.Empty
               };
    }

    #endregion
  }
}

/*
 * Race type record with an identifier, name, code, optional sort position and active flag, and
 * creation and modification times. Each of these is tagged for database mapping and data exchange.
 * The Patients collection carries no such tag.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement
{
  public class RaceType
  {
    [DbPrimaryKeyColumnAttribute]
    [DataExchangeColumn]
    public virtual Guid Id { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual string Name { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual string Code { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual int? OrderNumber { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual bool? IsActive { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual DateTime Created { get; set; }

    [DbColumnAttribute]
    [DataExchangeColumn]
    public virtual DateTime Modified { get; set; }

    /// <summary>
    /// ObservableCollection raises change notifications when patients are added or removed.
    /// </summary>
    public virtual ObservableCollection<Patient> Patients { get; set; }
  }
}

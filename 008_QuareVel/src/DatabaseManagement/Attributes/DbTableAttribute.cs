using System;
using System.ComponentModel;

namespace QuareVel.DatabaseManagement.Attributes
{
   /// <summary>
   ///	Attribute to map database table name to .NET type information.
   /// </summary>
   /// <remarks>
   /// If TableName is not specified the attributed class name is infered to be the tablename.
   /// </remarks>
   [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
   public class DbTableAttribute : Attribute
   {
      public DbTableAttribute()
      {
      }

      /// <summary>
      /// This defaults to false, so each table must opt into history, while
      /// DbColumnAttribute.IsHistoryRelevant defaults to true per column.
      /// </summary>
      public bool HasHistory { get; set; }

      /// <summary>
      /// Gets or sets the name of the DbTableAttribute.
      /// </summary>
      [Localizable(false)]
      public string Name { get; set; }
   }
}

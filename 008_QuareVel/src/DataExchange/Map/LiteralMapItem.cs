using System.Diagnostics;

namespace QuareVel.DataExchange.Map
{
   /// <summary>
   /// Writes a fixed value into a column of the target record.
   /// </summary>
   [DebuggerDisplay("{Literal} -> {ToColumnName}")]
   public class LiteralMapItem : IColumnMapItem
   {
      #region Properties

      /// <summary>
      /// Gets the identifier of the target column.
      /// </summary>
      public string ToColumnName { get; private set; }

      /// <summary>
      /// Gets the value written.
      /// </summary>
      public string Literal { get; private set; }

      /// <summary>
      /// Gets or sets a value indicating whether the target column must get a value.
      /// </summary>
      public bool IsMandatory { get; set; }

      #endregion

      #region Constructor

      public LiteralMapItem(string toColumnName, string literal)
      {
         ToColumnName = toColumnName;
         Literal = literal;
      }

      #endregion
   }
}

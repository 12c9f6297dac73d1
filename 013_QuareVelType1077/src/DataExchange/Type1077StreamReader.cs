using System;
using System.IO;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using QuareVel.Exception;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataExchange.Stream;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077.DataExchange
{
  [CLSCompliant(false)]
  public class Type1077StreamReader : IDataExchangeStreamReader
  {
    // Open handle to character stream
    protected Stream BaseStream { get; set; }

    // Constructor
    public Type1077StreamReader() : base()
    {
    }
    // Constructor
    public Type1077StreamReader(Stream stream) : this()
    {
      Contract.Requires<ArgumentNullException>(stream != null, "stream != null");
      BaseStream = stream;
    }

    /// <summary>
    /// Open and Close do nothing, so this reader never disposes the stream and it stays with the
    /// caller.
    /// </summary>
    public void Open()
    {
    }
    public void Close()
    {
    }

    #region implements IDataExchangeStreamReader
    /// <summary>
    /// Throws InvalidOperationException before parsing when the shared lexer has no record
    /// description, since parsing needs it.
    /// </summary>
    public List<DataExchangeTokenSet> Read()
    {
      // If no description we cannot go ahead and read
      if (DataImportLexer.Instance.RecordDescriptionSet == null)
      {
        // This is anexceptional case since the lexer should be configured before using
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("Unable to read since the lexer has no description for data structure.");
      }

      // Delegate to parser
      return DataImportLexer.Instance.Parse(BaseStream);
    }

    /// <summary>
    /// Unlike Read, tokenizes without checking for a record description.
    /// </summary>
    public IEnumerable<InstrumentToken> ReadTokens()
    {
      return DataImportLexer.Tokenize(BaseStream);
    }
    #endregion
  }
}

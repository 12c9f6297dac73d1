/*
 * Declares a serializable exception type that adds no members of its own to System.Exception and
 * offers the usual constructors, so callers can raise it with a message or wrap an inner
 * exception.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

namespace QuareVel.Type1077.DataExchange
{
  [Serializable]
  public class DataConverterException : System.Exception
  {
    // Constructors and serialization info
    public DataConverterException()
    {
    }
    public DataConverterException(string message)
      : base(message)
    {
    }
    public DataConverterException(string message, System.Exception inner)
      : base(message, inner)
    {
    }
    /// <summary>
    /// Restores the exception from serialized data, which pairs with the Serializable attribute on
    /// the class.
    /// </summary>
    protected DataConverterException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
      : base(serializationInfo, streamingContext)
    {
    }
  }
}

using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration.Component;

namespace QuareVel.DataExchange.ResultSet
{
  /// <summary>
  /// This class is responsible for importing data from a given data exchange consitent database source file.
  /// </summary>
  public class DatabaseResultSetImporter : IExchangeDataExchangeResultSet
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create ( Log.DataExchange );

    /// <summary>
    /// Gets or sets the data persistence context.
    /// </summary>
    /// <value>
    /// The data persistence context.
    /// </value>
    public UnitOfWork Context
    {
      get
      {
        return _context;
      }
      set
      {
        try
        {
          _context = value;
        }
        catch ( System.Exception e )
        {
          Logger.Error ( e
                       , "Failure while setting context for plugin {0}."
                       , GetType ( ).FullName );
          throw;
        } // catch
      } // set
    }
    private UnitOfWork _context;

    #region Properties

    /// <summary>
    /// Gets the exchange information which provides a meaningful description of the kind of the service/source.
    /// </summary>
    /// <value>The exchange information.</value>
    public string ExchangeInformation { get; private set; }

    #endregion

    #region IExchangeDataExchangeResultSet Members

    /// <summary>
    /// Exchanges the result set.
    /// </summary>
    /// <param name="resultSets">The result set.</param>
    /// <param name="sessionConfiguration">The session configuration.</param>
    /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
    /// <param name="eventLog">The event log.</param>
    public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets
                                          , DataExchangeSessionConfiguration sessionConfiguration
                                          , DataExchangeTransmission dataExchangeTransmission
                                          , EventLog eventLog )
    {
      Contract.Requires<ArgumentNullException> ( resultSets != null );
      Contract.Requires<ArgumentNullException> ( sessionConfiguration != null );
      Contract.Requires<ArgumentNullException> ( dataExchangeTransmission != null );

      try
      {
        // One failing plugin marks the whole exchange as failed, but the remaining plugins still
        // run. With no components installed, the result stays Successfully.
        var exchangeResult = ExchangeResult.Successfully;
        var allAnalyzingPlugins = ComponentManager.Instance.Get<IImportDataExchangeResultSet>();
        if ( allAnalyzingPlugins != null
          && allAnalyzingPlugins.Any ( ) )
        {
          foreach ( IImportDataExchangeResultSet resultSetAnalyzer in allAnalyzingPlugins )
          {
            try
            {
              // Each plugin receives this importer's Context before it imports, which may be null
              // if Context was never set.
              PluginHelper.ApplyContext(resultSetAnalyzer, Context);
              resultSetAnalyzer.ImportDataExchangeResultSet ( resultSets
                                                            , sessionConfiguration
                                                            , dataExchangeTransmission
                                                            , eventLog );
            }
            catch ( System.Exception e )
            {
              // The plugin object itself is formatted into the message.
              Logger.Error ( e
                           , "Failure while importing data using plugin {0}"
                           , resultSetAnalyzer );
              exchangeResult = ExchangeResult.Failure;
            } // catch
          } // foreach
        } // if

        return exchangeResult;
      }
      catch ( System.Exception e )
      {
        // Failures outside the plugin loop, such as looking up components, are logged and reported
        // as Failure instead of being thrown.
        Logger.Error ( e
                     , "Failure while importing data" );
        return ExchangeResult.Failure;
      } // catch
    } // ExchangeResultSet
    #endregion
  } // DatabaseResultSetImporter
} // QuareVel.DataExchange.ResultSet

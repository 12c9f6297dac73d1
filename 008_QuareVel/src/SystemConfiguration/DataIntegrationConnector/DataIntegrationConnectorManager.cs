using System.Collections.Generic;
using QuareVel.Singleton;

namespace QuareVel.SystemConfiguration.DataIntegrationConnector
{
  /// <summary>
  /// Holds the data integration connectors of the running program, by name.
  /// </summary>
  public class DataIntegrationConnectorManager
  {
    private readonly Dictionary<string, DataIntegrationConnectorElement> _connectors;

    private DataIntegrationConnectorManager()
    {
      _connectors = new Dictionary<string, DataIntegrationConnectorElement>();
    }

    public static DataIntegrationConnectorManager Instance { get { return Singleton<DataIntegrationConnectorManager>.Instance; } }

    /// <summary>
    /// Registers the connector; one registered before under the same name is replaced.
    /// </summary>
    public void Register(DataIntegrationConnectorElement connector)
    {
      _connectors[connector.Name] = connector;
    }
  }
}

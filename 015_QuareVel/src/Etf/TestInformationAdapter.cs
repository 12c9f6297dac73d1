/*
 * Adapts EtfTestInformation entities through AdapterBase, handing the given DBScope unchanged to
 * the base constructor.
 */
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Etf
{
  public class TestInformationAdapter : AdapterBase<EtfTestInformation>
  {
    public TestInformationAdapter(DBScope scope)
      : base(scope)
    {
    }
  }
}

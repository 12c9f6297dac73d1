/*
 * Binds MireTestInformation to the generic adapter base, passing the database scope through
 * unchanged.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
namespace QuareVel.Mire
{
  public class TestInformationAdapter : AdapterBase<MireTestInformation>
  {
    public TestInformationAdapter(DBScope scope)
      : base(scope)
    { }
  }
}

/*
 * Holds one test entity of any class implementing ITestInformation.
 */
namespace QuareVel.PatientManagement
{
  public class TestDetailViewModel<TTestEntity> where TTestEntity : class, ITestInformation
  {
    public TTestEntity TestEntity { get; set; }
  }
}

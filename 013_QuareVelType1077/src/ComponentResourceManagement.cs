
namespace QuareVel.Type1077
{
    /// <summary>
    ///  Helper class that is used to access the embedded resources.
    /// </summary>
    internal class ComponentResourceManagement : QuareVel.ResourceManager.ComponentResourceManagementBase<QuareVel.Type1077.Properties.Resources>
    {
    }
}

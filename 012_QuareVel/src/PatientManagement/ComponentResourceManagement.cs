using QuareVel.ResourceManager;

namespace QuareVel.PatientManagement
{
   using QuareVel.Properties;

   /// <summary>
   /// The component resource management.
   /// </summary>
   public class ComponentResourceManagement : ComponentResourceManagementBase<Resources>
   {
   }
}

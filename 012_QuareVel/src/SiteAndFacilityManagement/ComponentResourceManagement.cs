/*
 * Binds the resource management base to the project's Resources type, marked obsolete.
 */
using QuareVel.ResourceManager;
using QuareVel.Properties;

namespace QuareVel.SiteAndFacilityManagement
{
	[System.Obsolete]
	class ComponentResourceManagement : ComponentResourceManagementBase<Resources>
    {
    }
}

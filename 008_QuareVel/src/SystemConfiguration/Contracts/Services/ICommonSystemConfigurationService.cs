/*
 * Read-write contract for system-wide settings, covering the customer, language choices, list
 * paging and the application license held as raw bytes.
 */
namespace QuareVel.SystemConfiguration.Contracts.Services
{
    public interface ICommonSystemConfigurationService
    {
        string CustomerName { get; set; }
        string SystemLanguage { get; set; }
        string[] SystemLanguages { get; set; }
        string[] SupportedClientLanguages { get; set; }
        int ListsPageItemsCount { get; set; }
        byte[] ApplicationLicense { get; set; }
    }
}

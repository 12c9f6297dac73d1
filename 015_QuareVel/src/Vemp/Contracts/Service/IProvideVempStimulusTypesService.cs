/*
 * Contract for a service that returns Vemp stimulus types as name/value pairs in an observable
 * collection that raises change notifications.
 */
namespace QuareVel.Vemp.Contracts.Service
{
    using System.Collections.ObjectModel;
    using QuareVel.AudiologyTest;
    using QuareVel.Infrastructure.Model;

    public interface IProvideVempStimulusTypesService
    {
        ObservableCollection<NameValueObject<string, VempStimulusType>> GetVempStimulusTypes();
    }
}

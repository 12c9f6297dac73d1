/*
 * Contract that lists ABR stimulus types as name/value pairs in an observable collection.
 */
using System.Collections.ObjectModel;
using QuareVel.AudiologyTest;
using QuareVel.Infrastructure.Model;

namespace QuareVel.Abr.Contracts.Service
{
    public interface IProvideAbrStimulusTypesService
    {
        ObservableCollection<NameValueObject<string, AbrStimulusType>> GetAbrStimulusTypes();
    }
}

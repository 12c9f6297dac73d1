/*
 * Contract that lists norm area patient types as name/value pairs, each pairing a string with a
 * NormAreaPatientType value.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Infrastructure.Model;

namespace QuareVel.Abr.Contracts.Service
{
    public interface IProvideNormAreaPatientTypeService
    {
        ObservableCollection<NameValueObject<string, NormAreaPatientType>> GetPatientTypes();
    }
}

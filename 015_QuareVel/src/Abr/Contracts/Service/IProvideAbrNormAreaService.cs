/*
 * Contract returning observable norm area sets that match the given transducer type codes and ABR
 * stimulus type.
 */
using System.Collections.ObjectModel;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;

namespace QuareVel.Abr.Contracts.Service
{
    public interface IProvideAbrNormAreaService
    {
        ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimlusType) ;
    }
}

/*
 * Provides the selectable norm area patient types as name and value pairs. Each localized resource
 * name is paired with its enum value.
 */
using System;
using System.Collections.ObjectModel;
using QuareVel.Abr.Contracts.Service;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Infrastructure.Model;
using QuareVel.Properties;
using QuareVel.Singleton;

namespace QuareVel.Abr.Service
{
    public class NormAreaPatientTypeProviderService : IProvideNormAreaPatientTypeService
    {
        /// <summary>
        /// The list is built on the first GetPatientTypes call, and every caller then gets this
        /// same collection instance, so a change made by one caller is seen by all. Lazy's default
        /// mode builds it only once even under concurrent first calls. The None entry uses a fixed,
        /// unlocalized name.
        /// </summary>
        private readonly Lazy<ObservableCollection<NameValueObject<string, NormAreaPatientType>>> _patientTypes = new Lazy<ObservableCollection<NameValueObject<string, NormAreaPatientType>>>(() => new ObservableCollection<NameValueObject<string, NormAreaPatientType>>
        {
            CreateNameValue(AppResources.NormAreaFactory_PatientType_Adult, NormAreaPatientType.Adult),
            CreateNameValue(AppResources.NormAreaFactory_PatientType_NewBorn, NormAreaPatientType.NewBorn),
            CreateNameValue(AppResources.NormAreaFactory_PatientType_Child2Month, NormAreaPatientType.Child2Month),
            CreateNameValue(AppResources.NormAreaFactory_PatientType_Child6Month, NormAreaPatientType.Child6Month),
            CreateNameValue(AppResources.NormAreaFactory_PatientType_12Month, NormAreaPatientType.Child12Month),
            CreateNameValue("none", NormAreaPatientType.None)
        });

        public ObservableCollection<NameValueObject<string, NormAreaPatientType>> GetPatientTypes()
        {
            return _patientTypes.Value;
        }

        private static NameValueObject<string, NormAreaPatientType> CreateNameValue(string name,
            NormAreaPatientType normAreaPatientType)
        {
            return new NameValueObject<string, NormAreaPatientType>(name, normAreaPatientType);
        }
    }
}

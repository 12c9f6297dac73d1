/*
 * Derives one generic transducer type from a quick ABR test's transducer list, using the same rule
 * as StandardNormAreasProviderService: valid types are collected, failed conversions are logged,
 * and bone overrides the rest. Get returns null for every input, so callers receive no sequence of
 * norm area sets and must handle null.
 */
using QuareVel.Abr.Contracts.Service;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AbrQuick;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Abr.Service
{
    public class TestSpecificNormAreaProviderService
    {
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        /// <summary>
        /// abrTestInformation must not be null, because its TransducerTypeList is read directly.
        /// </summary>
        public IEnumerable<NormAreaSet> Get(AbrQuickTestInformation abrTestInformation)
        {
            var genericTransducerTypes = new List<GenericTransducerType>();
            bool isBoneTemp = false;
            if (abrTestInformation.TransducerTypeList != null)
            {
                foreach (var transducerTypeItem in abrTestInformation.TransducerTypeList)
                {
                    try
                    {
                        // Each item is cast to ProbeTypes and converted. A conversion that throws
                        // is logged, and the loop moves on to the next item.
                        var currentGenericTransducerType =
                            TransducerTypeHelper.GetTransducerType((ProbeTypes) transducerTypeItem);
                        if (currentGenericTransducerType != GenericTransducerType.NotValid)
                        {
                            genericTransducerTypes.Add(currentGenericTransducerType);
                        }
                        if(currentGenericTransducerType == GenericTransducerType.BoneConductor)
                            isBoneTemp = true;
                    }
                    catch (System.Exception exp)
                    {
                        Logger.Error(exp,
                            string.Format("Failure while analyzing transducer type {0}.", transducerTypeItem));
                    }
                }
            }
            var genericTransducerType = genericTransducerTypes.FirstOrDefault();

            // bone always has the highest priority
            if (isBoneTemp)
                genericTransducerType = GenericTransducerType.BoneConductor;

            return null;
        }
    }
}

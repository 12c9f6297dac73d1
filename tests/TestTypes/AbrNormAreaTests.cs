using System;
using System.Linq;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Service;
using QuareVel.AudiologyTest;
using Xunit;

namespace QuareVel.Tests.TestTypes
{
    /// <summary>
    /// ABR norm areas built from the firmware's norm-area data.
    /// </summary>
    public class AbrNormAreaTests
    {
        [Fact]
        public void FirmwareDataGivesOneNormAreaPerTransducerWithInterpolatedLatencies()
        {
            // 4 transducers of 48 values: the value at index k is k + 1.
            var data = Enumerable.Range(1, 192).ToArray();

            var sets = CreateNormAreaSetsByFirmwareDataService.CreateFromFirmwareBlob(NormAreaPatientType.Adult, AbrStimulusType.Click, data);

            Assert.Equal(new[] { GenericTransducerType.Headphone, GenericTransducerType.InsertEarPhone, GenericTransducerType.EarProbe, GenericTransducerType.BoneConductor },
                sets.Select(s => s.GenericTransducerType).ToArray());
            // The adult click set of the ear probe is the one that ABR screening names.
            Assert.Equal(Signatures.AbrQuickNormAdult, sets[2].Id);
            Assert.False(sets[0].IsExperimental);

            // Insert earphone block starts at 48; at 80 dB wave III is the third pair.
            var waveThree = sets[1].GetSingleNormLatencyRange(3, 80);
            Assert.Equal(51, waveThree.Average);
            Assert.Equal(52, waveThree.Deviation);

            // 35 dB lies between 40 dB (values 25, 26) and 30 dB (values 31, 32); the rate shifts the average.
            var interpolated = sets[0].GetSingleNormLatencyRange(1, 35, 12);
            Assert.Equal(28 + 2, interpolated.Average);
            Assert.Equal(29, interpolated.Deviation);

            // Newborn norm areas are estimates; an empty table value gives no range.
            var newborn = CreateNormAreaSetsByFirmwareDataService.CreateFromFirmwareBlob(NormAreaPatientType.NewBorn, AbrStimulusType.Click, new int[192]);
            Assert.True(newborn[0].IsExperimental);
            Assert.Null(newborn[0].GetSingleNormLatencyRange(5, 60));
        }

        [Fact]
        public void NormAreaOfATestFollowsAgeGroupAndTransducerWithBoneFirst()
        {
            var service = StandardNormAreasProviderService.Instance;
            Assert.True(service.CheckFirmwareService());

            var transducers = new[] { (int)ProbeTypes.Er3A, (int)ProbeTypes.B81 };
            var normAreas = service.GetNormAreas(transducers, AbrStimulusType.Click);

            Assert.All(normAreas, n => Assert.Equal(GenericTransducerType.BoneConductor, n.GenericTransducerType));
            Assert.Equal(new Guid("F684BC47-D9E4-4BCF-83EF-9C1C9674C145"), service.GetNormAreaId(normAreas, 4, transducers, AbrStimulusType.Click));
            Assert.Equal(Signatures.AbrQuickNormAreaNewBorn, service.GetNormAreaId(service.GetNormAreas(new[] { (int)ProbeTypes.DpoaeNewBorn }, AbrStimulusType.Click), 0, new[] { (int)ProbeTypes.DpoaeNewBorn }, AbrStimulusType.Click));
        }
    }
}

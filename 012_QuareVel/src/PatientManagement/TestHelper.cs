using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Properties;
using QuareVel.SystemConfiguration.Component;
using QuareVel.UserInterface.Formatter;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.PatientManagement
{
    public static class TestHelper
    {
        /// <summary>
        /// Returns if a result is available the string representation of the result value otherwise String.Empty.
        /// </summary>
        /// <param name="testResult">The result value for the specified test.</param>
        /// <returns></returns>
        public static String GetTestResultString(
            int? testResult)
        {
            // Null gives an empty string. Any other number, even one that is not defined in the
            // enum, is passed to the formatter.
            return testResult.HasValue
                       ? EnumFormatter.Format<T1077AudiologyTestResult>(testResult)
                       : String.Empty;
        }

        public static String GetOverallTestResult(
            AudiologyTestResult? testResult)
        {
            var result = String.Empty;
            // A null result yields an empty string, not the generic diagnostic text.
            if (testResult.HasValue)
            {
                switch (testResult.Value)
                {
                    case AudiologyTestResult.Pass:
                    // Pass is shown with the same text as a valid diagnostic response, and Refer
                    // with the same text as an invalid one.
                    case AudiologyTestResult.DiagnosticValidResponse:
                        result = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                        break;
                    case AudiologyTestResult.Refer:
                    case AudiologyTestResult.DiagnosticInvalidResponse:
                        result =
                            AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                        break;
                    // Any other defined or undefined enum value gets the generic diagnostic text
                    // rather than an empty string.
                    default:
                        result = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__Diagnostic;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a string containing TestInformation fields appended with value one by another.
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static String GetTestInformationSummary(
            ITestInformation testInformation, String additionalInformation = null)
        {
            var sb = new StringBuilder();
            // A null test information gives an empty summary rather than an exception.
            if (testInformation == null)
            {
                return sb.ToString();
            }

            sb.AppendFormat(
                "test type: {0}",
                testInformation.TestName);
            // Each part is appended only when its field has a value. Every part after the test
            // type starts with a space, so the parts stay separated in any combination.
            if (testInformation.TestTimeStamp != null)
            {
                // The "d" format is the short date pattern of the current culture, so the time of
                // day is not shown.
                sb.AppendFormat(
                    " test time: {0:d}",
                    testInformation.TestTimeStamp);
            }
            if (testInformation.Ear != null)
            {
                // Only the values 7 and 5 are shown as "Left". Any other non-null ear value is printed as
                // "Right", so this text is not a match for IsLeftSide or IsRightSide.
                var leftEar = testInformation.Ear == (int)DeviceEarCode.LeftEar || testInformation.Ear == (int)DeviceEarCode.LeftLoudspeaker;
                sb.AppendFormat(
                    " ear: {0}",
                    leftEar
                        ? "Left"
                        : "Right");
            }
            if (testInformation.TestResult != null)
            {
                sb.AppendFormat(
                    " test result: {0}",
                    GetTestResultString(testInformation.TestResult));
            }
            // Text that is null, empty or only whitespace is left out of the summary.
            if (additionalInformation != null
                && !String.IsNullOrWhiteSpace(additionalInformation))
            {
                sb.AppendFormat(
                    " additional information: {0}",
                    additionalInformation);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns if an existing TestInformation is a right ear test.
        /// This is: if the TestInformation doesn't exist (is null) it returns false,
        /// if it exists and Ear is not null and the field is an 'p' or 'P' or 'w' or 'U' or 28791 (an right ear qualifier) it returns true,
        /// otherwise false.
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static Boolean IsRightSide(
            this ITestInformation testInformation)
        {
            // Some ear values satisfy both this check and IsLeftSide, so a single test can count
            // as both sides.
            return testInformation != null
                   && testInformation.Ear != null
                   && (testInformation.Ear == (int)DeviceEarCode.RightEar
                       || testInformation.Ear == (int)DeviceEarCode.RightLoudspeaker
                       || testInformation.Ear == (int)DeviceEarCode.BothEars
                       || testInformation.Ear == (int)DeviceEarCode.BothLoudspeakers
                       || testInformation.Ear == (int)DeviceEarCode.BothEarsObsolete);
        }

        /// <summary>
        /// Returns if an existing TestInformation is a left ear test.
        /// This is: if the TestInformation doesn't exist (is null) it returns false,
        /// if it exists and Ear is not null and the field is 7 or 5 or 'w' or 'U' or 28791 (a left ear qualifier) it returns true,
        /// otherwise false.
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static Boolean IsLeftSide(
            this ITestInformation testInformation)
        {
            return testInformation != null
                   && testInformation.Ear != null
                   && (testInformation.Ear == (int)DeviceEarCode.LeftEar
                       || testInformation.Ear == (int)DeviceEarCode.LeftLoudspeaker
                       || testInformation.Ear == (int)DeviceEarCode.BothEars
                       || testInformation.Ear == (int)DeviceEarCode.BothLoudspeakers
                       || testInformation.Ear == (int)DeviceEarCode.BothEarsObsolete);
        }

        /// <summary>
        /// Returns the European name of a value of the enumeration type "AbrStimulusType" that is specified in the test plugin.
        /// </summary>
        /// <param name="stimulusType"></param>
        /// <returns></returns>
        public static String GetStimulusTypeName(
            int? stimulusType)
        {
            // A null value is not equal to 0 here, so only 0 returns an empty string. Null is
            // passed on to the formatter.
            return stimulusType == default(int)
                       ? String.Empty
                       : EnumFormatter.Format<AbrStimulusType>(stimulusType);
        }

        /// <summary>
        /// Returns the European name of a value of the enumeration type "VempStimulusType" that is specified in the test plugin.
        /// </summary>
        /// <param name="stimulusType"></param>
        /// <returns></returns>
        public static String GetVempStimulusTypeName(
            int? stimulusType)
        {
            // Only 0 is mapped to an empty string. Null and every other value go to the formatter.
            return stimulusType == default(int)
                       ? String.Empty
                       : EnumFormatter.Format<VempStimulusType>(stimulusType);
        }

        /// <summary>
        /// Returns the European name of a value of the enumeration type "AbrStimulusPolarity" that is specified in the test plugin.
        /// </summary>
        /// <param name="stimulusPolarity"></param>
        /// <returns></returns>
        public static String GetStimulusPolarityName(
            int? stimulusPolarity)
        {
            // Unlike the stimulus type methods, 0 is not special-cased here. Every value,
            // including null, is passed to the formatter.
            return EnumFormatter.Format<AbrStimulusPolarity>(stimulusPolarity);
        }

        /// <summary>
        /// Returns the European name of a value of the enumeration type "AbrOptions" that is specified in the test plugin
        /// and is deconstructed as a comma separated list.
        /// </summary>
        /// <param name="rawAbrOption"></param>
        /// <returns></returns>
        public static String GetAbrOptionName(
            int? rawAbrOption)
        {
            // The cast from int never throws. The catch only covers failures raised while
            // formatting the members.
            try
            {
                var values = (AbrOptions)(rawAbrOption ?? 0);
                var assembledValue = new StringBuilder();

                // HasFlag is true for every enum member whose bits are all set in the input. A
                // member with value 0 therefore matches every input, including null, which becomes
                // 0. A combined member is also listed next to its single flags.
                foreach (AbrOptions value in Enum.GetValues(typeof(AbrOptions)))
                {
                    if (values.HasFlag(value))
                    {
                        assembledValue.AppendWithSeparator(
                            ", ",
                            EnumFormatter.Format(value));
                    }
                }

                return assembledValue.ToString();
            }
            catch (InvalidCastException)
            {
                // do nothing
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns if an existing ABR-Option is enabled.
        /// </summary>
        /// <param name="abrOption"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public static Boolean IsAbrOptionEnabled(
            int? abrOption,
            AbrOptions option)
        {
            // Null means no option is set, so every option reports as disabled.
            if (abrOption == null)
            {
                return false;
            }
            // Any int can be cast to the flags enum, including bits no member defines. HasFlag
            // compares only the bits of the requested option.
            var flags = (AbrOptions)abrOption;

            return flags.HasFlag(option);
        }

        /// <summary>
        /// Returns the European name of a value of the enumeration type "VempOptions" that is specified in the test plugin
        /// and is deconstructed as a comma separated list.
        /// </summary>
        /// <param name="rawVempOption"></param>
        /// <returns></returns>
        public static String GetVempOptionName(
            int? rawVempOption)
        {
            try
            {
                var values = (VempOptions)(rawVempOption ?? 0);
                var assembledValue = new StringBuilder();

                // Same flag walk as the ABR options. Every member whose bits are all present in
                // the value is listed, separated by ", ".
                foreach (VempOptions value in Enum.GetValues(typeof(VempOptions)))
                {
                    if (values.HasFlag(value))
                    {
                        assembledValue.AppendWithSeparator(
                            ", ",
                            EnumFormatter.Format(value));
                    }
                }

                return assembledValue.ToString();
            }
            catch (InvalidCastException)
            {
                // do nothing
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns if an existing VEMP-Option is enabled.
        /// </summary>
        /// <param name="vempOption"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public static Boolean IsVempOptionEnabled(
            int? vempOption,
            VempOptions option)
        {
            // Null means no option is set, so every option reports as disabled.
            if (vempOption == null)
            {
                return false;
            }
            // Bits not defined in VempOptions are kept by the cast. They do not affect the check
            // for the requested option.
            var flags = (VempOptions)vempOption;

            return flags.HasFlag(option);
        }

        /// <summary>
        /// Returns the InterStimulusIntervall in the specified format if available, otherwise an empty string.
        /// </summary>
        /// <param name="interStimulusInterval"></param>
        /// <returns></returns>
        public static String GetInterStimulusIntervall(
            int? interStimulusInterval)
        {
            var formattedIsi = String.Empty;
            // Null gives an empty string rather than a rate.
            if (interStimulusInterval != null)
            {
                const String FORMAT = "{0} Hz";
                // This is integer division, so the result is truncated. For example, 320 gives "50
                // Hz" and 300 gives "53 Hz".
                var divider = 16000 / interStimulusInterval;
                formattedIsi = String.Format(
                    FORMAT,
                    divider);
            }

            return formattedIsi;
        }

        /// <summary>
        /// Returns the InterStimulusIntervall in the specified format if available, otherwise an empty string.
        /// </summary>
        /// <param name="interStimulusInterval"></param>
        /// <returns></returns>
        public static String GetVempInterStimulusIntervall(
            int? interStimulusInterval)
        {
            var formattedIsi = String.Empty;
            if (interStimulusInterval != null)
            {
                const String FORMAT = "{0:F1} Hz";
                // This uses floating point with one decimal place. For example, 300 gives 4000 /
                // 300 = 13.33, which is shown as "13.3 Hz".
                var multiplicator = (Double)4000;
                var divider = (double?)interStimulusInterval;
                formattedIsi = String.Format(
                    FORMAT,
                    multiplicator / divider);
            }

            return formattedIsi;
        }

        /// <summary>
        /// Gets the corresponding test information detail (via the test plugin which creates it) and
        /// appends it on AudiologyTestInformation.
        /// </summary>
        /// <param name="audiologyTestInformationCandidates"></param>
        /// <param name="context"></param>
        [Obsolete("This function is only an interm bug fix. Don't use it anymore!"), SuppressMessage(
            "Microsoft.Maintainability", 
            "CA1506:AvoidExcessiveClassCoupling", 
            Justification = "Until now needed to fix a known bug.")]
        public static void EvilTestInformationInjection(
            IEnumerable<AudiologyTestInformation> audiologyTestInformationCandidates,
            UnitOfWork context)
        {
            if (audiologyTestInformationCandidates != null)
            {
                // Only candidates that have no DetailInformation yet and carry one of the three
                // listed signatures are loaded. All other entries are left untouched, so a second
                // call does no extra loading for entries already filled.
                var testDetailGroups =
                    from at in audiologyTestInformationCandidates
                    where at.DetailInformation == null
                          && (at.TestTypeSignature == Signatures.TestTymp || at.TestTypeSignature == Signatures.TestReflex
                              || at.TestTypeSignature == Signatures.TestAbrQuick)
                        // ReSharper disable once ImplicitlyCapturedClosure
                    group at by at.TestTypeSignature;

                // The grouped query is deferred, so Any() and the foreach below each run it over
                // the candidates again. Candidates whose signature has no registered plugin keep a
                // null DetailInformation.
                if (testDetailGroups != null && testDetailGroups.Any())
                {
                    foreach (var testDetailGroup in testDetailGroups)
                    {
                        // The first plugin with a matching signature is used. Any further plugins
                        // with the same signature are ignored.
                        var testPlugin =
                            ComponentManager.Instance.Get<IProvideTestPlugin>().FirstOrDefault(
                                p => p.TestTypeSignature == testDetailGroup.Key);
                        if (testPlugin != null)
                        {
                            // The plugin must receive the caller's unit of work before
                            // GetTestInformation is called. The plugin is set once per group and
                            // keeps this context after the method returns.
                            testPlugin.Context = context;
                            foreach (var audiologyTestInformation in testDetailGroup)
                            {
                                audiologyTestInformation.DetailInformation = testPlugin.GetTestInformation(
                                    audiologyTestInformation.TestDetailId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the corresponding test information detail (via the test plugin which creates it)
        /// and returns it.
        /// </summary>
        /// <param name="audiologyTestInformation"></param>
        /// <param name="context"></param>
        [Obsolete("Should be replaced by usage of DBContext infrastructure")]
        public static ITestInformation LoadTestDetailInformation(
            AudiologyTestInformation audiologyTestInformation,
            UnitOfWork context)
        {
            ITestInformation testDetailInformation = null;
            // Null input returns null without looking up a plugin. A missing plugin for the
            // signature also returns null.
            if (audiologyTestInformation == null
                || context == null)
            {
                return testDetailInformation;
            }

            var testPlugin =
                ComponentManager.Instance.Get<IProvideTestPlugin>().FirstOrDefault(
                    p => p.TestTypeSignature == audiologyTestInformation.TestTypeSignature);
            if (testPlugin != null)
            {
                // The context is assigned right before the load, so the plugin reads through the
                // caller's unit of work.
                testPlugin.Context = context;

                testDetailInformation = testPlugin.GetTestInformation(audiologyTestInformation.TestDetailId);
            }

            return testDetailInformation;
        }
    }
}

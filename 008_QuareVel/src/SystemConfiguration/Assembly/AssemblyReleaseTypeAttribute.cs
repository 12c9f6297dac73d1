/*
 * Assembly-level attribute that keeps a release type as text and maps it to the
 * AssemblyReleaseType enum each time EReleaseType is read.
 */
using System;

namespace QuareVel.SystemConfiguration.Assembly
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyReleaseTypeAttribute : Attribute
    {
        public string ReleaseType { get; set; }

        public AssemblyReleaseType EReleaseType
        {
            get
            {
                // Starts at Undefined, so null or text matching none of the five names gives
                // Undefined. Matching is ordinal and ignores case, so "beta", "Beta" and "BETA"
                // all give Beta.
                AssemblyReleaseType assemblyReleaseType = AssemblyReleaseType.Undefined;

                // Nightly is tested in its own if rather than in the else-if chain. When it
                // matches, none of the later comparisons can also match, so the result stays
                // Nightly.
                if (String.Compare("Nightly", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
                    assemblyReleaseType = AssemblyReleaseType.Nightly;
                if (String.Compare("Evaluation", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
                    assemblyReleaseType = AssemblyReleaseType.Evaluation;
                else if (String.Compare("Release", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
                    assemblyReleaseType = AssemblyReleaseType.Release;
                else if (String.Compare("Beta", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
                    assemblyReleaseType = AssemblyReleaseType.Beta;
                else if (String.Compare("RC", ReleaseType, StringComparison.OrdinalIgnoreCase) == 0)
                    assemblyReleaseType = AssemblyReleaseType.RC;

                return assemblyReleaseType;
            }
        }


        public AssemblyReleaseTypeAttribute(string releaseType)
        {
            this.ReleaseType = releaseType;
        }
    }
}

/*
 * Assembly-level attribute that carries a free-text note; the constructor stores the given text in
 * Information unchanged.
 */
using System;

namespace QuareVel.SystemConfiguration.Assembly
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyReleaseTypeAdditionalInformationAttribute : Attribute
    {
        public string Information { get; set; }

        public AssemblyReleaseTypeAdditionalInformationAttribute(string information)
        {
            this.Information = information;
        }
    }
}

// ReSharper disable once CheckNamespace
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Plain data holder pairing a name with an enabled flag, without any logic or validation.
    /// </summary>
    public class UserState
    {
        public bool Enabled
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}

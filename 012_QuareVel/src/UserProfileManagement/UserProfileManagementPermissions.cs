using System;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Fixed identifiers for the user and profile permissions. A permission is known only by its
    /// Guid, so any code comparing these values would treat a changed Guid as a different
    /// permission. ResetUsers covers password resets.
    /// </summary>
    public static class UserProfileManagementPermissions
    {
        /// <summary>
        /// View user management
        /// </summary>
        public static readonly Guid ViewUsers = new Guid("1A594128-5655-4d8b-98FC-036E614C5145");

        /// <summary>
        /// Add and edit user
        /// </summary>
        public static readonly Guid AddAndEditUsers = new Guid("51AD22BD-2512-49e7-A9C0-6EE58E6EBFB9");

        /// <summary>
        /// Delete users 
        /// </summary>
        public static readonly Guid DeleteUsers = new Guid("BBB96902-EE62-44c7-ADD9-045B2DA35C73");

        /// <summary>
        /// Reset user password
        /// </summary>
        public static readonly Guid ResetUsers = new Guid("3EE48430-8256-41D7-B54C-7B4B50D1355B");


        /// <summary>
        /// View profile management
        /// </summary>
        public static readonly Guid ViewProfiles = new Guid("226FE84C-BCA6-4d59-9DC8-345785871B24");

        /// <summary>
        /// Add and edit profile
        /// </summary>
        public static readonly Guid AddAndEditProfiles = new Guid("884D720F-54BF-41dc-BFD1-7D72AD57710A");

        /// <summary>
        /// Delete profiles
        /// </summary>
        public static readonly Guid DeleteProfiles = new Guid("AAF8FAE9-0FC8-401f-B5D8-B23533D13AAE");

        /// <summary>
        /// Configure user profile component
        /// </summary>
        public static readonly Guid ConfigureUserProfileManagement = new Guid("1EEB95DC-6A1D-471d-A3F4-CF21B3214584");
    }
}

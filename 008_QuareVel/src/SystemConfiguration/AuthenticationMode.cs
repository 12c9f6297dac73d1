/*
 * Serializable choice between Integrated authentication, the zero default, and SQL Server
 * authentication.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum AuthenticationMode
    {
        Integrated = 0,
        SqlServerAuthentication = 1
    }
}

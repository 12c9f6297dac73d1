/*
 * Obsolete contract with a write-only, untyped DataSource property.
 */
using System;

namespace QuareVel.Infrastructure
{
    [Obsolete]
    public interface IConsumeDataSource
    {
        object DataSource { set; }
    }
}

/*
 * Data adapter for AbrQuickTestInformation; all of its behaviour comes from AdapterBase, built on
 * the given DBScope.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.AbrQuick
{
    public class AbrQuickTestInformationAdapater
        : AdapterBase<AbrQuickTestInformation>
    {
        public AbrQuickTestInformationAdapater(DBScope scope)
            : base(scope)
        { }
    }
}

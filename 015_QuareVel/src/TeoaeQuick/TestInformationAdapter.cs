/*
 * Database adapter for TEOAE quick test records; it only fixes AdapterBase's entity type and
 * forwards the scope to the base.
 */
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.PatientManagement.ViewModel;

namespace QuareVel.TeoaeQuick
{
    public class TestInformationAdapter : AdapterBase<TeoaeQuickTestInformation>
    {
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}

/*
 * Gives UST test information its database adapter by binding AdapterBase to UstTestInformation;
 * the class adds no members, so all behaviour comes from the base.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.Infrastructure.Model;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Vemp.Contracts.Service;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Infrastructure;
using QuareVel.UserInterface.Formatter;
using QuareVel.ResourceManager;

namespace QuareVel.Ust
{
    public class TestInformationAdapter : AdapterBase<UstTestInformation>
    {
        /// <summary>
        /// Passes the database scope unchanged to the base adapter.
        /// </summary>
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}

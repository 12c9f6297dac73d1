/*
 * Declares a disposable test-detail MVC view that takes a test information data source and can be
 * told to update it.
 */
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using System;

namespace QuareVel.PatientManagement
{
    public interface ITestDetailMvcView : IMvcView, IDisposable, ISupportControllerAction, ISupportUserInterfaceManager
    {
        object TestInformationDataSource { get; set; }

        void UpdateTestInformation();
    }
}

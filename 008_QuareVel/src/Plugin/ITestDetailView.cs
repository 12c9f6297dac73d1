/*
 * Disposable view contract that holds an untyped test information data source and offers a method
 * to update the test information.
 */
using QuareVel.UserInterface.ModelViewController;
using System;

// ReSharper disable once CheckNamespace
namespace QuareVel.Plugin
{
    public interface ITestDetailView : IView, IDisposable
    {
        object TestInformationDataSource { get; set; }
        void UpdateTestInformation();
    }
}

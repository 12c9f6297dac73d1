/*
 * View contract able to switch its content to another IMvcView.
 */
namespace QuareVel.UserInterface.ModelViewController
{
    public interface IAssistantView
    {
        void SwitchContentView(IMvcView mvcView);
    }
}

/*
 * Navigation contract reporting the active task, state and page, navigating to a view by name with
 * optional arguments, and moving back or forward, with checks for whether each move is possible.
 */
#region Using

using GALRIRIX.UIProcess.Tasks;

#endregion

namespace GALRIRIX.UIProcess
{
    /// <summary>
    /// Summary description for IPageNavigator.
    /// </summary>
    public interface IPageNavigator
    {
        Task ActiveTask
        {
            get;
        }

        IState ActiveState
        {
            get;
        }

        string ActivePage
        {
            get;
        }

        void Navigate(string viewName);

        void Navigate(string viewName, object args);

        void NavigateBack();

        void NavigateForward();

        bool IsNavigationBackEnabled();

        bool IsNavigationForwardEnabled();
    }
}

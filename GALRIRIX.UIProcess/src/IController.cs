#region Using


#endregion

namespace GALRIRIX.UIProcess
{
    /// <summary>
    /// Summary description for IController.
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Set from outside so a controller can move between pages of its task.
        /// </summary>
        IPageNavigator PageNavigator
        {
            get;
            set;
        }
    }
}

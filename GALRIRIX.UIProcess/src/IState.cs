#region Using


#endregion

namespace GALRIRIX.UIProcess
{
    /// <summary>
    /// Summary description for IState.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Receives the arguments given when a page is navigated to.
        /// </summary>
        void Configure(object args);
    }
}

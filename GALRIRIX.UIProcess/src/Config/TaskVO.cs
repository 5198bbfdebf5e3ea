namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for TaskVO.
	/// </summary>
	public class TaskVO
	{
	    /// <summary>
	    /// Page key shown first when the task starts.
	    /// </summary>
	    public string StartPage;
        /// <summary>
        /// Layout key; null is left for the caller to resolve.
        /// </summary>
        public string Layout;
	}
}

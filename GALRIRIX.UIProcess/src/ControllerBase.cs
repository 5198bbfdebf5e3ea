/*
 * Base for controllers. It holds the page navigator, which LayoutBase.GetControllerForView sets to
 * itself right after creating the controller, so a controller can navigate the layout that owns
 * its views.
 */
namespace GALRIRIX.UIProcess
{
	/// <summary>
	/// Summary description for ControllerBase.
	/// </summary>
	public abstract class ControllerBase : IController
	{
        #region Constructors & Destructor

		protected ControllerBase()
		{}
        #endregion

        #region IController Members

        private IPageNavigator m_PageNavigator;

        public virtual IPageNavigator PageNavigator
        {
            get
            {
                return m_PageNavigator;
            }
            set
            {
                m_PageNavigator = value;
            }
        }

        #endregion
    }
}

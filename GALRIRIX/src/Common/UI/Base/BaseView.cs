namespace GALRIRIX.Common.UI.Base
{
    /// <summary>
    /// Базовое представление.
    /// </summary>
    public class BaseView :
        IView
    {
        /// <summary>
        /// Контроллер.
        /// </summary>
        protected IController p_Controller;

        /// <summary>
        /// Состояние.
        /// </summary>
        protected IState p_State;

        /// <summary>
        /// Контроллер.
        /// </summary>
        public IController Controller
        {
            get { return p_Controller; }
            // Plain setter. BaseController's constructor assigns it, so creating a controller
            // wires the view.
            set { p_Controller = value; }
        }

        /// <summary>
        /// Состояние.
        /// </summary>
        public IState State
        {
            get { return p_State; }
            // Plain setter. BaseState's constructor assigns it, so creating a state wires the
            // view.
            set { p_State = value; }
        }
    }
}

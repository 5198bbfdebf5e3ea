namespace GALRIRIX.Common.UI.Base
{
    /// <summary>
    /// Базовый контроллер.
    /// </summary>
    public class BaseController :
        IController
    {
        private IView m_View;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="view">Базовое представление.</param>
        public BaseController(IView view)
        {
            m_View = view;
            // Wires the view back to this controller, so view must not be null.
            m_View.Controller = this;
        }

        /// <summary>
        /// Представление.
        /// </summary>
        public IView View
        {
            get { return m_View; }
        }

        /// <summary>
        /// Выполнение команды.
        /// </summary>
        public virtual void DoCommand(string command)
        {
            // Every command not handled by an override ends in this warning.
            Alert.Warning(null, "Комманда " + command + " пока не реализована!");
        }

        /// <summary>
        /// Проверка на разрешение выполнения команды.
        /// </summary>
        public virtual bool EnabledCommand(string command)
        {
            // By default every command is enabled.
            return true;
        }

        /// <summary>
        /// Проверка включения для состояния команды команды.
        /// </summary>
        public virtual bool CheckedCommand(string command)
        {
            // By default every command reports as checked.
            return true;
        }
    }
}

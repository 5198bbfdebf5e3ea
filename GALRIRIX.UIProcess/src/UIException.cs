using System;

namespace GALRIRIX.UIProcess
{
    /// <summary>
    /// Ошибка запуска задачи, навигации или конфигурации UIProcess.
    /// </summary>
    public class UIException : ApplicationException
    {
        public UIException(string message)
            : base(message)
        {
        }

        public UIException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

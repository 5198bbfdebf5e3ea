using System;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Base
{
    /// <summary>
    /// Обработчик события изменения состояния.
    /// </summary>
    /// <param name="sender">Отправитель.</param>
    /// <param name="e">Аргументы.</param>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);

    /// <summary>
    /// Аргументы событий изменения состояния.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Key and Args are fixed at construction and read-only afterwards.
        /// </summary>
        private string _key;
        private object _args;


        /// <summary>
        /// Аргументы событий.
        /// </summary>
        /// <param name="key">Параметры изменения состояния.</param>
        public StateChangedEventArgs(string key)
        {
            _key = key;
        }

        /// <summary>
        /// Аргументы событий.
        /// </summary>
        /// <param name="key">Ключ.</param>
        /// <param name="args">Параметры.</param>
        public StateChangedEventArgs(string key, object args)
        {
            _key = key;
            _args = args;
        }

        /// <summary>
        /// Параметр изменения состояния.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Параметры.
        /// </summary>
        public object Args
        {
            get { return _args; }
        }
    }

    /// <summary>
    /// Базовое состояниие.
    /// </summary>
    public class BaseState :
        IState
    {
        private IView m_View;
        /// <summary>
        /// The same field that the ActionArgs property reads and writes.
        /// </summary>
        public object m_ActionArgs;

        /// <summary>
        /// Базовое состояние.
        /// </summary>
        /// <param name="view">Базовое представление.</param>
        public BaseState(IView view)
        {
            // A null view fails here, before m_View is set. The view gets this state as its State.
            view.State = this;
            m_View = view;
        }

        /// <summary>
        /// Событие изменения состояния.
        /// </summary>
        public event StateChangedEventHandler StateChanged;

        /// <summary>
        /// Вызов события изменения состояния.
        /// </summary>
        /// <param name="key">Параметр.</param>
        protected void RaiseStateChangedEvent(string key)
        {
            // Without subscribers nothing is raised.
            if (StateChanged != null)
            {
                // Args is null for events raised through this overload.
                StateChanged(this, new StateChangedEventArgs(key));
            }
        }

        /// <summary>
        /// Вызов события изменения состояния.
        /// </summary>
        /// <param name="key">Параметр.</param>
        /// <param name="args">Параметры.</param>
        protected void RaiseStateChangedEvent(string key, object args)
        {
            if (StateChanged != null)
            {
                // Args is passed through unchanged, so handlers see exactly the object given here.
                StateChanged(this, new StateChangedEventArgs(key, args));
            }
        }

        /// <summary>
        /// Представление.
        /// </summary>
        public IView View
        {
            get { return m_View; }
        }

        /// <summary>
        /// Аргументы действия.
        /// </summary>
        public object ActionArgs
        {
            set
            {
                m_ActionArgs = value;
            }
            get
            {
                return m_ActionArgs;
            }
        }
    }
}

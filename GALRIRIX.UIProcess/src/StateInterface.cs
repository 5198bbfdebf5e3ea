/*
 * Base page state with a no-op Configure, which LayoutBase calls with the navigation arguments on
 * every visit, plus a StateChanged event that subclasses raise with a key.
 */
using System;

namespace GALRIRIX.UIProcess
{
	/// <summary>
	/// Summary description for StateChangedEventArgs.
	/// </summary>
	public class StateChangedEventArgs : EventArgs
	{
        private string _key;

		public StateChangedEventArgs (string key)
		{
            _key = key;
		}

        public string Key
        {
            get 
            {
                return _key;
            }
        }
	}

	public class StateBase : IState
	{
        private StateChangedEventHandler _StateChanged = null;

		public StateBase()
		{
		}

        public virtual void Configure(object args)
		{

		}

        public event StateChangedEventHandler StateChanged
        {
            add 
            {
                _StateChanged += value;
            }
            remove 
            {
                _StateChanged -= value;
            }

        }

        protected void RaiseStateChangedEvent(string key)
        {
            // Raises the event only when a handler is attached.
            if(_StateChanged!=null)
                _StateChanged(this,new StateChangedEventArgs(key));
        }
	}
}

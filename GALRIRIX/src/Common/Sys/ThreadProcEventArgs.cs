using System;

namespace GALRIRIX.Common.Sys
{
	/// <summary>
	/// Аргументы ChangeEventHandler: состояние процесса, в котором вызвано событие.
	/// </summary>
	public class ThreadProcEventArgs : EventArgs
	{
		public readonly State State;

		public ThreadProcEventArgs(State state)
		{
			State = state;
		}
	}
}

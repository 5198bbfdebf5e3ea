namespace GALRIRIX.Common.Sys
{
	#region UI
	/// <summary>
	/// делегат для измении состояние
	/// </summary>
	public delegate void ChangeEventHandler(object sender, ThreadProcEventArgs args);

	/// <summary>
	/// состояние процесса в котром вызывается событие
	/// </summary>
	public enum State
	{
		/// <summary>
		/// Stages of a long process at which the change event is raised.
		/// </summary>
		StartProcess,
		ErrorProcess,
		CancelProcess,
		WarningProcess,
		EndProcess
	}
	#endregion
}

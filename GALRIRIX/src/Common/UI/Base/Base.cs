/*
 * Contracts linking a view, its controller and its state: the controller runs, enables and checks
 * commands by string name, and ActionTypes lists serializable action kinds.
 */
using System;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Base
{
	public interface IState
	{
		IView View { get; }
		object ActionArgs { get; set; }
	}

	public interface IView
	{
		IController Controller { get; set; }
		IState State { get; set; }
	}

	public interface IController
	{
		IView View { get; }
		void DoCommand(string command);
		bool EnabledCommand(string command);
		bool CheckedCommand(string command);
	}

	#region перечисления
	[Serializable]
	public enum ActionTypes
	{
		Empty,
		Default,
		Checked,
		ComboBox,
		Menu,
		MixedTool,
		TextBox
	}
	#endregion
}

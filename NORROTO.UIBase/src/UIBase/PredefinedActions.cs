/*
 * Placeholder actions read by PaneHelper.CreateTask: the title "-" makes a separator, and
 * "MoreAction" makes a blue Больше…/Меньше… toggle task.
 */
using System;

using GALRIRIX.Common.UI;

using NORROTO.UIBase.Icons;

namespace NORROTO.UIBase
{
	public class EmptyAction : Action
	{
		public EmptyAction() : base("-", "-", "") { }

		public EmptyAction(DefaultCommand defaultCmd)
			: base("-", "-", "", defaultCmd)
		{
		}


		public EmptyAction(string command)
		: base("-", command, "")
		{
		}
	}

	public class UnEnableAction : Action
	{
		public UnEnableAction() : base("UnEnableAction", "UnEnableAction", "") { }

	}

	public class MoreAction : Action
	{
		/// <summary>
		/// Its empty command would make a label, but CreateTask tests the title first.
		/// </summary>
		public MoreAction() : base("MoreAction", "", "") { }


		public MoreAction(string command)
			: base("MoreAction", command, "")
		{
		}
	}
}

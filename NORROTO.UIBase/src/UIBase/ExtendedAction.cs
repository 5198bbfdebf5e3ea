/*
 * Action with a tooltip, a short name, an image index and a child array kept apart from
 * SubActions; the short constructor uses the title as both tooltip and short name.
 */
using System;
using System.Timers;
using GALRIRIX.Common.UI;


namespace NORROTO.UIBase
{
	public class ExtendedAction : Action
	{
		public string ToolTip;
		public Action[] Children;
		public int ImageIndex = 0;
		public string ShortName;


		public ExtendedAction(string title, string command, int imageIndex)
			: this(title, command, imageIndex, title, title)
		{
		}


		public ExtendedAction(string title, string command, int imageIndex, string toolTip, string shortname)
			: base(title, command, "")
		{
			this.ToolTip = toolTip;
			this.ImageIndex = imageIndex;
			// The base constructor already ran with an empty image name and DefaultCommand.None,
			// so this lookup gives an empty name again.
			if (ImageName == "")
			{
				ImageName = GetDefaultImage(DefaultCmd);
			}
			this.ShortName = shortname;
		}

		public ExtendedAction(string title, string command, int imageIndex, string toolTip, string shortname, Action[] children)
			: this(title, command, imageIndex, toolTip, shortname)
		{

			this.Children = children;
			this.ImageIndex = imageIndex;
			if (ImageName == "")
			{
				ImageName = GetDefaultImage(DefaultCmd);
			}
			this.ShortName = shortname;
		}
	}

}

/*
 * Menu or toolbar command with a title, command string, image name, optional font and sub-actions.
 * Its constructors chain down to the full one, which picks a default image from DefaultCmd when
 * the image name is empty.
 */
namespace NORROTO.UIBase
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;

	using GALRIRIX.Common.UI;
	
	public class Action : IAction
	{
		public DefaultCommand DefaultCmd;
		public System.Drawing.Color Color = Color.Black;
		/// <summary>
		/// When true, PaneHelper.SetUpGroup skips this action, so it is not added to the task pane.
		/// </summary>
		public bool isOnlyToolbar;
		#region Properties

		private string m_command;
		public string Command
		{
			get { return m_command; }
			set { m_command = value; }
		}

		private Font m_font;
		public System.Drawing.Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}

		private string m_imageName;
		public string ImageName
		{
			get { return m_imageName; }
			set { m_imageName = value; }
		}

		private string m_title;
		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		private ICollection<IAction> m_subActions;
		public ICollection<IAction> SubActions
		{
			get { return m_subActions; }
			set { m_subActions = value; }
		}

		public bool IsChecked
		{
			get { return DefaultCmd == DefaultCommand.Check; }
		}

		public bool IsSubMenu
		{
			get { return DefaultCmd == DefaultCommand.SubMenu; }
		}

		#endregion

		public Action(string title, string command)	: this(title, command, "")
		{
		}

		public Action(string title, string command, string imageName)
			: this(title, command, imageName, DefaultCommand.None)
		{
		}

		/// <summary>
		/// Same as the three-string form, but marks the action as toolbar-only.
		/// </summary>
		public Action(string title, string command, string imageName, bool isOnlyToolBar)
			: this(title, command, imageName, DefaultCommand.None)
		{
			this.isOnlyToolbar = isOnlyToolBar;
		}

		public Action(string title, string command, string imageName, DefaultCommand defaultCmd)
			: this(title, command, imageName, defaultCmd, null, null)
		{
		}

		public Action(string title, string command, string imageName, DefaultCommand defaultCmd, Font font)
			: this(title, command, imageName, defaultCmd, null, font)
		{
		}

		public Action(string title, string command, string imageName, DefaultCommand defaultCmd, ICollection<IAction> subActions)
			: this(title, command, imageName, defaultCmd, subActions, null)
		{
		}

		public Action(string title, string command, string imageName, DefaultCommand defaultCmd, ICollection<IAction> subActions, Font font)
		{
			Title = title;
			Command = command;
			ImageName = imageName;
			DefaultCmd = defaultCmd;
			SubActions = subActions;
			Font = font;

			// Only an empty string gets the default; a null image name stays null.
			if (imageName == "")
			{
				ImageName = GetDefaultImage(defaultCmd);
			}
		}

		#region Public Methods


		public bool HasSubActions
		{
			// False both for a null collection and for an empty one.
			get { return SubActions != null && SubActions.Count > 0; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Chooses by this instance's DefaultCmd field, which the constructor sets before calling
		/// it: Insert, Delete and Properties map to icon files, and anything else maps to an empty
		/// name.
		/// </summary>
		public string GetDefaultImage(DefaultCommand defaultCmd)
		{
			switch (DefaultCmd)
			{
				case DefaultCommand.Insert:
					return "report_new.png";
				case DefaultCommand.Delete:
					return "delete.png";
				case DefaultCommand.Properties:
					return "edit.png";
				default:
					return "";
			}
		}

		#endregion

	}
}

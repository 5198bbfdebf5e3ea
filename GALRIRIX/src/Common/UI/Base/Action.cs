/*
 * Describes one menu or toolbar command: the command string a controller acts on, a display title,
 * an image name, a type, an optional shortcut and nested child actions. Every shorter constructor
 * chains to the five-argument one and fills in empty strings, the default type and no children.
 */
using System.Collections;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Base
{
    /// <summary>
    /// Действие.
    /// </summary>
    public class Action
    {
        public string Command = string.Empty;
        public string Title = string.Empty;
        public string ImageName = string.Empty;
        public ActionTypes ActionType = ActionTypes.Default;

        public ArrayList SubActions = new ArrayList();

        /// <summary>
        /// The command is the only required value; the title defaults to empty, so ToString returns
        /// an empty string.
        /// </summary>
        public Action(string command)
            : this(command, string.Empty, string.Empty, ActionTypes.Default, null)
        { }

        public Action(string command, string title)
            : this(command, title, string.Empty, ActionTypes.Default, null)
        { }

        public Action(string command, string title, string imageName)
            : this(command, title, imageName, ActionTypes.Default, null)
        { }

        public Action(string command, string title, string imageName, Shortcut shortcut)
            : this(command, title, imageName, ActionTypes.Default, null)
        {
            // The chained constructor has no shortcut parameter, so the shortcut is assigned after
            // it runs.
            this.ShortCut = shortcut;
        }

        public Action(string command, string title, string imageName, ActionTypes actionType)
            : this(command, title, imageName, actionType, null)
        { }

        public Action(string command, string title, string imageName, ActionTypes actionType, Action[] subActions)
        {
            Command = command;
            Title = title;
            ImageName = imageName;
            ActionType = actionType;

            // A null array leaves SubActions as an empty list instead of failing on AddRange.
            if (subActions != null)
            {
                SubActions.AddRange(subActions);
            }
        }

        public override string ToString()
        {
            return Title;
        }

        public Action[] PrSubAction
        {
            // Builds a new typed array on every call. It throws InvalidCastException if anything
            // other than an Action has been added to SubActions.
            get { return (Action[])SubActions.ToArray(typeof(Action)); }
        }

        public Shortcut ShortCut;
    }
}

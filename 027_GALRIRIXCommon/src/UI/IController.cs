using System.Collections.Generic;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Gives the menu and row helpers command state and command execution.
    /// </summary>
    public interface IController
    {
        bool IsCommandChecked(string command);
        bool IsCommandEnabled(string command);
        void DoCommand(string command);
        IListState State { get; }
        /// <summary>
        /// When null, right-clicking a row selects it but shows no menu.
        /// </summary>
        ICollection<IAction> ContextActions { get; }
    }
}

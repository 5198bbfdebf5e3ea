using System.Collections.Generic;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Gives the menu and row helpers command state and command execution; as a UIProcess
    /// controller it also has its page navigator.
    /// </summary>
    public interface IController : GALRIRIX.UIProcess.IController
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

/*
 * Declares the state-change delegate and the view contract: controller link, accept and cancel
 * buttons, lifecycle hooks, and data loading and saving, where saving reports success.
 */
#region Using

using System.Windows.Forms;

#endregion

namespace GALRIRIX.UIProcess
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
    /// <summary>
    /// Summary description for IView.
    /// </summary>
    public interface IView
    {
        IController Controller  { get; set;}

        Button AcceptButton     { get;}
        Button CancelButton     { get;}

        void InitView();
        void FinalizeView();
        void StartView();
        void FinishView();
        void DataLoad();
        bool DataSave();
    }
}

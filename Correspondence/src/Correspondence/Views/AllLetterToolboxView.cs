/*
 * Keeps the letter list's side toolbox in step with the grid selection. On load, and on each
 * change of the selected rows, it fills the base toolbox's detail and attachment groups. With
 * exactly one row selected it reloads that folder or letter through the session home. A folder
 * shows its full name; a letter shows its sender, recipients, status and attachments. For any
 * other selection only the count of selected rows is shown. It subscribes to the active
 * AllLetterState in StartView and must unsubscribe in FinishView.
 */
namespace Correspondence.Views
{
    using NORROTO;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using NORROTO.UIBase;

    using GALRIRIX.Commons;
    using GALRIRIX.UIProcess;
    using GALRIRIX.UIProcess.Config;

    using Xceed.SmartUI;
    using Xceed.SmartUI.Controls.ExplorerTaskPane;
    using Xceed.SmartUI.Controls.MenuBar;
    using Xceed.SmartUI.Controls.ToolBar;

    using ToolBarButton = Xceed.SmartUI.Controls.ToolBar.ButtonTool;


    [ViewAttribute("AllLetter")]
    public class AllLetterToolboxView : BaseToolboxView
    {
        public AllLetterToolboxView() { }

        /// <summary>
        /// Null when the active state is not an AllLetterState, so every use below checks it first.
        /// </summary>
        private AllLetterState MyState
        {
            get
            {
                return PageNavigator.ActiveState as AllLetterState;
            }
        }

        #region View Life Cycle methods
        public override void StartView()
        {
            base.StartView();
            // The subscription is made only if the active state is already set when the view
            // starts.
            if (MyState != null)
            {
                MyState.StateChanged += new StateChangedEventHandler(OnStateChanged);
            }
        }

        public override void FinishView()
        {
            if (MyState != null)
            {
                // A new delegate built on the same method compares equal, so this removes the
                // handler added in StartView.
                MyState.StateChanged -= new StateChangedEventHandler(OnStateChanged);
            }
            base.FinishView();
        }

        public override void DataLoad()
        {
            base.DataLoad();
            // Raises the selection handler by hand, with a null sender, so the detail and
            // attachment groups show the current selection as soon as the data is loaded.
            OnStateChanged(null, new StateChangedEventArgs("CurrentRowsChanged"));
        }

        private void OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (e.Key == "CurrentRowsChanged")
            {
                if (this.MyState == null)
                {
                    return;
                }
                // Zero rows, several rows, or one row with no letter object all fall back to the
                // row-count text.
                bool noSelected = (this.MyState.CurrentRowsCount != 1) || (this.MyState.CurrentLetter == null); 
                if (noSelected)
                {
                    this.SetDetail(MyState.CurrentRowsCount);
                    // A null letter hides the attachments group.
                    this.SetAttachments(null);
                    return;
                }
                ShowSelectedItem();
                return;
            }

            if (e.Key == "CurrentGroup")
            {
                // A group change only re-checks which actions are enabled; the detail group is
                // left as it is.
                this.EnableActions();
                return;
            }
        }

        private void ShowSelectedItem()
        {
            // The selected object is fetched again through the session home, as a folder when
            // IsGroup is set and as a letter otherwise, so the fields read below come from that
            // session's copy.
            ILetterGroupable currentGroupingObject = MyState.CurrentLetter.IsGroup ? ((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetFolderInSession(this.MyState.CurrentLetter as IGroupBase) as ILetterGroupable : ((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetLetterInSession(this.MyState.CurrentLetter as ILetter);
            if (currentGroupingObject == null)
            {
                // If nothing is found, the detail and attachment groups keep whatever they last
                // showed.
                return;
            }
            IList<NamePair> properties = null;
            if (currentGroupingObject.IsGroup)
            {
                // A folder gets a bold title line with its full name and no property lines, since
                // properties is still null here.
                this.SetDetail(currentGroupingObject.FullName, properties);
                this.SetAttachments(null);
                return;
            }
            properties = new List<NamePair>();
            properties.Add(new NamePair("Отправитель", ((ILetter)currentGroupingObject).NameFrom));
            properties.Add(new NamePair("Получатель", ((ILetter)currentGroupingObject).NamesTo));
            properties.Add(new NamePair("Статус", ((ILetter)currentGroupingObject).ReadableState));
            // A letter gets no title line, only the three labelled property lines.
            this.SetDetail(null, properties);
            this.SetAttachments(currentGroupingObject as ILetter);
        }

        private string GetShortDateString(DateTime? date)
        {
            // A null date is passed on as DateTime.MinValue.
            return GALRIRIX.Common.StringUtil.FormatDate(date.GetValueOrDefault(DateTime.MinValue));
        }
        #endregion
        
        #region virtual methods
        protected override void BindPrimaryActionsGroup(SmartItemClickEventHandler handler)
        {
            base.BindPrimaryActionsGroup(handler);
        }
        #endregion
    }
}

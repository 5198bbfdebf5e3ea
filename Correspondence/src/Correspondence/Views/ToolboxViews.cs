/*
 * Keeps the summary panel in step with the active list state. On a folder change it re-enables
 * actions. On a selection change it shows either the selected row count, or details of the single
 * selected folder, letter or contact together with a letter's attachments. DataLoad replays a
 * selection change so the panel matches the current selection right after loading. Subclasses bind
 * the panel to pages by name, and the contact view overrides how a single selected item is shown.
 */
namespace Correspondence.Views
{
    using NORROTO;
    using System.Collections.Generic;

    using GALRIRIX.UIProcess;
    using GALRIRIX.UIProcess.Config;

    /// <summary>
    /// Панель сводки страницы (как AllLetterToolboxView): действия, подробности о выделенной строке
    /// и вложения выделенного письма.
    /// </summary>
    public abstract class ListToolboxView : BaseToolboxView
    {
        private NORROTOListState MyState
        {
            // Resolved on every access, so subscribe and unsubscribe act on whichever state is
            // active at that moment.
            get { return PageNavigator.ActiveState as NORROTOListState; }
        }

        public override void StartView()
        {
            base.StartView();
            if (MyState != null)
                MyState.StateChanged += new StateChangedEventHandler(OnStateChanged);
        }

        public override void FinishView()
        {
            if (MyState != null)
                MyState.StateChanged -= new StateChangedEventHandler(OnStateChanged);
            base.FinishView();
        }

        public override void DataLoad()
        {
            base.DataLoad();
            // Sending a synthetic "CurrentRowsChanged" event fills the details without waiting for
            // a real selection change.
            OnStateChanged(null, new StateChangedEventArgs("CurrentRowsChanged"));
        }

        private void OnStateChanged(object sender, StateChangedEventArgs e)
        {
            // A folder change only refreshes action availability; details stay until the selection
            // changes.
            if (e.Key == "CurrentGroup")
            {
                this.EnableActions();
                return;
            }
            if (e.Key != "CurrentRowsChanged" || MyState == null)
                return;
            // With zero or several rows selected, or no current item, only the count is shown and
            // attachments are cleared.
            if (MyState.CurrentRowsCount != 1 || MyState.CurrentItem == null)
            {
                this.SetDetail(MyState.CurrentRowsCount);
                this.SetAttachments(null);
                return;
            }
            ShowSelectedItem(MyState.CurrentItem);
        }

        /// <summary>
        /// A folder shows its name only. A letter shows sender, recipients and state, plus its
        /// attachments. Any other item type leaves the panel as it was.
        /// </summary>
        protected virtual void ShowSelectedItem(object item)
        {
            IGroupBase group = item as IGroupBase;
            if (group != null)
            {
                this.SetDetail(group.GroupName, null);
                this.SetAttachments(null);
                return;
            }
            ILetter letter = item as ILetter;
            if (letter == null)
                return;
            IList<NamePair> properties = new List<NamePair>();
            properties.Add(new NamePair("Отправитель", letter.NameFrom));
            properties.Add(new NamePair("Получатель", letter.NamesTo));
            properties.Add(new NamePair("Статус", letter.ReadableState));
            this.SetDetail(null, properties);
            this.SetAttachments(letter);
        }
    }

    [ViewAttribute("Contact")]
    public class ContactToolboxView : ListToolboxView
    {
        /// <summary>
        /// Contacts show their global name with INN and KPP, and null values appear as empty
        /// strings. Items that are not contacts, such as folders, fall back to the base display.
        /// </summary>
        protected override void ShowSelectedItem(object item)
        {
            IEconomicMember contact = item as IEconomicMember;
            if (contact == null)
            {
                base.ShowSelectedItem(item);
                return;
            }
            IList<NamePair> properties = new List<NamePair>();
            properties.Add(new NamePair("ИНН", contact.INN ?? ""));
            properties.Add(new NamePair("КПП", contact.KPP ?? ""));
            this.SetDetail(contact.GlobalName, properties);
            this.SetAttachments(null);
        }
    }

    [ViewAttribute("Letter")]
    public class LetterToolboxView : ListToolboxView
    {
    }

    [ViewAttribute("Incoming")]
    public class IncomingToolboxView : ListToolboxView
    {
    }

    [ViewAttribute("ArchiveLetter")]
    public class ArchiveLetterToolboxView : ListToolboxView
    {
    }

    [ViewAttribute("Report")]
    public class ReportToolboxView : ListToolboxView
    {
    }
}

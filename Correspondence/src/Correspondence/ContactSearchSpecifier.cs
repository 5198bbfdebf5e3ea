/*
 * Supplies the lookup form with everything it needs to pick a correspondent: the rows for one
 * page, the column captions and widths, the dialog title, and a way to create a new contact. The
 * lookup sets SearchColumn and SearchMask and then calls Search with a page size and start
 * position. Search sends the query to the remote client service when clients are wanted and online
 * authentication succeeds, and otherwise queries the local database through filter specifications.
 * Rows come back wrapped as IFolderable items. The show flags also decide the title text, and
 * whichever setter ran last wins.
 */
namespace Correspondence
{
    using NORROTO;
    using IGroupBase = NORROTO.IGroupBase;
    using App.Navigation;
    using Correspondence.Controllers;
    using NORROTO.FO;
    using NORROTO.Kernel;
    using Client = global::Client;
    using IGroupList = NORROTO.Kernel.IGroupList;
    using IClientList = NORROTO.Kernel.IClientList;
    using QuerySpecificator = NORROTO.QuerySpecificator;
    using NORROTO.NHiber;
    using GALRIRIX.BLL;
    using GALRIRIX.Common;
    using GALRIRIX.Common.UI;
    using GALRIRIX.Filters.Common;
    using GALRIRIX.Filters.Interface;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    internal class ContactSearchSpecifier : ILookUpAltSpecifier, ILookUpSpecifier
    {
        private IEconomicMember client;
        private IGroupBase parentObject;
        /// <summary>
        /// Read once, when this type is first used, from the application's main form, so that form
        /// must already exist; every instance shares this icon, and the Icon setter ignores
        /// assigned values.
        /// </summary>
        private static Icon mainIcon = ((Form) NORROTOBaseController.MainForm).Icon;
        private int autoSearchPause = 0x3e8;
        private ISearchControl searchControl = new SearchCtl();
        /// <summary>
        /// Starts empty, which matches none of the column names, so until the SearchColumn setter
        /// runs no column filter is added and Search treats the query as non-group.
        /// </summary>
        protected string searchColumn = string.Empty;
        protected string searchMask = "";
        private bool addedNewObject;
        private bool isShowClient;
        private bool isShowUser;
        private bool isShowSender;
        private bool allowAltCreate;
        private bool allowCreate;
        private bool isShowSupervisory;
        /// <summary>
        /// Initial title; the IsShowClient, IsShowSender and IsShowUser setters overwrite it, so
        /// the last flag set through a property decides the caption.
        /// </summary>
        private string titleText = "Выбор отправителя";

        public ContactSearchSpecifier()
        {
        }

        public ContactSearchSpecifier(bool allowCreate, bool isShowSender)
        {
            this.AllowCreate = allowCreate;
            this.IsShowSender = isShowSender;
        }

        /// <summary>
        /// isShowClient is written to the field directly, bypassing its setter, so the title keeps
        /// the one chosen by IsShowSender.
        /// </summary>
        public ContactSearchSpecifier(bool allowCreate, bool isShowSender, bool isShowClient)
        {
            this.AllowCreate = allowCreate;
            this.IsShowSender = isShowSender;
            this.isShowClient = isShowClient;
        }

        /// <summary>
        /// Sets up a user-only search limited to one client: SearchLocal adds a filter on this
        /// client's id. Going through IsShowSender = false sets the recipient title, and the other
        /// flags are written to fields so their setters do not change it.
        /// </summary>
        public ContactSearchSpecifier(bool allowCreate, IEconomicMember client)
        {
            this.AllowCreate = allowCreate;
            this.IsShowSender = false;
            this.isShowClient = false;
            this.isShowUser = true;
            this.client = client;
        }

        public object AddAltNewObject(IWin32Window owner, string SearchMask, ITransaction root_transaction, ref ITransaction nested_transaction)
        {
            return null;
        }

        /// <summary>
        /// The new contact is placed under ParentObject only when it is a client group; the cast
        /// gives null otherwise. addedNewObject records whether a member came back, and the member
        /// is then reloaded through the session home so the lookup receives the session's instance.
        /// </summary>
        public object AddNewObject(IWin32Window owner, string SearchMask, ITransaction root_transaction, ref ITransaction nested_transaction)
        {
            IEconomicMember member = ContactController.PickNewClient(owner, Home.Instance, this.parentObject as IClientGroup);
            this.addedNewObject = member != null;
            return ((IGetInSessionHome) Home.Instance).GetContactInSession(member);
        }

        /// <summary>
        /// Fills one page from the remote client service, the count coming back through the ref
        /// parameter. Group search filters by the mask alone; client search maps the mask onto a
        /// single field chosen by searchColumn.
        /// </summary>
        public System.Collections.IList SearchRemote(bool isGroupSearch, int portionSize, int position, ref int count)
        {
            System.Collections.IList result = new System.Collections.ArrayList();
            if (isGroupSearch)
            {
                IGroupList groups = Client.Client.GetGroups(searchMask, position, portionSize, ref count);
                for (int i = 0; i < groups.Count; i = checked(i + 1))
                {
                    result.Add(Client.Converter.ConvertCorespondendToGroup((IUserGroupBase) groups[i], null));
                }
            }
            else
            {
                // Only the field named by searchColumn gets the mask and the other two stay empty;
                // for example, column "INN" with mask "77" calls GetClients("", "77", "", ...).
                string name = (searchColumn == "GlobalName") ? searchMask : "";
                string inn = (searchColumn == "INN") ? searchMask : "";
                string kpp = (searchColumn == "KPP") ? searchMask : "";
                IClientList clients = Client.Client.GetClients(name, inn, kpp, position, portionSize, ref count);
                foreach (IClient foundClient in clients)
                {
                    // Each listed client triggers a separate details request, and the full details
                    // are converted, so a page of N clients costs N extra round trips.
                    result.Add(Client.Converter.ConvertCorespondendToEconomicMember(Client.Client.connection.GetClientDetails(((IClientShortIdentity) foundClient).id_Client), true));
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses exactly one query: groups when isGroupSearch, otherwise contragents when
        /// isShowSupervisory, otherwise users. Each query is paged with maxSize and position, and
        /// an empty mask adds no field filter, so the whole set is paged.
        /// </summary>
        public System.Collections.IList SearchLocal(bool isGroupSearch, int portionSize, int position, ref int count)
        {
            QuerySpecificator specificator = null;
            if (isGroupSearch)
            {
                specificator = new QuerySpecificator(GroupFO.GetAllGroup());
                specificator.maxSize = portionSize;
                specificator.position = position;
                if (searchMask != string.Empty)
                {
                    // Group names are compared for equality, whereas the other branches use Like.
                    specificator.Filter.FieldFilters.Add(GroupFO.ff_groupname.CreateField(CompareStringVariants.Equal, searchMask, true));
                }
                return ((IFilterHome) Home.Instance).GetGroups(specificator, ref count);
            }
            if (this.isShowSupervisory)
            {
                specificator = new QuerySpecificator(ContragentFO.GetFilterForSupervisory());
                specificator.maxSize = portionSize;
                specificator.position = position;
                if (searchColumn == "GlobalName" && searchMask != string.Empty)
                {
                    specificator.Filter.FieldFilters.Add(ContragentFO.ff_fullname.CreateField(CompareStringVariants.Like, searchMask, true));
                }
                if (searchColumn == "INN" && searchMask != string.Empty)
                {
                    specificator.Filter.FieldFilters.Add(ContragentFO.ff_INN.CreateField(CompareStringVariants.Like, searchMask, true));
                }
                if (searchColumn == "KPP" && searchMask != string.Empty)
                {
                    specificator.Filter.FieldFilters.Add(ContragentFO.ff_KPP.CreateField(CompareStringVariants.Like, searchMask, true));
                }
                return ((IFilteredContragentHome) Home.Instance).GetContragents(specificator, ref count);
            }
            specificator = new QuerySpecificator(UserFO.GetAllUser());
            specificator.maxSize = portionSize;
            specificator.position = position;
            if (searchColumn == "GlobalName" && searchMask != string.Empty)
            {
                specificator.Filter.FieldFilters.Add(UserFO.ff_fullname.CreateField(CompareStringVariants.Like, searchMask, true));
            }
            if (searchColumn == "INN" && searchMask != string.Empty)
            {
                IFilterItem item = ContragentFO.ff_INN.CreateField(CompareStringVariants.Like, searchMask, true);
                // Users carry no INN or KPP of their own, so the contragent filter is wrapped to
                // apply to the user's linked client.
                specificator.Filter.FieldFilters.Add(UserFO.ff_Client.Wrap(item));
            }
            if (searchColumn == "KPP" && searchMask != string.Empty)
            {
                IFilterItem item2 = ContragentFO.ff_KPP.CreateField(CompareStringVariants.Like, searchMask, true);
                specificator.Filter.FieldFilters.Add(UserFO.ff_Client.Wrap(item2));
            }
            // Set by the client-specific constructor: it restricts the user list to that client's
            // users and combines with any INN, KPP or name filter above.
            if (this.isShowUser && (this.client != null))
            {
                IFilterItem item3 = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, this.client.id_Client, true);
                specificator.Filter.FieldFilters.Add(UserFO.ff_Client.Wrap(item3));
            }
            return ((IFilterHome) Home.Instance).GetUsers(specificator, ref count);
        }

        /// <summary>
        /// Gives the lookup grid a caption, width and display order for each known column. A group
        /// column appears only when neither clients nor users are shown. Any other name, including
        /// "isUserGroup" with either flag set, gets width 0, and its title and index are left as
        /// the caller passed them.
        /// </summary>
        public void GetColumnParameters(string name, ref string title, ref int width, ref int index)
        {
            if (name == "GlobalName")
            {
                title = "Наименование";
                width = 300;
                index = 1;
            }
            else if (name == "INN")
            {
                title = "ИНН";
                width = 0x4b;
                index = 2;
            }
            else if (name == "KPP")
            {
                title = "КПП";
                width = 0x46;
                index = 3;
            }
            else if ((name == "isUserGroup") && (!this.isShowClient && !this.isShowUser))
            {
                title = "Группа";
                width = 0x46;
                index = 4;
            }
            else
            {
                width = 0;
            }
        }

        public bool IsTheSame(object o1, object o2)
        {
            // Both arguments must implement IEntityComparable; any other type makes the cast
            // throw.
            IEntityComparable comparable = (IEntityComparable) o1;
            return comparable.IsTheSameAs((IEntityComparable) o2);
        }

        public object RowObjectToSelected(object SelectedRowObject)
        {
            return SelectedRowObject;
        }

        public void ViewProperties(IWin32Window owner, object Result)
        {
        }

        public bool AllowAltCreate
        {
            get
            {
                return this.allowAltCreate;
            }
            set
            {
                this.allowAltCreate = value;
            }
        }

        public bool AllowCreate
        {
            get
            {
                return this.allowCreate;
            }
            set
            {
                this.allowCreate = value;
            }
        }

        public bool AllowView
        {
            get
            {
                return false;
            }
        }

        public string DefaultSearchColumn
        {
            get
            {
                return "GlobalName";
            }
        }

        public System.Drawing.Icon Icon
        {
            get
            {
                return mainIcon;
            }
            set
            {
            }
        }

        public bool isAddedNewObject
        {
            get
            {
                return this.addedNewObject;
            }
        }

        public bool IsShowClient
        {
            get
            {
                return this.isShowClient;
            }
            set
            {
                this.isShowClient = value;
                // Whatever the value, this sets the subscriber title, even when the flag is turned
                // off.
                this.titleText = "Выбор абонента";
            }
        }

        public bool IsShowSender
        {
            get
            {
                return this.isShowSender;
            }
            set
            {
                this.isShowSender = value;
                // true selects the sender title and false the recipient title.
                this.titleText = value ? "Выбор отправителя" : "Выбор получателя";
            }
        }

        public bool IsShowSupervisory
        {
            get
            {
                return this.isShowSupervisory;
            }
            set
            {
                this.isShowSupervisory = value;
            }
        }

        public bool IsShowUser
        {
            get
            {
                return this.isShowUser;
            }
            set
            {
                this.isShowUser = value;
                // Like IsShowClient, this sets the user title regardless of the assigned value.
                this.titleText = "Выбор пользователя";
            }
        }

        public string NewObjectAltButtonText
        {
            get
            {
                return "Создать папку";
            }
        }

        public string NewObjectButtonText
        {
            get
            {
                return "Создать…";
            }
        }

        public IGroupBase ParentObject
        {
            get
            {
                return this.parentObject;
            }
            set
            {
                this.parentObject = value;
            }
        }

        public string SearchConditionDescription
        {
            get
            {
                return string.Empty;
            }
        }

        public string SearchMask
        {
            set
            {
                this.searchMask = value;
            }
        }

        public string SearchColumn
        {
            set
            {
                // An empty string falls back to "GlobalName", so clearing the column search by
                // name again.
                this.searchColumn = (value == string.Empty) ? this.DefaultSearchColumn : value;
            }
        }

        public virtual ISearchControl SearchControl
        {
            get
            {
                return this.searchControl;
            }
        }

        public int AutoSearchPause
        {
            get
            {
                return this.autoSearchPause;
            }
            set
            {
                this.autoSearchPause = value;
            }
        }

        public string TitleText
        {
            get
            {
                return this.titleText;
            }
        }

        public string[][] AdditionalSearchColumn
        {
            get
            {
                return new string[0][];
            }
        }

        public string[] ExcludeSearchColumn
        {
            get
            {
                return new string[0];
            }
        }

        public Type ResultType
        {
            get
            {
                return typeof(IFolderable);
            }
        }

        public System.Collections.IList Search(int PortionSize, int Position, ref int Count)
        {
            // Only the "isUserGroup" column switches both search paths to groups.
            bool isGroupSearch = this.searchColumn == "isUserGroup";
            System.Collections.IList list = new System.Collections.ArrayList();
            Form owner = (Form) NORROTOBaseController.MainForm;
            // Thanks to short-circuiting, authentication is attempted only when client results are
            // wanted. The call can update Global.OfflineMode through its ref argument, and if it
            // fails the search falls back to the local database.
            if (this.isShowClient && Client.Client.AuthenticateOnline(Global.certificate, owner, ref Global.OfflineMode))
            {
                list = this.SearchRemote(isGroupSearch, PortionSize, Position, ref Count);
            }
            else
            {
                list = this.SearchLocal(isGroupSearch, PortionSize, Position, ref Count);
            }
            // A negative count from the search path is replaced by the number of rows actually
            // returned, e.g. -1 with 25 rows gives 25.
            Count = (Count < 0) ? list.Count : Count;
            BindingItemList items = new BindingItemList(list, typeof(IFolderable));
            return items;
        }
    }
}

/*
 * Runs the client (economic member) properties window. The constructor registers every button,
 * tree, grid and address-lookup handler with the inherited UI, and DataLoad then fills that UI
 * from the member held in the client field. Changes go through a local transaction from
 * Home.Instance and, when online authentication succeeds, through calls on
 * Client.Client.connection; deletions commit locally only after the server reports success. Most
 * handlers end by reloading the member's session copy through DataLoad, so the UI shows what was
 * saved. Global.OfflineMode and Global.certificate are shared state that many handlers read, and
 * authentication or child dialogs can change them.
 */
namespace Correspondence
{
    using NORROTO;
    using IUser = NORROTO.IUser;
    using IHome = NORROTO.IHome;
    using IGroup = NORROTO.IGroup;
    using IServiceContract = NORROTO.IServiceContract;
    using Client = global::Client;
    using NORROTO.FO;
    using NORROTO.Kernel;
    using NORROTO.NHiber;
    using NORROTO.UIBase;
    using log4net;
    using GALRIRIX.BLL;
    using GALRIRIX.Client.UI;
    using GALRIRIX.Common;
    using GALRIRIX.Document.UI;
    using GALRIRIX.Folder.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Documents;
    using System.Windows.Forms;

    public class FormClient : GALRIRIX.Client.UI.Properties
    {
        /// <summary>
        /// The member being shown. DataLoad sets it, and the address, update and save handlers
        /// replace it with the server-refreshed copy, so read it after those calls rather than
        /// caching it.
        /// </summary>
        public IEconomicMember client;
        private static ILog log = LogManager.GetLogger(typeof(FormClient));

        /// <summary>
        /// Only registers callbacks; nothing is shown until DataLoad is called, and every handler
        /// that touches client relies on it having run.
        /// </summary>
        public FormClient()
        {
            FormHelper.FixFormIcon(this);
            base.SetGridUserDoubleClick(this.UserGridDoubleClick);
            base.SetTreeGroupDoubleClick(new EventHandler(this.TreeGroupDoubleClick));
            base.SetTreeServiceBoxDoubleClick(new EventHandler(this.TreeServiceBoxDoubleClick));
            base.SetButtonUpdateClick(new EventHandler(this.updateClient_Click));
            base.SetButtonOKClick(new EventHandler(this.ButtonOK_Click));
            base.SetLoadCoutriesDelegate(new AddressRussian.LoadCoutries(this.LoadCoutries));
            base.SetLoadRegionsDelegate(new AddressRussian.LoadRegions(this.LoadRegions));
            base.SetKLADRByIndexDelegate(new AddressRussian.GetKLADRByIndex(this.GetKLADRByIndex));
            base.SetSaveAddressFilialDelegate(new GALRIRIX.Client.UI.Properties.SaveAddressFilial(this._SaveAddressFilial));
            base.SetDeleteAddressFilialDelegate(new GALRIRIX.Client.UI.Properties.DeleteAddressFilial(this._DeleteAddressFilial));
            base.SetAddAndDeleteUserGroup(new EventHandler(this.ButtonAddUserGroup_Click), new EventHandler(this.ButtonDeleteUserGroup_Click));
            base.SetAddAndDeleteServiceBox(new EventHandler(this.ButtonAddServiceBox_Click), new EventHandler(this.ButtonDeleteServiceBox_Click));
            base.SetEditServiceContracts(new EventHandler(this.toolStripEditServiceContracts_Click), new EventHandler(this.tableLayoutPanelActiveContractsGroups_Click));
        }

        /// <summary>
        /// Opens the service-box editor for this client. The editor's offline mode is copied back
        /// to Global only when the dialog returns OK. The member is reloaded whatever the result,
        /// so a box saved inside the dialog appears in the tree.
        /// </summary>
        private void ButtonAddServiceBox_Click(object sender, EventArgs e)
        {
            try
            {
                IHomeBase instance = NORROTO.NHiber.Home.Instance;
                FormServiceBox serviceBoxForm = new FormServiceBox(this.client, new EventHandler(this.RecipientGroupLink_Click));
                serviceBoxForm.offlineMode = Global.OfflineMode;
                serviceBoxForm.certificate = Global.certificate;
                serviceBoxForm.CanEditLocalSettingsService = false;
                if (serviceBoxForm.ShowDialog(this) == DialogResult.OK)
                {
                    Global.OfflineMode = serviceBoxForm.offlineMode;
                }
                this.DataLoad(((IGetInSessionHome) instance).GetContactInSession(this.client));
            }
            catch (Exception exception)
            {
                Alert.Error(this, "Сохранение сервиса завершилось неудачно", exception);
                log.Error("exception при сохранении сервиса", exception);
            }
        }

        /// <summary>
        /// Handler passed to the service-box editor for recipient links; the sender is cast to a
        /// WPF Hyperlink whose DataContext is the recipient. A recipient without a group shows
        /// nothing; otherwise the group opens view-only.
        /// </summary>
        private void RecipientGroupLink_Click(object sender, EventArgs e)
        {
            ILetterRecipient recipient = ((Hyperlink) sender).DataContext as ILetterRecipient;
            if (recipient.Group != null)
            {
                FormUserGroup form = new FormUserGroup();
                form.DataLoad(recipient.Group);
                form.ShowOnly = true;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the group editor with this client and its current groups, then reloads however the
        /// dialog closed; exceptions are shown and logged, not rethrown.
        /// </summary>
        private void ButtonAddUserGroup_Click(object sender, EventArgs e)
        {
            try
            {
                IHomeBase instance = NORROTO.NHiber.Home.Instance;
                FormUserGroup form = new FormUserGroup(this.client, this.client.Groups);
                form.ShowDialog(this);
                this.DataLoad(((IGetInSessionHome) instance).GetContactInSession(this.client));
            }
            catch (Exception exception)
            {
                Alert.Error(this, "Сохранение группы пользователей завершилось неудачно", exception);
                log.Error("exception при сохранении группы пользователей", exception);
            }
        }

        /// <summary>
        /// Deletes the selected service box together with all its service contracts. The contracts
        /// are fetched before the transaction starts. Local deletes are staged first, then the
        /// server removal is requested, and the transaction commits only when the server returns
        /// true; otherwise it rolls back with a warning. Nothing happens when no box is selected.
        /// </summary>
        private void ButtonDeleteServiceBox_Click(object sender, EventArgs e)
        {
            if (base.CurrentServiceBox != null)
            {
                IHomeBase instance = NORROTO.NHiber.Home.Instance;
                IList serviceContractsByServiceBox = ServiceContractFO.GetServiceContractsByServiceBox(base.CurrentServiceBox.id_ServiceBox);
                ITransaction transaction = ((IHome) instance).StartTransaction();
                try
                {
                    base.CurrentServiceBox.Delete(transaction);
                    foreach (IServiceContract contract in serviceContractsByServiceBox)
                    {
                        ((IDeleteable) contract).Delete(transaction);
                    }
                    // The server call sits inside the try, so a thrown connection error also rolls
                    // back the staged local deletes.
                    if (Client.Client.connection.RemoveService(this.client.id_Client, base.CurrentServiceBox.id_ServiceBox))
                    {
                        transaction.Commit();
                        this.DataLoad(((IGetInSessionHome) instance).GetContactInSession(this.client));
                    }
                    else
                    {
                        Alert.Warning(this, "Удаление сервиса завершилось неудачно");
                        transaction.Rollback();
                    }
                }
                catch (Exception exception)
                {
                    Alert.Error(this, "Удаление сервиса завершилось неудачно", exception);
                    transaction.Rollback();
                    log.Error("exception при удалении сервиса", exception);
                }
            }
        }

        /// <summary>
        /// Uses the same pattern as service-box deletion: stage the local group delete, ask the
        /// server, commit only on a true result, and roll back on false or on any exception.
        /// </summary>
        private void ButtonDeleteUserGroup_Click(object sender, EventArgs e)
        {
            if (base.CurrentGroup != null)
            {
                ITransaction transaction = ((IHome) NORROTO.NHiber.Home.Instance).StartTransaction();
                try
                {
                    base.CurrentGroup.Delete(transaction);
                    if (Client.Client.connection.DeleteUserGroup(this.client.id_Client, base.CurrentGroup.id_Group))
                    {
                        transaction.Commit();
                        this.DataLoad(((IGetInSessionHome) NORROTO.NHiber.Home.Instance).GetContactInSession(this.client));
                    }
                    else
                    {
                        Alert.Warning(this, "Удаление группы пользователей завершилось неудачно");
                        transaction.Rollback();
                    }
                }
                catch (Exception exception)
                {
                    Alert.Error(this, "Удаление группы пользователей завершилось неудачно", exception);
                    transaction.Rollback();
                    log.Error("exception при удалении группы пользователей", exception);
                }
            }
        }

        /// <summary>
        /// Builds one service contract per service returned by GetServiceBox(null, null),
        /// preferring local records. For each service id it looks for a local duplicate box. If one
        /// is found, it also looks for this client's contract on that box; if not, it fetches the
        /// details from the server and converts them to a box. When no contract is found, a new
        /// ServiceContract is created that links the box to this client. Example: three services
        /// and one existing local contract give that contract plus two new ones, followed by the
        /// system contracts.
        /// </summary>
        public IList GetAllServiceContracts()
        {
            IHome instance = NORROTO.NHiber.Home.Instance;
            ArrayList serviceContracts = new ArrayList();
            IServiceList serviceList = Client.Client.GetServiceBox(null, null);
            foreach (NORROTO.Kernel.IService service in serviceList)
            {
                IServiceContract duplicateServiceContract = null;
                IServiceBox duplicateServiceBox = ((IDuplicateHome) instance).FindDuplicateServiceBox(service.id_Service);
                if (duplicateServiceBox != null)
                {
                    duplicateServiceContract = ((IDuplicateHome) instance).FindDuplicateServiceContract(this.client, duplicateServiceBox);
                    // Replaces the box's owner with that contact's session copy.
                    duplicateServiceBox.Client = ((IGetInSessionHome) instance).GetContactInSession(duplicateServiceBox.Client);
                }
                else
                {
                    // No local box exists, so the details come from the server; this branch needs
                    // a working connection.
                    IServiceDetails serviceDetails = Client.Client.connection.GetServiceDetails(service.id_Service);
                    duplicateServiceBox = Client.Converter.ConvertServiceToServiceBox(serviceDetails);
                }
                if (duplicateServiceContract == null)
                {
                    duplicateServiceContract = new NORROTO.NHiber.ServiceContract();
                    duplicateServiceContract.ServiceBox = duplicateServiceBox;
                    duplicateServiceContract.Client = this.client;
                }
                serviceContracts.Add(duplicateServiceContract);
            }
            // Runs once after the loop, so the system contracts are added to the list a single time.
            Client.Client.GetSystemServiceContracts(this.client, serviceContracts);
            return serviceContracts;
        }

        /// <summary>
        /// Sets the member and derives permissions before handing the data to the base form.
        /// Updating is off in offline mode. Operators may edit service boxes of any member except
        /// type "s", which also requires administrator: an operator who is not an administrator can
        /// edit boxes of other member types but not of a type "s" member.
        /// </summary>
        public void DataLoad(IEconomicMember em)
        {
            this.client = em;
            base.canUpdateClient = !Global.OfflineMode;
            base.EnabledServiceBox = (this.client.ClientType != "s") ? CurrentSender.Sender.isOperator : (CurrentSender.Sender.isOperator && CurrentSender.Sender.isAdministrator);
            // Filial addresses are read through Home.Instance and passed in together with the
            // member.
            base.DataLoads(this.client, this.client.AddressesFilial(NORROTO.NHiber.Home.Instance));
        }

        /// <summary>
        /// Saving a filial address requires online authentication; if it fails, nothing is saved.
        /// On success the address goes to the server, the member is re-fetched through
        /// UpdateContact, and only the address list is reloaded, not the whole form.
        /// </summary>
        private void _SaveAddressFilial(IRussianAddress address)
        {
            IHome instance = NORROTO.NHiber.Home.Instance;
            if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
            {
                Client.Client.SaveInServerAddressContact(this.client.id_Client, address, this);
                this.client = Client.Client.UpdateContact(NORROTO.NHiber.Home.Instance, this.client, this) as IEconomicMember;
                base.LoadAddressFilial(this.client.AddressesFilial(instance));
            }
        }

        /// <summary>
        /// Requires online authentication. Deletes the given addresses locally in one transaction
        /// and on the server one at a time, then commits and refreshes the member from the server.
        /// Any failure rolls back the local transaction, logs, alerts and rethrows, so the
        /// exception also reaches the base form's caller.
        /// </summary>
        private void _DeleteAddressFilial(IList al)
        {
            if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
            {
                IHome instance = NORROTO.NHiber.Home.Instance;
                ITransaction transaction = instance.StartTransaction();
                try
                {
                    foreach (IRussianAddress address in al)
                    {
                        if (address != null)
                        {
                            ((IDeleteable) address).Delete(transaction);
                            // Null entries are skipped, both locally and on the server.
                            Client.Client.connection.ClearContragentAddress(this.client.id_Client, address.id_Address);
                        }
                    }
                    transaction.Commit();
                    this.client = Client.Client.UpdateContact(NORROTO.NHiber.Home.Instance, this.client, this) as IEconomicMember;
                    base.LoadAddressFilial(this.client.AddressesFilial(instance));
                }
                catch (Exception exception)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    log.Error(string.Format("Не удалось удалить адрес филиала для абонента \"{0}\" ({1})", this.client.GlobalName, this.client.id_Client), exception);
                    Alert.Error(this, "Не удалось удалить адрес филиала", exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Routes the shared OK button by its caption and by the read-only state. The note-saving
        /// caption saves only the note, an editable form saves everything, and a read-only form
        /// takes the read-only save path. The wait cursor wraps whichever path runs.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (((Button) sender).Text == "Сохранить примечание")
            {
                this.buttonNote_Click();
            }
            else if (!this.readOnly)
            {
                this.buttonOK_Click();
            }
            else
            {
                this.buttonOkWithReadOnly_Click();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Saves only the note, writing it locally inside a transaction. When offline, the user is
        /// told it will be sent at the next synchronisation. When online and authenticated, the
        /// note is sent to the server under the current user's client, and DateLastSynchNote is
        /// stamped before the commit so the stamp is stored with the note. If authentication fails,
        /// the note is still committed locally without a stamp.
        /// </summary>
        private void buttonNote_Click()
        {
            ITransaction transaction = NORROTO.NHiber.Home.Instance.StartTransaction();
            try
            {
                ((IEditable) this.client).StartEdit(transaction);
                base.DataSaveNote(this.client);
                if (Global.OfflineMode)
                {
                    Alert.Warning(this, "Примечание будет сохранено и отправлено на сервер при первой синхронизации");
                }
                else if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
                {
                    IUser userInSession = NORROTO.NHiber.Home.Instance.GetUserInSession(CurrentSender.Sender);
                    Client.Client.connection.StoreNoteForClient(userInSession.Client.id_Client, this.client.id_Client, this.client.Note);
                    this.client.DateLastSynchNote = new DateTime?(DateTime.Now);
                }
                transaction.Commit();
            }
            catch (Exception exception)
            {
                transaction.Rollback();
                log.Error(string.Format("Не удалось сохранить примечание для абонента \"{0}\" ({1})", this.client.GlobalName, this.client.id_Client), exception);
                Alert.Error(this, "Не удалось сохранить примечание", exception);
            }
        }

        /// <summary>
        /// Full save. The form's values are written into the member and committed locally first.
        /// Only then, if online and authenticated, is the member sent to the server, followed by
        /// its legal and postal addresses, each sent only when set. Errors are alerted and logged,
        /// not rethrown.
        /// </summary>
        private void buttonOK_Click()
        {
            ITransaction transaction = NORROTO.NHiber.Home.Instance.StartTransaction();
            try
            {
                ((IEditable) this.client).StartEdit(transaction);
                base.DataSave(this.client);
                transaction.Commit();
                // OfflineMode is checked first, so no authentication is attempted while offline.
                if (!Global.OfflineMode && Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
                {
                    IUser userInSession = NORROTO.NHiber.Home.Instance.GetUserInSession(CurrentSender.Sender);
                    Client.Client.SaveInServerClient(this.client, userInSession.Client.id_Client, this);
                    if (this.client.LegalAddress != null)
                    {
                        Client.Client.SaveInServerAddressContact(this.client.id_Client, this.client.LegalAddress, this);
                    }
                    if (this.client.PostAddress != null)
                    {
                        Client.Client.SaveInServerAddressContact(this.client.id_Client, this.client.PostAddress, this);
                    }
                }
            }
            catch (Exception exception)
            {
                Alert.Error(this, "Ошибка при сохранении данных абонента", exception);
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                log.Error("Ошибка при сохранении данных абонента", exception);
            }
        }

        /// <summary>
        /// Read-only path: the form's values are copied into the member without a local
        /// transaction, and the converter saves the member together with its users. A null result
        /// ends the method; otherwise the page state is refreshed and the user is told to update
        /// the member's data.
        /// </summary>
        private void buttonOkWithReadOnly_Click()
        {
            base.DataSave(this.client);
            this.client = Client.Converter.SaveEconomicMemberWithUpdateUsers(NORROTO.NHiber.Home.Instance, this.client, this);
            if (this.client != null)
            {
                base.ShowPageState();
                Alert.Info(this, "Для корректной работы необходимо обновить данные абонента");
            }
        }

        /// <summary>
        /// Callbacks for the address control: the country list, the region list and a postal-index
        /// lookup.
        /// </summary>
        private IList LoadCoutries()
        {
            return NORROTO.NHiber.Home.Instance.GetCountries();
        }

        private IList<IKLADR> LoadRegions()
        {
            return KLADRFO.GetRegions();
        }

        /// <summary>
        /// Passes the five ref slots straight through, so whatever KLADRFO fills in reaches the
        /// caller, and returns its boolean result unchanged.
        /// </summary>
        private bool GetKLADRByIndex(string postIndex, ref IKLADR region, ref IKLADR district, ref IKLADR city, ref IKLADR settlement, ref ISTREET street)
        {
            return KLADRFO.GetKLADRByIndex(postIndex, ref region, ref district, ref city, ref settlement, ref street);
        }

        /// <summary>
        /// Opens another member in a nested, view-only copy of this form; the contract dialogs
        /// receive it as their open-client delegate.
        /// </summary>
        private void ShowClientForm(IEconomicMember client)
        {
            IEconomicMember contactInSession = NORROTO.NHiber.Home.Instance.GetContactInSession(client);
            FormClient child = new FormClient();
            child.DataLoad(contactInSession);
            child.ShowOnly = true;
            child.ShowDialog(this);
        }

        /// <summary>
        /// Lets the user edit every contract from GetAllServiceContracts. On OK, the changed
        /// contracts are saved only when online and authenticated: first as one batch to the server
        /// under the current user's id, then one by one locally through the converter. When offline
        /// or if authentication fails, the changes are not saved here. The form is reloaded after
        /// every OK.
        /// </summary>
        private void toolStripEditServiceContracts_Click(object sender, EventArgs e)
        {
            IHome instance = NORROTO.NHiber.Home.Instance;
            FormActiveServiceContracts choose = new FormActiveServiceContracts();
            choose.SetOpenClientDelegate(new FormServiceContract.OpenClient(this.ShowClientForm));
            choose.DataLoad(this.GetAllServiceContracts());
            if (choose.ShowDialog(this) == DialogResult.OK)
            {
                IList listChangedContracts = choose.listChangedContracts;
                if (!Global.OfflineMode && Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
                {
                    IUser user = NORROTO.NHiber.Home.Instance.GetUserInSession(CurrentSender.Sender);
                    Client.Client.SaveInServerServiceContract(listChangedContracts, this.client.id_Client, user.id_User);
                    foreach (IServiceContract contract in listChangedContracts)
                    {
                        Client.Converter.SaveServiceContract(instance, this.client, contract, this);
                    }
                }
                this.DataLoad(instance.GetContactInSession(this.client));
            }
        }

        /// <summary>
        /// Shows the selected active contract read-only, with ShowClientForm available to open its
        /// members; does nothing without a selection.
        /// </summary>
        private void tableLayoutPanelActiveContractsGroups_Click(object sender, EventArgs e)
        {
            if (base.CurrentServiceContract != null)
            {
                FormServiceContract form = new FormServiceContract();
                IServiceContract serviceContractInSession = NORROTO.NHiber.Home.Instance.GetServiceContractInSession(base.CurrentServiceContract);
                form.SetOpenClientDelegate(new FormServiceContract.OpenClient(this.ShowClientForm));
                form.DataLoad(serviceContractInSession);
                form.ReadOnly = true;
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the selected group and decides whether it is read-only. For an operator, it is
        /// read-only only when the member is type "s" and the operator is not an administrator. For
        /// a non-operator, it is editable only when the user is an administrator and the group
        /// belongs to the user's own client. Offline mode always forces read-only. The member is
        /// reloaded after the dialog closes.
        /// </summary>
        private void TreeGroupDoubleClick(object sender, EventArgs e)
        {
            IHomeBase instance = NORROTO.NHiber.Home.Instance;
            if (base.CurrentGroup != null)
            {
                IGroup groupInSession = instance.GetGroupInSession(base.CurrentGroup);
                IUser userInSession = instance.GetUserInSession(CurrentSender.Sender);
                bool flag = userInSession.isOperator ? ((this.client.ClientType == "s") && !userInSession.isAdministrator) : (!userInSession.isAdministrator || !groupInSession.Client.IsTheSameAs(userInSession.Client));
                FormUserGroup group2 = new FormUserGroup();
                group2.DataLoad(groupInSession);
                group2.ReadOnly = Global.OfflineMode ? true : flag;
                group2.ShowOnly = this.showOnly;
                group2.ShowDialog(this);
                this.DataLoad(instance.GetContactInSession(this.client));
            }
        }

        /// <summary>
        /// Opens the selected service box. For type "s" members it is editable only by an operator
        /// who is also an administrator; for other types any operator may edit it. Offline mode
        /// forces read-only. Local service settings are editable only when the member is the user's
        /// own client. An OK result copies the dialog's offline mode back to Global.
        /// </summary>
        private void TreeServiceBoxDoubleClick(object sender, EventArgs e)
        {
            IHomeBase instance = NORROTO.NHiber.Home.Instance;
            if (base.CurrentServiceBox != null)
            {
                IServiceBox serviceBoxInSession = instance.GetServiceBoxInSession(base.CurrentServiceBox);
                IUser userInSession = instance.GetUserInSession(CurrentSender.Sender);
                bool readOnly = (this.client.ClientType == "s") ? (!userInSession.isOperator || !userInSession.isAdministrator) : !userInSession.isOperator;
                FormServiceBox box2 = new FormServiceBox();
                box2.offlineMode = Global.OfflineMode;
                box2.certificate = Global.certificate;
                box2.DataLoad(serviceBoxInSession);
                box2.ReadOnly = Global.OfflineMode ? true : readOnly;
                box2.ShowOnly = this.showOnly;
                box2.CanEditLocalSettingsService = this.client.id_Client == userInSession.Client.id_Client;
                if (box2.ShowDialog(this) == DialogResult.OK)
                {
                    Global.OfflineMode = box2.offlineMode;
                }
                this.DataLoad(instance.GetContactInSession(this.client));
            }
        }

        /// <summary>
        /// Opens the selected user. If the sender is an operator, the record is read-only only when
        /// the sender is not an administrator and the target is both administrator and operator. A
        /// non-operator may edit only as an administrator of the same client. The sender's own
        /// record, matched with ==, is flagged IsMyInfo and is read-only only when offline.
        /// </summary>
        private void UserGridDoubleClick(object sender, EventArgs e)
        {
            IUser currentUser = base.CurrentUser;
            bool readOnly = CurrentSender.Sender.isOperator ? ((!CurrentSender.Sender.isAdministrator && currentUser.isAdministrator) && currentUser.isOperator) : (!CurrentSender.Sender.isAdministrator || !currentUser.Client.IsTheSameAs(CurrentSender.Sender.Client));
            FormUser form = new FormUser();
            form.DataLoad(currentUser);
            if (currentUser == CurrentSender.Sender)
            {
                form.IsMyInfo = true;
                form.ReadOnly = Global.OfflineMode;
            }
            else
            {
                form.ReadOnly = Global.OfflineMode ? true : readOnly;
            }
            form.ShowOnly = this.showOnly;
            form.ShowDialog(this);
            this.DataLoad(NORROTO.NHiber.Home.Instance.GetContactInSession(this.client));
        }

        /// <summary>
        /// Refreshes the member from the server after online authentication and reloads the form
        /// from the session copy; does nothing if authentication fails.
        /// </summary>
        private void updateClient_Click(object sender, EventArgs e)
        {
            if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
            {
                this.Cursor = Cursors.WaitCursor;
                this.client = Client.Client.UpdateContact(NORROTO.NHiber.Home.Instance, this.client, this) as IEconomicMember;
                this.DataLoad(NORROTO.NHiber.Home.Instance.GetContactInSession(this.client));
                this.Cursor = Cursors.Default;
            }
        }
    }
}

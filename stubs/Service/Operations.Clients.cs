// Stand-in for the correspondence web service: the address book, the contragents' addresses, user groups
// and certificates, the service boxes and their contracts, and the letters' replies and Diadoc ids, with
// the proxy's signatures (WEB.Client.API.Service), over the folder storage.
using System;
using System.IO;
using System.Linq;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public partial class Operations
    {
        bool ClientExists(string id_Client)
        {
            return storage.All<UserDetails>("users").Any(u => u.Client != null && u.Client.id_Client == id_Client);
        }

        /// <summary>The contragent joins the viewer client's address book (a contragent the service doesn't know is refused).</summary>
        public bool AddClientToAddressBook(string authToken, string id_ClientViewer, string id_Client)
        {
            UserOf(authToken);
            if (!ClientExists(id_Client))
                return false;
            ChangeMembers("addressbook", id_ClientViewer, id_Client, true);
            return true;
        }

        /// <summary>
        /// Whom the viewer can see: the groups and users of the viewer's client and of the clients in its address
        /// book, whose names hold the text, groups first.
        /// </summary>
        public Group[] GetCorrespondentsCount(string authToken, CorrespondentConditions conditions, out User[] users, out int maxCount)
        {
            var user = UserOf(authToken);
            var viewerClient = conditions.id_ViewerClient ?? (user.Client == null ? null : user.Client.id_Client);
            var book = storage.Load<Members>("addressbook", viewerClient) ?? new Members();
            book.ids.Add(viewerClient);
            Func<string, bool> matches = name => string.IsNullOrEmpty(conditions.TextPattern) || (name ?? "").IndexOf(conditions.TextPattern, StringComparison.CurrentCultureIgnoreCase) >= 0;
            var groups = storage.All<Group>("groups").Where(g => g.Client != null && book.ids.Contains(g.Client.id_Client) && matches(g.Name)).OrderBy(g => g.Name).ToList();
            var found = storage.All<UserDetails>("users").Where(u => u.Client != null && book.ids.Contains(u.Client.id_Client) && matches(u.Name)
                    && !(conditions.NotShowViewerUser && u.id_User == (conditions.id_ViewerUser ?? user.id_User))
                    && !(conditions.NotShowBlocked && u.isBlocked))
                .Select(u => new User { id_User = u.id_User, Name = u.Name, Type = u.Type, isAdministrator = u.isAdministrator, isManager = u.isManager, Client = u.Client })
                .OrderBy(u => u.Name).ToList();
            maxCount = groups.Count + found.Count;
            var page = Page(groups.Cast<object>().Concat(found).ToList(), conditions.position, conditions.maxSize).ToList();
            users = page.OfType<User>().ToArray();
            return page.OfType<Group>().ToArray();
        }

        public bool ClearContragentAddress(string authToken, string id_Client, string id_Address)
        {
            UserOf(authToken);
            var kind = Path.Combine("addresses", id_Client);
            if (storage.Load<Address>(kind, id_Address) == null)
                return false;
            storage.Delete(kind, id_Address);
            return true;
        }

        /// <summary>The client's group goes, and its users leave it.</summary>
        public bool DeleteUserGroup(string authToken, string id_Client, string id_Group)
        {
            if (!SetGroupUsers(authToken, id_Client, id_Group, new string[0]))
                return false;
            storage.Delete("groups", id_Group);
            return true;
        }

        /// <summary>The listed users are the members of the client's group, and only they.</summary>
        public bool SetGroupUsers(string authToken, string id_Client, string id_Group, string[] id_Users)
        {
            UserOf(authToken);
            var g = storage.Load<Group>("groups", id_Group);
            if (g == null || g.Client == null || g.Client.id_Client != id_Client)
                return false;
            foreach (var u in storage.All<UserDetails>("users"))
            {
                var groups = u.id_Groups ?? new string[0];
                bool member = id_Users != null && id_Users.Contains(u.id_User);
                if (member == groups.Contains(id_Group))
                    continue;
                u.id_Groups = member ? groups.Concat(new[] { id_Group }).ToArray() : groups.Where(id => id != id_Group).ToArray();
                u.DateLastEdit = DateTime.Now;
                storage.Save("users", u.id_User, u);
            }
            return true;
        }

        /// <summary>The user's certificates: the stand-in keeps one, the active one.</summary>
        public CertificateDetails[] GetAllUserCertificates(string authToken, string id_Client, string id_User)
        {
            UserOf(authToken);
            var u = storage.Load<UserDetails>("users", id_User);
            if (u == null || u.Client == null || u.Client.id_Client != id_Client || u.ActiveCertificateRawData == null)
                return new CertificateDetails[0];
            return new[] { new CertificateDetails { id_User = u.id_User, RawData = u.ActiveCertificateRawData, isActive = true } };
        }

        // Service boxes: one ServiceDetails record each; a client's contracts: one record per service.

        public Service1[] GetServices(string authToken, ServiceConditions conditions)
        {
            UserOf(authToken);
            var list = storage.All<ServiceDetails>("services")
                .Where(s => (string.IsNullOrEmpty(conditions.id_Client) || s.id_Client == conditions.id_Client)
                    && (string.IsNullOrEmpty(conditions.id_Service) || s.id_Service == conditions.id_Service))
                .OrderBy(s => s.Name).ToList<Service1>();
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        public ServiceDetails GetServiceDetails(string authToken, string id_Service)
        {
            UserOf(authToken);
            return storage.Load<ServiceDetails>("services", id_Service);
        }

        /// <summary>A new service box of a known client, with a new id.</summary>
        public string AddService(string authToken, ServiceDetails s)
        {
            UserOf(authToken);
            if (!ClientExists(s.id_Client))
                return null;
            s.id_Service = Guid.NewGuid().ToString();
            storage.Save("services", s.id_Service, s);
            return s.id_Service;
        }

        public bool ChangeService(string authToken, ServiceDetails s)
        {
            UserOf(authToken);
            var old = storage.Load<ServiceDetails>("services", s.id_Service);
            if (old == null)
                return false;
            s.id_Client = old.id_Client;
            storage.Save("services", s.id_Service, s);
            return true;
        }

        public bool RemoveService(string authToken, string id_Client, string id_Service)
        {
            UserOf(authToken);
            var old = storage.Load<ServiceDetails>("services", id_Service);
            if (old == null || old.id_Client != id_Client)
                return false;
            storage.Delete("services", id_Service);
            return true;
        }

        public ServiceContract[] GetContractsForClient(string authToken, string id_Client)
        {
            UserOf(authToken);
            return storage.All<ServiceContract>("contracts." + id_Client).ToArray();
        }

        /// <summary>The given contracts of a known client replace its contracts of the same services.</summary>
        public bool SetContractsForClient(string authToken, string id_Client, string id_Actor, ServiceContract[] contracts, string Reason)
        {
            UserOf(authToken);
            if (!ClientExists(id_Client))
                return false;
            foreach (var c in contracts ?? new ServiceContract[0])
                storage.Save("contracts." + id_Client, c.id_Service, c);
            return true;
        }

        // Letters: a reply posted with the signatures of the letter it answers; the Diadoc ids of posted letters
        // and of service documents.

        /// <summary>The signatures of the answered letter (id_ReplyTo) are kept, then the reply is posted.</summary>
        public Message PostSignaturesForMessageAndReply(string authToken, MessageSignature[] signatures, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts)
        {
            var user = UserOf(authToken);
            PostSignaturesForMessage(authToken, null, msg.id_ReplyTo, user.id_User, signatures);
            return Post(authToken, msg, Body, EncryptedPackage, atts);
        }

        /// <summary>The letter's Diadoc message, its attachments' Diadoc ids and the Diadoc signatures (one per attachment).</summary>
        public bool StoreDiadocData(string authToken, string id_Message, string id_DiadocMessage, string status, string[] id_DiadocAttachments, string[] id_DiadocSignatures, DateTime[] signatureDates)
        {
            var user = UserOf(authToken);
            var m = Visible(user, id_Message);
            m.id_Diadoc = id_DiadocMessage;
            m.State = status ?? m.State;
            for (int i = 0; i < (id_DiadocAttachments ?? new string[0]).Length && i < m.Attachments.Length; i++)
                m.Attachments[i].id_Diadoc = id_DiadocAttachments[i];
            var signer = new Signer { id_User = user.id_User };
            m.Signatures = (m.Signatures ?? new Signature[0]).Concat((id_DiadocSignatures ?? new string[0]).Select((id, i) =>
                new MessageSignature { Signer = signer, AttachmentNumber = i, id_Diadoc = id, Time = signatureDates != null && i < signatureDates.Length ? signatureDates[i] : DateTime.Now })).ToArray();
            m.DateLastEdit = DateTime.Now;
            storage.Save("messages", m.id_Message, m);
            return true;
        }

        /// <summary>The service document's Diadoc id, and its signers' signatures' Diadoc ids, in every recipient's copy.</summary>
        public bool StoreDiadocDataForServiceDoc(string authToken, string id_ServiceDoc, string id_Diadoc, string[] id_DiadocSignatures, string[] id_Signers)
        {
            UserOf(authToken);
            var copies = storage.All<StoredServiceDoc>("servicedocs").Where(d => d.Doc.id_ServiceDoc == id_ServiceDoc).ToList();
            foreach (var d in copies)
            {
                d.Doc.id_Diadoc = id_Diadoc;
                for (int i = 0; i < (id_Signers ?? new string[0]).Length && i < id_DiadocSignatures.Length; i++)
                    foreach (var sg in (d.Doc.Signatures ?? new Signature[0]).Where(sg => sg.Signer != null && sg.Signer.id_User == id_Signers[i]))
                        sg.id_Diadoc = id_DiadocSignatures[i];
                d.Doc.DateLastEdit = DateTime.Now;
                storage.Save("servicedocs", id_ServiceDoc + "." + d.id_User, d);
            }
            return copies.Count > 0;
        }
    }
}

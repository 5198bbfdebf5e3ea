using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO;

namespace Client
{
    /// <summary>The members of the facade that work on the local database.</summary>
    public static partial class Client
    {
        /// <summary>The current user as the local database holds it.</summary>
        public static IUser GetWhoAmI(IHomeBase home)
        {
            return home.FindDuplicateUser(connection.Permissions.id_User);
        }

        /// <summary>
        /// Signs in with the certificate and brings the user into the local database. When the service
        /// can't be reached, the user whose certificate the database holds works offline. The signed-in
        /// user becomes the current sender.
        /// </summary>
        public static bool Authenticate(IHome home, X509Certificate2 certificate, IWin32Window owner, out IUser user, out bool offlineMode)
        {
            user = null;
            offlineMode = false;
            if (AuthenticateOnline(certificate, owner, ref offlineMode))
            {
                user = Converter.ConvertAndSaveUser(home, connection.GetUserDetails(connection.Permissions.id_User), owner);
                if (user != null)
                    Converter.ConvertAndSaveCertificate(home, certificate, user, false, owner);
            }
            else if (offlineMode)
            {
                ICertificate local = home.FindDuplicateCertificate(certificate);
                user = local == null ? null : local.User;
            }
            if (user != null)
                CurrentSender.Sender = user;
            return user != null;
        }

        /// <summary>Whether the folder already holds the contragent (the same entity, whichever session loaded it).</summary>
        public static bool FolderContainsClient(IEconomicMember client, IList<IEconomicMember> clients)
        {
            return clients != null && clients.Any(c => c.IsTheSameAs(client));
        }

        /// <summary>Whether the folder already holds the letter.</summary>
        public static bool FolderContainsLetter(ILetter letter, IList<ILetter> letters)
        {
            return letters != null && letters.Any(l => l.IsTheSameAs(letter));
        }

        /// <summary>Whether the letter already has the recipient (the same user, or the same group).</summary>
        public static bool RecipientListContainsEm(ILetterRecipient recipient, IList<ILetterRecipient> recipients)
        {
            return recipients != null && recipients.Any(r => recipient.Recipient != null
                ? r.Recipient != null && r.Recipient.IsTheSameAs(recipient.Recipient)
                : r.Recipient == null && r.Group != null && recipient.Group != null && r.Group.IsTheSameAs(recipient.Group));
        }

        /// <summary>Signs the service document with the user's certificate and posts the signature.</summary>
        public static bool SignServiceDoc(IHomeBase home, string id_ServiceDoc, IUser user, IWin32Window owner)
        {
            return SignServiceDoc(home, connection.GetServiceDocDetails(id_ServiceDoc, user.id_User), user, owner);
        }

        public static bool SignServiceDoc(IHomeBase home, NORROTO.Kernel.IServiceDocDetails docDetails, IUser user, IWin32Window owner)
        {
            NORROTO.Kernel.ISignature signature = null;
            return connection.PostSignature(docDetails, ref signature);
        }

        /// <summary>A signed receipt gives the letter of the document the date it was received, once.</summary>
        public static void SetDateIncomingLetter(GALRIRIX.BLL.ITransaction t, IDocument doc, NORROTO.Kernel.IServiceDocDetails docDetails)
        {
            if (doc.Letter == null || doc.Letter.DateIncoming != null || !docDetails.Signed
                || docDetails.ServiceDocType != NORROTO.Kernel.ServiceDocType.Квитанция_о_получении)
                return;
            var signed = docDetails.Signatures == null ? null : docDetails.Signatures.Max(sg => sg.Time);
            doc.Letter.StartEdit(t);
            doc.Letter.DateIncoming = signed ?? docDetails.DateLastEdit;
        }

        /// <summary>
        /// Fetches the contact (a user, a contragent or a user group) from the server again and saves it in the
        /// local base; gives the saved contact.
        /// </summary>
        public static GALRIRIX.Economic.Subjects.ISubject UpdateContact(IHomeBase home, GALRIRIX.Economic.Subjects.ISubject contact, IWin32Window owner = null)
        {
            if (contact is IUser)
                return Converter.ConvertAndSaveUser(home, connection.GetUserDetails(((IUser)contact).id_User), owner);
            if (contact is IEconomicMember)
                return Converter.ConvertAndSaveEconomicMember(home, connection.GetClientDetails(((IEconomicMember)contact).id_Client), owner);
            return SaveGroup(home, ((IGroup)contact).id_Group);
        }

        /// <summary>
        /// The user's local system folders: the letters with their kinds, and the reports with the kinds of the
        /// user's client type (a state agency "a" receives reports, an organization sends them).
        /// </summary>
        public static void UpdateSystemFoldersByClientType(IHomeBase home, IUser user)
        {
            IGroupBase letters = CreateSystemFolder(home, user, NORROTO.Kernel.MessageGroup.id_System_Message, null);
            foreach (string id in NORROTO.Kernel.MessageGroup.PossibleGroupsMessage())
                CreateSystemFolder(home, user, id, letters);
            var own = (user.Client.ClientType == "a" ? NORROTO.Kernel.MessageGroup.PossibleGroupsReportSA()
                : NORROTO.Kernel.MessageGroup.PossibleGroupsReportOrganization()).ToList();
            foreach (string id in NORROTO.Kernel.MessageGroup.PossibleGroupsReportSA().Concat(NORROTO.Kernel.MessageGroup.PossibleGroupsReportOrganization()))
                if (!own.Contains(id))
                    home.CheckAndDeleteAutoLetterGroups(user, id);
            IGroupBase reports = CreateSystemFolder(home, user, NORROTO.Kernel.MessageGroup.id_System_Report, null);
            foreach (string id in own)
                CreateSystemFolder(home, user, id, reports);
        }

        static IGroupBase CreateSystemFolder(IHomeBase home, IUser user, string id_System, IGroupBase parent)
        {
            return home.CheckAndCreateAutoLetterGroups(user, NORROTO.Kernel.MessageGroup.ReadableType(id_System), id_System, parent);
        }

        /// <summary>A protocol posted in reply marks the incoming letter that waited for the user's signature.</summary>
        public static void UpdateReplyTo(IHomeBase home, string id_Message, IUser user)
        {
            if (string.IsNullOrEmpty(id_Message))
                return;
            ILetter letter = home.FindDuplicateLetter(id_Message, true, NORROTO.NHiber.Letter.letterType_Incoming, user);
            if (letter == null || !letter.ToSign)
                return;
            GALRIRIX.BLL.ITransaction t = home.StartTransaction();
            try
            {
                letter.StartEdit(t);
                letter.IsPostProtocol = true;
                letter.IsNewOrUpdated = false;
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                log.Error("UpdateReplyTo " + id_Message, ex);
            }
        }

        /// <summary>The proxy of the settings for the calls to the web service.</summary>
        public static void SetSettingsProxy(ISettings settings)
        {
            if (settings == null || !settings.IsProxyUse)
            {
                connection.SetProxy(null);
                return;
            }
            var proxy = new WebProxy(settings.ProxyServer + (string.IsNullOrEmpty(settings.ProxyPort) ? "" : ":" + settings.ProxyPort), true);
            if (settings.IsProxyAutorization)
                proxy.Credentials = new NetworkCredential(settings.ProxyLogin, settings.ProxyPassword);
            else
                proxy.UseDefaultCredentials = true;
            connection.SetProxy(proxy);
        }
    }
}

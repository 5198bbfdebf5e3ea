/*
 * Turns details fetched from the server through Client.connection into local entities and stores
 * them through an IHomeBase: users, clients (economic members), user groups, client and letter
 * folders, service boxes and contracts, certificates and signatures. The usual path is two steps:
 * a Convert method builds an unsaved object from the server data, then a Save method looks up an
 * existing record by id (a FindDuplicate call), either updates it or adds a new one, commits, and
 * returns the record as held in the home's session. Saving a client can cascade: it prunes local
 * groups and users the server no longer lists, then saves branch addresses, groups and users, and
 * each user save also stores that user's certificates. Most saves run in their own transaction; on
 * failure they roll back, report through AlertError and usually return whatever record existed
 * before. The static Writer and the logger are shared by every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO;
using NORROTO.FO;
using NORROTO.Kernel;
using NORROTO.NHiber;
using NORROTO.NHiber.Util;
using NORROTO.Mock;
using log4net;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects;
using IUser = NORROTO.IUser;
using IGroup = NORROTO.IGroup;
using IGroupBase = NORROTO.IGroupBase;
using IServiceContract = NORROTO.IServiceContract;
using INaturalPerson = NORROTO.INaturalPerson;
using ILegalPerson = NORROTO.ILegalPerson;
using IUserList = NORROTO.Kernel.IUserList;
using IClientList = NORROTO.Kernel.IClientList;
using IGroupList = NORROTO.Kernel.IGroupList;
using ISignatureList = NORROTO.Kernel.ISignatureList;
using ISignature = NORROTO.Kernel.ISignature;
using SignatureList = NORROTO.NHiber.SignatureList;
using Group = NORROTO.NHiber.Group;
using IAddress = NORROTO.Kernel.IAddress;
using User = NORROTO.NHiber.User;
using ICertificate = NORROTO.ICertificate;
using ServiceBox = NORROTO.NHiber.ServiceBox;
using ServiceContract = NORROTO.NHiber.ServiceContract;
using Signature = NORROTO.NHiber.Signature;
using NaturalPerson = NORROTO.Mock.NaturalPerson;
using LegalPerson = NORROTO.Mock.LegalPerson;
using RussianAddress = NORROTO.Mock.RussianAddress;
using AddressUtil = NORROTO.NHiber.Util.AddressUtil;

namespace Client
{
	/// <summary>
	/// All members are static; apart from the logger and the optional Writer the class keeps no
	/// state between calls.
	/// </summary>
	public class Converter
	{
		/// <summary>
		/// Trace lines are written at Error level, with entry lines ending in "{" and exit lines
		/// ending in "}", so nested calls can be followed in the log.
		/// </summary>
		private static ILog log = LogManager.GetLogger( typeof( System.Convert ) );
		/// <summary>
		/// Stays null until the Writer setter is called; while it is null, alerts are only shown
		/// and logged.
		/// </summary>
		private static NORROTOProcessWriter _Writer = null;
		/// <summary>
		/// Write-only: callers can attach a process writer, but nothing outside this class can read
		/// it back.
		/// </summary>
		public static NORROTOProcessWriter Writer
		{
			set{ _Writer = value; }
		}
		/// <summary>
		/// Shows the message in a dialog only when an owner is given, routing a SplashForm owner
		/// through SplashController and any other owner to Alert.Warning. The message then goes to
		/// the Writer if one is set, and is always logged.
		/// </summary>
		private static void AlertWarning( IWin32Window owner, string message )
		{
			if( owner != null )
			{
				if( owner is SplashForm )
					SplashController.AlertWarningSplash( message );
				else
					Alert.Warning( owner, message );
			}
			if( _Writer != null )
				_Writer.WriteLine( message );

			log.Error( message );
		}
		/// <summary>
		/// Same routing as AlertWarning, but it carries the exception. The Writer line joins the
		/// message and ex.Message, for example "text: inner message", so ex must not be null when a
		/// Writer is set.
		/// </summary>
		private static void AlertError( IWin32Window owner, string message, Exception ex )
		{
			if( owner != null )
			{
				if( owner is SplashForm )
					SplashController.AlertErrorSplash( message, ex );
				else
					Alert.Error( owner, message, ex );
			}
			if( _Writer != null )
				_Writer.WriteLine( string.Format( "{0}: {1}", message, ex.Message ) );

			log.Error( message, ex );
		}
		/// <summary>
		/// Builds an unsaved User from server details; nothing is written to the home here. The
		/// caller can pass the owning client em and an explicit group id list, which spares a
		/// server round trip and overrides the details' own group ids.
		/// </summary>
		public static IUser ConvertCorespondendToUser( IUserDetails udetails, IEconomicMember em, string[] id_Groups )
		{
            log.Error("ConvertCorespondendToUser id_User_" + (udetails == null ? "" : udetails.id_User) + " {");

			User client = new User();
			client.id_User = udetails.id_User;
			client.LastName = udetails.LastName;
			client.FirstName = udetails.FirstName;
			client.MiddleName = udetails.MiddleName;
			client.isAdministrator = udetails.isAdministrator;
			client.isBlocked = udetails.isBlocked;
			client.id_Diadoc = udetails.id_Diadoc;
			client.Email = udetails.Email;
			// When em is null, the owner is fetched from the server and converted with
			// isConvertGroup false, so the server's groups are not added to it. The group matching
			// below can then only find groups the new object already holds.
			client.Client = em != null ? em : ConvertCorespondendToEconomicMember( Client.connection.GetClientDetails( udetails.Client.id_Client ), false );
			// A non-null id_Groups argument wins over udetails.id_Groups. For example,
			// ConvertAndSaveUsers passes the group ids from the client's user list entry.
			id_Groups = ( id_Groups == null ? udetails.id_Groups : id_Groups );
			// Each id is matched by id_Group against the owner's Groups, and the first match is
			// added. Ids with no match are skipped, and an id repeated in the array adds the same
			// group twice.
			if( id_Groups != null )
				foreach( string id_Group in id_Groups )
					foreach( IGroup gr in client.Client.Groups )
						if( gr.id_Group == id_Group )
						{
							client.Groups.Add( gr );
							break;
						}
			// The server's last edit time becomes the local synch stamp, so this record counts as
			// current up to that edit.
			client.DateLastSynch = udetails.DateLastEdit;

			log.Error( "ConvertCorespondendToUser }" );

			return client;
		}
		/// <summary>
		/// Upserts a user by id_User. An existing record is overwritten through
		/// UserUtil.CopyFromTo; otherwise a new one is added with the same id. A null em returns
		/// null before any transaction starts.
		/// </summary>
		private static IUser SaveUser( IHomeBase home, IUser em, IGroup group, IEconomicMember client, IWin32Window owner )
		{
			log.Error( "SaveUser id_User_" + (em == null ? "" : em.id_User) + " {" );

			if( em == null )
				return em;

			IUser itemNew = null;

			// The transaction is started before the duplicate lookup, and the lookup runs outside
			// the try block.
			ITransaction t = home.StartTransaction();
			IUser item = home.FindDuplicateUser( em.id_User );
			try
			{
				if( item != null )
				{
					itemNew = item;
					UserUtil.CopyFromTo( em, itemNew );
				}
				else
				{
					itemNew = home.AddUser( t );
					itemNew.id_User = em.id_User;
					UserUtil.CopyFromTo( em, itemNew );
				}
				// A null client leaves whatever client the stored or copied record already has.
				if( client != null )
					itemNew.Client = client;
				// The membership check compares group ids, so a converted group object matches the
				// stored group with the same id, and re-saving a user does not add the membership
				// twice.
				if( group != null && !UserContainsGroup( group, itemNew ) )
					itemNew.AddGroup( home, group );
				itemNew.DateLastSynch = em.DateLastSynch;
				t.Commit();
				// The saved user is returned as the session instance, not the object that was
				// edited.
				return home.GetUserInSession( itemNew );
			}
			catch( Exception ex )
			{
				t.Rollback();
				AlertError( owner, string.Format( "Ошибка при сохранении пользователя \"{0}\" ({1})", em.UserName, em.id_User ), ex );
				// On failure the pre-existing record found above is returned, or null when the
				// user was new, so callers cannot tell a failed update from a successful one by
				// the result.
				return item;
			}
			finally
			{
				log.Error( "SaveUser }" );
			}
		}
		/// <summary>
		/// Matches by id_Group rather than by reference, because the group objects here often come
		/// from different conversions.
		/// </summary>
		private static bool UserContainsGroup( IGroup gr, IUser us )
		{
			foreach( IGroup _gr in us.Groups )
				if( _gr.id_Group == gr.id_Group )
					return true;
			return false;
		}
		/// <summary>
		/// Saves the user linked to em, which must already be stored, and then saves each group
		/// from the converted user's Groups with the saved user added as a member. If SaveUser
		/// returns null, the groups are still saved but get no member.
		/// </summary>
		private static IUser SaveUserWithoutClient( IHomeBase home, IUser us, IEconomicMember em, IWin32Window owner )
		{
			log.Error( "SaveUserWithoutClient id_User_" + (us == null ? "" : us.id_User) + " {" );

			IUser client;
			client = SaveUser( home, us, null, em, owner );
			foreach( IGroup gr in us.Groups )
			{
				// SaveGroup works in its own transaction per group, so one failing group is
				// reported and the rest are still saved.
				SaveGroup( home, gr, client, em, owner );
			}

			log.Error( "SaveUserWithoutClient }" );

			return client;
		}
		/// <summary>
		/// Stores the user's client first, without pruning its groups or users, so the user can
		/// point at a persisted client. If that save returns null, no user is saved and null is
		/// returned.
		/// </summary>
		public static IUser SaveUserWithClient( IHomeBase home, IUser us, IWin32Window owner )
		{
            log.Error("SaveUserWithClient id_User_" + (us == null ? "" : us.id_User) + " {");
			
			IEconomicMember client;
			// The (false, false) flags mean only the client record and its branch addresses are
			// written here.
			client = SaveEconomicMemberWithoutUpdateGroups( home, us.Client, owner );
		
		
			if( client != null )
			{
                IUser letterUser;
                letterUser = SaveUserWithoutClient(home, us, client, owner);

                log.Error( "SaveUserWithClient }" );
                return letterUser;
			}

			log.Error( "SaveUserWithClient client is null }" );
			return null;
		}
		/// <summary>
		/// Returns null for null input. The certificates are saved against the result; none are
		/// saved when it is null because the client save failed.
		/// </summary>
		public static IUser ConvertAndSaveUser( IHomeBase home, IUserDetails userDetail, IWin32Window owner )
		{
            log.Error("ConvertAndSaveUser id_User_" + (userDetail == null ? "" : userDetail.id_User) + " {");

			if( userDetail == null )
				return null;
			IUser clientResult;
			// em and id_Groups are passed as null, so the owner is fetched from the server and the
			// details' own group ids are used.
			IUser tmp = ConvertCorespondendToUser( userDetail, null, null );
			clientResult = SaveUserWithClient( home, tmp, owner );
			// Nothing is stored when the active certificate data is null or empty; in that case
			// the second certificate is skipped as well.
			ConvertAndSaveCertificate( home, userDetail.ActiveCertificateRawData, userDetail.DiadocCertificateRawData, clientResult, owner );

			log.Error( "ConvertAndSaveUser }" );

			// Passed through GetUserInSession again, because the certificate saves ran in later
			// transactions.
			return home.GetUserInSession( clientResult );
		}
		/// <summary>
		/// When em is null the group must be a NORROTO.Kernel.IGroup, since its client id is read
		/// through that cast and fetched from the server.
		/// </summary>
		public static Group ConvertCorespondendToGroup( IUserGroupBase group, IEconomicMember em )
		{
            log.Error("ConvertCorespondendToGroup id_Group_" + (group == null ? "" : group.id_Group) + " {");

			// An unsaved Group; SaveGroup copies its fields onto a stored record.
			Group itemResult = new Group();
			itemResult.GroupName = group.Name;
			itemResult.Note = group.Note;
			itemResult.id_Group = group.id_Group;
			
			// A given em is used as is. ConvertGroups relies on this, converting each group with
			// the member that is being built.
			if( em != null )
				itemResult.Client = em;
			else
			{
				// This cast throws InvalidCastException for a group that is not a
				// NORROTO.Kernel.IGroup.
				string id_Client = ((NORROTO.Kernel.IGroup)group).Client.id_Client;
				IClientDetails cl = Client.connection.GetClientDetails( id_Client );
				// The fetched client is converted without its groups, which avoids converting this
				// group's siblings again.
				itemResult.Client = ConvertCorespondendToEconomicMember( cl, false );
			}
			itemResult.id_ParentGroup = group.id_ParentGroup;
			itemResult.id_ServiceBoxIn = group.id_ServiceBoxIn;
			itemResult.id_ServiceBoxOut = group.id_ServiceBoxOut;

			log.Error( "ConvertCorespondendToGroup }" );

			return itemResult;
		}
		/// <summary>
		/// A client whose EconomicMemberId is Guid.Empty is taken to be not yet stored and is saved
		/// first (without pruning its groups or users). Any other client is used directly. The
		/// group is then saved with no member.
		/// </summary>
		public static IGroup SaveGroup( IHomeBase home, IGroup gr, IWin32Window owner )
		{
            try
            {
                log.Error("SaveGroup id_Group_" + (gr == null ? "" : gr.id_Group) + " {");
			
                IEconomicMember client = (gr.Client.EconomicMemberId != Guid.Empty) ? gr.Client : SaveEconomicMemberWithoutUpdateGroups(home, gr.Client, owner);
			    return SaveGroup( home, gr, null, client, owner );
            }
            finally
            {
                log.Error("SaveGroup }");
            }
		}
		/// <summary>
		/// Upserts a group found by the pair (id_Group, id_ParentGroup). An existing record is
		/// opened with StartEdit before its fields are overwritten. A null gr returns null without
		/// starting a transaction.
		/// </summary>
		private static IGroup SaveGroup( IHomeBase home, IGroup gr, IUser u, IEconomicMember client, IWin32Window owner )
		{
			if( gr == null )
				return gr;
            log.Error("SaveGroup id_Group_" + (gr == null ? "" : gr.id_Group) + " {");
			
			ITransaction t = home.StartTransaction();
            IGroup tmp = home.FindDuplicateGroup(gr.id_Group, gr.id_ParentGroup);
			IGroup trueClientGroup = null;
			try
			{
                if (tmp != null)
                {
                    trueClientGroup = tmp;
                    trueClientGroup.StartEdit(t);
                }
                else
                    trueClientGroup = home.AddGroup(t);
                trueClientGroup.GroupName = gr.GroupName;
                trueClientGroup.Note = gr.Note;
                trueClientGroup.id_Group = gr.id_Group;
                trueClientGroup.id_ParentGroup = gr.id_ParentGroup;
                trueClientGroup.id_ServiceBoxIn = gr.id_ServiceBoxIn;
                trueClientGroup.id_ServiceBoxOut = gr.id_ServiceBoxOut;
                // A null client keeps the stored group's current client.
                if (client != null)
                    trueClientGroup.Client = client;

                // The membership check compares user ids, so re-saving the same user into the
                // group does not add them twice.
                if (u != null && !GroupContainsUser(u, trueClientGroup))
                    trueClientGroup.AddUser(home, u);

                t.Commit();
				return home.GetGroupInSession( trueClientGroup );
			}
			catch( Exception ex )
			{
				t.Rollback();
                AlertError(owner, string.Format("Ошибка при сохранении группы пользователей \"{0}\" ({1})", gr.GroupName, gr.id_Group), ex);
                // On failure the group found before the save is returned, or null when none
                // existed.
                return tmp;
			}
			finally
			{
                log.Error("SaveGroup }");
			}
		}
		/// <summary>
		/// Matches by id_User, for the same reason UserContainsGroup matches by id.
		/// </summary>
		private static bool GroupContainsUser( IUser us, IGroup gr )
		{ 
			foreach( IUser _us in gr.Users )
				if( _us.id_User == us.id_User )
					return true;
			return false;
		}
		/// <summary>
		/// Converts and saves one server group, then pulls every server user in that group and
		/// saves each one with a membership in it, along with their certificates. Users whose
		/// details come back null are skipped. When the group save returns null, no users are
		/// processed and GetGroupInSession(null) is returned.
		/// </summary>
		public static IGroup ConvertAndSaveGroup(IHomeBase home, NORROTO.Kernel.IGroup group, IEconomicMember client, IWin32Window owner)
		{
            log.Error("ConvertAndSaveGroup id_Group_" + (group == null ? "" : group.id_Group) + " {");

			Group gr = ConvertCorespondendToGroup(group, client);
			// Goes through the public SaveGroup, so a client that has not yet been stored is saved
			// before the group.
			IGroup itemNew = SaveGroup(home, (IGroup)gr, owner);
			if( itemNew != null )
			{
				// Users are attached to the stored group's client, not to the object the caller
				// passed.
				client = itemNew.Client;
				// The query is scoped only by id_Group, so every server user in that group is
				// fetched, one details call per user.
				IUserConditions sql = Client.connection.CreateUserConditions();
				sql.id_Group = itemNew.id_Group;
				IUserList list = Client.connection.GetUsers( sql );
				foreach( NORROTO.Kernel.IUser user in list )
				{
					IUserDetails userDetail = Client.connection.GetUserDetails( user.id_User );
					if( userDetail == null )
						continue;
					IUser us = ConvertCorespondendToUser( userDetail, client, null );
					us = SaveUser( home, us, itemNew, client, owner );
					ConvertAndSaveCertificate( home, userDetail.ActiveCertificateRawData, userDetail.DiadocCertificateRawData, us, owner );
				}
			}

			log.Error( "ConvertAndSaveGroup }" );

			return home.GetGroupInSession( itemNew );
		}
		/// <summary>
		/// Maps client details to a new, unsaved member. Type "n" gives a NaturalPerson with
		/// em_type 1, and the client name goes into LastName. Any other Type, including null, gives
		/// a LegalPerson with em_type 2 that also carries KPP and OGRN. Addresses and groups are
		/// added by ConvertCorespondendToEconomicMember, not here.
		/// </summary>
		private static IEconomicMember ConvertToEconomicMember(IClientDetails cl)
		{
            log.Error("ConvertToEconomicMember id_Client_" + (cl == null ? "" : cl.id_Client) + " {");

			IEconomicMember item = null;
			if( cl.Type == "n" )
			{
				item = new NaturalPerson();
				item.em_type = 1;
				((NaturalPerson)item).LastName = cl.Name;
				item.id_Client = cl.id_Client;
				item.INN = cl.Inn;
			}
			else
			{
				item = new LegalPerson();
				item.em_type = 2;
				((LegalPerson)item).Name = cl.Name;
				item.id_Client = cl.id_Client;
				item.INN = cl.Inn;
				item.KPP = cl.Kpp;
				item.OGRN = cl.OGRN;
			}
			// The contact fields, flags and synch stamp below are shared by both kinds of member.
			item.Phone = cl.phone;
			item.Fax = cl.fax;
			item.Email = cl.mail;
			item.Site = cl.site;
			item.Note = cl.Note;
			item.isBlocked = cl.isBlocked;
			item.ClientType = cl.Type;
			item.DateLastSynch = cl.DateLastEdit;

			item.cmdEnabled = cl.cmdEnabled;
			item.diadocEnabled = cl.diadocEnabled;
			item.id_Diadoc = cl.id_Diadoc;
			item.id_FnsParticipant = cl.id_FnsParticipant;

			log.Error( "ConvertToEconomicMember }" );

			return item;
		}
		/// <summary>
		/// Addresses are always converted; groups only when isConvertGroup is true. Each group is
		/// built with this member as its client, so no extra server fetch is needed.
		/// </summary>
		public static IEconomicMember ConvertCorespondendToEconomicMember(IClientDetails cl, bool isConvertGroup)
		{
            log.Error("ConvertCorespondendToEconomicMember id_Client_" + (cl == null ? "" : cl.id_Client) + " {");

			IEconomicMember item = ConvertToEconomicMember( cl );
			ConvertAddresses( item, cl.Addresses );
			if( isConvertGroup )
				ConvertGroups( item, cl.Groups );

			log.Error( "ConvertCorespondendToEconomicMember }" );

			return item;
		}

		/// <summary>
		/// Flags (false, true): stored groups that are no longer listed are pruned and the current
		/// groups are saved, while users are left untouched.
		/// </summary>
		private static IEconomicMember SaveEconomicMemberWithoutUpdateUsers( IHomeBase home, IEconomicMember em, IWin32Window owner )
		{
            try
            {
                log.Error("SaveEconomicMemberWithoutUpdateUsers id_Client_" + (em == null ? "" : em.id_Client) + " {");
                return SaveEconomicMember(home, em, false, true, owner);
            }
            finally
            {
                log.Error("SaveEconomicMemberWithoutUpdateUsers }");
            }
		}
		/// <summary>
		/// Flags (true, true): both groups and users are pruned and refreshed, which is the full
		/// client synchronisation.
		/// </summary>
		public static IEconomicMember SaveEconomicMemberWithUpdateUsers( IHomeBase home, IEconomicMember em, IWin32Window owner )
		{
            try
            {
                log.Error("SaveEconomicMemberWithUpdateUsers id_Client_" + (em == null ? "" : em.id_Client) + " {");
                return SaveEconomicMember(home, em, true, true, owner);
            }
            finally
            {
                log.Error("SaveEconomicMemberWithUpdateUsers {");
            }
		}

		/// <summary>
		/// Flags (false, false): only the member record and its branch addresses are written.
		/// </summary>
		private static IEconomicMember SaveEconomicMemberWithoutUpdateGroups( IHomeBase home, IEconomicMember em, IWin32Window owner )
		{
            try
            {
                log.Error("SaveEconomicMemberWithoutUpdateGroups id_Client_" + (em == null ? "" : em.id_Client) + " {");
                return SaveEconomicMember(home, em, false, false, owner);
            }
            finally
            {
                log.Error("SaveEconomicMemberWithoutUpdateGroups }");
            }
		}
		/// <summary>
		/// Upserts a client found by id_Client. The core record is written in one transaction;
		/// after the commit, branch addresses, groups and users are saved in their own later
		/// transactions. Pruning and the group and user refresh happen only when the client already
		/// existed locally.
		/// </summary>
		private static IEconomicMember SaveEconomicMember( IHomeBase home, IEconomicMember em, bool isUpdateUsers, bool isUpdateGroups, IWin32Window owner )
		{
			log.Error( "SaveEconomicMember id_Client_" + (em == null ? "" : em.id_Client) + " {" );

			IEconomicMember item = null;
			// The session lookup happens inside the transaction; if it returns null, the
			// transaction is rolled back and null is returned.
			ITransaction t = home.StartTransaction();
			// tableClient is em as seen by the home's session. All later copies and checks read
			// from it, except SaveGroups, which reads em.Groups.
			IEconomicMember tableClient = home.GetContactInSession(em);
			if (tableClient == null)
			{
				t.Rollback();
				return tableClient;
			}
			ISubject tmp = home.FindDuplicate( tableClient, tableClient.id_Client );
			try
			{
				if( tmp == null )
				{
					// tableClient.Type is a System.Type. Any type that is not assignable to
					// INaturalPerson becomes a new legal person.
					if( !typeof(INaturalPerson).IsAssignableFrom( tableClient.Type ) )
					{
						IEconomicMember client = home.AddLegalPerson( t );
						item = client;
					}
					else
					{
						item = home.AddNaturalPerson( t );
					}
				}
				else
				{
					item = tmp as IEconomicMember;
					// Only an existing record can hold stale groups or users, so pruning is
					// limited to that branch and runs inside this transaction.
					if( isUpdateGroups )
						DeleteGroups( home, t, tableClient.Groups, item );
					if( isUpdateUsers )
						DeleteUsers( home, t, Client.connection.GetClientDetails( tableClient.id_Client ).Users, item );
				}
				if( typeof(INaturalPerson).IsAssignableFrom( tableClient.Type ) )
				{
					// The type-specific fields are copied onto the session instance of item, and
					// the common fields onto item itself.
					NaturalPersonUtil.CopyFromTo( (GALRIRIX.Economic.Subjects.INaturalPerson)tableClient, (GALRIRIX.Economic.Subjects.INaturalPerson)home.GetContactInSession(item) );
					EconomicMemberUtil.CopyFromTo( tableClient, item );
				}
				else
				{
					LegalPersonUtil.CopyFromTo( (GALRIRIX.Economic.Subjects.ILegalPerson)tableClient, (GALRIRIX.Economic.Subjects.ILegalPerson)home.GetContactInSession(item) );
					EconomicMemberUtil.CopyFromTo( tableClient, item );
				}
				item.DateLastSynch = tableClient.DateLastSynch;
				// DateLastSynchNote takes the local clock, while DateLastSynch keeps the server's
				// edit time.
				item.DateLastSynchNote = DateTime.Now;
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				AlertError( owner, string.Format( "Ошибка при сохранении абонента \"{0}\" ({1})", em.GlobalName, em.id_Client ), ex );
				// On failure the pre-existing record (or null) is returned, and the address, group
				// and user steps below do not run.
				return ( tmp == null ? null : tmp as IEconomicMember );
			}
			finally
			{
				log.Error( "SaveEconomicMember }" );
			}
			// Runs for new and existing clients alike, in its own transaction, so a failure there
			// is reported but does not undo the member save.
			SaveAddressFilial( home, item, tableClient.AddressesFilial( home ), owner );
			// A newly added client gets no group or user saves here, only the record and its
			// branch addresses.
			if( tmp != null )
			{
				if( isUpdateGroups )
					SaveGroups( home, em.Groups, item, owner );
			}
			if( tmp != null )
			{
				if( isUpdateUsers )
					UpdateUsers( home, item, owner );
			}

			return ( IEconomicMember )home.GetContactInSession(item);
		}
		/// <summary>
		/// Only the diadoc and FNS ids are changed, on the given entity; it is returned in the session, or
		/// null with the reason in error.
		/// </summary>
		public static IEconomicMember SaveEconomicMember_DiadocData( IHomeBase home, IEconomicMember em, string id_Diadoc, string id_FnsParticipant, ref string error )
		{
			log.Error( "SaveEconomicMember_DiadocData id_Client_" + (em == null ? "" : em.id_Client) + " {" );

			IEconomicMember item = null;
			ITransaction t = home.StartTransaction();
			try
			{
				// The given entity is edited directly, with no duplicate lookup.
				em.StartEdit( t );
				em.id_Diadoc = id_Diadoc;
				em.id_FnsParticipant = id_FnsParticipant;
				t.Commit();
				item = em;
			}
			catch( Exception ex )
			{
				t.Rollback();
				error = string.Format( "Ошибка при сохранении данных абонента \"{0}\" ({1}) из Диадока", em.GlobalName, em.id_Client );
				// No owner is passed, so no dialog appears; the error reaches only the Writer and
				// the log, and the caller gets the text through error.
				AlertError( null, error, ex );
			}
			finally
			{
				log.Error( "SaveEconomicMember_DiadocData }" );
			}
			return (IEconomicMember)home.GetContactInSession(item);
		}
		/// <summary>
		/// Converts the client together with its groups, then runs the full save with users and
		/// groups refreshed.
		/// </summary>
		public static IEconomicMember ConvertAndSaveEconomicMember(IHomeBase home, IClientDetails cl, IWin32Window owner)
		{
            try
            {
                log.Error("ConvertAndSaveEconomicMember id_Client_" + (cl == null ? "" : cl.id_Client) + " {");
                return SaveEconomicMemberWithUpdateUsers(home, ConvertCorespondendToEconomicMember(cl, true), owner);
            }
            finally
            {
                log.Error("ConvertAndSaveEconomicMember }");
            }
		}
		/// <summary>
		/// Sorts the server addresses by type and branch. Type "l" without an Affiliate becomes
		/// LegalAddress, "p" without an Affiliate becomes PostAddress, and any address with an
		/// Affiliate becomes a branch address whatever its type. An address with an empty Affiliate
		/// and any other type is dropped. A later "l" or "p" replaces an earlier one.
		/// </summary>
		private static void ConvertAddresses(IEconomicMember em, IAddressList alist)
		{
			log.Error( "ConvertAddresses id_Client_" + (em == null ? "" : em.id_Client) + " {" );

			foreach (IAddress addr in alist)
			{
				if( addr.Type == "l" && string.IsNullOrEmpty( addr.Affiliate ) )
				{
					em.LegalAddress = ConvertAddress( addr, em.id_Client );
					((IAddressType)em.LegalAddress).addressType = RussianAddress.address_type_Legal;
				}
				else if( addr.Type == "p" && string.IsNullOrEmpty( addr.Affiliate ) )
				{
					em.PostAddress = ConvertAddress( addr, em.id_Client );
					((IAddressType)em.PostAddress).addressType = RussianAddress.address_type_Post;
				}
				else if( !string.IsNullOrEmpty( addr.Affiliate ) )
				{
					IRussianAddress baseaddr = ConvertAddress( addr, em.id_Client );
					((IAddressType)baseaddr).addressType = RussianAddress.address_type_Filial;
					// Anything that is not an ILegalPerson is cast to NaturalPerson, so em must be
					// one of the two types built by ConvertToEconomicMember.
					if( em is ILegalPerson )
						((LegalPerson)em).AddAddressesFilial( baseaddr );
					else
						((NaturalPerson)em).AddAddressesFilial( baseaddr );
				}
			}

			log.Error( "ConvertAddresses }" );
		}
		/// <summary>
		/// A null addr yields an empty RussianAddress with no id. Field names differ between the
		/// two sides: Affiliate goes to Filial, ZipIndex to ZipCode and AddressText to AddressLine.
		/// </summary>
		private static IRussianAddress ConvertAddress(IAddress addr, string id_Client)
		{
			log.Error( "ConvertAddress id_Client_" + id_Client + " {" );

			RussianAddress ra = new RussianAddress();

			if( addr != null )
			{
				ra.id_Address = addr.id_Address;
				ra.id_Client = id_Client;
				ra.Filial = addr.Affiliate;
				ra.Country = addr.Country;
				ra.Province = addr.Province;
				ra.Area = addr.Area;
				ra.City = addr.City;
				ra.Locality = addr.Locality;
				ra.Street = addr.Street;
				ra.HouseNumber = addr.HouseNumber;
				ra.HousingNumber = addr.HousingNumber;
				ra.FlatNumber = addr.FlatNumber;
				ra.ZipCode = addr.ZipIndex;
				ra.AddressLine = addr.AddressText;
			}

			log.Error( "ConvertAddress }" );

			return ra;
		}
		/// <summary>
		/// Makes the stored branch addresses match the given list in one transaction, keyed by
		/// id_Address. For example, stored {A, B} and incoming {B, C} gives B updated, C added and
		/// A deleted.
		/// </summary>
		private static void SaveAddressFilial(IHomeBase home, IEconomicMember em, IList addresses, IWin32Window owner)
		{
			log.Error( "SaveAddressFilial id_Client_" + (em == null ? "" : em.id_Client) + " {" );

			// The stored list is read before the transaction starts, and both loops below work on
			// that snapshot.
			IList addressesDB = em.AddressesFilial( home );
			ITransaction t = home.StartTransaction();
			try
			{
				log.Error( "add new address filial {" );
				
				foreach (IRussianAddress addrFilial in addresses)
				{
					// isFound stays true only when no stored address has the same id, and in that
					// case a new address is added.
					bool isFound = true;
					foreach (IRussianAddress addrBase in addressesDB)
					{
						if( addrBase.id_Address == addrFilial.id_Address )
						{
							addrBase.StartEdit(t);
							AddressUtil.CopyFromTo( addrFilial, addrBase );
							isFound = false;
							break;
						}
					}
					if( isFound )
					{
						IRussianAddress item = home.AddAddress( t );
						AddressUtil.CopyFromTo( addrFilial, item );
					}
				}
				log.Error( "add new address filial }" );

				log.Error( "delete old address filial {" );
				
				// Deletion runs after the add and update pass, and only considers addresses that
				// were stored before this call.
				foreach( IRussianAddress addrBase in addressesDB )
				{
					bool isDelete = true;
					foreach( IRussianAddress addrFilial in addresses )
					{
						if( addrBase.id_Address == addrFilial.id_Address )
						{
							isDelete = false;
							break;
						}
					}
					if( isDelete )
						addrBase.Delete(t);
				}
				log.Error( "delete old address filial }" );

				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				// A failure rolls back every add, edit and delete of this call together.
				AlertError( owner, string.Format( "Ошибка при сохранении адреса филиала абонента \"{0}\" ({1})", em.GlobalName, em.id_Client ), ex );
			}
			finally
			{
				log.Error( "SaveAddressFilial }" );
			}
		}
		private static void ConvertGroups(IEconomicMember em, IGroupBaseList glist)
		{
			log.Error( "ConvertGroups {" );

			// A null list returns before the closing log line, leaving the member's groups
			// unchanged.
			if( glist == null )
				return;
			foreach (IUserGroupBase gr in glist)
				em.Groups.Add( ConvertCorespondendToGroup( gr, em ) );
			
			log.Error( "ConvertGroups }" );
		}
		/// <summary>
		/// Saves each group without a member; a failing group is reported and the loop moves on to
		/// the next.
		/// </summary>
		private static void SaveGroups(IHomeBase home, IList<IGroup> glist, IEconomicMember client, IWin32Window owner)
		{
			log.Error( "SaveGroups {" );

			foreach (IGroup gr in glist)
			{
				SaveGroup( home, gr, null, client, owner );
			}

			log.Error( "SaveGroups }" );
		}
		/// <summary>
		/// For each entry in the client's user list, fetches full details (skipping nulls),
		/// converts them with the session client and the entry's own group ids, saves the user and
		/// the user's groups, then stores the user's certificates.
		/// </summary>
		public static void ConvertAndSaveUsers(IHomeBase home, IUserClientList ulist, IEconomicMember client, IWin32Window owner)
		{
			log.Error( "ConvertAndSaveUsers {" );

			foreach( IUserClientDetails us in ulist )
			{
				IUserDetails item = Client.connection.GetUserDetails(us.id_User);
				if( item == null )
					continue;
				// The group ids come from the list entry, not from the user details.
				IUser user = ConvertCorespondendToUser( item, home.GetContactInSession( client ), us.id_Groups );
				user = SaveUserWithoutClient(home, user, client, owner);
				ConvertAndSaveCertificate( home, item.ActiveCertificateRawData, item.DiadocCertificateRawData, user, owner );
			}

			log.Error( "ConvertAndSaveUsers }" );
		}
		/// <summary>
		/// Refreshes every user the local client already has from the server. Users whose details
		/// come back null are left as they are; they are not removed here.
		/// </summary>
		private static void UpdateUsers(IHomeBase home, IEconomicMember em, IWin32Window owner)
		{
			log.Error( "UpdateUsers {" );

			foreach( IUser us in em.Users )
			{
				IUserDetails item = Client.connection.GetUserDetails( us.id_User );
				if( item != null )
				{
					log.Error( "UpdateUser id_User_" + us.id_User + " {" );
					
					IUser tmp = ConvertCorespondendToUser( item, home.GetContactInSession( em ), null );
					tmp = SaveUserWithoutClient( home, tmp, em, owner );
					ConvertAndSaveCertificate( home, item.ActiveCertificateRawData, item.DiadocCertificateRawData, tmp, owner );
					log.Error( "UpdateUser id_User_" + us.id_User + " }" );
				}
			}

			log.Error( "UpdateUsers }" );
		}
		/// <summary>
		/// Deletes, inside the caller's transaction and without committing, each local user of em
		/// whose id is missing from ulist. A null ulist deletes nothing.
		/// </summary>
		private static void DeleteUsers( IHomeBase home, ITransaction t, IUserClientList ulist, IEconomicMember em )
		{
			log.Error( "DeleteUsers {" );

			if( ulist == null )
				return;

			foreach( IUser us in em.Users )
			{
				// isDelete becomes true when the user is still listed, and in that case the user
				// is kept.
				bool isDelete = false;
				foreach( IUserClientDetails usitem in ulist )
				{
					if( usitem.id_User == us.id_User )
					{
						isDelete = true;
						break;
					}
				}
				if( !isDelete )
				{
					// Letter recipients, certificates, group memberships, client folders and
					// letter folders are removed before the user row itself.
					IList list = home.GetLetterRecipientByContr( ((IUserProxy)us).UserId );
					foreach( ILetterRecipient lr in list )
						lr.Delete(t);
					
					IList listCert = home.GetUserCertificates( us );
					foreach( ICertificate cert in listCert )
						cert.Delete( t );
					
					foreach( IGroup gr in us.Groups )
						gr.DeleteUser( home, us );
					
					foreach (IClientGroup cg in us.ClientGroups)
						cg.Delete( t );
					foreach (ILetterGroup lg in us.LetterGroups)
						lg.Delete( t );

					log.Error( "delete id_User_" + us.id_User );

					us.Delete( t );
				}
			}

			log.Error( "DeleteUsers }" );
		}
		/// <summary>
		/// Deletes, inside the caller's transaction, each group of the client whose id is missing
		/// from glist, after deleting the letter recipients tied to that group. A null glist
		/// deletes nothing.
		/// </summary>
		private static void DeleteGroups(IHomeBase home, ITransaction t, IList<IGroup> glist, IEconomicMember client)
		{
			log.Error( "DeleteGroups {" );

			if( glist == null )
				return;

			foreach (IGroup gr in client.Groups)
			{
				bool isDelete = false;
				foreach( IGroup item in glist )
				{
					if( item.id_Group == gr.id_Group )
					{
						isDelete = true;
						break;
					}
				}
				if( !isDelete )
				{
					IList list = home.GetLetterRecipientByGroup( ((IGroupProxy)gr).GroupId );
					foreach( ILetterRecipient lr in list )
						lr.Delete(t);
					// Called with a null user before the group itself is deleted.
					gr.DeleteUser( home, null );

					log.Error( "delete id_Group_" + gr.id_Group);

					gr.Delete( t );
				}
			}

			log.Error( "DeleteGroups }" );
		}
		
		/// <summary>
		/// Pages through the folder's clients 10 at a time, saving each one in full (with users and
		/// groups) and appending it to gr.Clients. Offset grows by one per client received.
		/// </summary>
		private static void ConvertAndSaveClientsInFolder( IHomeBase home, IClientGroup gr, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveClientsInFolder id_Group_" + gr.id_Group + " \"" + gr.GroupName + "\" {" );
			
			IClientList listClientDetails = null;
			int count;
			int Offset = 0;
			do
			{
				listClientDetails = Client.connection.GetContragentInFolderCount(gr.id_Group, Offset, 10, out count);
				foreach( IClient client in listClientDetails )
				{
					IClientDetails clientDetails = Client.connection.GetClientDetails(client.id_Client);
					IEconomicMember clientConv = Converter.ConvertAndSaveEconomicMember(home, clientDetails, owner);
					gr.Clients.Add(clientConv);
					Offset++;
				}
			}
			while(( listClientDetails != null ) && listClientDetails.Count == 10);

			log.Error( "ConvertAndSaveClientsInFolder }" );
		}
		/// <summary>
		/// Builds the folder for userWhoAmI from the server group, then upserts it.
		/// </summary>
		public static IClientGroup ConvertAndSaveClientGroup( IHomeBase home, IContragentGroup group, IUser userWhoAmI, IWin32Window owner )
		{
            try
            {
                log.Error("ConvertAndSaveClientGroup id_Group_" + group.id_Group + " \"" + group.Name + "\" {");
                IClientGroup gr = ConvertGroupToClientGroup(group, userWhoAmI);
                return SaveClientGroup(home, gr, userWhoAmI, owner);
            }
            finally
            {
                log.Error("ConvertAndSaveClientGroup }");
            }
		}
		private static ClientGroup ConvertGroupToClientGroup( NORROTO.Kernel.IContragentGroup group, IUser userWhoAmI )
		{
			log.Error( "ConvertGroupToClientGroup id_Group_" + group.id_Group + " \"" + group.Name + "\" {" );

			ClientGroup itemResult = new ClientGroup();
			itemResult.GroupName = group.Name;
			itemResult.Note = group.Note;
			itemResult.id_Group = group.id_Group;
			itemResult.id_ParentGroup = group.id_ParentGroup;
			itemResult.id_System = group.id_System;
			
			// The server's custom conditions are converted into the new folder object.
			ConvertCustomFilter.ConvertClientCustomFilter(group.CustomConditions, itemResult);

			log.Error( "ConvertGroupToClientGroup }" );

			return itemResult;
		}
		/// <summary>
		/// Upserts a client folder owned by userWhoAmI. A folder with a non-empty id_System is
		/// matched on that id alone; any other folder is matched on (id_Group, id_ParentGroup). A
		/// null gr returns null.
		/// </summary>
		private static IClientGroup SaveClientGroup( IHomeBase home, IClientGroup gr, IUser userWhoAmI, IWin32Window owner )
		{
			if( gr == null )
				return gr;
			log.Error( "SaveClientGroup id_Group_" + gr.id_Group + " \"" + gr.GroupName + "\" {" );			
			
			IClientGroup itemNew = null;
			
			ITransaction t = home.StartTransaction();
			IClientGroup tmpClientGroup = !string.IsNullOrEmpty( gr.id_System )
				? home.FindDuplicateClientGroup( gr.id_System, userWhoAmI )
				: home.FindDuplicateClientGroup( gr.id_Group, gr.id_ParentGroup, userWhoAmI );
			try
			{
				if( tmpClientGroup != null)
					itemNew = tmpClientGroup;
				else
					itemNew = home.AddClientGroup(t);
				itemNew.GroupName = gr.GroupName;
				itemNew.Note = gr.Note;
				itemNew.id_Group = gr.id_Group;
				itemNew.id_ParentGroup = gr.id_ParentGroup;
				itemNew.id_System = gr.id_System;
				// Ownership always moves to userWhoAmI, even on an existing folder.
				itemNew.User = userWhoAmI;
				itemNew.FilterXml = gr.FilterXml;
				t.Commit();
				return home.GetFolderInSession((IGroupBase)itemNew) as IClientGroup;
			}
			catch( Exception ex )
			{
				t.Rollback();
				AlertError( owner, string.Format( "Ошибка при сохранении папки абонентов \"{0}\" ({1})", gr.GroupName, gr.id_Group ), ex );
				// On failure the folder found before the save is returned, or null when none
				// existed.
				return tmpClientGroup;
			}
			finally
			{
				log.Error( "SaveClientGroup {" );
			}
		}
		
		/// <summary>
		/// Builds the letter folder for userWhoAmI from the server group, then upserts it.
		/// </summary>
		public static ILetterGroup ConvertAndSaveLetterGroup( IHomeBase home, IMessageGroup group, IUser userWhoAmI, IWin32Window owner )
		{
            try
            {
                log.Error("ConvertAndSaveLetterGroup id_Group_" + group.id_Group + " \"" + group.Name + "\" {");
                ILetterGroup gr = ConvertGroupToLetterGroup(group, userWhoAmI);
                return SaveLetterGroup(home, gr, userWhoAmI, owner);
            }
            finally
            {
                log.Error("ConvertAndSaveLetterGroup }");
            }
		}
		private static NORROTO.NHiber.LetterGroup ConvertGroupToLetterGroup( NORROTO.Kernel.IMessageGroup group, IUser userWhoAmI )
		{
            log.Error("ConvertGroupToLetterGroup id_Group_" + group.id_Group + " \"" + group.Name + "\" {");

			// The system ids that mark a folder as local: "l", "q" and the id lists that
			// MessageGroup exposes.
			List<string> groups = new List<string>();
			groups.Add( "l" );
			groups.Add( "q" );
			groups.AddRange( MessageGroup.PossibleGroupsMessage() );
			groups.AddRange( MessageGroup.PossibleGroupsReportOrganization() );
			groups.AddRange( MessageGroup.PossibleGroupsReportSA() );

			LetterGroup itemResult = new LetterGroup();
			itemResult.GroupName = group.Name;
			itemResult.Note = group.Note;
			itemResult.id_Group = group.id_Group;
			itemResult.id_ParentGroup = group.id_ParentGroup;
			itemResult.id_System = group.id_System;
			itemResult.GroupIndex = LetterGroup.GetGroupIndex(group.id_System);
			// isLocalGroup is true only when the folder's id_System is in the list above. A folder
			// without a system id is local only if that list happens to contain null.
			itemResult.isLocalGroup = groups.Contains( group.id_System );
			
			ConvertCustomFilter.ConvertLetterCustomFilter(group.CustomConditions, itemResult);

			log.Error( "ConvertGroupToLetterGroup }" );

			return itemResult;
		}
		/// <summary>
		/// Upserts a letter folder owned by userWhoAmI, using the same lookup rule as
		/// SaveClientGroup except that id_System is matched together with the user's UserId. The
		/// parent folder is resolved first so that ParentGroup can be linked as well as
		/// id_ParentGroup.
		/// </summary>
		private static ILetterGroup SaveLetterGroup( IHomeBase home, ILetterGroup gr, IUser userWhoAmI, IWin32Window owner )
		{
			if( gr == null )
				return gr;
            log.Error("SaveLetterGroup id_Group_" + (gr == null ? "" : gr.id_Group) + " \"" + gr.GroupName + "\" {");

			ILetterGroup itemNew = null;

			ITransaction t = home.StartTransaction();
			ILetterGroup tmpLetterGroup = !string.IsNullOrEmpty( gr.id_System )
				? home.FindDuplicateLetterGroup( gr.id_System, ((IUserProxy)userWhoAmI).UserId )
				: home.FindDuplicateLetterGroup( gr.id_Group, gr.id_ParentGroup, userWhoAmI );
			// The parent is looked up by its id before the transaction; when there is no parent
			// id, ParentGroup becomes null.
			ILetterGroup parentGroup = string.IsNullOrEmpty( gr.id_ParentGroup ) ? null : home.FindDuplicateLetterGroup( gr.id_ParentGroup, "", userWhoAmI );

			try
			{

				if( tmpLetterGroup != null)
					itemNew = tmpLetterGroup;
				else
					itemNew = home.AddLetterGroup(t);

				itemNew.GroupName = gr.GroupName;
				itemNew.Note = gr.Note;
				itemNew.id_Group = gr.id_Group;
				itemNew.id_ParentGroup = gr.id_ParentGroup;
				itemNew.id_System = gr.id_System;
				itemNew.isLocalGroup = gr.isLocalGroup;
				itemNew.User = userWhoAmI;
				itemNew.FilterXml = gr.FilterXml;
				itemNew.ParentGroup = parentGroup;
				itemNew.GroupIndex = gr.GroupIndex;
				t.Commit();
				return home.GetFolderInSession((IGroupBase)itemNew) as ILetterGroup;
			}
			catch( Exception ex )
			{
				t.Rollback();
				AlertError( owner, string.Format( "Ошибка при сохранении папки сообщений \"{0}\" ({1})", gr.GroupName, gr.id_Group ), ex );
				return tmpLetterGroup;
			}
			finally
			{
				log.Error( "SaveLetterGroup }" );
			}
		}
		/// <summary>
		/// Returns true when no entry in listGroup has the same id_Group, so an empty list reports
		/// every folder as deleted.
		/// </summary>
		public static bool FolderWasDeleted(IGroupBase group, IList<IGroupBase> listGroup)
		{
			foreach(IGroupBase item in listGroup)
			{
				if (group.id_Group == item.id_Group)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Stores the active certificate (isForDiadoc false) and then the second one (isForDiadoc
		/// true). A null user or null or empty active data returns before anything is stored, and
		/// before the closing log line.
		/// </summary>
		public static void ConvertAndSaveCertificate( IHomeBase home, byte[] active_rawdata, byte[] diadoc_rawdata, IUser user, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveCertificate active and diadoc {" );
			if( user == null || active_rawdata == null || active_rawdata.Length == 0 )
				return;

			ConvertAndSaveCertificate( home, active_rawdata, user, false, owner );
			ConvertAndSaveCertificate( home, diadoc_rawdata, user, true, owner );

			log.Error( "ConvertAndSaveCertificate active and diadoc }" );
		}
		/// <summary>
		/// Null raw data is ignored. Bytes that X509Certificate2 cannot parse throw inside the try
		/// and are reported instead of propagating.
		/// </summary>
		private static void ConvertAndSaveCertificate( IHomeBase home, byte[] rawdata, IUser user, bool isForDiadoc, IWin32Window owner )
		{
			try
			{
				log.Error( "ConvertAndSaveCertificate {" );
				if( rawdata != null )
				{
					X509Certificate2 cert = new X509Certificate2( rawdata );
					if( cert != null )
						ConvertAndSaveCertificate( home, cert, user, isForDiadoc, owner );
				}
			}
			catch( Exception ex )
			{
				string mes = string.Format( "Ошибка при сохранении сертификата пользователя \"{0}\" ({1}){2}",
					user.UserName, user.id_User, (isForDiadoc ? " для Диадок" : string.Empty) );
				AlertError( owner, mes, ex );
			}
			finally
			{
				log.Error( "ConvertAndSaveCertificate }" );
			}
		}
		/// <summary>
		/// Upserts one certificate for user. An existing record returned by
		/// FindDuplicateCertificate is reused and reassigned to this user and this user's client,
		/// so a certificate seen under a second user moves to that user.
		/// </summary>
		public static void ConvertAndSaveCertificate( IHomeBase home, X509Certificate2 cert, IUser user, bool isForDiadoc, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveCertificate {" );

			ICertificate itemNew = null;
			if( user == null )
				return;
			ICertificate cur = home.FindDuplicateCertificate( cert );
			
			ITransaction t = home.StartTransaction();
			try
			{
				if( cur == null )
					itemNew = home.AddCertificate( t );
				else
					itemNew = cur;

				itemNew.User = user;
				itemNew.Client = user.Client;

				// The body is stored as Base64 of the DER bytes, and the thumbprint is taken from
				// the parsed certificate.
				itemNew.Body = System.Convert.ToBase64String( cert.RawData );
				itemNew.Thumbprint = cert.Thumbprint;
				// Every certificate saved here is marked active; the flag is never cleared by this
				// method.
				itemNew.isActive = true;
				itemNew.isForDiadoc = isForDiadoc;
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				string mes = string.Format( "Ошибка при сохранении сертификата пользователя \"{0}\" ({1}){2}",
					user.UserName, user.id_User, (isForDiadoc ? " для Диадок" : string.Empty) );
				AlertError( owner, mes, ex );
			}
			finally
			{
				log.Error( "ConvertAndSaveCertificate }" );
			}
		}

		/// <summary>
		/// Builds an unsaved ServiceBox whose owner is fetched from the server by service.id_Client
		/// and converted without groups.
		/// </summary>
		public static IServiceBox ConvertServiceToServiceBox( NORROTO.Kernel.IServiceDetails service )
		{
			log.Error( "ConvertServiceToServiceBox id_Service_" + (service == null ? "" : service.id_Service) + " {" );

			ServiceBox itemResult = new ServiceBox();
			itemResult.Client = ConvertCorespondendToEconomicMember( Client.connection.GetClientDetails( service.id_Client ), false );
			itemResult.Name = service.Name;
			itemResult.Description = service.Note;
			itemResult.id_Reaction = service.id_Reaction;
			itemResult.id_ServiceBox = service.id_Service;
			itemResult.isBlocked = service.isBlocked;

			log.Error( "ConvertServiceToServiceBox }" );

			return itemResult;
		}
		/// <summary>
		/// Two phases. First, for every service it saves the server groups whose in-box or out-box
		/// is that service, each with its users, under client. Then, in one transaction, it deletes
		/// the client's stored boxes that are no longer listed and upserts each listed box. A
		/// failure in the second phase rolls back every box change together.
		/// </summary>
		public static void ConvertAndSaveServiceBoxes( IHomeBase home, IEconomicMember client, IServiceList serviceList, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveServiceBoxes {" );

			foreach( IService service in serviceList )
			{
				// проверка на существование групп, соответствующих сервисам
				List<NORROTO.Kernel.IGroup> groups = new List<NORROTO.Kernel.IGroup>();
				IGroupConditions sqlIn = Client.connection.CreateGroupConditions();

				sqlIn.id_ServiceBoxIn = service.id_Service;
				sqlIn.id_Client = service.id_Client;
				groups.AddRange( Client.connection.GetGroups( sqlIn ) );

				// The same conditions object is reused, so the in-box filter must be cleared
				// before the out-box query. A group that matches both queries is converted and
				// saved twice, and the second save finds the first.
				sqlIn.id_ServiceBoxIn = null;
				sqlIn.id_ServiceBoxOut = service.id_Service;
				groups.AddRange( Client.connection.GetGroups( sqlIn ) );

				for( int i = 0; i < groups.Count; i++ )
					ConvertAndSaveGroup( home, groups[i], client, owner );
			}


			IList<IServiceBox> serviceBoxes = new List<IServiceBox>();
			ITransaction t = home.StartTransaction();
			try
			{
				// Stale boxes are removed before the listed ones are upserted, all in transaction
				// t.
				DeleteOldServiceBox( t, client.id_Client, serviceList );
				foreach( IService sr in serviceList )
				{
					IServiceDetails service = Client.connection.GetServiceDetails( sr.id_Service );
					IServiceBox serviceBox = ConvertAndSaveServiceBox( home, client, t, service );
					serviceBoxes.Add( serviceBox );
				}
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				string mes = string.Format( "Ошибка при сохранении сервисов для абонента \"{0}\" ({1})", client.GlobalName, client.id_Client );
				AlertError( owner, mes, ex );
			}

			log.Error( "ConvertAndSaveServiceBoxes }" );
		}

		/// <summary>
		/// Works inside the caller's transaction and does not commit. A new box gets client and the
		/// service id; an existing box is opened with StartEdit and keeps its current client.
		/// </summary>
		public static IServiceBox ConvertAndSaveServiceBox( IHomeBase home, IEconomicMember client, ITransaction t, NORROTO.Kernel.IServiceDetails sr )
		{
			log.Error( "ConvertAndSaveServiceBox id_Service_" + (sr == null ? "" : sr.id_Service) + " {" );
			
			IServiceBox item = home.FindDuplicateServiceBox(sr.id_Service);
			if (item == null)
			{
				item = home.AddServiceBox (t);
				item.Client = client;
				item.id_ServiceBox = sr.id_Service; 
			}
			else
			{
				item.StartEdit(t);
			}
			item.Description = sr.Note;
			item.id_Reaction = sr.id_Reaction;
			item.Name = sr.Name;
			item.isBlocked = sr.isBlocked;
			item.FormName = sr.FormName;
			item.IsExistReport = sr.isExistReport;

			log.Error( "ConvertAndSaveServiceBox }" );
			return item;
		}
		/// <summary>
		/// Deletes, in the caller's transaction, each stored box of the client whose id is missing
		/// from serviceList, after deleting its contracts. An empty serviceList deletes every box
		/// of the client.
		/// </summary>
		private static void DeleteOldServiceBox( ITransaction t, string id_Client, NORROTO.Kernel.IServiceList serviceList )
		{
			log.Error( "DeleteOldServiceBox {" );

			IList list = ServiceBoxFO.GetServiceBox( id_Client );
			foreach( IServiceBox serv in list )
			{
				bool isDelete = true;
				foreach( IService service in serviceList )
					if( service.id_Service == serv.id_ServiceBox )
					{
						isDelete = false;
						break;
					}
				if( isDelete )
				{
					IList serviceContracts = ServiceContractFO.GetServiceContractsByServiceBox( serv.id_ServiceBox );
					foreach( IServiceContract sc in serviceContracts )
						sc.Delete( t );

					log.Error( "delete id_ServiceBox_" + serv.id_ServiceBox );

					serv.Delete( t );
				}
			}

			log.Error( "DeleteOldServiceBox }" );
		}

		/// <summary>
		/// Prunes the stored contracts first, then applies each server contract. Id "l" sets the
		/// client's cmdEnabled fields, id "d" sets its diadocEnabled fields, and any other id is
		/// saved as a full service contract. Each step commits on its own.
		/// </summary>
		public static void ConvertAndSaveActiveServiceBox( IHomeBase home, IEconomicMember client, IServiceContracts serviceList, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveActiveServiceBox {" );

			DeleteOldServiceContract( home, client.id_Client, serviceList, owner );
			foreach( NORROTO.Kernel.IServiceContract sr in serviceList )
			{
				switch (sr.id_Service)
				{
				case "l":
					SaveActiveServiceBoxToPostSimpleMessage( home, client, sr.isBlocked, sr.DateStart, sr.DateFinish, owner );
					break;
				case "d":
					SaveActiveServiceBoxToPostDiadocMessage( home, client, sr.isBlocked, sr.DateStart, sr.DateFinish, owner );
					break;
				default:
					ConvertAndSaveActiveServiceBoxWithSA( home, sr, client, owner );
					break;
				}
			}

			log.Error( "ConvertAndSaveActiveServiceBox }" );
		}

		/// <summary>
		/// The same three-way dispatch as ConvertAndSaveActiveServiceBox, but keyed on an
		/// already-built contract's ServiceBox.id_ServiceBox, so contract and contract.ServiceBox
		/// must not be null.
		/// </summary>
		public static void SaveServiceContract( IHomeBase home, IEconomicMember client, IServiceContract contract, IWin32Window owner )
		{
			log.Error( "SaveServiceContract id_Service_" + (contract == null || contract.ServiceBox == null ? "" : contract.ServiceBox.id_ServiceBox) + " id_Client_" + (client == null ? "" : client.id_Client) + " {" );

			switch (contract.ServiceBox.id_ServiceBox)
			{
			case "l":
				SaveActiveServiceBoxToPostSimpleMessage( home, client, contract.isBlocked,  contract.DateStart, contract.DateFinish, owner );
				break;
			case "d":
				// сервис подачи в Диадок
				SaveActiveServiceBoxToPostDiadocMessage( home, client, contract.isBlocked, contract.DateStart, contract.DateFinish, owner );
				break;
			default:
				// сервисы электронного документооборота
				SaveServiceContract( home, contract, client, owner );
				break;
			}

			log.Error( "SaveServiceContract }" );
		}

		/// <summary>
		/// Edits the client directly inside its own transaction. A blocked contract gives
		/// cmdEnabled false, and either date may be null.
		/// </summary>
		private static void SaveActiveServiceBoxToPostSimpleMessage( IHomeBase home, IEconomicMember client, bool isBlocked, DateTime? DateStart, DateTime? DateFinish, IWin32Window owner )
		{
			log.Error( "SaveActiveServiceBoxToPostSimpleMessage {" );

			ITransaction t = home.StartTransaction();
			try
			{
				client.StartEdit( t );
				client.cmdEnabled = !isBlocked;
				client.cmdEnabledFrom = DateStart;
				client.cmdEnabledTill = DateFinish;
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				string mes = string.Format( "Ошибка при сохранении подключенного сервиса l для абонента \"{0}\" ({1})", client.GlobalName, client.id_Client );
				AlertError( owner, mes, ex );
			}

			log.Error( "SaveActiveServiceBoxToPostSimpleMessage }" );
		}
		/// <summary>
		/// Same as the method above, but it writes the diadocEnabled fields.
		/// </summary>
		private static void SaveActiveServiceBoxToPostDiadocMessage( IHomeBase home, IEconomicMember client, bool isBlocked, DateTime? DateStart, DateTime? DateFinish, IWin32Window owner )
		{
			log.Error( "SaveActiveServiceBoxToPostDiadocMessage {" );

			ITransaction t = home.StartTransaction();
			try
			{
				client.StartEdit( t );
				client.diadocEnabled = !isBlocked;
				client.diadocEnabledFrom = DateStart;
				client.diadocEnabledTill = DateFinish;
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				string mes = string.Format( "Ошибка при сохранении подключенного сервиса d для абонента \"{0}\" ({1})", client.GlobalName, client.id_Client );
				AlertError( owner, mes, ex );
			}

			log.Error( "SaveActiveServiceBoxToPostDiadocMessage }" );
		}

		/// <summary>
		/// Saves the server groups whose out-box is this service for the client, then builds an
		/// unsaved contract and box from the server service and hands them to SaveServiceContract.
		/// Any exception is reported; there is no transaction to roll back at this level.
		/// </summary>
		private static void ConvertAndSaveActiveServiceBoxWithSA( IHomeBase home, NORROTO.Kernel.IServiceContract contract, IEconomicMember client, IWin32Window owner )
		{
			log.Error( "ConvertAndSaveActiveServiceBoxWithSA id_Service_" + (contract == null ? "" : contract.id_Service) + " id_Client_" + (client == null ? "" : client.id_Client) + " {" );

			try
			{
				// проверка на существование групп, соответствующих сервисам
				List<NORROTO.Kernel.IGroup> groups = new List<NORROTO.Kernel.IGroup>();
				IGroupConditions sqlOut = Client.connection.CreateGroupConditions();
				sqlOut.id_Client = client.id_Client;
				sqlOut.id_ServiceBoxOut = contract.id_Service;
				groups.AddRange( Client.connection.GetGroups( sqlOut ) );

				for( int i = 0; i < groups.Count; i++ )
					ConvertAndSaveGroup( home, groups[i], client, owner );

				IServiceDetails service = Client.connection.GetServiceDetails( contract.id_Service );
				ServiceContract sc = new ServiceContract();
				ServiceBox sb = new ServiceBox();
				// The box owner is built with ConvertToEconomicMember only, so it carries no
				// addresses or groups.
				sb.Client = ConvertToEconomicMember( Client.connection.GetClientDetails( service.id_Client ) );
				sb.Name = service.Name;
				sb.Description = service.Note;
				sb.id_Reaction = service.id_Reaction;
				sb.id_ServiceBox = service.id_Service;
				sc.ServiceBox = sb;
				sc.Client = client;
				sc.DateStart = contract.DateStart;
				sc.DateFinish = contract.DateFinish;
				sc.isBlocked = contract.isBlocked;

				SaveServiceContract(home, sc, client, owner);
			}
			catch(Exception ex)
			{
				string mes = string.Format(
					"Ошибка при сохранении подключенного сервиса \"{0}\" ({1}) для абонента \"{2}\" ({3})",
					contract.InternalName, contract.id_Service, client.GlobalName, client.id_Client
				);
				AlertError(owner, mes, ex);
			}

			log.Error( "ConvertAndSaveActiveServiceBoxWithSA }" );
		}
		/// <summary>
		/// In one transaction, deletes each stored contract of the client whose box id is absent
		/// from serviceList. A failure rolls back every deletion.
		/// </summary>
		private static void DeleteOldServiceContract( IHomeBase home, string id_Client, NORROTO.Kernel.IServiceContracts serviceList, IWin32Window owner )
		{
			log.Error( "DeleteOldServiceContract {" );

			ITransaction t = home.StartTransaction();
			try
			{
				IList conList = ServiceContractFO.GetServiceContracts( id_Client );
				foreach( IServiceContract sc in conList )
				{
					bool isDelete = true;
					foreach( NORROTO.Kernel.IServiceContract item in serviceList )
						if( item.id_Service == sc.ServiceBox.id_ServiceBox )
						{
							isDelete = false;
							break;
						}

					if( isDelete )
					{
						log.Error( "delete id_ServiceBox_" + sc.ServiceBox.id_ServiceBox + " id_Client_" + sc.Client.id_Client );
						sc.Delete( t );
					}
				}
				t.Commit();
			}
			catch( Exception ex )
			{
				t.Rollback();
				string mes = string.Format( "Ошибка при удалении старых подключенных сервисов для абонента {0}", id_Client );
				AlertError( owner, mes, ex );
			}
			
			log.Error( "DeleteOldServiceContract }" );
		}

		/// <summary>
		/// Makes sure the box's owner client exists locally, saving it with its groups refreshed
		/// when it does not, and returns null if that fails. It then saves the server groups whose
		/// in-box is this service and finally upserts the box and the contract.
		/// </summary>
		public static IServiceContract SaveServiceContract( IHomeBase home, IServiceContract service, IEconomicMember client, IWin32Window owner )
		{
			log.Error( "SaveServiceContract id_Service_" + (service == null || service.ServiceBox == null ? "" : service.ServiceBox.id_ServiceBox) + " id_Client_" + (client == null ? "" : client.id_Client) + " {" );

			IEconomicMember dupl_client = home.FindDuplicate( null, service.ServiceBox.Client.id_Client ) as IEconomicMember;
			if( dupl_client == null )
				dupl_client = SaveEconomicMemberWithoutUpdateUsers( home, service.ServiceBox.Client, owner );
			if( dupl_client == null )
				return null;

			IServiceBox dupl_serviceBox = home.FindDuplicateServiceBox( service.ServiceBox.id_ServiceBox );
			IGroupConditions sql = Client.connection.CreateGroupConditions();
			sql.id_ServiceBoxIn = service.ServiceBox.id_ServiceBox;
			sql.id_Client = service.ServiceBox.Client.id_Client;
			// The query is scoped to the box owner's client, and the groups are saved under the
			// stored owner dupl_client.
			IGroupList listGroups = Client.connection.GetGroups( sql );
			for( int i = 0; i < listGroups.Count; i++ )
				ConvertAndSaveGroup( home, listGroups[i], dupl_client, owner );

			IServiceContract itemResult = SaveServiceContract(home, service, client, dupl_serviceBox, dupl_client, owner);

			log.Error( "SaveServiceContract }" );

			return itemResult;
		}
		/// <summary>
		/// In one transaction: an existing box is opened for editing and searched for a contract
		/// between client and that box. Otherwise a new box owned by clientServiceBox is added,
		/// which always leads to a new contract. The box's name, description and reaction, and the
		/// contract's dates and block flag, are refreshed from contract.
		/// </summary>
		public static IServiceContract SaveServiceContract( IHomeBase home, IServiceContract contract, IEconomicMember client, IServiceBox serviceBox, IEconomicMember clientServiceBox, IWin32Window owner )
		{
			log.Error( "SaveContract id_Service_" + (contract == null || contract.ServiceBox == null ? "" : contract.ServiceBox.id_ServiceBox) + " id_Client_" + (client == null ? "" : client.id_Client) + " {" );

			IServiceContract item = null;

			ITransaction t = home.StartTransaction();
			try
			{
				if( serviceBox != null)
				{
					serviceBox.StartEdit(t);
					item = home.FindDuplicateServiceContract(client, serviceBox);
				}
				else
				{
					serviceBox = home.AddServiceBox(t);
					serviceBox.Client = clientServiceBox;
					serviceBox.id_ServiceBox = contract.ServiceBox.id_ServiceBox;
				}
				serviceBox.Name = contract.ServiceBox.Name;
				serviceBox.Description = contract.ServiceBox.Description;
				serviceBox.id_Reaction = contract.ServiceBox.id_Reaction;

				if (item != null)
				{
					item.StartEdit(t);
				}
				else
				{
					item = home.AddServiceContract(t);
					item.ServiceBox = serviceBox;
					item.Client = client;
				}
				item.DateStart = contract.DateStart;
				item.DateFinish = contract.DateFinish;
				item.isBlocked = contract.isBlocked;
				t.Commit();
			}
			catch(Exception ex)
			{
				t.Rollback();
				string mes = string.Format(
					"Ошибка при сохранении подключенного сервиса \"{0}\" ({1}) для абонента \"{2}\" ({3})",
					contract.ServiceBox.Name, contract.ServiceBox.id_ServiceBox, client.GlobalName, client.id_Client
					);
				AlertError(owner, mes, ex);
			}

			log.Error( "SaveContract }" );

			// On failure the changes are rolled back and item is returned as it stood when the
			// exception occurred, or null if it had not yet been assigned.
			return item;
		}

		/// <summary>
		/// Converts with no user cache and returns the list's XML, or an empty string when the list
		/// is null or empty.
		/// </summary>
		public static string ConvertSignatureList(IHomeBase home, ISignatureList list, IWin32Window owner)
		{
			SignatureList messageSignatures = ConvertSignatureList(home, list, null, owner);
			if( messageSignatures != null )
			{
                log.Error("подготавливаем xml строку");
                string xml = messageSignatures.ToXmlString();
				log.Error( "обновление завершено" );
				return xml;
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns null for a null or empty list. The users hashtable, keyed by the server's
		/// id_User, lets a caller resolve each signer only once across many signatures.
		/// </summary>
		public static SignatureList ConvertSignatureList( IHomeBase home, ISignatureList list, Hashtable users, IWin32Window owner )
		{
			log.Error( "обновляем подписи" );
			
			SignatureList messageSignatures = new SignatureList();
			
			if( list == null || list.Count == 0 )
			{
				log.Error( "список подписей пустой!" );
				return null;
			}

			log.ErrorFormat( "подписей под документом {0}", list.Count );
			foreach( ISignature signature in list )
			{
				Signature sign = new Signature();
				sign.UserId = ConvertSigner( home, signature, users, owner );

                sign.Time = signature.Time;
				sign.RawData = signature.RawData;

                // Only an IMessageSignature carries an attachment number; every other signature
                // gets 0.
                sign.NumberAttachment = signature is IMessageSignature ? ((IMessageSignature)signature).AttachmentNumber : 0;
                sign.id_Diadoc = signature.id_Diadoc;
                messageSignatures.Signatures.Add(sign);
			}

			return messageSignatures;
		}

		/// <summary>
		/// Resolves the signer to a local user id in this order: the cache, then a local lookup by
		/// id_User, then Client.SaveContact. Only users created through SaveContact are added to
		/// the cache. A null signer or an unresolved user gives Guid.Empty.
		/// </summary>
		private static Guid ConvertSigner( IHomeBase home, ISignature sign, Hashtable users, IWin32Window owner )
		{
			IUser us = null;
			if( sign.Signer != null )
			{
				log.ErrorFormat( "подпись от id_user_{0}", sign.Signer.id_User );

				if( users != null )
					us = users[sign.Signer.id_User] as IUser;
				if( us == null )
					us = home.FindDuplicateUser( sign.Signer.id_User );
				if( us == null )
				{
					us = Client.SaveContact( home, sign.Signer.id_User, owner );
					// For example, signer "u1" is missing from both the cache and the home, so it
					// is saved and cached; the next signature by "u1" is served from the cache.
					if( us != null && users != null)
						users.Add( sign.Signer.id_User, us );
				}
			}

            if (us != null)
                log.ErrorFormat("найден пользователь id_user_{0} {1}", us.id_User, us.UserName);

            return (us == null) ? Guid.Empty : ((IUserProxy)us).UserId;
		}
	}
}

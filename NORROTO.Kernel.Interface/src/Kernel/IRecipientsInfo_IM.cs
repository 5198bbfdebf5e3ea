/*
 * Read-only LINQ helpers that pick users, clients and groups out of an IRecipientsInfo's Users and
 * Groups collections. Most filters either separate participants from read-only copies by
 * isReadonlyCopy or select directly listed recipients by Individual. Query results are deferred,
 * so they reflect the collections at the moment they are enumerated. The Find methods and the
 * id_Groups variants return null when a collection is missing, while the other Users queries read
 * Users directly. BuildTestText renders the whole list as one line of text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Расширения для IRecipientsInfo
    /// </summary>
    public static class IRecipientsInfo_IM
    {

        /// <summary>
        /// Перечень id_User пользователей, входящих в группу
        /// (кроме копий только для чтения)
        /// </summary>
        public static IEnumerable<string> id_UsersOfGroup(this IRecipientsInfo recipients, IRecipientGroup g)
        {
            // A read-only copy group contributes no users even if its id_Users list is filled.
            // Otherwise the group's own list is returned as is.
            if (g.isReadonlyCopy)
                return Enumerable.Empty<string>();
            else
                return g.id_Users;
        }

        /// <summary>
        /// Перечень id_User пользователей, входящих в данный абонент
        /// (кроме копий только для чтения)
        /// </summary>
        public static IEnumerable<string> id_UsersOfClient(this IRecipientsInfo recipients, string id_Client)
        {
            // Filters by client and drops read-only copies, so a client whose only users are
            // copies yields an empty sequence.
            var user = from u in recipients.Users
                       where id_Client == u.id_Client && !u.isReadonlyCopy
                       select u.id_User;

            return user;
        }

        /// <summary>
        /// Перечень id_Client абонентов фигурирующих в этом списке получателей
        /// </summary>
        public static IEnumerable<string> id_Clients(this IRecipientsInfo recipients)
        {
            var id = from u in recipients.Users
                     where !u.isReadonlyCopy
                     select u.id_Client;

            // Distinct collapses a client with several users to one entry. For example, users a
            // and b of client 5 plus user c of client 7 give 5, 7.
            return id.Distinct();
        }

        /// <summary>
        /// Перечень всех id_Users,  фигурирующих в recipients,
        /// включая пользователей - копии только для чтения.
        /// </summary>
        public static IEnumerable<string> id_Users(this IRecipientsInfo recipients)
        {
            // Unlike the other user lists, this one keeps read-only copies, so it covers both
            // id_Users_not_ReadonlyCopy and id_Users_ReadonlyCopy.
            var id_user = from u in recipients.Users
                          select u.id_User;

            return id_user;
        }

        public static IEnumerable<string> id_IndividualUsers(this IRecipientsInfo recipients)
        {
            // Selects only users flagged Individual, and read-only state is not checked here.
            var id_user = from u in recipients.Users
                          where u.Individual
                          select u.id_User;

            return id_user;
        }

        /// <summary>
        /// Перечень только индивидуальных получателей. Без групп.
        /// </summary>
        public static IEnumerable<IRecipientUser> IndividualUsers(this IRecipientsInfo recipients)
        {
            return from u in recipients.Users
                   where u.Individual
                   select u;
        }

        /// <summary>
        /// Перечень всех групп фигурирующих в recipients.
        /// </summary>
        public static IEnumerable<string> id_Groups(this IRecipientsInfo recipients)
        {

            // Returns null rather than an empty sequence when there are no groups, so callers must
            // test for null before enumerating. The two variants below follow the same rule.
            if (recipients.Groups != null)
            {
                return from g in recipients.Groups
                       select g.id_Group;
            }
            return null;
        }

        /// <summary>
        /// Перечень групп, отображаемых только для чтения.
        /// </summary>

        public static IEnumerable<string> id_Groups_ReadonlyCopy(this IRecipientsInfo recipients)
        {
            if (recipients.Groups != null)
            {
                return from g in recipients.Groups where g.isReadonlyCopy select g.id_Group;
            }

            return null;
        }

        /// <summary>
        /// Перечень групп участников без групп "только для чтения"
        /// </summary>
        public static IEnumerable<string> id_Groups_not_ReadonlyCopy(this IRecipientsInfo recipients)
        {
            if (recipients.Groups != null)
            {
                return from g in recipients.Groups where !g.isReadonlyCopy select g.id_Group;
            }
            return null;
        }

        public static int CountUsers_not_ReadonlyCopy(this IRecipientsInfo recipients)
        {
            // Counts the same users that id_Users_not_ReadonlyCopy lists.
            return recipients.Users.Count(u => !u.isReadonlyCopy);
        }

        /// <summary>
        /// Перечень всех пользователей без "только для чтения"
        /// </summary>

        public static IEnumerable<string> id_Users_not_ReadonlyCopy(this IRecipientsInfo recipients)
        {
            var id_user = from u in recipients.Users
                          where !u.isReadonlyCopy
                          select u.id_User;

            return id_user;
        }

        /// <summary>
        /// Перечень только копий только для чтения
        /// </summary>

        public static IEnumerable<string> id_Users_ReadonlyCopy(this IRecipientsInfo recipients)
        {
            var id_user = from u in recipients.Users
                          where u.isReadonlyCopy
                          select u.id_User;

            return id_user;
        }

        public static IEnumerable<IRecipientUser> UsersParticipant(this IRecipientsInfo recipients)
        {
            return from u in recipients.Users
                   where !u.isReadonlyCopy
                   select u;
        }

        public static IEnumerable<string> id_ClientsParticipant(this IRecipientsInfo recipients)
        {
            // Gives the same result as id_Clients: each client of a non-copy user, once.
            return (from u in recipients.Users
                    where !u.isReadonlyCopy
                    select u.id_Client).Distinct();
        }

        public static IEnumerable<IRecipientGroup> GroupsParticipant(this IRecipientsInfo recipients)
        {
            return from g in recipients.Groups
                   where !g.isReadonlyCopy
                   select g;
        }

        public static int CountIndividual(this IRecipientsInfo recipients)
        {
            return (from u in recipients.Users where u.Individual select u).Count();
        }

        public static int CountReadOnlyCopy(this IRecipientsInfo recipients)
        {
            return (from u in recipients.Users where u.isReadonlyCopy select u).Count();
        }

        public static int CountBlindCopy(this IRecipientsInfo recipients)
        {
            // Blind copies are counted independently of the read-only and individual flags, so one
            // user can fall into several of these counts.
            return (from u in recipients.Users where u.isBlindCopy select u).Count();
        }

        public static bool Contains(this IRecipientUserList users, string id_user)
        {
            // Matches by id_User only, and a null id matches a user whose id_User is null.
            return users.FirstOrDefault(u => u.id_User == id_user) != null;
        }

        public static IRecipientGroup FindGroup(this IRecipientsInfo rlist, string id_Group)
        {
            // A null list or a missing Groups collection yields null. With duplicate ids the first
            // matching group wins.
            if (rlist == null || rlist.Groups == null)
                return null;
            else
                return rlist.Groups.FirstOrDefault(g => id_Group == g.id_Group);

        }

        public static IRecipientUser FindUser(this IRecipientsInfo rlist, string id_User)
        {
            // Follows the same null and duplicate rules as FindGroup, applied to Users.
            if (rlist == null || rlist.Users == null)
                return null;
            else
                return rlist.Users.FirstOrDefault(u => id_User == u.id_User);

        }

        /// <summary>
        /// Appends the individual users separated by commas, then each group as
        /// g&lt;id&gt;(members). The first separator depends on the whole builder's length, so a
        /// builder that already holds text gets a comma before the first user.
        /// </summary>
        public static void BuildTestText(this IRecipientsInfo r, StringBuilder txt)
        {
            var ids = id_IndividualUsers(r);
            foreach (var id in ids)
            {
                if (txt.Length != 0)
                    txt.Append(", ");
                txt.Append(id);
            }
            if (r.Groups != null)
            {
                foreach (var g in r.Groups)
                {
                    txt.Append(", g");
                    txt.Append(g.id_Group);
                    txt.Append("(");
                    // Snapshot of the length just after the opening bracket, so a comma goes only
                    // before the second and later members. For example, users a and b in group 7
                    // give "g7(a, b)".
                    int l = txt.Length;
                    foreach (var id in g.id_Users)
                    {
                        if (l != txt.Length)
                            txt.Append(", ");
                        txt.Append(id);
                    }
                    txt.Append(")");
                }
            }
        }

        /// <summary>
        /// Starts from an empty builder, so individual users u1 and u2 plus the group above produce
        /// "u1, u2, g7(a, b)".
        /// </summary>
        public static string BuildTestText(this IRecipientsInfo r)
        {
            var txt = new StringBuilder();
            BuildTestText(r, txt);
            return txt.ToString();
        }
    }
}

/*
 * Deletes client or letter groups together with their subgroups and memberships, and adds or
 * removes single clients and letters in a group. Group kind is chosen by testing for IClientGroup;
 * anything else is handled as a letter group. DeleteGroups runs inside the caller's transaction
 * and does not commit. The four copy and delete helpers each open, commit and, on error, roll back
 * their own transaction.
 */
using GALRIRIX.BLL;

namespace NORROTO.NHiber.Util
{
    public class GroupClientOrLetter
    {
        public static void DeleteGroups(IGroupBase group, ITransaction t, IHomeBase home)
        {
            ///   === Parent
            System.Collections.IList children = group is IClientGroup ? home.GetClientGroupsByParentGroup(group) : home.GetLetterGroupsByParentGroup(group);

            ///   [Code] ----- Удаление эл-ов из группы
            DeleteElementsGroup(group, t, home);

            // Recursion removes each subtree before its parent group is deleted. The nesting depth
            // is bounded only by the call stack.
            foreach (IGroupBase child in children)
                DeleteGroups(child, t, home);

            ///   [Code] ----- Удаление группы (удаление самой группы)
            group.Delete(t);
        }

        public static void DeleteElementsGroup(IGroupBase group, ITransaction t, IHomeBase home)
        {
            if (group is IClientGroup)
            {
                // Passes null for the client together with the group and deletes each client-group
                // link returned.
                System.Collections.IList CGClients = home.GetClientGroupClient(null, group as IClientGroup);
                foreach (IClientGroup_Client CGClient in CGClients)
                    CGClient.Delete(t);
            }
            else
            {
                System.Collections.IList GLetters = home.GetLetterGroupLetter(null, group as ILetterGroup);
                foreach (ILetterGroup_Letter GLetter in GLetters)
                    GLetter.Delete(t);
            }
        }

        public static void CopyClientToGroup(IHome home, IEconomicMember em, IClientGroup group)
        {
            if (em == null || group == null)
                return;

            // A null client or group returns quietly before any transaction opens. Otherwise any
            // exception rolls the new transaction back and is rethrown unchanged; the three
            // methods below follow the same pattern.
            ITransaction t = home.StartTransaction();
            try
            {
                group.AddClient(em, home);
                t.Commit();
            }
            catch
            {
                t.Rollback();
                throw;
            }
        }

        public static void CopyLetterToGroup(IHome home, ILetter letter, ILetterGroup group)
        {
            if (letter == null || group == null)
                return;

            ITransaction t = home.StartTransaction();
            try
            {
                group.AddLetter(letter, home);
                t.Commit();
            }
            catch
            {
                t.Rollback();
                throw;
            }
        }

        public static void DeleteClientFromGroup(IHome home, IEconomicMember em, IClientGroup group)
        {
            if (em == null || group == null)
                return;

            ITransaction t = home.StartTransaction();
            try
            {
                group.DeleteClient(em, home);
                t.Commit();
            }
            catch
            {
                t.Rollback();
                throw;
            }
        }

        public static void DeleteLetterFromGroup(IHome home, ILetter letter, ILetterGroup group)
        {
            if (letter == null || group == null)
                return;

            ITransaction t = home.StartTransaction();
            try
            {
                group.DeleteLetter(letter, home);
                t.Commit();
            }
            catch
            {
                t.Rollback();
                throw;
            }
        }
    }
}

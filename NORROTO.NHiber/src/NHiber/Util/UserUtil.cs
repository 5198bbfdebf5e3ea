/*
 * Copies a user onto another: first the natural-person data via NaturalPersonUtil, then the
 * user-specific fields. When the target is an NHiber User, the Note assignment has no effect
 * because that setter ignores its value.
 */
using GALRIRIX.Economic.Subjects;

namespace NORROTO.NHiber.Util
{
    public class UserUtil
    {
        public static void CopyFromTo(IUser from, IUser to)
        {
            NaturalPersonUtil.CopyFromTo(from, to);
            to.Email = from.Email;
            to.isAdministrator = from.isAdministrator;
            to.isBlocked = from.isBlocked;
            to.id_Diadoc = from.id_Diadoc;
            to.Note = from.Note;
        }
    }
}

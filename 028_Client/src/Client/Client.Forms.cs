using System.Windows.Forms;
using NORROTO;

namespace Client
{
    /// <summary>The member of the facade that the user card (018 FormUser) saves through.</summary>
    public static partial class Client
    {
        /// <summary>
        /// Stores the user's e-mail and administrator flag on the server, over the user's fields
        /// there; an administrator saves in administrator mode.
        /// </summary>
        public static bool SaveInServerUser(IUser user, IWin32Window owner)
        {
            NORROTO.Kernel.IUserDetails details = connection.GetUserDetails(user.id_User);
            var fields = new NORROTO.Kernel.UserFields();
            NORROTO.Kernel.UserFields.CopyFromTo(details, fields);
            fields.Email = user.Email;
            fields.isAdministrator = user.isAdministrator;
            return connection.ChangeUserFields(CurrentSender.Sender != null && CurrentSender.Sender.isAdministrator, fields);
        }
    }
}

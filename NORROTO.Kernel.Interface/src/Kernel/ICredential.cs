/*
 * A pair of settable strings, user_name and password, forming one credential.
 */
namespace NORROTO.Kernel {
    public interface ICredential {
        string user_name { get; set; }
        string password { get; set; }
    }
}

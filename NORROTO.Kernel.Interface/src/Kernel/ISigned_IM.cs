/*
 * Extension methods that answer signature questions about an ISigned object. They check whether
 * anyone signed, whether a given user did, and whether every listed user, every group or every
 * client has a signer. A null Signatures is treated as no signatures, and per-user checks all go
 * through FindSignatureForUser.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;


namespace NORROTO.Kernel
{
  public static class ISigned_IM
  {
    public static ISignature FindSignatureForUser(this ISigned sdoc, string id_user) {
      var signs = sdoc.Signatures;
      // Returns null when there is no signature collection; otherwise the lookup is left to
      // FindForUser.
      return signs != null ? signs.FindForUser(id_user) : null;
    }

    public static bool IsSignedByUserExcepts(this ISigned sdoc, string id_user) {
      var signs = sdoc.Signatures;
      // True only when some signature has a signer whose id_User differs from id_user; signatures
      // without a Signer are ignored.
      return signs != null && signs.FirstOrDefault(s => s.Signer != null && s.Signer.id_User != id_user) != null;
    }
    public static bool IsSignedByAnyUser(this ISigned sdoc) {
      var signs = sdoc.Signatures;
      return signs != null && signs.FirstOrDefault(s => s.Signer != null) != null;
    }

    public static bool Есть_подпись(this ISigned sdoc)
    {
      var signs = sdoc.Signatures;
      // Unlike IsSignedByAnyUser, this checks only for a non-null entry, whether or not it has a
      // Signer.
      return signs != null && signs.FirstOrDefault() != null;
    }

    public static bool Есть_подпись_пользователя(this ISigned служебный_документ, string id_user)
    {
      return служебный_документ.FindSignatureForUser(id_user) != null;
    }

    public static bool IsSignedByEveryOf(this ISigned sdoc, IEnumerable<string> id_users) {
      // An empty id_users gives true; the loop stops at the first user without a signature.
      foreach (var id_user in id_users)
        if (!sdoc.Есть_подпись_пользователя(id_user))
          return false;
      return true;
    }


    public static bool IsSignedByAnyUserOfEveryGroup(this ISigned sdoc, IEnumerable<IRecipientGroup> groups) {
      // Starts false, so an empty groups gives false. For groups {A,B} and {C}, signatures by B
      // and C give true; a group with no users gives false.
      bool result = false;
      var signs = sdoc.Signatures;
      foreach (var g in groups) {
        result = false;
        foreach (var id_user in g.id_Users) {
          if (result = sdoc.Есть_подпись_пользователя(id_user))
            break;
        }
        if (!result)
          break;
      }
      return result;
    }

    public static bool IsSignedByAnyUserOfEveryClient(this ISigned sdoc, IRecipientsInfo to) {
      // Same rule per client: no clients gives false, and one client with no signing user gives
      // false.
      bool result = false;
      var id_Clients = to.id_Clients();
      var signs = sdoc.Signatures;
      foreach (var id_Client in id_Clients) {
        foreach (var id_user in to.id_UsersOfClient(id_Client)) {
          if (result = sdoc.Есть_подпись_пользователя(id_user))
            break;
        }
        if (!result)
          break;
      }
      return result;
    }


  }
}

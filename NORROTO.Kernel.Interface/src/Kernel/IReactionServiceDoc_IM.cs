/*
 * Extension methods that check whether a user is a recipient marked ToSign, and whether that
 * user's signature is still missing.
 */
using System.Linq;
using System.Web.Services;

namespace NORROTO.Kernel
{
    public static class IReactionServiceDoc_IM
  {
    public static bool На_подпись_пользователя(this IReactionServiceDoc sdoc, string id_user)
    {
      // Recipients must not be null, because FirstOrDefault throws on a null source. Any one
      // matching recipient is enough.
      return sdoc.Recipients.FirstOrDefault(r => r.id_User == id_user && r.ToSign) != null;
    }

    public static bool На_подпись_но_пока_без_подписи_пользователя(this IReactionServiceDoc sdoc, string id_user)
    {
      return sdoc.На_подпись_пользователя(id_user) && !sdoc.Есть_подпись_пользователя(id_user);
    }

  }


}

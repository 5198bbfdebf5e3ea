/*
 * Copies one economic member's data onto another existing member. The post and legal addresses are
 * copied into the target's own address objects through AddressUtil, so those must already exist.
 * Identifiers, contact details, flags and type follow.
 */
namespace NORROTO.NHiber.Util
{
    public class EconomicMemberUtil
    {
        public static void CopyFromTo(IEconomicMember from, IEconomicMember to)
        {
            AddressUtil.CopyFromTo(from.PostAddress, to.PostAddress);
            AddressUtil.CopyFromTo(from.LegalAddress, to.LegalAddress);
            to.id_Client = from.id_Client;
            to.INN = from.INN;
            to.KPP = from.KPP;
            to.OGRN = from.OGRN;
            to.Phone = from.Phone;
            to.Fax = from.Fax;
            to.Email = from.Email;
            to.Site = from.Site;
            to.Note = from.Note;
            to.isBlocked = from.isBlocked;
            to.ClientType = from.ClientType;
            to.id_Diadoc = from.id_Diadoc;
            to.id_FnsParticipant = from.id_FnsParticipant;
            to.cmdEnabled = from.cmdEnabled;
            to.diadocEnabled = from.diadocEnabled;
        }
    }
}

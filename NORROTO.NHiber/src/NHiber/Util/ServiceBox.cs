/*
 * Copies a service box's name, description, reaction id, own id and blocked flag onto another
 * existing object.
 */
namespace NORROTO.NHiber.Util
{
    public class ServiceBox
    {
        public static void CopyFromTo(IServiceBox from, IServiceBox to)
        {
            to.Name = from.Name;
            to.Description = from.Description;
            to.id_Reaction = from.id_Reaction;
            to.id_ServiceBox = from.id_ServiceBox;
            to.isBlocked = from.isBlocked;
        }
    }
}

/*
 * Copies a service contract's dates, blocked flag, service box and client onto another existing
 * contract.
 */
namespace NORROTO.NHiber.Util
{
    public class ServiceContract
    {
        public static void CopyFromTo(IServiceContract from, IServiceContract to)
        {
            to.DateStart = from.DateStart;
            to.DateFinish = from.DateFinish;
            to.isBlocked = from.isBlocked;
            to.ServiceBox = from.ServiceBox;
            to.Client = from.Client;
        }
    }
}

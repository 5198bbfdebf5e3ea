/*
 * Keeps the current user and mirrors each assignment into BaseFO.CurrentSender.
 */
namespace NORROTO
{
    public class CurrentSender
    {
        private static IUser _sender;
        public static IUser Sender
        {
            get { return _sender; }
            set { NORROTO.FO.BaseFO.CurrentSender = _sender = value; }
        }
    }
}

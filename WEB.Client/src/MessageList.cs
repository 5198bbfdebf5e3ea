/*
 * Exposes a message array as the kernel's message list; m_Messages must be set before Count or
 * enumeration is used, since neither checks it for null.
 */
using System.Linq;
namespace WEB.Client.API
{
    public class MessageList : NORROTO.Kernel.IMessageList
    {
        public Message[] m_Messages;

        #region IMessageList Members
        public int Count { get { return m_Messages.Length; } }       

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IMessage> GetEnumerator()
        {
            // OfType drops null entries, so this may yield fewer items than Count.
            return m_Messages.OfType<NORROTO.Kernel.IMessage>().GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}

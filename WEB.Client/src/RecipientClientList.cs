/*
 * Exposes a recipient-client array as the kernel's client list; RecipientsInfo creates a new one
 * on each read of its Clients interface property, and only when the array is non-empty.
 */
using System.Linq;
namespace WEB.Client.API
{
    public class RecipientClientList : NORROTO.Kernel.IRecipientClientList
    {
        public RecipientClient[] m_Clients;

        #region IRecipientClientList Members
        public int Count { get { return m_Clients.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IRecipientClient> GetEnumerator()
        {
            // Null entries are skipped, so the items yielded can fall short of Count.
            return m_Clients.OfType<NORROTO.Kernel.IRecipientClient>().GetEnumerator();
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

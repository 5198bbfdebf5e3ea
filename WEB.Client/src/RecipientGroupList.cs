/*
 * Wraps a recipient-group array as the kernel's group list; RecipientsInfo builds a new one each
 * time its Groups interface property is read and the array holds items.
 */
using System.Linq;
namespace WEB.Client.API
{
    public class RecipientGroupList : NORROTO.Kernel.IRecipientGroupList
    {
        public RecipientGroup[] m_Groups;

        #region IRecipientGroupList Members
        /// <summary>
        /// Counts null entries too, which enumeration below leaves out.
        /// </summary>
        public int Count { get { return m_Groups.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IRecipientGroup> GetEnumerator()
        {
            return m_Groups.OfType<NORROTO.Kernel.IRecipientGroup>().GetEnumerator();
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

/*
 * Presents a service-document array as the kernel's document list; m_ServiceDocs has to be
 * assigned before Count or enumeration is used, since both dereference it directly.
 */
using System.Linq;
namespace WEB.Client.API
{
    public class ServiceDocList : NORROTO.Kernel.IServiceDocList
    {
        public ServiceDoc[] m_ServiceDocs;

        #region IServiceDocList Members
        public int Count { get { return m_ServiceDocs.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IServiceDoc> GetEnumerator()
        {
            // OfType filters out null entries, so enumeration may return fewer items than Count.
            return m_ServiceDocs.OfType<NORROTO.Kernel.IServiceDoc>().GetEnumerator();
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

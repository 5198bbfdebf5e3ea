/*
 * Presents an array of attachments as the kernel's attachment list; count, enumeration and indexed
 * access all read the one array held in m_Attachments.
 */
namespace WEB.Client.API {
    using System.Linq;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    
    public partial class AttachmentList : NORROTO.Kernel.IAttachmentList {
        
        /// <summary>
        /// MessageDetails sets this only when its own attachment array is non-null and non-empty,
        /// but elements may still be null.
        /// </summary>
        public Attachment[] m_Attachments;
        
        #region IAttachmentList Members
        
        public int Count {
            get {
                if (m_Attachments != null)
                    return m_Attachments.Length;
                else
                    return 0;
            }
        }
        
        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IAttachment> GetEnumerator() {
            // A null array yields nothing, as Count reports 0; OfType drops null elements, so it can
            // yield fewer items than Count.
            return (m_Attachments ?? new Attachment[0]).OfType<NORROTO.Kernel.IAttachment>().GetEnumerator();
        }
        #endregion
        
        #region IEnumerable Members
        
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }
        #endregion
        
        #region IAttachmentList Members
        
        /// <summary>
        /// Reads the array by position, so index must lie in 0..Count-1, and a null element comes
        /// back as null even though enumeration skips it.
        /// </summary>
        NORROTO.Kernel.IAttachment NORROTO.Kernel.IAttachmentList.this[int index] {
            get {
                return this.m_Attachments[index];
            }
        }
        #endregion
    }
}

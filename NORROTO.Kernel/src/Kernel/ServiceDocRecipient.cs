/*
 * Defines a document recipient as a user id with a ToSign flag. Two collections expose recipients
 * through IServiceDocRecipientList: a growable list with helpers that add signing or non-signing
 * entries, and a fixed wrapper over a given array.
 */
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Kernel
{
    using System;
    using System.Collections;

    [Serializable]
    public class ServiceDocRecipient : UserBase, IServiceDocRecipient
    {
        public bool ToSign { get; set; }
        public ServiceDocRecipient() { }
        public ServiceDocRecipient(string id_user, bool на_подпись) { id_User = id_user; ToSign = на_подпись; }
        public static ServiceDocRecipient На_подпись(string id_user) { return new ServiceDocRecipient(id_user, true); }
        public static ServiceDocRecipient К_сведению(string id_user) { return new ServiceDocRecipient(id_user, false); }
    }
    
    [Serializable]
    public class ServiceDocRecipientList : List<ServiceDocRecipient>, IServiceDocRecipientList
    {
        IEnumerator<IServiceDocRecipient> IEnumerable<IServiceDocRecipient>.GetEnumerator() { return this.OfType<IServiceDocRecipient>().GetEnumerator(); }
        public ServiceDocRecipientList() { }
        /// <summary>
        /// Capacity and contents both follow count: 3 yields three new recipients with ToSign
        /// false.
        /// </summary>
        public ServiceDocRecipientList(int count) : base(count) { for (int i = 0; i < count; i++) Add(new ServiceDocRecipient()); }
        public void Добавить_на_подпись(string id_user) { Add(ServiceDocRecipient.На_подпись(id_user)); }
        public void Добавить_к_сведению(string id_user) { Add(ServiceDocRecipient.К_сведению(id_user)); }
    }

    [Serializable]
    public class ServiceDocRecipientArray : IServiceDocRecipientList
    {
        /// <summary>
        /// The generic enumerator skips null elements, while the non-generic one below yields them
        /// all, and Count includes nulls.
        /// </summary>
        IEnumerator<IServiceDocRecipient> IEnumerable<IServiceDocRecipient>.GetEnumerator() { return m_Items.OfType<IServiceDocRecipient>().GetEnumerator(); }
        System.Collections.IEnumerator IEnumerable.GetEnumerator() { return m_Items.GetEnumerator(); }
        IServiceDocRecipient[] m_Items;
        public int Count { get { return m_Items.Length; } }
        /// <summary>
        /// The array is stored as passed, so later changes the caller makes to it show here;
        /// calling with no arguments gives Count 0.
        /// </summary>
        public ServiceDocRecipientArray(params IServiceDocRecipient[] items) { m_Items = items; }
    }
}

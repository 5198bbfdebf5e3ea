using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Kernel
{
    [System.SerializableAttribute()]
    public class MessageSignatureList : List<MessageSignature>, IMessageSignatureList
    {
        /// <summary>
        /// The explicit enumerator exposes the list as ISignature; OfType skips elements that do
        /// not implement ISignature and never throws on a cast.
        /// </summary>
        IEnumerator<ISignature> IEnumerable<ISignature>.GetEnumerator() { return this.OfType<ISignature>().GetEnumerator(); }
        
        // реализация итераторов для [Serializable], которые выдает xsd.exe используют 
        // типы [System.SerializableAttribute()], которые выдаются вместе с типами элементов в массиве -
        // реализация метода базового класса для типа, находящегося справа от "<" - для внутренних типов не работает и производит соответствующий отказ в серилализации
        // реализация метода базового класса для типа, находящегося слева по отношению к "<" - так тоже не работает
        // метод, реализованный вне класса работает - но сериализатор видит его наличие, пытается сериализовать и завершается с отказом по причине неизвестного метода
        // т.е. вы должны реализовать итераторы в производном классе для типов, указаные в первом параметре тернарного оператора

        public ISignature FindForUser(string id_user) { return this.FirstOrDefault<ISignature>(s => s.Signer != null && s.Signer.id_User == id_user); }
        /// <summary>
        /// A signature matches only when it has a signer whose id_User equals id_user and its
        /// AttachmentNumber equals the requested number; a null signer never matches.
        /// </summary>
        static private bool SignatureIsFor(IMessageSignature s, string id_user, int AttachmentNumber)
        {
            var signer = s.Signer;
            if (signer == null || id_user != signer.id_User) return false;
            if (s.AttachmentNumber != AttachmentNumber) return false;
            return true;
        }
        /// <summary>
        /// Every element is cast to IMessageSignature, so a list holding any other ISignature
        /// throws InvalidCastException here; returns null when nothing matches.
        /// </summary>
        static public ISignature FindForUserAttachment(IMessageSignatureList l, string id_user, int AttachmentNumber) { return l.FirstOrDefault(s => SignatureIsFor((IMessageSignature)s, id_user, AttachmentNumber)); }
        public ISignature FindForUserAttachment(string id_user, int AttachmentNumber) { return FindForUserAttachment(this, id_user, AttachmentNumber); }
        public MessageSignatureList() { }
        /// <summary>
        /// Unlike List(capacity), this constructor fills the list with count empty signatures, so
        /// Count equals count afterwards.
        /// </summary>
        public MessageSignatureList(int count) : base(count) { for (var i = 0; i < count; i++) Add(new MessageSignature()); }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Extra
{
    /// <summary>
    /// Идентификация получателя
    /// </summary>
    [Serializable]
    public class Initiator : IInitiator
    {
        /// <summary>
        /// Идентификатор клиента, который передает эту информацию
        /// </summary>
        public String id_Client { get; set; }

        /// <summary>
        /// Идентификация - пользователь
        /// </summary>
        public String id_User { get; set; }

        /// <summary>
        /// Идентификация получателя
        /// </summary>
        public Initiator() { }

        /// <summary>
        /// Идентификация получателя
        /// </summary>
        /// <param name="id_Client">Идентификатор клиента-получателя</param>
        /// <param name="id_User">Идентификатор пользователя-получателя</param>
        public Initiator(String id_Client, String id_User)
        {
            // Both identifiers are stored as given. Null or empty values are not checked here.
            this.id_Client = id_Client;
            this.id_User = id_User;
        }
    }

    /// <summary>
    /// Идентификация блока индекса
    /// </summary>
    [Serializable]
    public class IndexChunkIdentity : IIndexChunkIdentity
    {
        /// <summary>
        /// Идентификатор блока индекса
        /// </summary>
        public String id_Chunk { get; set; }

        /// <summary>
        /// Идентификатор договора на индекс данных
        /// </summary>
        public String id_IndexContract { get; set; }

        /// <summary>
        /// Идентификация блока индекса
        /// </summary>
        public IndexChunkIdentity() { }

        /// <summary>
        /// Идентификация блока индекса
        /// </summary>
        /// <param name="id_IndexContract">Идентификатор договора на индекс данных</param>
        /// <param name="id_Chunk">Идентификатор блока данных</param>
        public IndexChunkIdentity(String id_IndexContract, String id_Chunk)
        {
            // The parameter order is (contract, chunk), the reverse of the order in which the
            // fields are assigned. Callers must pass the index contract first.
            this.id_Chunk = id_Chunk;
            this.id_IndexContract = id_IndexContract;
        }

        /// <summary>
        ///  CopyIndexChunk key properties from to
        /// </summary>
        public static void CopyFromTo(IIndexChunkIdentity from, IIndexChunkIdentity to)
        {
            // Only the two identity keys are copied. Payload fields on a derived object are left
            // untouched.
            to.id_Chunk = from.id_Chunk;
            to.id_IndexContract = from.id_IndexContract;
        }
    }

    /// <summary>
    /// Содержимое блока индекса
    /// </summary>
    [Serializable]
    public class IndexChunk : IndexChunkIdentity, IIndexChunk
    {
        /// <summary>
        /// Ревизия
        /// </summary>
        public Int64 Revision { get; set; }

        /// <summary>
        /// Содержимое блока индекса в виде бинарных данных
        /// </summary>
        public Byte[] RawData { get; set; }

        /// <summary>
        /// Блок данных удален
        /// </summary>
        public Boolean isDeleted { get; set; }

        /// <summary>
        /// Блок данных новый
        /// </summary>
        public Boolean isNew { get; set; }

        /// <summary>
        /// Идентификатор ключа шифрования, актуального для данного блока
        /// </summary>
        private string m_id_CertificatesHash;
        /// <summary>
        /// Хранит идентификатор сертификата, которым зашифровано содержимое блока
        /// </summary>
        public string id_CertificatesHash
        {
            // The stored value is at most 10 characters long. Any longer hash was cut when it was
            // set.
            get
            {
                return m_id_CertificatesHash;
            }
            set
            {
                m_id_CertificatesHash = value;
                // Null is stored as null, and values of 10 characters or fewer are kept as they
                // are. A 40-character hash keeps only its first 10 characters, so two hashes that
                // share that prefix compare equal.
                if(m_id_CertificatesHash != null  && m_id_CertificatesHash.Length > 10)
                {
                    m_id_CertificatesHash = m_id_CertificatesHash.Substring(0, 10);
                }
            }
        }

        /// <summary>
        /// Симметрический ключ для записей на ключе, требующих перешифровки, - последнее время перешифрования
        /// таких записей по данному ключу
        /// </summary>
        public DateTime? TimeLastEncryption { get; set; }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static new void CopyFromTo(IIndexChunk from, IIndexChunk to)
        {
            IndexChunkIdentity.CopyFromTo(from, to);
            to.Revision = from.Revision;
            // The byte array is shared by reference, so changing its contents through one chunk is
            // seen through the other.
            to.RawData = from.RawData;
            to.isDeleted = from.isDeleted;
            to.isNew = from.isNew;
            to.id_CertificatesHash = from.id_CertificatesHash;
            to.TimeLastEncryption = from.TimeLastEncryption;
        }
        /// <summary>
        /// Содержимое блока индекса
        /// </summary>
        public IndexChunk() { }

        /// <summary>
        /// Содержимое блока индекса
        /// </summary>
        public IndexChunk (IIndexChunkIdentity from)
        {
            // Only the identity is copied, so Revision is 0, RawData is null and both flags are
            // false.
            IndexChunkIdentity.CopyFromTo(from, this);
        }
    }

    /// <summary>
    /// Набор блоков индексных данных
    /// </summary>
    [Serializable]
    public class IndexChunks : List<IndexChunk>, IIndexChunks
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IIndexChunk> System.Collections.Generic.IEnumerable<IIndexChunk>.GetEnumerator() { return this.OfType<IIndexChunk>().GetEnumerator(); }

        /// <summary>
        /// Расчитывает максимальное число среди id блоков, у которых isNew = true
        /// </summary>
        public static Int64? GetMaxNewChunkId(IIndexChunks chunks)
        {
            // Null or empty input gives null, so "no chunks" can be told apart from "no new
            // chunks".
            if (chunks == null) return null;
            if (chunks.Count == 0) return null;
            // When chunks exist but none has isNew set, the result is -1, not null.
            long max = -1;
            foreach (var c in chunks)
            {
                if (c.isNew)
                {
                    // The id of every new chunk must be a decimal Int64 string. long.Parse throws
                    // on null, text or overflow, and ids of chunks that are not new are never
                    // parsed. For new ids "7", "12" and "3" the result is 12, a numeric maximum
                    // rather than the string order, which would pick "7".
                    long candidate = long.Parse(c.id_Chunk);
                    if (candidate > max) max = candidate;
                }
            }
            return max;
        }
    }
}

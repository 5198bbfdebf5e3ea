using System;
using NORROTO.Extra;
using NORROTO.Extra.Description;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;


namespace NORROTO.Extra
{

    /// <summary>
    /// Строковое представления для объектов окружения DAL
    /// </summary>
    /// <description>
    /// Внутреннее отображение объекта DAL в виде строки. Класс содержит в себе как поля хранения так и 
    /// самодостаточные хэлперные функции. 
    /// 
    /// Класс позволяет свободно перейти от FieldSet, от зашифрованных сообщений и признаков из состояния объекта
    /// Также класс содержит методы шифрования необходимых полей для обработки объекта средой DAL а так же отсылаемых на клиента
    /// </description>
    [Serializable]
    public class Row : RowIdentity, IRow
    {
        /// <inheritdoc />
        public FieldSet Fields { get; set; }

        IFieldSet IRow.Fields
                {
                    get
                    {
                        return this.Fields;
                    }
                    set
                    {
                        this.Fields = (FieldSet)value;
                    }
                }

        /// <inheritdoc />
        public bool isEncryptedToClient { get; set; }
        /// <inheritdoc />
        public Byte[] EncryptedToClient { get; set; }
        /// <inheritdoc />
        public bool isEncryptedToSupplier { get; set; }
        /// <inheritdoc />
        public Byte[] EncryptedToSupplier { get; set; }
        /// <inheritdoc />
        public bool isNew { get; set; }
        /// <inheritdoc />
        public bool isDeleted { get; set; }
        /// <inheritdoc />
        public DateTime? TimeLastEncryption { get; set; }
        private string m_id_CertificatesHash;

        /// <summary>
        /// конструктор
        /// </summary>
        public Row(ITableIdentity tidentity) : this()
        {
            // Copies the identity so later changes to tidentity do not affect this row.
            this.Table = new TableIdentity(tidentity);
        }

        /// <summary>
        /// конструктор
        /// </summary>
        public Row()
        {
            // New rows default to treating their payloads as encrypted. DecryptFields relies on
            // this flag to choose between decrypting and reading plain UTF-8 XML.
            this.isEncryptedToClient = true;
            this.isEncryptedToSupplier = true;
        }

        /// <summary>
        /// конструктор копирования
        /// </summary>
        public Row(IRow row)
        {
            RowIdentity.CopyFromTo(row, this);
            // Fields are handled separately below because a deep copy is needed, not shared
            // references.
            CopyFromToExceptTableAndFields(row, this);
            if (row.Fields == null)
            {
                // A freshly constructed row has null Fields, so the copy-into-existing branch is
                // reached only if Fields was set earlier.
                Fields = null;
            }
            else if (Fields == null)
            {
                Fields = new FieldSet(row.Fields);
            }
            else
            {
                Fields.CopyFrom(row.Fields);
            }
        }


        /// <summary>
        /// копирование значений кроме таблицы и набора полей
        /// </summary>
        public static void CopyFromToExceptTableAndFields(IRow from, IRow to)
        {
            // The byte arrays are copied by reference and shared with the source row.
            to.EncryptedToClient = from.EncryptedToClient;
            to.EncryptedToSupplier = from.EncryptedToSupplier;
            to.isEncryptedToClient = from.isEncryptedToClient;
            to.isEncryptedToSupplier = from.isEncryptedToSupplier;
            to.isNew = from.isNew;
            to.isDeleted = from.isDeleted;
            // Revision was already copied by RowIdentity.CopyFromTo; this repeats it when called
            // on its own.
            to.Revision = from.Revision;
        }

        /// <summary>
        /// предикат отбора поля по его описанию
        /// </summary>
        public delegate bool FieldPredicate(NORROTO.Extra.Description.IField fd);

        /// <summary>
        /// отбор полей для шифрования
        /// </summary>
        /// <returns>новый FieldSet с отобранными полями либо null</returns>
        public FieldSet PackFieldsToEncrypt(NORROTO.Extra.Description.IFieldSet df, FieldPredicate fp)
        {
            FieldSet res = null;
            foreach (Field f in this.Fields)
            {
                // Fields with no matching description are never selected.
                NORROTO.Extra.Description.IField d = df.FirstOrDefault(ff => ff.Name == f.Name);
                if (d != null && fp(d))
                {
                    // Returns null instead of an empty set, which later tells
                    // EncryptFieldsAndClearEncrypted to skip that target.
                    if (res == null)
                    {
                        res = new FieldSet();
                    }
                    // Adds the same Field objects, not copies, so ClearEncryptedFields can remove
                    // them by reference.
                    res.Add(f);
                }
            }
            return res;
        }

        /// <summary>
        /// удаление из Fields полей, переданных на шифрование
        /// </summary>
        /// <param name="EncryptedFields">зашифрованные поля</param>
        public void ClearEncryptedFields(FieldSet EncryptedFields)
        {
            foreach (Field f in EncryptedFields)
            {
                // List.Remove uses Equals. Field does not override it, so only these very
                // instances are removed.
                this.Fields.Remove(f);
            }
        }

        /// <summary>
        /// зашифровать поля для клиента и для поставщика сертификатами из certs_to
        /// и удалить из Fields зашифрованные для клиента поля
        /// </summary>
        public void EncryptFieldsAndClearEncrypted(NORROTO.Extra.Description.IFieldSet df, ICertificatesToEncryptTo certs_to, FieldSet EncryptedToClientFields, FieldSet EncryptedToSupplierFields)
        {
            // Supplier encryption reads the fields before the client fields are removed, so a
            // field selected for both goes into both payloads.
            if (EncryptedToClientFields != null)
            {
                if (certs_to == null || certs_to.ToClient == null || certs_to.ToClient.Count == 0)
                {
                    // нет сертификатов в записи (нечего расшифровывать),
                    // наверное мы работали неавторизованными
                    // в этом случае НЕЛЬЗЯ сохранять зашифрованные данные
                    // чтобы клиент не сломал сохраненные данные в базе
                    throw new CanNotEncryptToClientException(Table.Name);
                }

                // ToBytes includes the trailing zero bytes of the MemoryStream buffer in the
                // encrypted data.
                byte[] forEncryptToClient = EncryptedToClientFields.ToBytes();
                var x509certifacteToEncryptToClient = Kernel.CertificatesToEncrypt.ToX509Certificate2Collection(certs_to.ToClient);
                EncryptedToClient = (byte[])NORROTO.Cryptography.Instance.Encrypt(forEncryptToClient, x509certifacteToEncryptToClient);
                this.isEncryptedToClient = true;
                // Records which certificates were used, as sorted serial numbers joined by ';' and
                // cut to 10 characters.
                this.id_CertificatesHash = GetCertificatesHash(x509certifacteToEncryptToClient);
                this.TimeLastEncryption = DateTime.Now;
            }

            if (EncryptedToSupplierFields != null)
            {
                if (certs_to == null || certs_to.ToSupplier == null || certs_to.ToSupplier.Count == 0)
                {
                    throw new NORROTOException("can not find certificates to encrypt supplier fields");
                }

                byte[] forEncryptToSupplier = EncryptedToSupplierFields.ToBytes();
                EncryptedToSupplier = (byte[])NORROTO.Cryptography.Instance.Encrypt(forEncryptToSupplier, NORROTO.Kernel.CertificatesToEncrypt.ToX509Certificate2Collection(certs_to.ToSupplier));
                this.isEncryptedToSupplier = true;
            }

            // Client fields are removed only after both encryptions succeed. If either throws, the
            // row's Fields are left untouched.
            if (EncryptedToClientFields != null)
            {
                ClearEncryptedFields(EncryptedToClientFields);
            }
        }

        protected static ILog log = LogManager.GetLogger(typeof(Row));

        /// <summary>
        /// расшифровать зашифрованные для клиента поля и добавить их в Fields
        /// </summary>
        public void DecryptFields()
        {
            if (EncryptedToClient != null)
            {
                try
                {
                    FieldSet fs_decrypted;
                    // When the flag is false, the payload is plain UTF-8 XML and is read without
                    // decryption.
                    if (this.isEncryptedToClient)
                    {
                        fs_decrypted = FieldSet.ReadFromBytes((byte[])NORROTO.Cryptography.Instance.Decrypt(EncryptedToClient));
                    }
                    else
                    {
                        fs_decrypted = FieldSet.ReadFromXmlText(System.Text.UTF8Encoding.UTF8.GetString(EncryptedToClient));
                    }
                    // The decrypted fields are appended to Fields, which must be non-null here.
                    // Calling this twice duplicates them.
                    foreach (Field f in fs_decrypted)
                    {
                        Fields.Add(f);
                    }
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    log.Error("can not DecryptFields for id_Row=" + id_Row, e);
                    // One specific error message, about not finding the certificate and private
                    // key, is logged and swallowed, so the row stays without its client fields.
                    // Any other Win32Exception is rethrown.
                    if ("Не удается найти сертификат и закрытый ключ для расшифровки" != e.Message)
                    {
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// расшифровать поля копии строки и вернуть новый объект
        /// </summary>
        public static Row DecryptRow(IRow row)
        {
            if (row == null) { return null; }
            // Works on a copy so the caller's row keeps its encrypted state unchanged.
            Row r = new Row(row);
            r.DecryptFields();
            return r;
        }

        /// <summary>
        /// ходовое поле - хэш для проверки идентичности сертификатов
        /// </summary>
        public string id_CertificatesHash
        {
            get
            {
                return m_id_CertificatesHash;
            }
            set
            {
                m_id_CertificatesHash = value;
                // Values longer than 10 characters are cut to 10 when stored.
                if (m_id_CertificatesHash != null && m_id_CertificatesHash.Length > 10)
                {
                    m_id_CertificatesHash = m_id_CertificatesHash.Substring(0, 10);
                }
            }
        }

        /// <summary>
        /// получить массив серийных номеров сертификатов
        /// </summary>
        public static string[] GetCertificatesHashArray(System.Security.Cryptography.X509Certificates.X509Certificate2Collection certs_to)
        {
            List<string> l = new List<string>();
            for (int i = 0; i < certs_to.Count; i++)
            {
                l.Add(certs_to[i].SerialNumber);
            }
            // Sorting makes the result independent of certificate order, so the same set always
            // gives the same string.
            l.Sort();
            return l.ToArray();
        }

        /// <summary>
        /// получить Hash seal массива сертификатов
        /// </summary>
        public static string GetCertificatesHash(System.Security.Cryptography.X509Certificates.X509Certificate2Collection certs_to)
        {
            return String.Join(";", GetCertificatesHashArray(certs_to));
        }
    }

}

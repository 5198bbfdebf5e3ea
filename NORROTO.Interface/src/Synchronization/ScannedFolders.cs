namespace NORROTO.Synchronization
{
    using System.Collections.Generic;
    using System.IO;
    using Kernel;
    using Xml;

    /// <summary>
    /// Содержит список папок для отслеживания.
    /// </summary>
    public static class ScannedFolders
    {
        /// <summary>
        /// Папка ПреОтчеты.
        /// </summary>
        public const string PreReports = "ПреОтчеты";

        /// <summary>
        /// Папка Отчеты.
        /// </summary>
        public const string Reports = "Отчеты";

        /// <summary>
        /// Папка отправки
        /// </summary>
        public const string Send = "Отправка";

        /// <summary>
        /// Папка ПреСтатус.
        /// </summary>
        public const string PreState = "ПреСтатус";

        /// <summary>
        /// Папка Статус.
        /// </summary>
        public const string State = "Статус";

        /// <summary>
        /// Папка Ошибки.
        /// </summary>
        public const string Errors = "Ошибки";

        /// <summary>
        /// Папка ПреОтветы 
        /// </summary>
        public const string PreReplies = "ПреОтветы";

        /// <summary>
        /// Папка Ответы.
        /// </summary>
        public const string Replies = "Ответы";

        /// <summary>
        /// Префикс файла для папки.
        /// </summary>
        /// <param name="folder">Имя папки.</param>
        /// <returns>Префик файла.</returns>
        public static string GetFolderPrefix(string folder)
        {
            switch (folder)
            {
                // Each folder maps to a single-letter file prefix, and no two folders share a
                // letter, so a prefix identifies its folder.
                case PreReports:
                    return "D";
                case Reports:
                    return "R";
                case Send:
                    return "O";
                case PreState:
                    return "U";
                case State:
                    return "S";
                case Errors:
                    return "E";
                case PreReplies:
                    return "P";
                case Replies:
                    return "I";
                // An unknown folder name, or null, gives an empty prefix rather than an exception.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Проверить и создать папку если нужно.
        /// </summary>
        /// <param name="folderName">Имя папки.</param>
        /// <param name="pathToSFolders">Путь к папкам.</param>
        /// <returns>Папка.</returns>
        public static DirectoryInfo CheckAndCreateFolder(string folderName, string pathToSFolders)
        {
            // Path.Combine throws if either argument is null. If folderName is an absolute path,
            // the result is folderName itself.
            string sPath = Path.Combine(pathToSFolders, folderName);

            var di = new DirectoryInfo(sPath);
            // Exists is read only once, so another process could create the folder between this
            // check and CreateDirectory.
            if (!di.Exists)
            {
                // CreateDirectory also creates any missing parent folders and returns the new
                // folder's DirectoryInfo.
                return Directory.CreateDirectory(sPath);
            }

            return di;
        }
    }


    /// <summary>
    /// Класс, описывающий структуру сохраняемгой информации о workflow.
    /// </summary>
    public class WorkflowInfo
    {
        #region Поля
        /// <summary>
        /// Класс сериализации в Xml.
        /// </summary>
        private static SerializerFabric xml_serializer;
        #endregion

        /// <summary>
        /// Свой документ.
        /// </summary>
        public MessageDetails message { get; set; }

        /// <summary>
        /// Список служебных документов.
        /// </summary>
        public List<ServiceDocDetails> serviceDocs { get; set; }

        /// <summary>
        /// This public parameterless constructor is what XML deserialization uses to build the
        /// object.
        /// </summary>
        public WorkflowInfo()
        {
        }

        /// <summary>
        /// Stores the given references without copying them; either one may be null.
        /// </summary>
        public WorkflowInfo(MessageDetails _message, List<ServiceDocDetails> _serviceDocs)
        {
            message = _message;
            serviceDocs = _serviceDocs;
        }

        /// <summary>
        /// Метод чтения сохраненнного WorkflowInfo из файла.
        /// </summary>
        /// <param name="file_name">Файл для чтения.</param>
        /// <returns>Объект чтения.</returns>
        public static WorkflowInfo ReadFromXmlFile(string file_name)
        {
            // Throws if the file is missing; StreamReader detects the encoding from a byte-order
            // mark when one is present.
            using (TextReader reader = new StreamReader(file_name))
            {
                // The serializer from Use() is released when this block ends, after Deserialize
                // has finished reading.
                using (var serializer = xml_serializer.Use())
                {
                    // A document whose root does not match the registered root type fails during
                    // deserialization, before this cast runs.
                    return (WorkflowInfo)serializer.serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Метод сохранения объекта в файл.
        /// </summary>
        /// <param name="file_name">Имя файла.</param>
        public void WriteToXmlFile(string file_name)
        {
            // StreamWriter creates the file or overwrites an existing one, so a failure partway
            // can leave a truncated file.
            using (TextWriter writer = new StreamWriter(file_name))
            {
                using (var serializer = xml_serializer.Use())
                {
                    serializer.serializer.Serialize(writer, this);
                    // Flushes while the serializer is still in use; disposing the writer would
                    // also flush.
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// Runs once, before the first use of the type, so xml_serializer is always set by the time
        /// the read or write methods run.
        /// </summary>
        static WorkflowInfo()
        {
            var root_type = typeof(WorkflowInfo);
            // Every derived or referenced type that can appear in the XML must be in this list, or
            // serializing it fails at runtime.
            var extra_types = new[]{
                                       typeof(MessageDetails)
									   ,typeof(AbsAttachment)
									   ,typeof(AttachmentList)	
									   ,typeof(Attachment)						   
									   ,typeof(UserBase)			
									   ,typeof(Signature)			
									   ,typeof(SignatureList)		
									   ,typeof(MessageSignature)	
									   ,typeof(MessageSignatureList)
									   ,typeof(ServiceDocDetails)	
									   ,typeof(ServiceDoc)	
									   ,typeof(ServiceDocBase)	
									   ,typeof(UserNamedBase)	
			                       };

            xml_serializer = new SerializerFabric(root_type, extra_types);
        }
    }

    /// <summary>
    /// Класс, описывающий структуру сохраняемых данных связанных с документом.
    /// </summary>
    public class ExtraInfo
    {
        #region Поля
        /// <summary>
        /// Класс сериализации в Xml.
        /// </summary>
        private static SerializerFabric xml_serializer;
        #endregion

        /// <summary>
        /// Контрагенты документа.
        /// </summary>
        public List<Client> Clients { get; set; }

        /// <summary>
        /// Список соответствий константных id_Message и id_MessageExtra.
        /// </summary>
        public List<Message> Messages { get; set; }

        /// <summary>
        /// Метод чтения сохраненнного ExtraInfo из файла.
        /// </summary>
        /// <param name="file_name">Файл для чтения.</param>
        /// <returns>Объект чтения.</returns>
        public static ExtraInfo ReadFromXmlFile(string file_name)
        {
            // Reads with the serializer registered for ExtraInfo and its extra types only.
            using (TextReader reader = new StreamReader(file_name))
            {
                using (var serializer = xml_serializer.Use())
                {
                    return (ExtraInfo)serializer.serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Метод сохранения объекта в файл.
        /// </summary>
        /// <param name="file_name">Имя файла.</param>
        public void WriteToXmlFile(string file_name)
        {
            // Overwrites any existing file with the same name.
            using (TextWriter writer = new StreamWriter(file_name))
            {
                using (var serializer = xml_serializer.Use())
                {
                    serializer.serializer.Serialize(writer, this);
                    writer.Flush();
                }
            }
        }

        public ExtraInfo()
        {
        }

        /// <summary>
        /// Registers Message and Client, the element types of the two lists, as extra types for the
        /// serializer.
        /// </summary>
        static ExtraInfo()
        {
            var root_type = typeof(ExtraInfo);
            var extra_types = new[]{typeof(Message),
									typeof(Client)
			                       };

            xml_serializer = new SerializerFabric(root_type, extra_types);
        }
    }

    /// <summary>
    /// Класс, описывающий структуру сохраняемых данных исходящих документов.
    /// </summary>
    public class ExtraInfoOut
    {
        #region Поля
        /// <summary>
        /// Класс сериализации в Xml.
        /// </summary>
        private static SerializerFabric xml_serializer;
        #endregion

        /// <summary>
        /// Список соответствий константных id_Message и id_MessageExtra.
        /// </summary>
        public List<Message> Messages { get; set; }

        /// <summary>
        /// Метод чтения сохраненнного ExtraInfoOut из файла.
        /// </summary>
        /// <param name="file_name">Файл для чтения.</param>
        /// <returns>Объект чтения.</returns>
        public static ExtraInfoOut ReadFromXmlFile(string file_name)
        {
            using (TextReader reader = new StreamReader(file_name))
            {
                using (var serializer = xml_serializer.Use())
                {
                    return (ExtraInfoOut)serializer.serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Метод сохранения объекта в файл.
        /// </summary>
        /// <param name="file_name">Имя файла.</param>
        public void WriteToXmlFile(string file_name)
        {
            using (TextWriter writer = new StreamWriter(file_name))
            {
                using (var serializer = xml_serializer.Use())
                {
                    serializer.serializer.Serialize(writer, this);
                    writer.Flush();
                }
            }
        }

        public ExtraInfoOut()
        {
        }

        /// <summary>
        /// Registers only Message, because this type holds only the Messages list.
        /// </summary>
        static ExtraInfoOut()
        {
            var root_type = typeof(ExtraInfoOut);
            var extra_types = new[]{typeof(Message)
			                       };

            xml_serializer = new SerializerFabric(root_type, extra_types);
        }
    }

    /// <summary>
    /// Описывает одного контрагента.
    /// </summary>
    public class Client
    {
        /// <summary>
        /// id_client контрагента.
        /// </summary>
        public string id_Client { get; set; }

        /// <summary>
        /// Дополнительный идентификатор контрагента.
        /// </summary>
        public string id_ClientExtra { get; set; }

        /// <summary>
        /// Краткое наименование контрагента.
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Полное наименование контрагента.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ИНН контрагента.
        /// </summary>
        public string INN { get; set; }

        /// <summary>
        /// ОГРН контрагента.
        /// </summary>
        public string OGRN { get; set; }

        /// <summary>
        /// КПП контрагента.
        /// </summary>
        public string KPP { get; set; }
    }

    /// <summary>
    /// Описывает одно сообщение.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Поле id_Message.
        /// </summary>
        public string id_Message { get; set; }

        /// <summary>
        /// Поле id_MessageExtra.
        /// </summary>
        public string id_MessageExtra { get; set; }

        /// <summary>
        /// Подписать ли сообщение.
        /// </summary>
        public bool DoSignThisMessage { get; set; }
    }
}

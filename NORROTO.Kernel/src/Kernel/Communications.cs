using NORROTO.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Вспомогательный класс для хранения информации о маршруте
    /// </summary>
    [Serializable]
    public class WorkflowPlanItem : IWorkflowPlanItem
    {
        /// <summary>
        /// Наименование этапа (узла)
        /// </summary>
        /// <remarks>
        /// Наименование этапа (узла) генерируется как <id_Workflow>/<порядковый номер>.
        /// </remarks>
        public String Name { get; set; }

        /// <summary>
        /// Signer for this stage of the route.
        /// </summary>
        public String id_Signer { get; set; }

        public String ServiceDocumentType { get; set; }

        /// <summary>
        /// Optional deadline; null means the stage has no time limit.
        /// </summary>
        public DateTime? MaxDate { get; set; }
    }

    /// <summary>
    /// План прохождения сообщения
    /// </summary>
    /// <remarks>
    /// Данный класс представляет собой список элементов (этапов, записей) <see cref="NORROTO.Kernel.WorkflowPlanItem" />.
    /// </remarks>
    [Serializable]
    public class WorkflowPlan : List<WorkflowPlanItem>, IWorkflowPlan
    {   
        /// <summary>
        /// Добавляет новый этап (запись) к списку
        /// </summary>
        /// <param name="Name">Наименование этапа</param>
        /// <param name="id_Signer">Отправитель сообщения</param>
        /// <param name="ServiceDocumentType">Тип служебного документа</param>
        /// <param name="maxdate">Время, в течение которого реакция подразделения</param>
        public void Add(String Name, String id_Signer, String ServiceDocumentType, DateTime? maxdate)
        {
            // Convenience overload that builds the item; the name is stored as given and not
            // checked against the id_Workflow/number form.
            WorkflowPlanItem item = new WorkflowPlanItem();
            item.Name = Name;
            item.id_Signer = id_Signer;
            item.ServiceDocumentType = ServiceDocumentType;
            item.MaxDate = maxdate;
            this.Add(item);
        }

        public void Add(String Name, String id_Signer, String ServiceDocumentType)
        {
            // Same as the four-argument overload with no deadline.
            Add(Name, id_Signer, ServiceDocumentType, null);
        }

        /// <summary>
        /// Serializer shared by all plans for the XML round trip below.
        /// </summary>
        static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(WorkflowPlan));

        #region Implementation of Interfaces

        /// <summary>
        /// Skips null items, so this enumeration can yield fewer entries than Count.
        /// </summary>
        System.Collections.Generic.IEnumerator<IWorkflowPlanItem> System.Collections.Generic.IEnumerable<IWorkflowPlanItem>.GetEnumerator()
        {
            return this.OfType<IWorkflowPlanItem>().GetEnumerator();
        }

        /// <summary>
        /// Read-only view for the interface; an index out of range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        IWorkflowPlanItem IWorkflowPlan.this[Int32 index]
        {
            get
            {
                return this[index];
            }
        }

        #endregion

        public String ToXMLString()
        {
            using (StringWriter writer = new StringWriter())
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
            {
                serializer_disp.serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Inverse of ToXMLString; input that is not a serialized plan throws.
        /// </summary>
        public static WorkflowPlan CreateFromXmlString(string txt)
        {
            using (StringReader reader = new StringReader(txt))
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
                return (WorkflowPlan)serializer_disp.serializer.Deserialize(reader);
        }
    }
}

/*
 * Keeps a reusable pool of XmlSerializer objects for one type configuration. Use hands out a
 * pooled serializer or builds a new one through the stored delegate, wrapped in a Disposable;
 * disposing that wrapper puts the serializer back into the queue. Callers hold the wrapper in a
 * using block, as FieldSet does, so the serializer returns even when serialization throws.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System;
using NORROTO.Extra;
using System.Xml.Serialization;
using System.Collections.Generic;
using log4net;

namespace NORROTO.Xml
{
    /// <summary>
    /// инкапсулируем создание и обработку xml серализаторов
    /// </summary>
    public class SerializerFabric
    {
        /// <summary>
        /// делегат создания XmlSerializer
        /// </summary>
        /// <returns></returns>
        public delegate XmlSerializer CreateNewSerializerDelegate();
        private static ILog log = LogManager.GetLogger(typeof(SerializerFabric));

        private static IDisposable Tracer(Type type)
        {
            // Logs construction of each new serializer under a name that includes the type.
            return new MethodTracer(log, "create XmlSerializer for " + type.FullName);
        }

        private CreateNewSerializerDelegate m_CreateNewSerializerDelegate;

        /// <summary>
        /// Idle serializers; since each one enters only when a wrapper is disposed, the queue ends
        /// up holding as many as were in use at the busiest moment.
        /// </summary>
        internal Queue<XmlSerializer> m_UnusedSerializers = new Queue<XmlSerializer>();

        private SerializerFabric(CreateNewSerializerDelegate d)
        {
            m_CreateNewSerializerDelegate = d;
        }

        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="type"></param>
        public SerializerFabric(Type type) :
            this(
            delegate() { using (Tracer(type)) { return new XmlSerializer(type); } } 
            )
        {
            
        }


        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="tt"></param>
        public SerializerFabric(Type type, params Type[] tt) :
            this(
            delegate() { using (Tracer(type)) return new XmlSerializer(type, tt); }
            )
        {}


        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="root"></param>
        public SerializerFabric(Type type, XmlRootAttribute root):
            this(
            delegate() { using (Tracer(type)) return new XmlSerializer(type, root); }
            )
        {}

        /// <summary>
        /// обертка над XmlSerializer,
        /// при Dispose возвращает сериализатор в фабрику
        /// </summary>
        public class Disposable : IDisposable
        {
            private XmlSerializer m_Serializer;
            private SerializerFabric m_Fabric;

            internal Disposable(XmlSerializer s, SerializerFabric f)
            {
                m_Serializer = s;
                m_Fabric = f;
            }

            /// <summary>
            /// xml-сериализатор 
            /// </summary>
            public XmlSerializer serializer
            {
                get
                {
                    return m_Serializer;
                }
            }

            /// <summary>
            /// вернуть сериализатор в очередь фабрики
            /// </summary>
            public void Dispose()
            {
                if (m_Serializer != null)
                {
                    // Locks the same fabric object that Use locks, so enqueue and dequeue never
                    // run at once.
                    lock (m_Fabric)
                    {
                        m_Fabric.m_UnusedSerializers.Enqueue(m_Serializer);
                        // Clearing the field makes a second Dispose do nothing, so one serializer
                        // is not queued twice.
                        m_Serializer = null;
                    }
                }
            }

        }

        /// <summary>
        /// использовать один из канонических xml серализаторов
        /// </summary>
        /// <returns></returns>
        public Disposable Use()
        {
            lock (this)
            {
                if (m_UnusedSerializers.Count != 0)
                    return new Disposable(m_UnusedSerializers.Dequeue(), this);
            }
            // Creation runs outside the lock, so other callers are not held while a new serializer
            // is built; the result joins the pool when its wrapper is disposed.
            return new Disposable(m_CreateNewSerializerDelegate(), this);
        }
    }
}

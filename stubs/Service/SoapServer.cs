// Stand-in for the correspondence web service: the SOAP 1.1 transport.
// The request and response bodies are read and written with XmlSerializer from the member lists of
// WEB.Client's proxy (WEB.Client.API.Service), so both ends share one set of wire types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NORROTO.ServiceStandIn
{
    public class SoapServer : IDisposable
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        class Operation
        {
            public MethodInfo Proxy;
            public MethodInfo Handler;
            public XmlMembersMapping RequestMapping, ResponseMapping;
            XmlSerializer request, response;

            // Made on first use, one operation at a time (Mono's FromMappings takes no two member
            // lists of the same types in one call).
            public XmlSerializer Request { get { lock (this) return request ?? (request = XmlSerializer.FromMappings(new XmlMapping[] { RequestMapping })[0]); } }
            public XmlSerializer Response { get { lock (this) return response ?? (response = XmlSerializer.FromMappings(new XmlMapping[] { ResponseMapping })[0]); } }
        }

        readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        readonly HttpListener listener = new HttpListener();
        readonly object handler;
        Thread thread;

        public SoapServer(int port, object handler)
        {
            this.handler = handler;
            var importer = new XmlReflectionImporter("http://tempuri.org/");
            importer.IncludeTypes(typeof(global::WEB.Client.API.Service));
            foreach (var proxy in typeof(global::WEB.Client.API.Service).GetMethods())
            {
                var attr = proxy.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false).OfType<SoapDocumentMethodAttribute>().FirstOrDefault();
                var h = attr == null ? null : handler.GetType().GetMethod(proxy.Name, proxy.GetParameters().Select(p => p.ParameterType).ToArray());
                if (h == null)
                    continue;
                var parameters = proxy.GetParameters();
                var request = parameters.Where(p => !p.IsOut).Select(p => Member(p.Name, p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType, p)).ToList();
                var response = new List<XmlReflectionMember>();
                if (proxy.ReturnType != typeof(void))
                    response.Add(Member(proxy.Name + "Result", proxy.ReturnType, proxy.ReturnTypeCustomAttributes));
                response.AddRange(parameters.Where(p => p.ParameterType.IsByRef).Select(p => Member(p.Name, p.ParameterType.GetElementType(), p)));
                operations["http://tempuri.org/" + proxy.Name] = new Operation
                {
                    Proxy = proxy,
                    Handler = h,
                    RequestMapping = importer.ImportMembersMapping(proxy.Name, attr.RequestNamespace, request.ToArray(), true),
                    ResponseMapping = importer.ImportMembersMapping(proxy.Name + "Response", attr.ResponseNamespace, response.ToArray(), true)
                };
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        static XmlReflectionMember Member(string name, Type type, ICustomAttributeProvider attributes)
        {
            return new XmlReflectionMember { MemberName = name, MemberType = type, XmlAttributes = new XmlAttributes(attributes) };
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "SOAP stand-in" };
            thread.Start();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string body;
            int status = 200;
            var action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
            Operation op;
            try
            {
                if (!operations.TryGetValue(action, out op))
                    throw new NotSupportedException("Операция не поддерживается: " + action);
                object[] args;
                using (var reader = XmlReader.Create(ctx.Request.InputStream))
                {
                    reader.ReadToFollowing("Body", SoapNs);
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    args = (object[])op.Request.Deserialize(reader);
                }
                var parameters = op.Proxy.GetParameters();
                var call = new object[parameters.Length];
                for (int i = 0, j = 0; i < parameters.Length; i++)
                    if (!parameters[i].IsOut)
                        call[i] = args[j++];
                object result;
                lock (handler)
                    result = op.Handler.Invoke(handler, call);
                var answer = new List<object>();
                if (op.Proxy.ReturnType != typeof(void))
                    answer.Add(result);
                for (int i = 0; i < parameters.Length; i++)
                    if (parameters[i].ParameterType.IsByRef)
                        answer.Add(call[i]);
                var sw = new StringWriter();
                using (var w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    op.Response.Serialize(w, answer.ToArray());
                body = sw.ToString();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.Error.WriteLine(action + ": " + inner.GetType().FullName + ": " + inner.Message);
                status = 500;
                body = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElementEscape(inner.GetType().FullName + ": " + inner.Message) + "</faultstring></soap:Fault>";
            }
            var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static string SecurityElementEscape(string s)
        {
            return System.Security.SecurityElement.Escape(s);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}

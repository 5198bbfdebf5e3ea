/*
 * Stands in for any entity interface through a transparent proxy. Property setters store into
 * Values and getters read from it. A missing value-type property reads as its default, and a
 * missing reference-type property reads as null. Equals and IsTheSameAs compare by proxy identity.
 * Rollback and Commit are recorded as keys in Values, and Commit throws whatever exception is
 * stored under "CommitFails".
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;

namespace Tests.Forms
{
    /// <summary>
    /// Any entity interface as a bag of properties (what a test sets is what the form reads).
    /// </summary>
    public class Entity : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        private Entity(Type type) : base(type) { }

        /// <summary>
        /// The arguments alternate name and value, so Of&lt;T&gt;("Name", "x") stores
        /// Values["Name"] = "x". An odd count throws IndexOutOfRangeException on the last name.
        /// </summary>
        public static T Of<T>(params object[] nameValues)
        {
            Entity e = new Entity(typeof(T));
            for (int i = 0; i < nameValues.Length; i += 2)
                e.Values[(string)nameValues[i]] = nameValues[i + 1];
            return (T)e.GetTransparentProxy();
        }

        /// <summary>
        /// Recovers the bag behind a proxy so a test can inspect what was set or called.
        /// </summary>
        public static Entity Bag(object proxy)
        {
            return (Entity)RemotingServices.GetRealProxy(proxy);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            string name = call.MethodName;
            object result = null;
            if (name.StartsWith("set_"))
                Values[name.Substring(4)] = call.Args[0];
            else if (name.StartsWith("get_"))
            {
                Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // A null result cannot be unboxed to a value-type return, so those get Activator's
                // default instead; an int reads 0 and a bool reads false.
                if (!Values.TryGetValue(name.Substring(4), out result) && type.IsValueType)
                    result = Activator.CreateInstance(type);
            }
            else if (name == "IsTheSameAs" || name == "Equals")
                result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (name == "Rollback" || name == "Commit")
            {
                Values[name] = true;
                Exception thrown = null;
                if (name == "Commit" && Values.ContainsKey("CommitFails"))
                    thrown = (Exception)Values["CommitFails"];
                if (thrown != null)
                    return new ReturnMessage(thrown, call);
            }
            // Void methods, and any other method not handled above, return null.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}

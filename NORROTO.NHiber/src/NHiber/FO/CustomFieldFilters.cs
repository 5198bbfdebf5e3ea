/*
 * Converts a filter's field-filter list to SOAP XML text and reads such text back into a new
 * CustomDBFilter. Only the FieldFilters list is written, not the spec set, so the reader must be
 * given the matching FilterItemsSpecs. Failures on either side are logged and return null. Reading
 * goes through FilterBinder, which resolves only an allowed set of types.
 */
using System;
using System.IO;
using System.Collections;

using log4net;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Controls;
using NORROTO.NHiber.FO;


namespace NORROTO.NHiber.FO
{
	public static class CustomFieldFilters
	{
		static log4net.ILog log = log4net.LogManager.GetLogger(typeof(CustomFieldFilters));
		public static string ToXmlString(CustomDBFilter filter)
		{
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				try
				{
					System.Runtime.Serialization.Formatters.Soap.SoapFormatter soapFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
					// Only the ArrayList of field filters is serialized.
					soapFormatter.Serialize(stream, filter.FieldFilters);
					stream.Flush();
					// The stream is rewound so the reader starts at the beginning of the XML just
					// written.
					stream.Seek(0, System.IO.SeekOrigin.Begin);
					using (System.IO.StreamReader rdr = new System.IO.StreamReader(stream))
					{
						try
						{
							return rdr.ReadToEnd();
						}
						catch (Exception ex)
						{
							log.Error("can not serialize filter", ex);
							return null;
						}
						finally
						{
							rdr.Close();
						}
					}
				}
				catch (Exception ex)
				{
					log.Error("can not serialize filter", ex);
					// Serialization failures are logged and turned into a null result rather than
					// thrown.
					return null;
				}
				finally
				{
					stream.Close();
				}
			}
		}

		public static CustomDBFilter ReadFromXmlString(string xmlText, FilterItemsSpecs filterSpec)
		{
			// The text is encoded as UTF-8 and written to the stream, which is rewound below
			// before deserializing. A null xmlText throws here, outside the try.
			byte[] buffer3 = System.Text.Encoding.UTF8.GetBytes(xmlText);
			using (System.IO.MemoryStream strm = new MemoryStream(buffer3.Length))
			{
				strm.Write(buffer3, 0, buffer3.Length);
				try
				{
					// Empty text produces a zero-length stream, and the method returns null.
					if (strm != null && strm.Length > 0)
					{
						strm.Position = 0;
						System.Runtime.Serialization.Formatters.Soap.SoapFormatter soapFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
						soapFormatter.Binder = new FilterBinder();
						// The root object must be an ArrayList. Any other type fails the cast, and
						// the catch below logs it and returns null.
						return new CustomDBFilter(filterSpec) { FieldFilters = (ArrayList)soapFormatter.Deserialize(strm) };
					}
					return null;
				}
				catch (Exception ex)
				{
					log.Error("can not deserialize filter", ex);
					return null;
				}
				finally
				{
					strm.Close();
				}
			}
		}

		private sealed class FilterBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Type.GetType with throwOnError false returns null for an unresolvable name. Both
				// that case and a disallowed type raise SerializationException, which
				// ReadFromXmlString logs before returning null.
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
					throw new System.Runtime.Serialization.SerializationException("Type not allowed in filter: " + typeName);
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				// Arrays are judged by their element type. A generic type needs its definition to
				// be Nullable<>, List<> or an application type, and each of its type arguments
				// must itself be allowed.
				if (type.IsArray)
					return IsAllowed(type.GetElementType());
				if (type.IsGenericType)
				{
					Type def = type.GetGenericTypeDefinition();
					if (def != typeof(Nullable<>) && def != typeof(System.Collections.Generic.List<>) && !IsAppAssembly(def))
						return false;
					foreach (Type arg in type.GetGenericArguments())
						if (!IsAllowed(arg))
							return false;
					return true;
				}
				// Primitives, enums, string, decimal, DateTime, TimeSpan, Guid and ArrayList are
				// always accepted; any other type must come from an application assembly.
				if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
					|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(ArrayList))
					return true;
				return IsAppAssembly(type);
			}

			private static bool IsAppAssembly(Type type)
			{
				// Application assemblies are the ones holding CustomDBFilter or FilterItemsSpecs,
				// plus any assembly whose name starts with "GALRIRIX." or "NORROTO.".
				if (type.Assembly == typeof(CustomDBFilter).Assembly || type.Assembly == typeof(FilterItemsSpecs).Assembly)
					return true;
				string name = type.Assembly.GetName().Name;
				return name.StartsWith("GALRIRIX.") || name.StartsWith("NORROTO.");
			}
		}
	}
}

/*
 * Exposes a COM-visible class under a fixed ProgId and Guid, and forwards its disposal, COM
 * registration and interface safety option calls to the AXBase base class.
 */
using System;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using NORROTO.ToJavascript;

namespace NORROTO
{
	[ProgId("NORROTO.ActiveX.4")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("6D2FC924-718C-40D3-A78E-11C02BE8742A") ]
	[ComVisible(true)]
	public class ActiveX4 : AXBase
	{
		public ActiveX4()
		{
		}


		public void Dispose()
		{
			base.Dispose();
		}

		~ActiveX4()
		{
			// The finalizer writes an error-level log entry each time an instance is collected.
			API_handler.log.Error("~ActiveX4");
		}

		#region COM Registration

		[ComRegisterFunction()]
		public static void RegisterClass(string k)
		{
			// COM registration passes the registry key string straight to AXBase.
			AXBase.RegisterClass(k);
		}
		[ComUnregisterFunction()]
		public static void UnregisterClass(string k)
		{
			AXBase.UnregisterClass(k);
		}

		#endregion COM Registration

		[ComVisible(true)]
		public int GetInterfaceSafetyOptions(ref Guid r, out int s, out int e)
		{
			// Returns the int result from the AXBase call unchanged.
			return base.GetInterfaceSafetyOptions(ref r,out s, out e);
		}
		[ComVisible(true)]
		public int SetInterfaceSafetyOptions(ref Guid r, int s,int e)
		{
			return base.SetInterfaceSafetyOptions(ref r, s, e);
		}
	}
}

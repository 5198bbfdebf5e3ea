/*
 * Declares the COM interface IInternetSecurityManager so managed code can call it through an
 * existing COM object. No instance is created here; one must be obtained through COM. Every method
 * returns its HRESULT as an int instead of throwing.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace NORROTO.ToJavascript
{
	/// <summary>
	/// The Guid is the interface's IID; with InterfaceIsIUnknown, methods map to vtable slots by
	/// position, so their order here must not change.
	/// </summary>
	[ComImport, Guid("79EAC9EE-BAF9-11CE-8C82-00AA004BA90B"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetSecurityManager
	{

		/// <summary>
		/// PreserveSig hands back the raw HRESULT, so callers must check it themselves (0 is S_OK).
		/// </summary>
		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int SetSecuritySite( [In] System.IntPtr pSite);

		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int GetSecuritySite([Out] out System.IntPtr pSite);

		/// <summary>
		/// The zone found for pwszUrl is written into pdwZone.
		/// </summary>
		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int MapUrlToZone( [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, ref uint pdwZone, uint dwFlags);

		/// <summary>
		/// pcbSecurityId passes in the buffer size and returns the number of bytes written to
		/// pbSecurityId.
		/// </summary>
		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int GetSecurityId([MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, [MarshalAs(UnmanagedType.LPArray)] byte[] pbSecurityId, ref uint pcbSecurityId, uint dwReserved);

		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int ProcessUrlAction( [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, uint dwAction, [Out] [MarshalAs(UnmanagedType.LPArray)] byte[] pPolicy, uint cbPolicy, byte pContext, uint cbContext, uint dwFlags, uint dwReserved);

		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int QueryCustomPolicy( [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, ref System.Guid guidKey, out System.IntPtr ppPolicy, ref uint pcbPolicy, ref byte pContext, uint cbContext, uint dwReserved);

		[ return: MarshalAs(UnmanagedType.I4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int SetZoneMapping(uint dwZone, [In] [MarshalAs(UnmanagedType.LPWStr)] string lpszPattern, uint dwFlags);
	}
}

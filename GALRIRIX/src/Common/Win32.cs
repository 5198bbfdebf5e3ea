using System;
using System.Security;
using System.Security.Permissions;

namespace GALRIRIX.Common
{
	#region делегаты
	/// <summary>
	/// делегат перебора окон
	/// </summary>
	public delegate int EnumWindowsProc(IntPtr hWnd, IntPtr lParam);
	#endregion
}

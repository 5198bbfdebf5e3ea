using System;

namespace NORROTO.ToJavascript
{
	/// <summary>
	/// The security zone of a URL as the browser sees it (urlmon MapUrlToZone on .NET Framework).
	/// </summary>
	internal static class InternetSecurityManager
	{
		/// <summary>
		/// Zone name: "MyComputer", "Intranet", "Trusted", "Internet", "Untrusted" or "NoZone".
		/// </summary>
		public static string GetUrlZone(string url)
		{
			return System.Security.Policy.Zone.CreateFromUrl(url).SecurityZone.ToString();
		}
	}
}

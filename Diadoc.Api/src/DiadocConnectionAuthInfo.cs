/*
 * Holds the state of one Diadoc connection: the crypto implementation, the API client, the auth
 * token, the caller's organization and the current certificate. The endpoint and client id are
 * static settings shared by every instance. The file also defines plain carriers for the ids
 * returned after posting a message and for a message paired with its document.
 */
using System;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Proto;

namespace Diadoc.Api
{
    public class DiadocConnectionAuthInfo
    {
        /// <summary>
        /// Static and writable, so one assignment changes the value seen by every reader in the
        /// process.
        /// </summary>
        public static string DiadocUrl = "https://diadoc-api.kontur.ru";

        public static string ApiClientId = "YOUR_API_CLIENT_ID";
		

        public ICrypt Crypt { get; set; }
		
	public DiadocApi DiadocApi { get; set; }
		
	public string		AuthToken		{ get; set; }
	
	public Organization	WhoAmI			{ get; set; }
	
	public System.Security.Cryptography.X509Certificates.X509Certificate2 CurrentCertificate { get; set; }
    }

    /// <summary>
    /// As a struct it is copied on assignment, but the copies still share the same array instances.
    /// </summary>
    public struct DiadocPostedMessageInfo
    {
        public string id_Diadoc { get; set; }

        public string[] id_Diadoc_Attachments { get; set; }

        public string[] id_Diadoc_Signatures { get; set; }

        public DateTime[] signatureDates { get; set; }
    }

    public class DiadocMessageInfo
    {
	public Proto.Events.Message			MessageInfo		{ get; set; }
	public Proto.Documents.Document			DocumentInfo		{ get; set; }
    }
}

/*
 * Envelope conditions filtered by message id, document type and a to-sign-and-not-signed flag.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocConditions: IEnvelopeConditions
	{
		string id_Message { get; set; }
		bool toSignAndNotSignedOnly { get; set; }
		string ServiceDocType { get; set; }
	}
}

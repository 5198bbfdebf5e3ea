using System;
using System.Linq;
using Xunit;

namespace Tests.Client
{
    /// <summary>A service document to sign: created for its recipient, signed through NORROTO.API's PostSignature, kept as signed by the service stand-in.</summary>
    public class ServiceDocTests
    {
        [Fact]
        public void RecipientSignsTheServiceDocumentAndItLeavesTheListToSign()
        {
            PostLetterTests.WithSenderAndRecipient((from, to, recipient) =>
            {
                var recipients = from.CreateServiceDocRecipientList(1);
                foreach (var r in recipients)
                {
                    r.id_User = "u-r";
                    r.ToSign = true;
                }
                var created = from.CreateServiceDoc("receipt", "Извещение", "Письмо получено", false, null, "w-1", "m-1", recipients, "u-s", DateTime.Now.ToString("s"));

                var toSign = to.GetServiceDocsToSignAndNotSigned();
                Assert.Equal(new[] { created.id_ServiceDoc }, toSign.Select(d => d.id_ServiceDoc).ToArray());
                var sdoc = to.GetServiceDocDetails(created.id_ServiceDoc);
                Assert.Equal("Письмо получено", sdoc.Body);

                // A signature by another key than the recipient's active certificate is refused.
                var forged = to.CreateSignature();
                from.PrepSignature(System.Text.Encoding.UTF8.GetBytes(sdoc.Body), null, forged);
                Assert.False(to.PostSignature(sdoc.id_Workflow, sdoc.id_Message, sdoc.id_ServiceDoc, forged));
                Assert.Equal(1, to.GetServiceDocsToSignAndNotSigned().Count);

                NORROTO.Kernel.ISignature signature = null;
                Assert.True(to.PostSignature(sdoc, ref signature));
                Assert.Equal(recipient.Thumbprint, signature.Thumbprint);
                Assert.Equal(0, to.GetServiceDocsToSignAndNotSigned().Count);
                Assert.True(to.GetServiceDocDetails(created.id_ServiceDoc).Signed);

                // What the synchronisation asks for: the user's documents changed since a time, of one letter.
                Assert.Equal(1, to.GetServiceDocs(global::Client.Client.GetServiceDocConditions(DateTime.MinValue, "u-r", "m-1")).Count);
                Assert.Equal(0, to.GetServiceDocs(global::Client.Client.GetServiceDocConditions(DateTime.MinValue, "u-r", "m-2")).Count);
                Assert.Equal(0, to.GetServiceDocs(global::Client.Client.GetServiceDocConditions(DateTime.Now.AddMinutes(1), "u-r")).Count);
            });
        }
    }
}

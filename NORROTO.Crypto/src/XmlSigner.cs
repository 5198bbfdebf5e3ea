using System;

using System.Xml;

using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;


namespace NORROTO
{
    public static class XmlSigner
    {
        static string UriToSign = "";

        /// <summary>
        /// These flags are fixed here. With these values GOST keys get the digest URIs below, plus
        /// enveloped and inclusive C14N transforms.
        /// </summary>
        static bool use_XmlDsigGost3411UrlObsolete = true;
        static bool use_XmlDsigExcC14NTransform = false;



        public static string SignXml(string xmlText, X509Certificate2 cert)
        {
            // Create a new XML document.
            XmlDocument xmlDoc = new XmlDocument();

            // Preserve white spaces in the document.
            xmlDoc.PreserveWhitespace = true;

            // Load the passed XML text.
            xmlDoc.LoadXml(xmlText);

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(xmlDoc);

            // Add the key to the SignedXml document.
            signedXml.SigningKey = cert.PrivateKey;


            // Any key that is not RSA takes the GOST path: GOST digest URI, full certificate in
            // KeyInfo, and optional exclusive canonicalization.
            bool isRsa = signedXml.SigningKey is System.Security.Cryptography.RSA;


            // Create a reference to be signed.
            Reference reference = new Reference();


            if (!isRsa)
            {
                // Sets the digest method before the signature is computed. Certificates with other
                // algorithm OIDs keep the SignedXml default digest.
                safe_use_XmlDsigGost3411UrlObsolete(reference, cert);
            }


            reference.Uri = UriToSign;

            
            // RSA always gets enveloped plus inclusive C14N transforms. The exclusive transform is
            // used only for non-RSA keys with the flag set, and then no enveloped transform is
            // added.
            if (isRsa || !use_XmlDsigExcC14NTransform)
            {
                // Add an enveloped transformation to the reference.
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(env);

                XmlDsigC14NTransform xmlc = new XmlDsigC14NTransform();
                reference.AddTransform(xmlc);
            }
            else
            {
                XmlDsigExcC14NTransform xmlc = new XmlDsigExcC14NTransform();
                reference.AddTransform(xmlc);
            }

            
                       


            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Create a new KeyInfo object.
            KeyInfo keyInfo = new KeyInfo();

            // Load the X509 certificate.
            KeyInfoX509Data certData = new KeyInfoX509Data();

            if (!isRsa)
            {
                // Non-RSA signatures embed the whole certificate. RSA ones carry only the issuer
                // name and serial number, so the verifier must already hold the certificate.
                certData.AddCertificate(cert);
            }
            else
            {
                certData.AddIssuerSerial(cert.IssuerName.Name, cert.SerialNumber);
            }
            
            // Add the certificate to the KeyInfo object.
            keyInfo.AddClause(certData);


            // Add the KeyInfo object to the SignedXml object.
            signedXml.KeyInfo = keyInfo;

            
            if (!isRsa)
            {
                // Must run before ComputeSignature, because the canonicalization method is part of
                // the SignedInfo that gets signed.
                safe_prepare_SignedInfo(signedXml.SignedInfo, cert);                
            }
            
            // Compute the signature.
            signedXml.ComputeSignature();
            
            // Get the XML representation of the signature and save it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // The X509IssuerSerial element gets the "ds" prefix.
            if (!isRsa)
            {
                var signkeyInfoNode = xmlDigitalSignature["KeyInfo"];
                if (signkeyInfoNode != null)
                {
                    var x509node = signkeyInfoNode["X509Data"];
                    if (x509node != null)
                    {
                        var issuerSerialNode = x509node["X509IssuerSerial"];
                        if (issuerSerialNode != null)
                        {
                            issuerSerialNode.Prefix = "ds";
                        }
                    }
                }
            }
            // Only the Signature element is returned; xmlText is not changed, so the caller places
            // the signature.
            return xmlDigitalSignature.OuterXml;
        }


        static void safe_prepare_SignedInfo(SignedInfo sinfo, X509Certificate2 cert)
        {
            if (use_XmlDsigExcC14NTransform)
            {                
                // Same algorithm as the XmlDsigExcC14NTransform used on the reference.
                sinfo.CanonicalizationMethod = "http://www.w3.org/2001/10/xml-exc-c14n#";
            }            
        }

        static void safe_use_XmlDsigGost3411UrlObsolete(Reference reference, X509Certificate2 cert)
        {
            if (use_XmlDsigGost3411UrlObsolete)
            {
                // Matched by exact OID string. Any other value leaves DigestMethod unchanged.
                if (cert.SignatureAlgorithm.Value == "1.2.643.2.2.3")
                {

                    string u1 = "http://www.w3.org/2001/04/xmldsig-more#gostr3411";
                    reference.DigestMethod = u1;
                }
                else if (cert.SignatureAlgorithm.Value == "1.2.643.7.1.1.3.2" || cert.SignatureAlgorithm.Value == "1.2.643.7.1.1.3.3")
                {
                    string u1 = "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34112012-256";
                    reference.DigestMethod = u1;
                }
            }
        }
    }





}

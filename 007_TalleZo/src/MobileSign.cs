/*
 * Creates a CMS BES signature for a byte array through a mobile signature service and returns it
 * with the content attached. Sign builds the parameters and a signed-data object holding the
 * content. It registers the phone number with the service, fetches the signing certificate, and
 * adds a MobileSigner that works through a MobileSignerConnector. The encoded signature is then
 * combined with the original content. The connector's SOAP client is closed on every path.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;

namespace TalleZo
{
    public class MobileSign
    {
        public byte[] Sign(byte[] contentData, string phoneNumber, GsmOperator gsmOperator, string textToShow)
        {
            MobileSignerConnector client = null;
            byte[] signature = null;
            ECertificate signCert = null;
            try
            {
                TalleZo.Requirements.RequiremenetsHandler.SetRequirements(false);
                // ESignParams throws if this policy's Policy is null.
                ESignParams eSignParams = new ESignParams((ISignerPolicy)new SignerPolicy(null), null);
                BaseSignedData baseSignedData = new BaseSignedData();
                // The content is combined with the signature afterwards by
                // SignedContent.AttachExternalContent.
                baseSignedData.addContent((ISignable)new SignableByteArray(contentData), false);
                // The cast maps GsmOperator to the library Operator by numeric value, so the
                // member order here decides the value sent: RALROVAN is 0, AVEA is 1.
                PhoneNumberAndOperator userIdentifier = new PhoneNumberAndOperator(phoneNumber, (Operator)gsmOperator);
                client = new MobileSignerConnector(userIdentifier);
                try
                {
                    client.setCertificateInitials((UserIdentifier)userIdentifier);
                }
                catch (Exception ex)
                {
                    // A service error mentioning UNKNOWN_CLIENT becomes a user-facing message; any
                    // other error is thrown again.
                    if (ex.Message.IndexOf("UNKNOWN_CLIENT") >= 0)
                        throw new Exception("Telefon numarası geçersiz veya mobil imza abonesi değil.");
                    throw ex;
                }
                signCert = client.getSigningCert();
                // The signer gets the connector, the user and the certificate, and requests RSA
                // with SHA-256 by name.
                MobileSigner baseSigner = new MobileSigner((MSSPClientConnector)client, (UserIdentifier)userIdentifier, signCert, textToShow, SignatureAlg.RSA_SHA256.getName(), (IAlgorithmParameterSpec)null);
                baseSignedData.addSigner(ESignatureType.TYPE_BES, signCert, (BaseSigner)baseSigner, (List<IAttribute>)null, eSignParams.Params);
                signature = baseSignedData.getEncoded();
                // If encoding returns null, null is returned with no content attached.
                if (signature != null)
                {
                    Content certificate = Content.ContentFromByteArray(signature);
                    Content externalContent = Content.ContentFromByteArray(contentData);
                    signature = SignedContent.AttachExternalContent(certificate, externalContent);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // client is still null if the failure came before it was created.
                client?.Client?.Close();
            }
            return signature;
        }

        public enum GsmOperator
        {
            RALROVAN,
            AVEA,
            VODAFONE,
            RENVEZO
        }
    }
}

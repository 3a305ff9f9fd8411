/*
 * Adapts a SOAP mobile signature service to the library's MSSPClientConnector interface. The phone
 * number and operator fixed at construction choose the user for every service call; the library's
 * own user arguments are ignored except in setCertificateInitials. Hashes are sent as Base64, and
 * the Base64 reply is decoded to bytes. The certificate and attribute getters decode the service's
 * Base64 into library objects. The operator goes to the service by numeric value, and only single
 * signing in SIGNHASH mode is handled.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.asn.cms;

namespace TalleZo
{
    public class MobileSignerConnector : MSSPClientConnector
    {
        /// <summary>
        /// One SOAP client per connector; MobileSign closes it after signing.
        /// </summary>
        public MobileSignatureService.MobileSignatureServiceSoapClient Client { get; }

        public PhoneNumberAndOperator PhoneNumberAndOperator { get; }

        public MobileSignerConnector(string phone, Operator gsmOperator)
        {
            PhoneNumberAndOperator = new PhoneNumberAndOperator(phone, gsmOperator);
            Client = new MobileSignatureService.MobileSignatureServiceSoapClient();
        }

        public MobileSignerConnector(PhoneNumberAndOperator phoneNumberAndOperator)
        {
            PhoneNumberAndOperator = phoneNumberAndOperator;
            Client = new MobileSignatureService.MobileSignatureServiceSoapClient();
        }

        public void setCertificateInitials(UserIdentifier aUserID)
        {
            // The argument must be a PhoneNumberAndOperator, or the cast throws
            // InvalidCastException.
            var op = (PhoneNumberAndOperator)aUserID;
            Client.setCertificateInitials(op.getPhoneNumber(), (int)op.getOperator());
        }

        public virtual byte[] sign(
          byte[] dataToBeSigned,
          SigningMode aMode,
          UserIdentifier aUserID,
          ECertificate aSigningCert,
          string informativeText,
          string aSigningAlg,
          IAlgorithmParameterSpec algorithmParameterSpec = null)
        {
            // In SIGNHASH mode, dataToBeSigned holds a hash and not the full content.
            if (aMode != SigningMode.SIGNHASH)
                throw new Exception("Unsuported signing mode. Only SIGNHASH supported.");
            var base64String = Convert.ToBase64String(dataToBeSigned);
            // aUserID, aSigningCert, aSigningAlg and algorithmParameterSpec are not used; the
            // stored phone number and operator are sent instead.
            var strArray = Client.SignHash(base64String, informativeText, PhoneNumberAndOperator.getPhoneNumber(), (int)PhoneNumberAndOperator.getOperator());
            if (strArray != null)
                return Convert.FromBase64String(strArray);
            return null;
        }

        /// <summary>
        /// The operator is converted by its numeric value into the service's Operator enum.
        /// </summary>
        public virtual ECertificate getSigningCert() => new ECertificate(Convert.FromBase64String(Client.getSigningCert((MobileSignatureService.Operator)(int)PhoneNumberAndOperator.getOperator())));

        /// <summary>
        /// Decodes the same service reply as getSigningCert, but as a signing certificate
        /// attribute.
        /// </summary>
        public SigningCertificate getSigningCertAttr() => (SigningCertificate)new ESigningCertificate(Convert.FromBase64String(Client.getSigningCert((MobileSignatureService.Operator)(int)PhoneNumberAndOperator.getOperator())))?.getObject();

        public SigningCertificateV2 getSigningCertAttrv2() => (SigningCertificateV2)new ESigningCertificateV2(Convert.FromBase64String(Client.getSigningCertAttrv2((MobileSignatureService.Operator)(int)PhoneNumberAndOperator.getOperator()))).getObject();

        public ESignerIdentifier getSignerIdentifier() => new ESignerIdentifier(Convert.FromBase64String(Client.getSignerIdentifier((MobileSignatureService.Operator)(int)PhoneNumberAndOperator.getOperator())));

        public DigestAlg getDigestAlg() => DigestAlg.fromName(Client.getDigestAlg((MobileSignatureService.Operator)(int)PhoneNumberAndOperator.getOperator()));

        /// <summary>
        /// Signing a list of items always throws NotSupportedException.
        /// </summary>
        public List<MultiSignResult> sign(List<byte[]> dataToBeSigned, SigningMode aMode, UserIdentifier aUserID, ECertificate aSigningCert, List<string> informativeText, string aSigningAlg, IAlgorithmParameterSpec aParams) => throw new NotSupportedException("Multiple signing is not supported.");
    }
}

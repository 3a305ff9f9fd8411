/*
 * A mobile signer connector that signs nothing: sign records the data it receives and returns it
 * unchanged, and getSigningCert returns null, so the to-be-signed bytes can be read back from
 * fingerPrintValue.
 */
using System;
using TalleZo;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;

namespace ElveVio.Models.FingerPrintCalculator
{

    public class FingerPrintCalculatorBase : MobileSignerConnector
    {
        internal byte[] fingerPrintValue { get; private set; }
        public FingerPrintCalculatorBase(String phone, Operator gsmOperator) : base(phone, gsmOperator) { }

        public override byte[] sign(byte[] dataToBeSigned, SigningMode aMode, UserIdentifier aUserID, ECertificate aSigningCert, String informativeText, String aSigningAlg, IAlgorithmParameterSpec aParams = null)
        {
            // Overwritten on each call, so only the data from the most recent call is kept.
            fingerPrintValue = dataToBeSigned;
            return fingerPrintValue;
        }

        public override ECertificate getSigningCert()
        {
            return null;
        }
    }
}

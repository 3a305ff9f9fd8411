/*
 * Signatures nest: getCounterSignatures returns the same interface, so a tree of
 * counter-signatures is walked with the same calls. getSigningTime is nullable, so a signature may
 * carry no signing time.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature.attribute;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// One signature of a container (a counter-signature too).
    /// </summary>
    public interface Signature
    {
        void setSigningTime(DateTime aTime);

        void sign(BaseSigner aSigner);

        void upgrade(SignatureType aType);

        SignatureValidationResult verify();

        List<Signature> getCounterSignatures();

        List<TimestampInfo> getAllTimestampInfos();

        DateTime? getSigningTime();

        SignatureAlg getSignatureAlg();

        SignatureType getSignatureType();
    }
}

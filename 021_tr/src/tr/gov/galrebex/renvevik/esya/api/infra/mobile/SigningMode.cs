namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>What the mobile-signature service is sent: SIGNHASH sends the digest of the to-be-signed bytes.</summary>
    public enum SigningMode
    {
        SIGNHASH
    }
}

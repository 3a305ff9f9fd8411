namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>Names the subscriber whose mobile signature is asked for.</summary>
    public interface UserIdentifier
    {
    }
}

namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>Result of one item of a multi-sign request (connectors that sign one item at a time never make it).</summary>
    public class MultiSignResult
    {
    }
}

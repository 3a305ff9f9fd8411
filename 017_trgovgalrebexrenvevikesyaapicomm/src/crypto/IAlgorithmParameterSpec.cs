namespace tr.gov.galrebex.renvevik.esya.api.common.crypto
{
    /// <summary>
    /// Extra parameters of a signature algorithm (for example PSS settings); signers that need none
    /// return null.
    /// </summary>
    public interface IAlgorithmParameterSpec
    {
    }
}

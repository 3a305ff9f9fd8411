namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>
    /// Mobile operator of a subscriber. Same members in the same order as the callers' own operator
    /// enums, which are cast to this one and sent on as numbers.
    /// </summary>
    public enum Operator
    {
        RALROVAN,
        AVEA,
        VODAFONE,
        RENVEZO
    }
}

// Stand-in for the Com.Objsys.Asn1.Runtime library: names the generated code only imports through using-aliases (nothing of them is called).
namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>
    /// Each class here has an empty body, so none of them can carry a value or any behavior.
    /// </summary>
    public static class Asn1 { }
    public class Asn1Any { }
    public class Asn1Real { }
    public class Asn1ObjectDescriptor { }
    public class Asn1TeletexString { }
    public class Asn1VideotexString { }
    public class Asn1GraphicString { }
    public class StrHolder { }
    public class Asn1Value { }
    public class Asn1NullValue { }
    public class Asn1ObjectIdentifierValue { }
    public class Asn1BitStringValue { }
    public class Asn1IntegerValue { }
    public class Asn1BooleanValue { }
    public class Asn1OctetStringValue { }
    public class Asn1RealValue { }
    public class Asn1StringValue { }
    public class Asn1CharacterStringValue { }
    public class Asn1TimeValue { }
    public class Asn1Context { }
    public enum Asn1EncodingRules { BER, DER }
}

namespace Com.Objsys.Asn1.Runtime.Native
{
    public static class Asn1Native { }
}

// Stand-in for the designer-generated resource class BribeFen.Properties.Resources, whose resource
// file is not in the repository. Each string holds its own name; no text is invented.
namespace BribeFen.Properties
{
    /// <summary>
    /// Each property returns its identifier through nameof, which the compiler resolves, so
    /// renaming a property changes the text it yields.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Static getters with no backing field or resource lookup; every call returns the same
        /// constant string, such as "_utf8String" here.
        /// </summary>
        internal static string _utf8String { get { return nameof(_utf8String); } }
        internal static string _visibleString { get { return nameof(_visibleString); } }
        internal static string _bmpString { get { return nameof(_bmpString); } }
        internal static string _Unknown { get { return nameof(_Unknown); } }
        internal static string _Write_1 { get { return nameof(_Write_1); } }
        internal static string _keyInfo { get { return nameof(_keyInfo); } }
        internal static string _entityUInfo { get { return nameof(_entityUInfo); } }
        internal static string _suppPubInfo { get { return nameof(_suppPubInfo); } }
        internal static string _eContentType { get { return nameof(_eContentType); } }
        internal static string _eContent { get { return nameof(_eContent); } }
        internal static string _contentType { get { return nameof(_contentType); } }
        internal static string _contentEncryptionAlgorithm { get { return nameof(_contentEncryptionAlgorithm); } }
        /// <summary>
        /// Names such as Encryptedcontent and _Write_1 come back exactly as spelled, capitals and
        /// underscores included.
        /// </summary>
        internal static string Encryptedcontent { get { return nameof(Encryptedcontent); } }
        internal static string _version { get { return nameof(_version); } }
        internal static string _encryptedContentInfo { get { return nameof(_encryptedContentInfo); } }
        internal static string _unprotectedAttrs { get { return nameof(_unprotectedAttrs); } }
    }
}

/*
 * Holds a table of 29 strings packed into one byte array, plus WCF service contracts and
 * XML-serialized enums for the profile query, signature and status query calls. When the type is
 * first initialized, its static constructor transforms every byte in place. After that, each TextN
 * accessor reads a fixed offset and length, decodes that slice as UTF-8 on first use and caches
 * the result in decodedStrings. The three contract namespaces each declare their own copies of the
 * enums, so the copies are distinct types even where their members match. The XML namespace on
 * each copy decides how its values are written.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;








namespace Resources {
  /// <summary>
  /// Auto layout leaves field order to the runtime, and the Auto charset picks the platform default
  /// for string marshaling; neither attribute changes how the accessors behave.
  /// </summary>
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	class EncodedStrings { 
    /// <summary>
    /// encodedBytes is the byte table shared by all accessors, and decodedStrings is the 29-slot
    /// cache, indexed the same way as the TextN methods. Decode turns bytes [offset, offset+length)
    /// into a string, stores it at index and returns it, so later calls to that accessor hit the
    /// cache. Two threads racing on the same empty slot can each decode the slice and store a
    /// result, which costs repeated work.
    /// </summary>
    internal static byte[] encodedBytes; internal static string[] decodedStrings; static string Decode(int index, int offset, int length)
    { string text = global::System.Text.Encoding.UTF8.GetString(encodedBytes, offset, length); decodedStrings[index] = text; return text; }
    


    


    /// <summary>
    /// Each accessor returns the cached string if there is one, otherwise it decodes its own slice.
    /// Slices lie end to end: Text0 covers offsets 0 to 46, so Text1 starts at 0 + 47 = 47.
    /// </summary>
    public static string Text0() { return decodedStrings[0] ?? Decode(0, 0, 47); }
    /// <summary>
    /// Text1 covers 45 bytes from 47, so Text2 begins at 47 + 45 = 92. Changing any length means
    /// shifting every later offset by the same amount.
    /// </summary>
    public static string Text1() { return decodedStrings[1] ?? Decode(1, 47, 45); }
    public static string Text2() { return decodedStrings[2] ?? Decode(2, 92, 39); }
    public static string Text3() { return decodedStrings[3] ?? Decode(3, 131, 50); }
    public static string Text4() { return decodedStrings[4] ?? Decode(4, 181, 40); }
    public static string Text5() { return decodedStrings[5] ?? Decode(5, 221, 50); }
    public static string Text6() { return decodedStrings[6] ?? Decode(6, 271, 48); }
    public static string Text7() { return decodedStrings[7] ?? Decode(7, 319, 32); }
    public static string Text8() { return decodedStrings[8] ?? Decode(8, 351, 57); }
    public static string Text9() { return decodedStrings[9] ?? Decode(9, 408, 33); }
    public static string Text10() { return decodedStrings[10] ?? Decode(10, 441, 5); }
    public static string Text11() { return decodedStrings[11] ?? Decode(11, 446, 10); }
    /// <summary>
    /// Text12 has length 0, so Decode returns an empty string. That result is not null, so it is
    /// cached like any other, and Text13 starts at the same offset, 456.
    /// </summary>
    public static string Text12() { return decodedStrings[12] ?? Decode(12, 456, 0); }
    public static string Text13() { return decodedStrings[13] ?? Decode(13, 456, 53); }
    public static string Text14() { return decodedStrings[14] ?? Decode(14, 509, 51); }
    public static string Text15() { return decodedStrings[15] ?? Decode(15, 560, 22); }
    public static string Text16() { return decodedStrings[16] ?? Decode(16, 582, 36); }
    public static string Text17() { return decodedStrings[17] ?? Decode(17, 618, 27); }
    public static string Text18() { return decodedStrings[18] ?? Decode(18, 645, 56); }
    public static string Text19() { return decodedStrings[19] ?? Decode(19, 701, 63); }
    public static string Text20() { return decodedStrings[20] ?? Decode(20, 764, 8); }
    public static string Text21() { return decodedStrings[21] ?? Decode(21, 772, 16); }
    public static string Text22() { return decodedStrings[22] ?? Decode(22, 788, 12); }
    public static string Text23() { return decodedStrings[23] ?? Decode(23, 800, 16); }
    public static string Text24() { return decodedStrings[24] ?? Decode(24, 816, 8); }
    public static string Text25() { return decodedStrings[25] ?? Decode(25, 824, 40); }
    public static string Text26() { return decodedStrings[26] ?? Decode(26, 864, 72); }
    public static string Text27() { return decodedStrings[27] ?? Decode(27, 936, 70); }
    /// <summary>
    /// The last slice runs from 1006 to 1078, so the table must hold at least 1079 bytes for this
    /// accessor to succeed.
    /// </summary>
    public static string Text28() { return decodedStrings[28] ?? Decode(28, 1006, 73); }
    
    /// <summary>
    /// The runtime runs this static constructor once, before the first call to any accessor, so
    /// every Decode sees the transformed bytes and an allocated cache array.
    /// </summary>
    static EncodedStrings()
    {
     // Size 29 matches Text0 through Text28; an accessor using index 29 would make the cache write
     // in Decode throw IndexOutOfRangeException unless this array grows.
     decodedStrings = new string[29];
     // The bytes are kept here in transformed form; the loop below reverses the transform in place
     // before any slice is read.
     encodedBytes = new byte[] { 249, 223, 201, 221, 219, 220, 140, 223, 199, 210, 213, 196, 213, 211, 132, 204, 121, 28, 209, 215, 158, 207, 221, 207, 211, 222, 213, 197, 196, 210, 216, 208, 248, 171, 234, 236, 226, 230, 254, 225, 231, 237, 229, 226, 227, 236, 170, 214, 238, 250, 236, 236, 237, 191, 238, 248, 227, 230, 245, 226, 226, 183, 253, 86, 77, 130, 134, 201, 158, 142, 158, 140, 143, 134, 148, 147, 131, 139, 129, 151, 218, 153, 157, 149, 151, 141, 144, 152, 156, 151, 153, 223, 50, 71, 153, 143, 171, 167, 169, 164, 175, 239, 191, 185, 163, 183, 181, 178, 230, 174, 183, 177, 191, 31, 71, 176, 254, 184, 31, 107, 188, 183, 181, 163, 191, 187, 177, 182, 79, 64, 6, 237, 158, 66, 86, 76, 78, 66, 77, 64, 6, 84, 80, 68, 78, 78, 75, 25, 87, 76, 72, 88, 246, 172, 89, 17, 81, 244, 130, 91, 110, 110, 122, 96, 98, 107, 101, 35, 34, 64, 101, 119, 103, 119, 36, 98, 127, 119, 124, 112, 48, 90, 110, 111, 125, 97, 48, 102, 126, 126, 120, 112, 74, 24, 1, 14, 0, 14, 24, 24, 16, 6, 64, 18, 18, 6, 16, 16, 9, 91, 10, 28, 15, 10, 25, 14, 6, 26, 30, 22, 88, 36, 29, 18, 36, 42, 60, 60, 60, 42, 108, 63, 39, 50, 53, 36, 53, 51, 100, 44, 153, 252, 49, 55, 126, 47, 61, 47, 51, 62, 53, 37, 36, 50, 56, 48, 216, 139, 202, 204, 194, 198, 222, 193, 199, 205, 197, 194, 195, 204, 138, 246, 211, 220, 214, 216, 202, 202, 206, 216, 146, 193, 213, 192, 195, 210, 199, 193, 170, 226, 75, 46, 231, 225, 172, 253, 227, 241, 225, 236, 227, 243, 246, 224, 246, 254, 234, 185, 252, 250, 240, 244, 224, 255, 245, 255, 242, 254, 186, 198, 131, 140, 134, 136, 154, 154, 158, 136, 194, 145, 133, 144, 147, 130, 151, 145, 218, 156, 59, 79, 144, 155, 153, 143, 155, 159, 149, 146, 147, 156, 218, 166, 163, 172, 166, 168, 186, 186, 190, 168, 226, 177, 165, 176, 179, 162, 183, 177, 250, 188, 27, 111, 176, 187, 185, 175, 187, 191, 180, 184, 248, 247, 135, 17, 154, 76, 70, 72, 90, 90, 94, 72, 2, 113, 69, 82, 86, 72, 74, 86, 95, 27, 95, 92, 82, 91, 85, 19, 119, 65, 66, 94, 68, 23, 67, 93, 99, 103, 109, 41, 125, 102, 107, 99, 99, 119, 117, 115, 99, 39, 118, 96, 107, 110, 125, 106, 106, 118, 114, 122, 60, 70, 68, 87, 59, 47, 96, 112, 18, 31, 71, 25, 2, 14, 5, 3, 22, 22, 18, 10, 18, 2, 8, 0, 17, 20, 21, 41, 12, 16, 26, 20, 30, 22, 34, 20, 7, 2, 17, 6, 62, 107, 56, 40, 60, 46, 33, 40, 54, 49, 37, 45, 35, 53, 45, 101, 56, 62, 52, 48, 44, 51, 57, 51, 55, 48, 53, 58, 120, 35, 33, 39, 193, 223, 205, 197, 203, 196, 195, 192, 242, 209, 207, 199, 207, 203, 193, 247, 223, 202, 205, 220, 205, 203, 156, 205, 211, 193, 209, 220, 211, 195, 198, 208, 230, 238, 250, 224, 174, 237, 233, 225, 235, 241, 236, 228, 232, 227, 237, 171, 200, 254, 233, 236, 251, 236, 232, 189, 245, 80, 38, 255, 242, 242, 230, 252, 134, 142, 139, 140, 133, 193, 190, 136, 147, 150, 133, 146, 146, 199, 131, 38, 76, 149, 156, 156, 140, 150, 144, 153, 155, 221, 208, 163, 147, 132, 132, 154, 164, 184, 173, 233, 169, 170, 160, 169, 171, 237, 133, 179, 180, 168, 182, 229, 173, 179, 177, 181, 187, 255, 172, 175, 189, 181, 185, 189, 179, 247, 166, 176, 91, 94, 77, 90, 90, 127, 94, 66, 68, 74, 76, 68, 6, 85, 65, 86, 74, 84, 86, 74, 91, 31, 88, 92, 92, 19, 67, 84, 68, 94, 20, 91, 127, 102, 105, 123, 111, 124, 200, 188, 34, 117, 101, 33, 111, 116, 119, 112, 127, 105, 56, 120, 114, 219, 173, 115, 115, 112, 113, 122, 56, 71, 102, 122, 12, 2, 4, 12, 78, 29, 9, 30, 18, 12, 14, 18, 3, 71, 0, 4, 20, 91, 11, 28, 12, 22, 92, 19, 7, 30, 17, 3, 23, 4, 176, 196, 106, 61, 45, 105, 39, 60, 63, 56, 39, 49, 96, 32, 42, 131, 245, 43, 62, 159, 233, 119, 13, 58, 46, 52, 51, 63, 112, 108, 122, 62, 39, 38, 223, 206, 218, 148, 237, 202, 222, 217, 241, 198, 210, 200, 199, 203, 234, 208, 215, 217, 221, 203, 253, 218, 206, 201, 251, 192, 195, 196, 211, 197, 240, 251, 233, 238, 250, 253, 199, 252, 255, 248, 231, 241, 196, 207, 171, 195, 193, 215, 217, 254, 234, 237, 214, 254, 239, 245, 209, 252, 229, 253, 242, 183, 250, 250, 158, 203, 142, 128, 128, 139, 204, 136, 140, 135, 144, 142, 143, 137, 144, 197, 141, 146, 140, 145, 222, 145, 157, 144, 151, 211, 215, 138, 198, 138, 211, 219, 162, 191, 188, 185, 189, 245, 227, 226, 175, 172, 162, 168, 170, 174, 169, 191, 187, 245, 172, 172, 172, 180, 168, 184, 190, 182, 187, 190, 187, 249, 183, 186, 71, 5, 92, 91, 1, 106, 107, 108, 111, 80, 83, 81, 113, 116, 101, 117, 8, 20, 117, 106, 109, 96, 111, 73, 83, 71, 69, 66, 103, 66, 81, 71, 115, 88, 109, 123, 120, 102, 111, 104, 106, 119, 116, 113, 117, 61, 43, 42, 119, 116, 122, 112, 114, 118, 113, 103, 115, 61, 100, 100, 100, 124, 96, 112, 6, 14, 3, 6, 3, 65, 15, 2, 15, 77, 20, 19, 73, 34, 35, 36, 55, 8, 11, 9, 41, 44, 61, 45, 64, 92, 61, 34, 37, 40, 39, 28, 45, 37, 41, 61, 59, 61, 41, 30, 39, 49, 54, 40, 37, 34, 44, 49, 46, 43, 43, 99, 113, 112, 49, 50, 48, 58, 60, 56, 59, 45, 53, 123, 222, 222, 218, 194, 218, 202, 192, 200, 201, 204, 205, 143, 197, 200, 201, 139, 206, 201, 151, 252, 249, 254, 241, 206, 193, 195, 231, 226, 247, 231, 134, 154, 199, 216, 219, 214, 222, 253, 227, 235, 235, 239, 229, 208, 243, 226, 246, 252, 201, 254, 234, 239, 247, 252, 249 };
     // Each byte is XORed with its own position and with 170, and the int result is cast back to
     // byte, keeping only the low 8 bits. At i = 256 the position's low byte is 0, so that byte is
     // XORed with 170 alone. The unchecked block lets the cast drop the high bits of values above
     // 255 instead of throwing under checked arithmetic. Running the loop again would restore the
     // stored form, since XOR with the same mask undoes itself.
     unchecked { for (int i = 0; i < encodedBytes.Length; i++) encodedBytes[i] = (byte)(encodedBytes[i] ^ i ^ 170); } 
    }
}
}
namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile
{
	
	
	/// <summary>
	/// WCF contract for the profile query; ConfigurationName is the key that client endpoint
	/// configuration uses to find this contract.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.ServiceModel.ServiceContractAttribute(Namespace="http://ap.services.mssp.ega.com.tr", ConfigurationName="tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile.MSS_ProfileQuery")]
	public interface MSS_ProfileQuery
	{
		
		/// <summary>
		/// The synchronous operation uses XmlSerializer in RPC style with fault support.
		/// ServiceKnownType registers MessageAbstractType so the serializer can handle it and its
		/// derived types in the payload. The return value is written as an element named
		/// MSS_ProfileResp.
		/// </summary>
		[global::System.ServiceModel.OperationContractAttribute(Action="uri", ReplyAction="http://ap.services.mssp.ega.com.tr/MSS_ProfileQuery/MSS_ProfileQueryResponse")]
		[global::System.ServiceModel.XmlSerializerFormatAttribute(Style=global::System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true)]
		[global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessageAbstractType))]
		[return: global::System.ServiceModel.MessageParameterAttribute(Name="MSS_ProfileResp")]
		MSS_ProfileRespType MSS_ProfileQuery(MSS_ProfileReqType MSS_ProfileReq);



        /// <summary>
        /// Task-based form of the same call, with the same action and reply element name; callers
        /// can use either form.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action = "uri", ReplyAction = "http://ap.services.mssp.ega.com.tr/MSS_ProfileQuery/MSS_ProfileQueryResponse")]
        [return: global::System.ServiceModel.MessageParameterAttribute(Name = "MSS_ProfileResp")]
        global::System.Threading.Tasks.Task<tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile.MSS_ProfileRespType> MSS_ProfileQueryAsync(tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile.MSS_ProfileReqType MSS_ProfileReq);

    }

    /// <summary>
    /// Choice identifier enum for XML digital signature key information: each member names which
    /// element a choice item holds. IncludeInSchema=false keeps the enum out of exported schemas.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	public enum ItemsChoiceType2
	{
		
		/// <summary>
		/// "##any:" maps Item to an element from any namespace, so content that matches none of the
		/// named members is tagged Item.
		/// </summary>
		[global::System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		/// <summary>
		/// Members without XmlEnum serialize under their own names, so renaming one changes what is
		/// written and accepted in XML.
		/// </summary>
		KeyName,
		
		KeyValue,
		
		MgmtData,
		
		PGPData,
		
		RetrievalMethod,
		
		SPKIData,
		
		X509Data,
	}

    /// <summary>
    /// Values are read and written by member name in the ap.services namespace; reordering members
    /// leaves the XML unchanged, but renaming them does not.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ap.services.mssp.ega.com.tr")]
	public enum MessagingModeType
	{
		
		synch,
		
		asynchClientServer,
		
		asynchServerServer,
	}

    /// <summary>
    /// Comparison rule for signature profiles in this namespace; as with the other enums, the
    /// member names are the XML values.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ap.services.mssp.ega.com.tr")]
	public enum SignatureProfileComparisonType
	{
		
		exact,
		
		minimum,
		
		better,
	}
}

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature
{
	
	
	/// <summary>
	/// Contract for the signature call. Unlike the profile and status contracts, it exchanges
	/// wrapper message types and uses document style.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.ServiceModel.ServiceContractAttribute(Namespace="http://ap.services.mssp.ega.com.tr", ConfigurationName="tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature.MSS" +
        "_SignaturePortType")]
	public interface MSS_SignaturePortType
	{
		
		/// <summary>
		/// Document style with MSS_SignatureRequest and MSS_SignatureResponse means those message
		/// types lay out the request and response bodies, rather than RPC parameters doing so.
		/// </summary>
		[global::System.ServiceModel.OperationContractAttribute(Action="uri", ReplyAction="http://ap.services.mssp.ega.com.tr/MSS_SignaturePortType/MSS_SignatureResponse")]
		[global::System.ServiceModel.XmlSerializerFormatAttribute(Style=global::System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
		[global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessageAbstractType))]
		[return: global::System.ServiceModel.MessageParameterAttribute(Name="MSS_SignatureResp")]
		MSS_SignatureResponse MSS_Signature(MSS_SignatureRequest request);

        /// <summary>
        /// Task-based form, sharing the same action and reply action as the synchronous call.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action = "uri", ReplyAction = "http://ap.services.mssp.ega.com.tr/MSS_SignaturePortType/MSS_SignatureResponse")]
        global::System.Threading.Tasks.Task<tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature.MSS_SignatureResponse> MSS_SignatureAsync(tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature.MSS_SignatureRequest request);
    }

    /// <summary>
    /// Same choice enum as in the profile namespace, declared again so this namespace's types refer
    /// to their own copy.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	public enum ItemsChoiceType2
	{
		
		[global::System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		KeyName,
		
		KeyValue,
		
		MgmtData,
		
		PGPData,
		
		RetrievalMethod,
		
		SPKIData,
		
		X509Data,
	}

    /// <summary>
    /// This copy is bound to the ETSI namespace rather than the ap.services namespace used by the
    /// profile and status copies, so the copies are not interchangeable in XML.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/TS102204/v1.1.2#")]
	public enum MessagingModeType
	{
		
		synch,
		
		asynchClientServer,
		
		asynchServerServer,
	}

    /// <summary>
    /// Also bound to the ETSI namespace, unlike the profile and status copies.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/TS102204/v1.1.2#")]
	public enum SignatureProfileComparisonType
	{
		
		exact,
		
		minimum,
		
		better,
	}
}

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status
{
	
	
	/// <summary>
	/// Contract for status queries, shaped like the profile contract: an RPC-style synchronous call
	/// and a Task-based call.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.ServiceModel.ServiceContractAttribute(Namespace="http://ap.services.mssp.ega.com.tr", ConfigurationName="tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status.MSS_StatusQu" +
        "eryPortType")]
	public interface MSS_StatusQueryPortType
	{
		
		/// <summary>
		/// The return element is named MSS_StatusResp; faults are supported and MessageAbstractType
		/// is registered as a known type.
		/// </summary>
		[global::System.ServiceModel.OperationContractAttribute(Action="uri", ReplyAction="http://ap.services.mssp.ega.com.tr/MSS_StatusQueryPortType/MSS_StatusQueryResponse")]
		[global::System.ServiceModel.XmlSerializerFormatAttribute(Style=global::System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true)]
		[global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessageAbstractType))]
		[return: global::System.ServiceModel.MessageParameterAttribute(Name="MSS_StatusResp")]
		MSS_StatusRespType MSS_StatusQuery(MSS_StatusReqType MSS_StatusReq);

        /// <summary>
        /// Task-based form of the status query, with the same action and return element name.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action = "uri", ReplyAction = "http://ap.services.mssp.ega.com.tr/MSS_StatusQueryPortType/MSS_StatusQueryResponse")]
        [return: global::System.ServiceModel.MessageParameterAttribute(Name = "MSS_StatusResp")]
        global::System.Threading.Tasks.Task<tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status.MSS_StatusRespType> MSS_StatusQueryAsync(tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status.MSS_StatusReqType MSS_StatusReq);
    }
    /// <summary>
    /// Third copy of the choice enum, local to the status namespace.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	public enum ItemsChoiceType2
	{
		
		[global::System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		KeyName,
		
		KeyValue,
		
		MgmtData,
		
		PGPData,
		
		RetrievalMethod,
		
		SPKIData,
		
		X509Data,
	}

    /// <summary>
    /// Bound to the ap.services namespace, like the profile copy and unlike the signature copy.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ap.services.mssp.ega.com.tr")]
	public enum MessagingModeType
	{
		
		synch,
		
		asynchClientServer,
		
		asynchServerServer,
	}

    /// <summary>
    /// Bound to the ap.services namespace, matching the profile copy rather than the ETSI-bound
    /// signature copy.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ap.services.mssp.ega.com.tr")]
	public enum SignatureProfileComparisonType
	{
		
		exact,
		
		minimum,
		
		better,
	}
}

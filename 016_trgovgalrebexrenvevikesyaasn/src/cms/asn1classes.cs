/*
 * Holds BER encoders and decoders for ASN.1 types from the CMS and CMP namespaces: four SEQUENCE
 * OF wrappers around typed arrays, the three-certificate CAKeyUpdAnnContent sequence, the
 * CertOrEncCert choice and the CertRepMessage sequence. Decode reads a tag and length, or takes an
 * implicit length, then decodes members in order until the decode context runs out of bytes.
 * Encode writes members last to first, with each tag and length after its content, because the
 * encode buffer grows from its end toward its start. Each method returns the number of bytes
 * written. Each class's static constructor hands its namespace's _rtkey to SetKey2 before any
 * instance is used.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    /// <summary>
    /// SEQUENCE OF PartialHashtree, kept as a plain array that callers read and write directly.
    /// </summary>
    public class _SeqOfPartialHashtree : Asn1Type
    {
        /// <summary>
        /// Null after the parameterless constructor; getLength and Encode dereference it, so it
        /// must be set before either is called.
        /// </summary>
        public PartialHashtree[] elements;
        static _SeqOfPartialHashtree()
        {
            SetKey2(_etsi101733Values._rtkey);
        }
        public _SeqOfPartialHashtree()
        {
            elements = null;
        }
        /// <summary>
        /// Every slot starts null, and Encode calls each element, so the caller must fill all
        /// numRecords slots first.
        /// </summary>
        public _SeqOfPartialHashtree(int numRecords)
        {
            elements = new PartialHashtree[numRecords];
        }
        public _SeqOfPartialHashtree(PartialHashtree[] elements_)
        {
            elements = elements_;
        }
        public int getLength()
        {
            return elements.Length;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // With explicit tagging, the SEQUENCE tag is matched here and its content length is
            // returned; without it, the caller has already read the tag and passes the content
            // length in.
            int lenSOF = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            // Decode elements into an array list
            ArrayList anyList = new ArrayList();
            // The context counts the bytes left in this sequence's content, and the loop stops
            // once they are used up.
            Asn1BerDecodeContext ctxtSOF = new Asn1BerDecodeContext(buffer, lenSOF);
            PartialHashtree anyItem;
            // The zero is passed as an implicit length, which the Decode methods in this document
            // read only when explicitTagging is false; true is passed, so each element reads its
            // own tag and length.
            int j1 = 0;
            // Empty content ends the loop at once and leaves a zero-length array, not null.
            while (!ctxtSOF.Expired())
            {
                anyItem = new PartialHashtree();
                anyItem.Decode(buffer, true, j1);
                anyList.Add(anyItem);
            }
            elements = new PartialHashtree[anyList.Count];
            anyList.CopyTo(elements);
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totalEncodedLen = 0;
            int encodedLen;
            // Elements are written last to first so that, in a buffer filled back to front,
            // element 0 ends up first; for example, element sizes 10 and 20 return 30 before the
            // header is added.
            for (int i = elements.Length - 1; i >= 0; i--)
            {
                encodedLen = elements[i].Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            // Without explicit tagging only the content bytes are written, and the enclosing type
            // must supply the tag.
            if (explicitTagging)
            {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        } // Encode
        /// <summary>
        /// Each element prints at the caller's level under the name varName{i}; no enclosing braces
        /// are written, and a null array prints nothing.
        /// </summary>
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            if (elements != null)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    string newVarName = _varName + "{" + i + "}";
                    elements[i].Print(_out, newVarName, _level);
                }
            }
        } // Print
    } // _SeqOfPartialHashtree
    /// <summary>
    /// SEQUENCE OF the x509 PolicyInformation type, with the same decode, encode and print steps as
    /// _SeqOfPartialHashtree.
    /// </summary>
    public class _SeqOfPolicyInformation : Asn1Type
    {
        public tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation[] elements;
        static _SeqOfPolicyInformation()
        {
            SetKey2(_etsi101733Values._rtkey);
        }
        public _SeqOfPolicyInformation()
        {
            elements = null;
        }
        public _SeqOfPolicyInformation(int numRecords)
        {
            elements = new tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation[numRecords];
        }
        public _SeqOfPolicyInformation(tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation[] elements_)
        {
            elements = elements_;
        }
        public int getLength()
        {
            return elements.Length;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int lenSOF = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            // Decode elements into an array list
            ArrayList anyList = new ArrayList();
            Asn1BerDecodeContext ctxtSOF = new Asn1BerDecodeContext(buffer, lenSOF);
            tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation anyItem;
            // The implicit length passed to each element; as above, it is consulted only when
            // explicitTagging is false.
            int j2 = 0;
            while (!ctxtSOF.Expired())
            {
                anyItem = new tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation();
                anyItem.Decode(buffer, true, j2);
                anyList.Add(anyItem);
            }
            elements = new tr.gov.galrebex.renvevik.esya.asn.x509.PolicyInformation[anyList.Count];
            anyList.CopyTo(elements);
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totalEncodedLen = 0;
            int encodedLen;
            // The reverse walk keeps elements[0] first in the finished encoding.
            for (int i = elements.Length - 1; i >= 0; i--)
            {
                encodedLen = elements[i].Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            if (explicitTagging)
            {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        } // Encode
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            if (elements != null)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    string newVarName = _varName + "{" + i + "}";
                    elements[i].Print(_out, newVarName, _level);
                }
            }
        } // Print
    } // _SeqOfPolicyInformation
} // namespace tr.gov.galrebex.renvevik.esya.asn.cms
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
    /// <summary>
    /// SEQUENCE of three required CMPCertificate fields that are decoded, encoded and printed in
    /// the fixed order oldWithNew, newWithOld, newWithNew.
    /// </summary>
    public class CAKeyUpdAnnContent : Asn1Type
    {
        public CMPCertificate oldWithNew;
        public CMPCertificate newWithOld;
        public CMPCertificate newWithNew;
        static CAKeyUpdAnnContent()
        {
            SetKey2(_cmpValues._rtkey);
        }
        public CAKeyUpdAnnContent()
        {
            Init();
        }
        public CAKeyUpdAnnContent(CMPCertificate oldWithNew_, CMPCertificate newWithOld_, CMPCertificate newWithNew_)
        {
            oldWithNew = oldWithNew_;
            newWithOld = newWithOld_;
            newWithNew = newWithNew_;
        }
        public void Init()
        {
            oldWithNew = null;
            newWithOld = null;
            newWithNew = null;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int tlvLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            // Clearing the fields first keeps values from an earlier decode from surviving; if a
            // later field throws, the fields before it stay set.
            Init();
            Asn1BerDecodeContext ctxtSeq = new Asn1BerDecodeContext(buffer, tlvLen);
            // lenSeq is never written in this method, so each field receives its initial mValue as
            // an implicit length, which is unused when explicitTagging is true.
            IntHolder lenSeq = new IntHolder();
            if (!ctxtSeq.Expired())
            {
                Asn1Tag tag = buffer.PeekTag();
                // A field is accepted only when the next tag is a universal constructed SEQUENCE
                // or a constructed application-class tag 33 or 34; the tag is peeked, so the
                // field's own Decode still reads it.
                if (tag.Equals(0, 32, 16) ||
                    tag.Equals(64, 32, 33) ||
                    tag.Equals(64, 32, 34))
                {
                    oldWithNew = new CMPCertificate();
                    oldWithNew.Decode(buffer, true, lenSeq.mValue);
                }
                else
                {
                    // The first field is required, so a foreign tag is an error rather than a
                    // skipped optional member.
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                // Content that ends before the first field is read also counts as a missing
                // required field.
                throw new Asn1MissingRequiredException(buffer);
            }
            // Same check for the second field; the sequence must still have bytes left at this
            // point.
            if (!ctxtSeq.Expired())
            {
                Asn1Tag tag = buffer.PeekTag();
                if (tag.Equals(0, 32, 16) ||
                    tag.Equals(64, 32, 33) ||
                    tag.Equals(64, 32, 34))
                {
                    newWithOld = new CMPCertificate();
                    newWithOld.Decode(buffer, true, lenSeq.mValue);
                }
                else
                {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            // Same check for the third field; any bytes left after it are not examined here.
            if (!ctxtSeq.Expired())
            {
                Asn1Tag tag = buffer.PeekTag();
                if (tag.Equals(0, 32, 16) ||
                    tag.Equals(64, 32, 33) ||
                    tag.Equals(64, 32, 34))
                {
                    newWithNew = new CMPCertificate();
                    newWithNew.Decode(buffer, true, lenSeq.mValue);
                }
                else
                {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
        } // Decode
        /// <summary>
        /// Fields are written in reverse order for the back-to-front buffer, and all three must be
        /// non-null or the Encode call on the null one throws a NullReferenceException.
        /// </summary>
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totLen = 0;
            int encLen = 0;
            encLen = newWithNew.Encode(buffer, true);
            totLen += encLen;
            encLen = newWithOld.Encode(buffer, true);
            totLen += encLen;
            encLen = oldWithNew.Encode(buffer, true);
            totLen += encLen;
            if (explicitTagging)
            {
                totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
            }
            return totLen;
        } // Encode
        /// <summary>
        /// Prints a braced block with each non-null field one level deeper; null fields are left
        /// out.
        /// </summary>
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + " ::= {");
            if (oldWithNew != null)
            {
                oldWithNew.Print(_out, "oldWithNew", _level + 1);
            }
            if (newWithOld != null)
            {
                newWithOld.Print(_out, "newWithOld", _level + 1);
            }
            if (newWithNew != null)
            {
                newWithNew.Print(_out, "newWithNew", _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        } // Print
    } // CAKeyUpdAnnContent
    /// <summary>
    /// SEQUENCE OF CertStatus, with the same array handling and null preconditions as the other
    /// SEQUENCE OF classes here.
    /// </summary>
    public class CertConfirmContent : Asn1Type
    {
        public CertStatus[] elements;
        static CertConfirmContent()
        {
            SetKey2(_cmpValues._rtkey);
        }
        public CertConfirmContent()
        {
            elements = null;
        }
        public CertConfirmContent(int numRecords)
        {
            elements = new CertStatus[numRecords];
        }
        public CertConfirmContent(CertStatus[] elements_)
        {
            elements = elements_;
        }
        public int getLength()
        {
            return elements.Length;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int lenSOF = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            // Decode elements into an array list
            ArrayList anyList = new ArrayList();
            Asn1BerDecodeContext ctxtSOF = new Asn1BerDecodeContext(buffer, lenSOF);
            CertStatus anyItem;
            // Implicit length for each CertStatus, read only when explicitTagging is false.
            int j2 = 0;
            while (!ctxtSOF.Expired())
            {
                anyItem = new CertStatus();
                anyItem.Decode(buffer, true, j2);
                anyList.Add(anyItem);
            }
            elements = new CertStatus[anyList.Count];
            anyList.CopyTo(elements);
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totalEncodedLen = 0;
            int encodedLen;
            // Reverse order, as in the other encoders, so the first status comes first in the
            // output.
            for (int i = elements.Length - 1; i >= 0; i--)
            {
                encodedLen = elements[i].Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            if (explicitTagging)
            {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        } // Encode
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            if (elements != null)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    string newVarName = _varName + "{" + i + "}";
                    elements[i].Print(_out, newVarName, _level);
                }
            }
        } // Print
    } // CertConfirmContent
    /// <summary>
    /// CHOICE between a CMPCertificate under context tag [0] and a crmf EncryptedValue under
    /// context tag [1], both wrapped explicitly.
    /// </summary>
    public class CertOrEncCert : Asn1Choice
    {
        /// <summary>
        /// Choice IDs that choiceID is compared against in ElemName and Encode.
        /// </summary>
        public const byte _CERTIFICATE = 1;
        public const byte _ENCRYPTEDCERT = 2;
        static CertOrEncCert()
        {
            SetKey2(_cmpValues._rtkey);
        }
        public CertOrEncCert()
        {
        }
        public CertOrEncCert(byte choiceId_, Asn1Type element_)
        {
            SetElement(choiceId_, element_);
        }
        /// <summary>
        /// Gives the member name used as the label in Print, or "_UNDEFINED" when no known
        /// alternative is selected.
        /// </summary>
        public override String ElemName
        {
            get
            {
                switch (choiceID)
                {
                    case _CERTIFICATE:
                        return "certificate";
                    case _ENCRYPTEDCERT:
                        return "encryptedCert";
                    default:
                        return "_UNDEFINED";
                }
            }
        }
        /// <summary>
        /// The literal 1 here and 2 below are the same values as _CERTIFICATE and _ENCRYPTEDCERT.
        /// </summary>
        public void Set_certificate(CMPCertificate value)
        {
            SetElement(1, value);
        }
        public void Set_encryptedCert(tr.gov.galrebex.renvevik.esya.asn.crmf.EncryptedValue value)
        {
            SetElement(2, value);
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            Asn1Tag lvTag = new Asn1Tag();
            buffer.Mark();
            // The outer tag and length are always read here, whatever explicitTagging and
            // implicitLength say.
            int tlvLen = buffer.DecodeTagAndLength(lvTag);
            // Context-class constructed tag 0 selects the certificate; the inner value is then
            // decoded with its own tag, because the context tag is an explicit wrapper around it.
            if (lvTag.Equals(128, 32, 0))
            {
                CMPCertificate S_certificate = new CMPCertificate();
                S_certificate.Decode(buffer, true, tlvLen);
                SetElement(1, S_certificate);
                return;
            }
            if (lvTag.Equals(128, 32, 1))
            {
                tr.gov.galrebex.renvevik.esya.asn.crmf.EncryptedValue S_encryptedCert = new tr.gov.galrebex.renvevik.esya.asn.crmf.EncryptedValue();
                S_encryptedCert.Decode(buffer, true, tlvLen);
                SetElement(2, S_encryptedCert);
                return;
            }
            // Any other outer tag matches neither alternative and is reported together with the
            // tag that was read.
            throw new Asn1InvalidChoiceOptionException(buffer, lvTag);
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totalEncodedLen = 0;
            int encLen;
            // The selected alternative is encoded first, then its context tag and length are
            // written in front of it.
            switch (choiceID)
            {
                case _CERTIFICATE:
                    encLen = ((CMPCertificate)GetElement()).Encode(buffer, true);
                    // For example, a 500-byte certificate gets one tag byte plus the three length
                    // bytes 0x82 0x01 0xF4, so encLen becomes 504.
                    encLen += buffer.EncodeTagAndLength(new Asn1Tag(Asn1Tag.CONTEXT, Asn1Tag.CONSTRUCTED, 0), encLen);
                    totalEncodedLen += encLen;
                    break;
                case _ENCRYPTEDCERT:
                    encLen = ((tr.gov.galrebex.renvevik.esya.asn.crmf.EncryptedValue)GetElement()).Encode(buffer, true);
                    encLen += buffer.EncodeTagAndLength(new Asn1Tag(Asn1Tag.CONTEXT, Asn1Tag.CONSTRUCTED, 1), encLen);
                    totalEncodedLen += encLen;
                    break;
                default:
                    // Reached when no alternative was set, for example after the parameterless
                    // constructor.
                    throw new Asn1InvalidChoiceOptionException(); // should never get here
            } // switch
            return totalEncodedLen;
        } // Encode
        /// <summary>
        /// Prints the selected element under its ElemName, one level deeper, inside braces.
        /// </summary>
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + " ::= {");
            if (element != null)
            {
                element.Print(_out, ElemName, _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("}"); 
        } // Print
    } // CertOrEncCert
    /// <summary>
    /// SEQUENCE of an optional caPubs list under context tag [1], followed by a required SEQUENCE
    /// OF CertResponse.
    /// </summary>
    public class CertRepMessage : Asn1Type
    {
        public CertRepMessage_caPubs caPubs;
        public _SeqOfCertResponse response;
        static CertRepMessage()
        {
            SetKey2(_cmpValues._rtkey);
        }
        public CertRepMessage()
        {
            Init();
        }
        public CertRepMessage(CertRepMessage_caPubs caPubs_, _SeqOfCertResponse response_)
        {
            caPubs = caPubs_;
            response = response_;
        }
        /// <summary>
        /// caPubs stays at its default null, so Encode leaves it out.
        /// </summary>
        public CertRepMessage(_SeqOfCertResponse response_)
        {
            response = response_;
        }
        public void Init()
        {
            caPubs = null;
            response = null;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int tlvLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            Asn1BerDecodeContext ctxtSeq = new Asn1BerDecodeContext(buffer, tlvLen);
            IntHolder lenSeq = new IntHolder();
            // caPubs is optional: if the next element does not carry constructed context tag [1],
            // decoding moves on with caPubs still null.
            if (ctxtSeq.MatchElemTag(128, 32, 1, lenSeq, false))
            {
                caPubs = new CertRepMessage_caPubs();
                caPubs.Decode(buffer, true, lenSeq.mValue);
            }
            // response must follow as a universal constructed SEQUENCE; its length comes from
            // MatchElemTag through lenSeq.
            if (ctxtSeq.MatchElemTag(0, 32, 16, lenSeq, false))
            {
                response = new _SeqOfCertResponse();
                response.Decode(buffer, true, lenSeq.mValue);
            }
            else
            {
                // Thrown when the response sequence is absent or carries another tag.
                throw new Asn1MissingRequiredException(buffer);
            }
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totLen = 0;
            int encLen = 0;
            // response is written first so that it lands after caPubs in the back-to-front buffer,
            // matching the decode order.
            encLen = response.Encode(buffer, true);
            totLen += encLen;
            // caPubs is encoded with explicitTagging true, so its Encode writes the [1] wrapper
            // itself.
            if (caPubs != null)
            {
                encLen = caPubs.Encode(buffer, true);
                totLen += encLen;
            }
            if (explicitTagging)
            {
                totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
            }
            return totLen;
        } // Encode
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + " ::= {");
            if (caPubs != null)
            {
                caPubs.Print(_out, "caPubs", _level + 1);
            }
            if (response != null)
            {
                response.Print(_out, "response", _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        } // Print
    } // CertRepMessage
    /// <summary>
    /// Non-empty list of CMPCertificate sent as context tag [1] wrapped explicitly around a
    /// SEQUENCE OF.
    /// </summary>
    public class CertRepMessage_caPubs : Asn1Type
    {
        /// <summary>
        /// Constructed context tag 1; Decode and Encode use it as the outer wrapper.
        /// </summary>
        public static readonly Asn1Tag _TAG = new Asn1Tag(Asn1Tag.CONTEXT, Asn1Tag.CONSTRUCTED, 1);
        public CMPCertificate[] elements;
        static CertRepMessage_caPubs()
        {
            SetKey2(_cmpValues._rtkey);
        }
        public CertRepMessage_caPubs()
        {
            elements = null;
        }
        public CertRepMessage_caPubs(int numRecords)
        {
            elements = new CMPCertificate[numRecords];
        }
        public CertRepMessage_caPubs(CMPCertificate[] elements_)
        {
            elements = elements_;
        }
        public int getLength()
        {
            return elements.Length;
        }
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // Reads the [1] wrapper only when tagging is explicit; the next line then reads the
            // inner SEQUENCE header in every case and keeps that content length.
            int lenSOF = explicitTagging ? MatchTag(buffer, _TAG) : implicitLength;
            lenSOF = MatchTag(buffer, Asn1Tag.SEQUENCE);
            // Decode elements into an array list
            ArrayList anyList = new ArrayList();
            // Elements are decoded until the inner SEQUENCE content is used up.
            Asn1BerDecodeContext ctxtSOF = new Asn1BerDecodeContext(buffer, lenSOF);
            CMPCertificate anyItem;
            int j1 = 0;
            while (!ctxtSOF.Expired())
            {
                anyItem = new CMPCertificate();
                anyItem.Decode(buffer, true, j1);
                anyList.Add(anyItem);
            }
            elements = new CMPCertificate[anyList.Count];
            anyList.CopyTo(elements);
            // The size rule is at least one certificate, so an empty list is rejected after
            // decoding.
            if (elements.Length < 1)
                throw new Asn1ConsVioException("_caPubs(SequenceOfAny)", elements.Length);
        } // Decode
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int totalEncodedLen = 0;
            int encodedLen;
            // The same size rule is checked before anything is written, so a rejected list adds no
            // bytes to the buffer.
            if (elements.Length < 1)
                throw new Asn1ConsVioException("_caPubs(SequenceOfAny)", elements.Length);
            for (int i = elements.Length - 1; i >= 0; i--)
            {
                encodedLen = elements[i].Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            // The SEQUENCE header is always written. For example, 300 content bytes get a 4-byte
            // header (tag plus three length bytes), giving 304, and the [1] wrapper adds 4 more
            // for 308.
            totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            if (explicitTagging)
            {
                totalEncodedLen += buffer.EncodeTagAndLength(_TAG, totalEncodedLen);
            }
            return totalEncodedLen;
        } // Encode
        /// <summary>
        /// Prints each certificate as varName{i} at the caller's level, with no braces.
        /// </summary>
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            if (elements != null)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    string newVarName = _varName + "{" + i + "}";
                    elements[i].Print(_out, newVarName, _level);
                }
            }
        } // Print
    } // CertRepMessage_caPubs
} // namespace tr.gov.galrebex.renvevik.esya.asn.cmp

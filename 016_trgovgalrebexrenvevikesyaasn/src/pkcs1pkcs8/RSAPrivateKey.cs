/*
 * Holds an RSA private key as nine integer fields and converts it to and from a BER SEQUENCE of
 * INTEGERs. Decode reads all nine in a fixed order and throws Asn1MissingRequiredException at the
 * first one not found. Because every element carries the same INTEGER tag, only its position
 * decides which field receives it. Encode writes the fields from coefficient back to version and
 * then adds the SEQUENCE header, and Print lists the set fields in decode order. No field is
 * optional, so every one must be non-null before Encode.
 */
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.pkcs10;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8
{
    public class RSAPrivateKey : Asn1Type
    {
        /// <summary>
        /// The only field not held as Asn1BigInteger; its accepted values come from the Version
        /// type.
        /// </summary>
        public Version version;
        
        /// <summary>
        /// Each remaining field holds one integer, decoded and encoded as a universal INTEGER whose
        /// length comes from its own element header.
        /// </summary>
        public Asn1BigInteger modulus;
        
        public Asn1BigInteger publicExponent;
        
        public Asn1BigInteger privateExponent;
        
        public Asn1BigInteger prime1;
        
        public Asn1BigInteger prime2;
        
        public Asn1BigInteger exponent1;
        
        public Asn1BigInteger exponent2;
        
        /// <summary>
        /// Last element of the sequence; Decode returns as soon as it has read it.
        /// </summary>
        public Asn1BigInteger coefficient;
        
        /// <summary>
        /// Runs once before the type is first used and passes _pkcs1pkcs8Values._rtkey to
        /// Asn1Type.SetKey2, as the other types here do.
        /// </summary>
        static RSAPrivateKey()
        {
            Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
        }
        
        /// <summary>
        /// Leaves every field null; set all nine, or decode into the object, before calling Encode.
        /// </summary>
        public RSAPrivateKey()
        : 
                base()
        {
            this.Init();
        }
        
        /// <summary>
        /// Takes all nine fields as built objects; there is no shorter overload because none of
        /// them is optional.
        /// </summary>
        public RSAPrivateKey(Version version_, Asn1BigInteger modulus_, Asn1BigInteger publicExponent_, Asn1BigInteger privateExponent_, Asn1BigInteger prime1_, Asn1BigInteger prime2_, Asn1BigInteger exponent1_, Asn1BigInteger exponent2_, Asn1BigInteger coefficient_)
        {
            this.version = version_;
            this.modulus = modulus_;
            this.publicExponent = publicExponent_;
            this.privateExponent = privateExponent_;
            this.prime1 = prime1_;
            this.prime2 = prime2_;
            this.exponent1 = exponent1_;
            this.exponent2 = exponent2_;
            this.coefficient = coefficient_;
        }
        
        /// <summary>
        /// Same as the previous constructor, except that the version number is wrapped in a new
        /// Version.
        /// </summary>
        public RSAPrivateKey(long version_, Asn1BigInteger modulus_, Asn1BigInteger publicExponent_, Asn1BigInteger privateExponent_, Asn1BigInteger prime1_, Asn1BigInteger prime2_, Asn1BigInteger exponent1_, Asn1BigInteger exponent2_, Asn1BigInteger coefficient_)
        {
            version = new Version(version_);
            modulus = modulus_;
            publicExponent = publicExponent_;
            privateExponent = privateExponent_;
            prime1 = prime1_;
            prime2 = prime2_;
            exponent1 = exponent1_;
            exponent2 = exponent2_;
            coefficient = coefficient_;
        }
        
        /// <summary>
        /// Called at the start of Decode, so a failed decode leaves set only the fields read before
        /// the failure.
        /// </summary>
        public void Init()
        {
            this.version = null;
            this.modulus = null;
            this.publicExponent = null;
            this.privateExponent = null;
            this.prime1 = null;
            this.prime2 = null;
            this.exponent1 = null;
            this.exponent2 = null;
            this.coefficient = null;
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int totalLength;
            // Explicit tagging reads the SEQUENCE tag here; otherwise implicitLength bounds the
            // contents.
            totalLength = (explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
            this.Init();
            Asn1BerDecodeContext context;
            context = new Asn1BerDecodeContext(buffer, totalLength);
            Com.Objsys.Asn1.Runtime.IntHolder elemLen;
            elemLen = new Com.Objsys.Asn1.Runtime.IntHolder();
            // Tag class 0, primitive, number 2 is a universal INTEGER. The same test repeats for
            // each field, so reordering these blocks would silently move values between fields.
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.version = new Version();
                this.version.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                // Decoded into an Asn1BigInteger, using the content length taken from the element
                // header just matched.
                this.modulus = new Asn1BigInteger();
                this.modulus.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.publicExponent = new Asn1BigInteger();
                this.publicExponent.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.privateExponent = new Asn1BigInteger();
                this.privateExponent.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.prime1 = new Asn1BigInteger();
                this.prime1.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.prime2 = new Asn1BigInteger();
                this.prime2.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.exponent1 = new Asn1BigInteger();
                this.exponent1.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.exponent2 = new Asn1BigInteger();
                this.exponent2.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.coefficient = new Asn1BigInteger();
                this.coefficient.Decode(buffer, true, elemLen.mValue);
                // Returns after the ninth integer; if it is missing, control falls through to the
                // throw.
                return ;
            }
            throw new Asn1MissingRequiredException(buffer);
        }
        
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodedLength;
            encodedLength = 0;
            int explicitLength;
            // Encoded from coefficient back to version, the reverse of Decode, because each
            // element is placed before the ones already written; a null field throws
            // NullReferenceException.
            explicitLength = this.coefficient.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.exponent2.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.exponent1.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.prime2.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.prime1.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.privateExponent.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.publicExponent.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.modulus.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.version.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            if (explicitTagging)
            {
                // Adds the outer SEQUENCE header only for explicit tagging; for example, 600
                // content bytes need a three-byte length, so with the tag byte 604 is returned.
                encodedLength = (encodedLength + buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength));
            }
            return encodedLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            // Writes the variable name and brace at the caller's level, then each non-null field
            // one level deeper, in the same order as Decode.
            Indent(_out, _level);
            _out.WriteLine((_varName + "{"));
            if ((this.version != null))
            {
                this.version.Print(_out, "version", (_level + 1));
            }
            if ((this.modulus != null))
            {
                this.modulus.Print(_out, "modulus", (_level + 1));
            }
            if ((this.publicExponent != null))
            {
                this.publicExponent.Print(_out, "publicExponent", (_level + 1));
            }
            if ((this.privateExponent != null))
            {
                this.privateExponent.Print(_out, "privateExponent", (_level + 1));
            }
            if ((this.prime1 != null))
            {
                this.prime1.Print(_out, "prime1", (_level + 1));
            }
            if ((this.prime2 != null))
            {
                this.prime2.Print(_out, "prime2", (_level + 1));
            }
            if ((this.exponent1 != null))
            {
                this.exponent1.Print(_out, "exponent1", (_level + 1));
            }
            if ((this.exponent2 != null))
            {
                this.exponent2.Print(_out, "exponent2", (_level + 1));
            }
            if ((this.coefficient != null))
            {
                this.coefficient.Print(_out, "coefficient", (_level + 1));
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        }
    }
}

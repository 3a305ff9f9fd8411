/*
 * Maps a BER SET of up to four implicitly tagged PrintableString name parts onto public fields,
 * and back again. Decode clears the fields through Init and then reads elements in whatever order
 * they arrive, choosing the field by context tag number, so a set with [2] before [0] still
 * decodes. Size limits are checked as each part is read, and the required surname is checked once
 * the set is used up. Encode checks the same limits and writes the parts from [3] down to [0],
 * which gives tag-ascending order in the output. Equals, GetHashCode and Print all treat a null
 * field as an absent part.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
/// <summary>
/// A SET of implicitly context-tagged printable strings: surname [0] is required and takes 1 to 40
/// characters, given name [1] takes 1 to 16, initials [2] take 1 to 5, and generation qualifier [3]
/// takes 1 to 3. Absent optional fields stay null.
/// </summary>
public class PersonalName : Asn1Type
{
    static PersonalName()
    {
        SetKey2(_ExplicitValues._rtkey);
    }

    /**
     * Default constructor
     */
    public PersonalName() {
        // Leaves all four parts null; a surname must be assigned before Encode, which reads its
        // Length without a null check.
        Init();
    }

    /// <summary>
    /// Stores the given objects as they are; the three optional ones may be null, and sizes are not
    /// checked until Encode.
    /// </summary>
    public PersonalName(Asn1PrintableString surname_, Asn1PrintableString given_name_, Asn1PrintableString initials_, Asn1PrintableString generation_qualifier_) {
        surname = surname_;
        given_name = given_name_;
        initials = initials_;
        generation_qualifier = generation_qualifier_;
    }

    public PersonalName(Asn1PrintableString surname_) {
        surname = surname_;
    }

    /// <summary>
    /// Wraps each string in a new PrintableString, so all four parts are present; use the
    /// one-argument overload when only a surname exists.
    /// </summary>
    public PersonalName(String surname_, String given_name_, String initials_, String generation_qualifier_) {
        surname = new Asn1PrintableString(surname_);
        given_name = new Asn1PrintableString(given_name_);
        initials = new Asn1PrintableString(initials_);
        generation_qualifier = new Asn1PrintableString(generation_qualifier_);
    }

    /// <summary>
    /// Sets only the surname; the other three fields keep their default null and are left out by
    /// Encode.
    /// </summary>
    public PersonalName(String surname_) {
        surname = new Asn1PrintableString(surname_);
    }

    // Default initialization method.
    public void Init()
    {
        // Decode calls this first, so a reused instance never keeps parts from an earlier message.
        surname = null;
        given_name = null;
        initials = null;
        generation_qualifier = null;
    }

    /// <summary>
    /// Compares the four parts pairwise: two null parts match, a null part never matches a present
    /// one, and present parts compare through their own Equals.
    /// </summary>
    public override bool Equals (Object obj)
    {
        if (this == obj)
            return true;
        if (!(obj is PersonalName))
            return false;

        PersonalName other = (PersonalName)obj;
        if (surname == null) {
            if (other.surname != null)
                return false;
        } else if (!surname.Equals (other.surname))
            return false;
        if (given_name == null) {
            if (other.given_name != null)
                return false;
        } else if (!given_name.Equals (other.given_name))
            return false;
        if (initials == null) {
            if (other.initials != null)
                return false;
        } else if (!initials.Equals (other.initials))
            return false;
        if (generation_qualifier == null) {
            if (other.generation_qualifier != null)
                return false;
        } else if (!generation_qualifier.Equals (other.generation_qualifier))
            return false;
        return true;
    }

    /// <summary>
    /// Folds each present part into a 31-based hash and skips nulls; with only a surname whose hash
    /// is h, the result is 31 * 1 + h = 31 + h.
    /// </summary>
    public override int GetHashCode () {
        int _result = 1;
        if (surname != null) {
                    _result = 31 * _result + surname.GetHashCode ();
        }
        if (given_name != null) {
                    _result = 31 * _result + given_name.GetHashCode ();
        }
        if (initials != null) {
                    _result = 31 * _result + initials.GetHashCode ();
        }
        if (generation_qualifier != null) {
                    _result = 31 * _result + generation_qualifier.GetHashCode ();
        }
        return _result;
    }

    public override void Decode (
            Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        // With explicit tagging the SET tag is read here and its length is used; otherwise the
        // caller has already read an outer tag and passes its length.
        int len = explicitTagging ?
            MatchTag (buffer, Asn1Tag.SET) : implicitLength;

        Init ();
        // The context bounds the loop to len bytes, so elements are read until the set's content
        // is used up, in any order.
        Asn1BerDecodeContext _setCtxt = new Asn1BerDecodeContext (buffer, len);
        Asn1Tag lastTag = new Asn1Tag ();
        while (!_setCtxt.Expired ()) {
            buffer.Mark ();
            // Reads one element's tag into lastTag and its length into _len; the branches decode
            // only the contents because the context tag replaces the PrintableString tag.
            int _len = buffer.DecodeTagAndLength (lastTag);
            // Context-specific primitive tag [0] is the surname; a second [0] in the same set
            // throws the duplicate exception instead of overwriting the first.
            if (lastTag.Equals ((short)0x80, (short)0x0000, 0x0)) {
                if (surname == null) {
                    surname = new Asn1PrintableString ();
                    surname.Decode (buffer, false, _len);
                    // The length is checked after decoding, so a 41-character surname is read in
                    // full before Asn1ConsVioException reports 41.
                    if (surname.Length < 1 || surname.Length > 40)
                    {
                       throw new Asn1ConsVioException
                           ("PersonalName::surname.string",
                            surname.Length);
                    }
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else if (lastTag.Equals ((short)0x80, (short)0x0000, 0x1)) {
                // Tag [1] is the given name, limited to 16 characters, with the same duplicate and
                // size handling as the surname.
                if (given_name == null) {
                    given_name = new Asn1PrintableString ();
                    given_name.Decode (buffer, false, _len);
                    if (given_name.Length < 1 || given_name.Length > 16)
                    {
                       throw new Asn1ConsVioException
                           ("PersonalName::given_name.string",
                            given_name.Length);
                    }
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else if (lastTag.Equals ((short)0x80, (short)0x0000, 0x2)) {
                if (initials == null) {
                    initials = new Asn1PrintableString ();
                    initials.Decode (buffer, false, _len);
                    if (initials.Length < 1 || initials.Length > 5)
                    {
                       throw new Asn1ConsVioException
                           ("PersonalName::initials.string",
                            initials.Length);
                    }
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else if (lastTag.Equals ((short)0x80, (short)0x0000, 0x3)) {
                // Tag [3] is the generation qualifier; any tag outside [0] to [3] falls to the
                // final else and throws Asn1NotInSetException.
                if (generation_qualifier == null) {
                    generation_qualifier = new Asn1PrintableString ();
                    generation_qualifier.Decode (buffer, false, _len);
                    if (generation_qualifier.Length < 1 || generation_qualifier.Length > 3)
                    {
                       throw new Asn1ConsVioException
                           ("PersonalName::generation_qualifier.string",
                            generation_qualifier.Length);
                    }
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else throw new Asn1NotInSetException (buffer, lastTag);
        }
        // Optional parts may be missing, but a set without [0] is rejected here, only after all of
        // its elements were read.
        if (surname == null)
                throw new Asn1MissingRequiredException (buffer);
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
     // totalLen sums every byte written, including each part's tag and length, and becomes the
     // return value.
     int totalLen = 0;
     int encodedLen;
     // Optional parts are written only when non-null, from [3] down to [0]; because the buffer
     // fills from the end, [0] comes first in the output.
     if (generation_qualifier != null) {
        if (generation_qualifier.Length < 1 || generation_qualifier.Length > 3)
        {
           throw new Asn1ConsVioException
               ("PersonalName::generation_qualifier.string",
                generation_qualifier.Length);
        }
        encodedLen = generation_qualifier.Encode (buffer, false);
        // The context tag goes in front of the bare contents; for a 2-character qualifier this
        // adds a 0x83 tag and a length byte, so encodedLen becomes 4.
        encodedLen += buffer.EncodeTagAndLength
                (0x80, (short)0x0000, 0x3, encodedLen);
        totalLen += encodedLen;
     }

     if (initials != null) {
        if (initials.Length < 1 || initials.Length > 5)
        {
           throw new Asn1ConsVioException
               ("PersonalName::initials.string",
                initials.Length);
        }
        encodedLen = initials.Encode (buffer, false);
        encodedLen += buffer.EncodeTagAndLength
                (0x80, (short)0x0000, 0x2, encodedLen);
        totalLen += encodedLen;
     }

     if (given_name != null) {
        if (given_name.Length < 1 || given_name.Length > 16)
        {
           throw new Asn1ConsVioException
               ("PersonalName::given_name.string",
                given_name.Length);
        }
        encodedLen = given_name.Encode (buffer, false);
        encodedLen += buffer.EncodeTagAndLength
                (0x80, (short)0x0000, 0x1, encodedLen);
        totalLen += encodedLen;
     }

     // Encode requires surname to be set; it is checked and written last, so it appears first in
     // the SET.
     if (surname.Length < 1 || surname.Length > 40)
     {
        throw new Asn1ConsVioException
            ("PersonalName::surname.string",
             surname.Length);
     }
        // Example: a 5-character surname gives 5 content bytes plus a 2-byte tag and length, so 7
        // is added to totalLen.
        encodedLen = surname.Encode (buffer, false);
        encodedLen += buffer.EncodeTagAndLength
                (0x80, (short)0x0000, 0x0, encodedLen);
        totalLen += encodedLen;

        // The outer SET header is added only with explicit tagging, and its size is counted so the
        // caller gets the full length.
        if (explicitTagging) {
            totalLen += buffer.EncodeTagAndLength (Asn1Tag.SET, totalLen);
        }
        return totalLen;
    }

    /// <summary>
    /// Writes the variable name, then each present part one level deeper, then the closing brace at
    /// the original level.
    /// </summary>
    public override void Print (TextWriter _out, String _varName, int _level)
    {
        Indent (_out, _level);
        _out.WriteLine (_varName + ": {");
        if (surname != null) {
                     surname.Print (_out, "surname", _level + 1);
        }
        if (given_name != null) {
                     given_name.Print (_out, "given_name", _level + 1);
        }
        if (initials != null) {
                     initials.Print (_out, "initials", _level + 1);
        }
        if (generation_qualifier != null) {
                     generation_qualifier.Print (_out, "generation_qualifier", _level + 1);
        }
        Indent (_out, _level);
        _out.WriteLine ("}");
    }

    /// <summary>
    /// The fields are public and are read directly by Decode, Encode and Equals; null means the
    /// part is absent.
    /// </summary>
    public Asn1PrintableString surname;
    public Asn1PrintableString given_name;
    public Asn1PrintableString initials;
    public Asn1PrintableString generation_qualifier;
}
}

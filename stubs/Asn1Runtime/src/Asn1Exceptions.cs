// Stand-in for the Com.Objsys.Asn1.Runtime library: the runtime's exceptions, with the constructor shapes the generated code calls.
using System;

namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>
    /// Exceptions thrown by the decoders and encoders in the other files. Every other class here
    /// derives directly from Asn1Exception, so catching that one type catches them all. Messages
    /// are fixed text plus, through At, the decode buffer's ByteCount as an offset. When no buffer
    /// is passed, At adds nothing to the message.
    /// </summary>
    public class Asn1Exception : Exception
    {
        public Asn1Exception(string message) : base(message)
        {
        }

        public Asn1Exception(string message, Exception inner) : base(message, inner)
        {
        }

        internal static string At(Asn1DecodeBuffer buffer)
        {
            return buffer == null ? "" : " at offset " + buffer.ByteCount;
        }
    }

    public class Asn1RuntimeException : Asn1Exception
    {
        public Asn1RuntimeException(string message) : base(message)
        {
        }
    }

    public class Asn1CodecException : Asn1Exception
    {
        public Asn1CodecException(string message) : base(message)
        {
        }
    }

    public class ConstraintValidationException : Asn1Exception
    {
        public ConstraintValidationException(string message) : base(message)
        {
        }
    }

    /// <summary>The input ends before the element does (truncated data).</summary>
    public class Asn1EndOfBufferException : Asn1Exception
    {
        public Asn1EndOfBufferException(Asn1DecodeBuffer buffer) : base("End of data" + At(buffer))
        {
        }
    }

    public class Asn1TagMatchFailedException : Asn1Exception
    {
        public Asn1TagMatchFailedException(Asn1DecodeBuffer buffer, Asn1Tag expected, Asn1Tag found)
            : base("Expected tag " + expected + ", found " + found + At(buffer))
        {
        }
    }

    public class Asn1MissingRequiredException : Asn1Exception
    {
        public Asn1MissingRequiredException(Asn1BerDecodeBuffer buffer) : base("Missing required element" + At(buffer))
        {
        }
    }

    public class Asn1InvalidLengthException : Asn1Exception
    {
        public Asn1InvalidLengthException() : base("Invalid length")
        {
        }
    }

    public class Asn1ConsVioException : Asn1Exception
    {
        /// <summary>Message texts of the runtime; their wording is not known here, so each is its own name.</summary>
        public static class C
        {
            public const string PDU_SIZE_LOW = nameof(PDU_SIZE_LOW);
        }

        public Asn1ConsVioException(string name, long value) : base("Constraint violation: " + name + " = " + value)
        {
        }
    }

    public class Asn1InvalidChoiceOptionException : Asn1Exception
    {
        public Asn1InvalidChoiceOptionException() : base("Invalid CHOICE option")
        {
        }

        public Asn1InvalidChoiceOptionException(Asn1BerDecodeBuffer buffer, Asn1Tag tag)
            : base("Invalid CHOICE option " + tag + At(buffer))
        {
        }
    }

    public class Asn1InvalidEnumException : Asn1Exception
    {
        public Asn1InvalidEnumException(long value) : base("Invalid ENUMERATED value " + value)
        {
        }
    }

    public class Asn1SetDuplicateException : Asn1Exception
    {
        public Asn1SetDuplicateException(Asn1BerDecodeBuffer buffer, Asn1Tag tag)
            : base("Duplicate SET element " + tag + At(buffer))
        {
        }
    }

    public class Asn1NotInSetException : Asn1Exception
    {
        public Asn1NotInSetException(Asn1BerDecodeBuffer buffer, Asn1Tag tag)
            : base("Element " + tag + " not in SET" + At(buffer))
        {
        }
    }
}

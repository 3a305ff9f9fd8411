/*
 * Routes each PC/SC call to one of two native bindings, picked once when the class loads, and
 * gives callers the same 32-bit int interface either way. On Windows the arguments pass straight
 * through. On PC/SC-lite every int input is widened to IntPtr, the library is called, and the
 * result and each ref output are narrowed back with toInt. A context from SCardEstablishContext is
 * what SCardListReaders and SCardConnect take, the card handle SCardConnect fills in is what
 * SCardStatus and SCardDisconnect take, and SCardReleaseContext ends the context.
 */
using System;
using System.Runtime.InteropServices;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// Thin calls into the system's PC/SC library: winscard.dll on Windows, PC/SC-lite (libpcsclite.so.1) elsewhere,
    /// whose DWORD, LONG and handle types are as wide as a pointer. Each call returns the PC/SC result code (0 is
    /// success); the ref lengths are the buffer sizes going in and the sizes used coming out.
    /// </summary>
    public static class SCard
    {
        /// <summary>
        /// Read once; any platform that reports Unix takes the libpcsclite path, and every other
        /// platform takes winscard.dll.
        /// </summary>
        private static readonly bool sPcscLite = Environment.OSVersion.Platform == PlatformID.Unix;

        public static int SCardEstablishContext(SCardScope aScope, IntPtr aReserved1, IntPtr aReserved2, ref IntPtr aContext)
        {
            if (!sPcscLite)
                return Win.SCardEstablishContext((int)aScope, aReserved1, aReserved2, ref aContext);
            // The enum goes through int before it is widened, so SCardScope.System (2) reaches the
            // library as a pointer-wide 2.
            return toInt(Lite.SCardEstablishContext((IntPtr)(int)aScope, aReserved1, aReserved2, ref aContext));
        }

        public static int SCardReleaseContext(IntPtr aContext)
        {
            return sPcscLite ? toInt(Lite.SCardReleaseContext(aContext)) : Win.SCardReleaseContext(aContext);
        }

        public static int SCardListReaders(IntPtr aContext, byte[] aGroups, byte[] aReaders, ref int aLen)
        {
            if (!sPcscLite)
                return Win.SCardListReadersA(aContext, aGroups, aReaders, ref aLen);
            // The buffer size goes in widened. Afterwards the length the library wrote back is
            // narrowed into aLen, so aLen changes even when rv is an error code.
            IntPtr len = (IntPtr)aLen;
            int rv = toInt(Lite.SCardListReaders(aContext, aGroups, aReaders, ref len));
            aLen = toInt(len);
            return rv;
        }

        public static int SCardConnect(IntPtr aContext, string aReader, SCardShare aShare, SCardProtocol aProtocol, ref IntPtr aCard, ref int aActiveProtocol)
        {
            if (!sPcscLite)
                return Win.SCardConnectA(aContext, aReader, (int)aShare, (int)aProtocol, ref aCard, ref aActiveProtocol);
            // Same copy-in, copy-out pattern: after the call aActiveProtocol holds whatever the
            // library left in the pointer-wide slot.
            IntPtr active = (IntPtr)aActiveProtocol;
            int rv = toInt(Lite.SCardConnect(aContext, aReader, (IntPtr)(int)aShare, (IntPtr)(int)aProtocol, ref aCard, ref active));
            aActiveProtocol = toInt(active);
            return rv;
        }

        public static int SCardDisconnect(IntPtr aCard, SCardDisposition aDisposition)
        {
            if (!sPcscLite)
                return Win.SCardDisconnect(aCard, (int)aDisposition);
            return toInt(Lite.SCardDisconnect(aCard, (IntPtr)(int)aDisposition));
        }

        public static int SCardStatus(IntPtr aCard, byte[] aReaderName, ref int aReaderLen, ref int aState, ref int aProtocol, byte[] aATR, ref int aATRLen)
        {
            if (!sPcscLite)
                return Win.SCardStatusA(aCard, aReaderName, ref aReaderLen, ref aState, ref aProtocol, aATR, ref aATRLen);
            // Each of the four ref values is widened into its own slot and, after the call,
            // narrowed back into the caller's variable whatever rv is.
            IntPtr readerLen = (IntPtr)aReaderLen, state = (IntPtr)aState, protocol = (IntPtr)aProtocol, atrLen = (IntPtr)aATRLen;
            int rv = toInt(Lite.SCardStatus(aCard, aReaderName, ref readerLen, ref state, ref protocol, aATR, ref atrLen));
            aReaderLen = toInt(readerLen);
            aState = toInt(state);
            aProtocol = toInt(protocol);
            aATRLen = toInt(atrLen);
            return rv;
        }

        // PC/SC-lite's result codes are LONGs such as 0x8010002E, so the low 32 bits are kept as they are.
        private static int toInt(IntPtr aValue)
        {
            // Going through long avoids the checked IntPtr-to-int conversion, which throws
            // OverflowException on 64-bit for values beyond int range. For example,
            // 0x000000008010002E becomes 0x8010002E, that is -2146435026.
            return unchecked((int)(long)aValue);
        }

        /// <summary>
        /// Windows declares DWORD and LONG as 32 bits on every build, so plain ints match. The
        /// A-suffixed exports take and fill single-byte character buffers, which fit the byte[]
        /// parameters.
        /// </summary>
        private static class Win
        {
            [DllImport("winscard.dll")]
            internal static extern int SCardEstablishContext(int aScope, IntPtr aReserved1, IntPtr aReserved2, ref IntPtr aContext);

            [DllImport("winscard.dll")]
            internal static extern int SCardReleaseContext(IntPtr aContext);

            [DllImport("winscard.dll")]
            internal static extern int SCardListReadersA(IntPtr aContext, byte[] aGroups, byte[] aReaders, ref int aLen);

            [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
            internal static extern int SCardConnectA(IntPtr aContext, string aReader, int aShare, int aProtocol, ref IntPtr aCard, ref int aActiveProtocol);

            [DllImport("winscard.dll")]
            internal static extern int SCardDisconnect(IntPtr aCard, int aDisposition);

            [DllImport("winscard.dll")]
            internal static extern int SCardStatusA(IntPtr aCard, byte[] aReaderName, ref int aReaderLen, ref int aState, ref int aProtocol, byte[] aATR, ref int aATRLen);
        }

        /// <summary>
        /// Same functions without the A suffix; every integer parameter and result is IntPtr, so
        /// its width follows the process.
        /// </summary>
        private static class Lite
        {
            private const string LIB = "libpcsclite.so.1";

            [DllImport(LIB)]
            internal static extern IntPtr SCardEstablishContext(IntPtr aScope, IntPtr aReserved1, IntPtr aReserved2, ref IntPtr aContext);

            [DllImport(LIB)]
            internal static extern IntPtr SCardReleaseContext(IntPtr aContext);

            [DllImport(LIB)]
            internal static extern IntPtr SCardListReaders(IntPtr aContext, byte[] aGroups, byte[] aReaders, ref IntPtr aLen);

            [DllImport(LIB, CharSet = CharSet.Ansi)]
            internal static extern IntPtr SCardConnect(IntPtr aContext, string aReader, IntPtr aShare, IntPtr aProtocol, ref IntPtr aCard, ref IntPtr aActiveProtocol);

            [DllImport(LIB)]
            internal static extern IntPtr SCardDisconnect(IntPtr aCard, IntPtr aDisposition);

            [DllImport(LIB)]
            internal static extern IntPtr SCardStatus(IntPtr aCard, byte[] aReaderName, ref IntPtr aReaderLen, ref IntPtr aState, ref IntPtr aProtocol, byte[] aATR, ref IntPtr aATRLen);
        }
    }
}

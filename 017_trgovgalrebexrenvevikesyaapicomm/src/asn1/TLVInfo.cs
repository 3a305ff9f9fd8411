using System;

namespace tr.gov.galrebex.renvevik.esya.api.common.asn1
{
    /// <summary>
    /// Position of one tag-length-value field inside an encoded byte array, as TLVUtil.parseField
    /// finds it: the one-octet tag, the index of the first content octet, and the content length.
    /// </summary>
    public class TLVInfo
    {
        private readonly int mTag;
        private readonly int mDataStartIndex;
        private readonly int mDataLen;

        public TLVInfo(int tag, int dataStartIndex, int dataLen)
        {
            mTag = tag;
            mDataStartIndex = dataStartIndex;
            mDataLen = dataLen;
        }

        public int getTag()
        {
            return mTag;
        }

        /// <summary>
        /// The tag's index is not passed in, so it is worked back from the content start: one tag
        /// octet and the length octets of a minimal (DER) length. A field whose length was written in
        /// a longer form than needed starts earlier than this.
        /// </summary>
        public int getTagStartIndex()
        {
            int lengthOctets = 1;
            if (mDataLen >= 128)
            {
                for (int len = mDataLen; len > 0; len >>= 8)
                    lengthOctets++;
            }
            return mDataStartIndex - lengthOctets - 1;
        }

        public int getDataStartIndex()
        {
            return mDataStartIndex;
        }

        public int getDataLen()
        {
            return mDataLen;
        }

        public int getDataEndIndex()
        {
            return mDataStartIndex + mDataLen;
        }
    }
}

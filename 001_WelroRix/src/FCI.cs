/*
 * Parses a file control information response into its fields, or takes the fields ready-made from
 * the caller. The byte constructor finds the 6F or 62 template and pulls each field out of it with
 * GetTagData. GetFileLength and GetTagValue read that same stored template.
 */
using System;

namespace WelroRix
{
	public class FCI
	{

		private int mFileLen;
		private FDB mFDB;
		private byte[] mFID,mDFName,mFCI_FID;
		private byte mSFI;
		private ARR mAccess;
		private byte[] fileProperties;
    
		/// <summary>
		/// FCI Elements :::
		/// </summary>
    
		public int fileLen{get{return mFileLen;}set{mFileLen = value;}}

		public FDB fdb {get{return mFDB;}set{mFDB = value;}}

		public byte[] FID{get{return mFID;}set{mFID = value;}}

		public byte[] DFName{get{return mDFName;}set{mDFName = value;}}

		public byte[] fciFID{get{return mFCI_FID;}set{mFCI_FID = value;}}

		/// <summary>
		/// Stored as a 5-bit SFI, read back shifted left 3 (the tag 88 form).
		/// </summary>
		public byte SFI{get{return (byte)(mSFI << 3);}set{mSFI = value;}}

		public ARR access{get{return mAccess;}set{mAccess = value;}}

		public FCI()
		{
			mFileLen=0;
			mFDB = null;
			mFID=null;mDFName=null;mFCI_FID=null;
			mSFI = 0x00;
			mAccess = null;
            
		}


		public FCI(int mFileLen, FDB mFDB,byte[] mFID,byte[] mDFName,byte[] mFCI_FID,byte mSFI,ARR mARR)
		{
			// FDB and ARR are required and a missing one fails with code 0x2000, while the
			// byte-array fields may stay null.
			if (mARR == null || mFDB == null)
				 throw new DalraraException (0x2000);
            
			fileLen=mFileLen;
			fdb = mFDB;
			FID = mFID;
			DFName = mDFName;
			fciFID = mFCI_FID;
			if (mSFI != 0)
				SFI = mSFI;
			access = mARR;

		}


		public FCI(byte[] fciData)
		{

			if(fciData != null && fciData.Length > 0)
			{
                // Tag 6F is tried first, and 62 only when 6F is absent at the top level.
                fileProperties = GetTagData(fciData, 0x6f);
                if (fileProperties == null)
                {
                    fileProperties = GetTagData(fciData, 0x62);
                }
                mFileLen = GetFileLength();
                mFDB=new FDB(GetTagData(fileProperties,0x82));
				mFID=GetTagData(fileProperties,0x83);
				mDFName=GetTagData(fileProperties,0x84);
				mFCI_FID=GetTagData(fileProperties,0x87);
				byte[] temp=GetTagData(fileProperties,0x88);
				// Keeps the top five bits of the tag 88 byte: 0x28 becomes 5, which the SFI
				// property turns back into 0x28.
				mSFI= (temp != null) ? (byte)((temp[0] >> 3) & 0x1f) : (byte)0x00;
				temp=GetTagData(fileProperties,0x8A);
				
				temp=GetTagData(fileProperties,0xa1);
				if (temp!=null)
					mAccess=new ARR(temp);

			}
		}
		public int GetFileLength()
		{
			// Tag 80 wins over 81. The first two bytes are read big-endian, so 01 00 gives 256,
			// and with neither tag the length is 0.
			byte[] temp = GetTagData(fileProperties,0x80);
			if (temp!=null && temp.Length >= 2)
			{
				int fileLen = (((temp[0] & 0xff) << 8) +(temp[1]&0xff));
				return fileLen;
			}

			temp = GetTagData(fileProperties,0x81);
			if (temp!=null && temp.Length >= 2)
			{
				int fileLen = (((temp[0] & 0xff) << 8) +(temp[1]&0xff));
				return fileLen;
			}
			return 0;

		}
        public byte[] GetTagValue(int tag)
        {
            return GetTagData(fileProperties, tag);
        }
		/// <summary>
		/// Walks one level of one-byte tags with one-byte lengths and returns a copy of the first
		/// match's value, or null when the tag is absent, has length zero or runs past the array.
		/// </summary>
		public byte[] GetTagData(byte[] TLVData,int tag)
		{
			
			int val_len = TLVData.Length;

			int len =0 ,pos=0;
			byte[] d=null;
			while (val_len>0)
			{
				if (pos + 1 >= TLVData.Length)
					break;
				if (TLVData[pos]==(byte)tag)
				{
					len = TLVData[pos+1];
					if (len == 0) break;
					if (pos + 2 + len > TLVData.Length) break;
					d = new byte[len];
					Array.Copy(TLVData,pos + 2 , d, 0 ,len);
					val_len=0;
				}
				else
				{
					val_len -= (TLVData[pos+1] + 2);
					pos = pos + 2 + TLVData[pos+1];
				}
			}
           
			return d;
		}

	}
}

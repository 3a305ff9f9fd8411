/*
 * Holds the header attributes of a security data object. CreateHeaderFromSDO fills them by parsing
 * a byte image, while the second constructor sets them directly. SymmKey reads them back when it
 * serializes a key. The value -1 marks usage counts, flag and length as absent.
 */
using System;

namespace WelroRix
{
	public class SdoHeader
	{
		
		/// <summary>
		/// Key-type codes that CreateHeaderFromSDO picks from the tag byte; they decide which
		/// counter tags are applied.
		/// </summary>
		public const int RSAPrivate = 0x00;
		public const int RSAPublic  = 0x01;
		public const int Symmetric	  = 0x02;
		public const int PinType    = 0x03;
		
		private byte mKeyID;
		private byte[] mName;
		
		private int mMaxTryCount;
		private int mRemTryCount;
		private int mMaxUsageCount;
		private int mRemUsageCount;
		
		private int mNonRepFlag;
		private int mLen; //Length In Bytes
		
		private ARR mAccess;
		private byte[] mBerTLVInfo;
		private byte[] mInfo;

		public byte[] name{get{ return mName;}set{mName = value;}}
		public byte keyID{get{ return mKeyID;}set{mKeyID = value;}}
		
		public int maxTryCount{get{ return mMaxTryCount;}set{mMaxTryCount = value;}}
		public int remTryCount{get{return mRemTryCount;}set{mRemTryCount = value;}}
		
		public int maxUsageCount{get{return mMaxUsageCount;}set{mMaxUsageCount = value;}}
		public int remUsageCount{get{return mRemUsageCount;}set{mRemUsageCount = value;}}
		
		public int nonRepFlag{get{return mNonRepFlag;}set{mNonRepFlag = value;}}
		public int len{get{return mLen;}set{mLen=value;}} //Length in bytes
		
		public ARR access{get{return mAccess;}set{mAccess = value;}}
		public byte[] berTLVInfo{get{return mBerTLVInfo;}set{mBerTLVInfo = value;}}
		public byte[] info{get{return mInfo;}set{mInfo = value;}}
		
		/// <summary>
		/// Expects sdo[1] to select the key type, sdo[2] to hold the key id and sdo[4] to be A0.
		/// Parsing starts at offset 6, so sdo[5] is not read. Any other byte at sdo[1] or sdo[4]
		/// fails with 0x2001.
		/// </summary>
		public void CreateHeaderFromSDO(byte[] sdo)
		 {
			 int i = 5;
			 int keyType=0;
			 if (sdo.Length < 6)
				 throw new DalraraException(0x2001);
			if (sdo[1] == (byte)0x8A)
				 keyType = Symmetric;
			 else if(sdo[1] == (byte)0x90)
				 keyType = RSAPrivate;
			 else if(sdo[1] == (byte)0xA0)
				 keyType = RSAPublic;
			 else if(sdo[1] == (byte)0x81)
				 keyType = PinType;
			 else
				 throw new DalraraException (0x2001);

			 if ((byte)sdo[4] != (byte)0xA0)
				 throw new DalraraException(0x2001);
			 
			//read key id.
			 keyID=sdo[2];
			 
			 //P1 ve P2 and Header len	
			 i = 6;

			 while(i < sdo.Length)
			 {
				 // Every entry must fit: its length byte and its whole value must lie inside the
				 // array, or code 0x2001 stops the parse.
				 if (i + 1 >= sdo.Length || i + 2 + sdo[i+1] > sdo.Length)
					 throw new DalraraException(0x2001);

				 switch(sdo[i]) // switch on tag
				 {
					 case (byte)0x9F:
						 break;
					 case (byte)0xA0:break;
					 case (byte)0xA2:break;
					 case (byte)0xA3:break;
					 case (byte)0xA4:


						  break;

					 case (byte)0x84://PIN Reference Data

						  name= new Byte[sdo[i+1]];
						  Array.Copy(sdo,i+2,name,0,sdo[i+1]);
						  break;
					 // Try counters apply only to symmetric and PIN objects; for RSA keys the tag
					 // is skipped.
					 case (byte)0x9A:  if ((keyType != Symmetric)&&(keyType != PinType)) break; //MaxTry

										CheckValueLength(sdo[i+1], 1);
										maxTryCount = sdo[i+2];
										break;
					 case (byte)0x9B:   if ((keyType != Symmetric)&&(keyType != PinType)) break; //RemTry

										CheckValueLength(sdo[i+1], 1);
										mRemTryCount = sdo[i+2];
										break;

					 case (byte)0x9C: CheckValueLength(sdo[i+1], 2);
										// Two-byte big-endian value: 9C 02 01 F4 gives 1*256+244 =
										// 500.
										maxUsageCount = sdo[i+2]*256 + sdo[i+3];

										break;//maxUsageCount

					 case (byte)0x9D:CheckValueLength(sdo[i+1], 2);
										mRemUsageCount = sdo[i+2]*256 + sdo[i+3];

										break;//remUsageCount

					 case (byte)0x9E: if (keyType != RSAPrivate) break; //nonRepFlag

										CheckValueLength(sdo[i+1], 1);
										nonRepFlag = sdo[i+2];

										break;

					 case (byte)0x80:	CheckValueLength(sdo[i+1], 2);
										len = sdo[i+2]*256 +	sdo[i+3];

											break; //length in bytes

					 case (byte)0xA1:

						 byte[] temp = new byte[ sdo[i+1] ];
						 Array.Copy(sdo,i+2, temp,0, sdo[i+1]);
						 access =new ARR(temp);
						 break;
					 case (byte)0xA5:

						 berTLVInfo = new byte[ sdo[i+1] ];
						 Array.Copy(sdo,i+2, berTLVInfo,0, sdo[i+1]);
						 break;
					 case (byte)0x85:

						 info = new byte[ sdo[i+1] ];
						 Array.Copy(sdo,i+2, info,0, sdo[i+1]);
						 break;
					 default:break;
				 }
				 // Each step moves past the tag, the length byte and the value, so unknown tags
				 // are skipped whole.
				 i+=sdo[i+1]+2;
			 }
			 
		 }
		private static void CheckValueLength(int tagLen, int required)
		{
			if (tagLen < required)
				throw new DalraraException(0x2001);
		}

		public SdoHeader()
		{
			mKeyID=(byte)0x00;
        	mName = null;
			mMaxTryCount = 0x00; 
			mRemTryCount = 0x00; 
			// The -1 values mark these fields as unset, and SymmKey leaves out the 9C and 80 tags
			// while they stay -1.
			mMaxUsageCount = -1;
			mRemUsageCount = -1;
			mNonRepFlag = -1; //nonRepFlag

			mLen = -1; //length in bytes

			mAccess = null;
			mBerTLVInfo = null;
			mInfo = null;

		}

		/// <summary>
		/// Fields are assigned before the checks. An id outside 1 to 0x1F gives 0x2001 and a null
		/// Access gives 0x2000. The remaining counters are not set here and keep zero.
		/// </summary>
		public SdoHeader(byte ID,byte[] Name,int MaxTryCount,int MaxUsageCount,int NonRepFlag,int Len,ARR Access, byte[] BerTLVInfo, byte[] Info)
		{
			mKeyID=ID;
			mName = Name;
			mMaxTryCount = MaxTryCount;
			mMaxUsageCount = MaxUsageCount;
			mNonRepFlag = NonRepFlag;
			mLen = Len;
			mBerTLVInfo = BerTLVInfo;
			mInfo = Info;
			 if (ID > 0x1F || ID < 0x01)
				throw new DalraraException(0x2001); 

			 if (Access == null)
				 throw new DalraraException(0x2000);

			 mAccess = Access;

		}
	}
}

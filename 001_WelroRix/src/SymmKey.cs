/*
 * Pairs an SDO header with two 16-byte symmetric keys and writes them as card data objects.
 * CreateSDOHeaderList serializes the header either with its values or as tags and lengths only.
 * SDOUpdate writes one key value at a time. Both read the same header and key fields.
 */
using System;

namespace WelroRix
{
	public class SymmKey
	{
		private SdoHeader mHeader;
		public SdoHeader header{get{return mHeader;}set{mHeader=value;}}
        
		private byte[] KMac;
		private byte[] KEnc;



		public SymmKey()
		{
			mHeader = new SdoHeader();
			KMac = null;KEnc = null;
		}
		public SymmKey(SdoHeader header,byte[] Kmac,byte[] Kenc)
		{
			mHeader = header;
			if (Kmac == null || Kenc == null)
				 throw new DalraraException (0x2000);
        
			// Both keys must be exactly 16 bytes: null gives 0x2000 and any other length gives
			// 0x2001.
			if (Kenc.Length != 0x10 || Kmac.Length != 0x10)
				 throw new DalraraException (0x2001);
			KMac=Kmac;KEnc=Kenc;
		}

		/// <summary>
		/// With op false, a 4D wrapper is added, values are left out after each tag and length, and
		/// a fixed A2 block with the key lengths closes the list. With op true the tags carry their
		/// values. The buffer is trimmed to pos.
		/// </summary>
		public byte[] CreateSDOHeaderList( int keyType, bool op)
		{
			int pos=0;
			int len_pos=0;


			byte [] ret=new byte[256];

			if (KEnc==null || KMac==null || header.access==null)
				 throw new DalraraException(0x2000);

			if (header.maxTryCount==-1)
				 throw new DalraraException(0x2001);


			if (!op)
			{
				ret[pos]=0x4d;pos++;
				ret[pos]=(byte)0x00;pos++;
			}
			if(keyType ==  SdoHeader.Symmetric)
			{
				ret[pos]=(byte)0xbf;pos++;
				ret[pos]=(byte)0x8a;pos++;
			}
			else
				 throw new DalraraException(0x2001);
            
			ret[pos]=header.keyID;pos++;
			ret[pos]=(byte)0x00;pos++;
			ret[pos]=(byte)0xa0;pos++;
			len_pos = pos++;
			// PIN REf
			if(header.name != null) {
				ret[pos]=(byte)0x84;
				pos++;
				ret[pos]= (byte)header.name.Length;
				pos++;
				if (op)
				{
					Array.Copy(header.name,0,ret,pos,header.name.Length);
					pos+=header.name.Length;
				}
			}
			// MAX TRY COUNT
			ret[pos] = (byte)0x9A;pos++;
			ret[pos] = 0x01;pos++;
			if (op)
			{
				ret[pos] = (byte)header.maxTryCount;pos++;
			}

		   // MAX USE COUNT
            if (header.maxUsageCount != -1)
			{
				ret[pos] = (byte)0x9C;pos++;
				ret[pos] = 0x02;pos++;
				if (op)
				{
					ret[pos]=(byte)((header.maxUsageCount>>8) & 0xff);pos++;
					ret[pos]=(byte)(header.maxUsageCount & 0xff);pos++;
				}
			}

			// KEY LEN
			if(header.len != -1)
			{
				ret[pos]=(byte)0x80;pos++;
				ret[pos]= 0x02;pos++;
				if (op)
				{
					ret[pos]=(byte)((header.len>>8) & 0xff); pos++;
					ret[pos]=(byte)(header.len & 0xff); pos++;
				}
			}
			// ARR
			ret[pos]=(byte)0xa1;pos++;


			byte[] d = header.access.ToByteArray();
			if (op)
			{
				ret[pos] = (byte)d.Length; pos++;
				Array.Copy(d,0,ret,pos, d.Length);
				pos += d.Length;
			}
			else
			{
				// In the list form the ARR is replaced by a fixed value chosen by its serialized
				// length. Five bytes give length 2 followed by the first ARR byte and 03; any
				// other length gives 04 CB 03 CC 03.
				if(d.Length == 5)
				{
					ret[pos] = 0x02 ; pos++;
					ret[pos] = d[0];  pos++;
					ret[pos] = 0x03;  pos++;

				}
				else
				{
					ret[pos] = 0x04 ; pos++;
					ret[pos] = (byte)0xcb;  pos++;
					ret[pos] = 0x03;  pos++;

					ret[pos] = (byte)0xcc;  pos++;
					ret[pos] = 0x03;  pos++;
				}
			}
			// BERTLV Info
			if(header.berTLVInfo != null)
			{
				ret[pos]=(byte)0xa5;pos++;
				ret[pos] = (byte)header.berTLVInfo.Length;pos++;
				if (op)
				{
					Array.Copy(header.berTLVInfo,0,ret,pos,header.berTLVInfo.Length);
					pos += header.berTLVInfo.Length;
				}
			}
			
			if(header.info != null)
			{
				ret[pos]=(byte)0x85;pos++;
				ret[pos] = (byte)header.info.Length;pos++;
				if (op)
				{
					Array.Copy(header.info,0, ret,pos, header.info.Length );
					pos += header.info.Length;
				}
			}
			
			// Take op true with no name, usage or length and a 5-byte ARR: BF 8A id 00 A0 LL 9A 01
			// n A1 05 plus five bytes ends at pos 16, so the A0 length is 10 and ret[3] is 12.
			ret[len_pos] = (byte)(pos - len_pos - 1);

			if (!op)
			{
				ret[pos]=(byte)0xa2;pos++;
				ret[pos]=(byte)0x04;pos++;
				ret[pos]=(byte)0x91;pos++;
				ret[pos]=(byte)KEnc.Length;pos++;
				ret[pos]=(byte)0x90;pos++;
				ret[pos]=(byte)KMac.Length;pos++;
				// ret[1] counts everything after the 4D header, and ret[5] is four less: the part
				// after the template's own length byte.
				ret[1]=(byte)(pos - 2);
				ret[5]= (byte)(ret[1] - 4);
			}
			else
				ret[3]=(byte)(pos-4);


			Array.Resize(ref ret,pos);
			return ret;
		}

		public byte[] SDOUpdate(int tag)
		{
			int pos=0;
			byte[] ret=new byte[512];
			ret[pos]=(byte)0xBF;pos++;
			ret[pos]=(byte)0x8A;pos++;
			ret[pos]=header.keyID;pos++;
			ret[pos]=(byte)0x00;pos++;
			ret[pos]=(byte)0xa2;pos++;

			ret[pos]=(byte)0x00;pos++;

			// Any other tag writes an empty A2: pos stays 6, so ret[5] is 0 and ret[3] is 2. A
			// 16-byte key gives pos 24, ret[5] 18 and ret[3] 20.
			if (tag == 0x90)
			{
				ret[pos]=(byte)0x90;
				pos++;
				ret[pos]=(byte)KMac.Length;
				pos++;
				Array.Copy(KMac,0,ret,pos,KMac.Length);
				pos+=KMac.Length;
			}
			else if (tag == 0x91)
			{
				ret[pos]=(byte)0x91;
				pos++;
				ret[pos]=(byte)KEnc.Length;
				pos++;
				Array.Copy(KEnc,0,ret,pos,KEnc.Length);
				pos+=KEnc.Length;

			}
			ret[5] = (byte) (pos-6);
			ret[3] = (byte) (pos-4);

			Array.Resize(ref ret,pos);
			return ret;
		}

	}
}

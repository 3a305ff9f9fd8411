/*
 * Represents a PKCS#12 shrouded key bag as an EncryptedPrivateKeyInfo: an encryption algorithm
 * identifier plus the encrypted key bytes. It adds only its own static SetKey2 call and forwards
 * each constructor to the base, so encoding, decoding and printing are those of
 * EncryptedPrivateKeyInfo.
 */
using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{
	public class PKCS8ShroudedKeyBag : EncryptedPrivateKeyInfo
	{
		static PKCS8ShroudedKeyBag()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public PKCS8ShroudedKeyBag() : base()
		{
		}

		public PKCS8ShroudedKeyBag(AlgorithmIdentifier encryptionAlgorithm_, Asn1OctetString encryptedData_) :  base( encryptionAlgorithm_, encryptedData_) 
		{
		}

		public PKCS8ShroudedKeyBag(AlgorithmIdentifier encryptionAlgorithm_, byte[] encryptedData_) : base(encryptionAlgorithm_, encryptedData_)
		{
		}
    }
}

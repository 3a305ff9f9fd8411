using System;

namespace WelroRix
{
    #region Enum 
	///<summary>
	/// Algorithm Types
	///</summary>
	public enum Algorithm{
		/// <summary>
		/// The numeric values are sent to the card and must not be renumbered.
		/// </summary>
		PKCS_PSS = 0x01,ISO_9796_2_S_1 = 0x02,ISO_9796_2_S_2 = 0x03,
		PKCS_1_5 = 0x04,PKCS_2_1 = 0x05,OAEP = 0x06,SHA_1 = 0x07,SHA_256 = 0x08
	};
	/// <summary>
	/// Authentication Types
	/// </summary>
	public enum AuthenticationType{
		/// <summary>
		/// Role authentication using Symetic Keys
		/// </summary>
		ROLE_AUTH_SM = 0x00,
		/// <summary>
		/// Performs Asymetric Authentication using Smart Card Keys
		/// </summary>
		ASYM_DEVICE_AUTH_SM = 0x01,
		/// <summary>
		/// Performs Asymetric Authentication using Cryptographic Device Keys
		/// </summary>
		ASYM_DEVICE_AUTH_CDS = 0x02,
		/// <summary>
		/// Performs Asymetric Authentication using both Smart Card Keys and Cryptographic Device Keys
		/// </summary>
		ASYM_DEVICE_AUTH_SM_CDS = 0x03
	};
	///<Summary>
    /// Specifies the types of supported activations
	///</Summary>
    public enum ActivationType
    {
        TCKK = 0x0,
        GEM = 0x01
    };
	/// <summary>
	/// Dalrara Versions
	/// </summary>
	public enum DalraraVersion {
		/// <summary>
		/// Each value is the two ATR version bytes packed as high*256+low. The factory casts that
		/// number straight to this enum, so values must match the card's bytes exactly.
		/// </summary>
		V10_RENVEVIK = 0x1012,
		
		V11_RENVEVIK_INF =0x1112,
		V12_RENVEVIK_INF =0x1212,
		V12_RENVEVIK_NXP =0x1213,
		/// <summary>
		/// The 1.21 and 1.22 codes differ from 1.2 only in bits of the first byte. The factory
		/// masks those bits only when testing, so the full bytes are kept here.
		/// </summary>
		V121_RENVEVIK_INF =0x1252,
		V121_RENVEVIK_NXP =0x1253,
		V122_RENVEVIK_INF =0x1292,
		V122_RENVEVIK_NXP =0x1293,
		
		V12_RENVEVIK_UKiS =0x1221,
		V121_RENVEVIK_UKiS=0x1261,
		V121_RENVEVIK_UKIS_HHNEC=0x1264,
		V122_RENVEVIK_UKiS_HHNEC = 0x12A4,
		V122_RENVEVIK_UKiS_SMIC = 0x12A5,
		V121_RENVEVIK_UKiS_SMIC = 0x12A1,
		
		V13_RENVEVIK_INF =0x1312,
		
		V14_RENVEVIK_NXP =0x1413,
		V14_RENVEVIK_INF =0x1412,
		
		V20_RENVEVIK_INF =0x2012,
		V20_RENVEVIK_NXP =0x2013,
		V20_RENVEVIK_UKIS_HHNEC =0x2024,
        V20_RENVEVIK_UKIS_SMIC = 0x2025,
		
		/// <summary>
		/// The values from here on are not the packed form the factory builds at any of its
		/// branches.
		/// </summary>
		V20= 0x2000,
		V20_INF = 0x1220,
		V20_NXP = 0x1320,
		V20_UKIS_HHNEC = 0x2420
		
	};
	/// <summary>
	/// These flags mirror the PC/SC reader-state bits and may combine. For example, PRESENT|INUSE
	/// gives 0x0120.
	/// </summary>
	enum	  CARD_STATE
	{
		UNAWARE         = 0x0000,   
		IGNORE          = 0x0001,   
		CHANGED         = 0x0002, 
		UNKNOWN         = 0x0004,   
		UNAVAILABLE     = 0x0008,   
		EMPTY           = 0x0010,   
		PRESENT         = 0x0020,   
		ATRMATCH        = 0x0040,   
		EXCLUSIVE       = 0x0080,  
		INUSE           = 0x0100,  
		MUTE            = 0x0200,  
		UNPOWERED       = 0x0400
	}
	/// <summary>
	/// Life Cycle Mode (CASE 2)
	/// </summary>
	public enum LifeCycle {
		/// <summary>
		/// Lifecycle : Card Built
		/// </summary>
		Activation = 0x00,
		/// <summary>
		/// Lifecycle : Card manufactured
		/// </summary>
		Production = 0x50,
		/// <summary>
		/// Lifecycle : Card ready to be initialized
		/// </summary>
		Initialization = 0x55,
		/// <summary>
		/// Lifecycle : Card has been initialized and must be personalized
		/// </summary>
		Personalization = 0x5A,
		/// <summary>
		/// Lifecycle : Card is in Operation State
		/// </summary>
		Operation = 0xA5,
		/// <summary>
		/// Lifecycle : Card is End Card
		/// </summary>
		Death = 0xAA
	}
	//DisConnect() Disposition
	//Handle state, valid values are :
	public enum DISCONNECT
	{
		/// <summary>
		/// The PC/SC disconnect dispositions are passed to WinSCard as is, so the numbers are
		/// fixed.
		/// </summary>
		Leave   = 0,
		Reset   = 1,
		Unpower = 2,
		Eject   = 3
	}
	/// <summary>
	/// File Descriptor
	/// </summary>
	public enum FileDescriptor {
		DedicatedFile = 0x38,  /* DN or ADF                               */
		Binary = 0x01,  /* MF, EF or DO  , Transparent Structure    */
		FixedRecord = 0x02,  /* MF , EF or DO  , Record structure fixed  */
		VarRecord = 0x04,  /* MF , EF or DO  , Record structure variab */
		FixedCycRecord = 0x06  /* MF , EF or DO  , cyclic structure fixed  */
	}
	/// <summary>
	/// File Lifecycle
	/// </summary>
	public enum FileLifeCycle {
		NO_INFORMATION = 0x00,     /*   0000 0000 */
		CREATION = 0x01,     /*   0000 0001 */
		INITIALIZATION = 0x03,     /*   0000 0011 */
		OPERATION_ACTIVE = 0x05,     /*   0000 0101 */
		OPERATION_DEACTIVE = 0x04,     /*   0000 0100 */
		TERMINATION = 0x09    /*   0000 1001 */
	}
	/// <summary>
	/// 0 = Undefined 
	/// 1 = T=0 
	/// 2 = T=1 
	/// </summary>
	public enum PROTOCOL{
		/// <summary>
		/// These are PC/SC protocol bit flags. T0orT1 is 0x3, and Default needs unchecked because
		/// 0x80000000 exceeds int.
		/// </summary>
		Undefined	= 0x00000000,
		T0   = 0x0001,
		T1	= 0x0002,
		Raw  = 0x00010000,
		Default = unchecked ((int) 0x80000000),
		T0orT1 = T0|T1
	}
	/// <summary>
	/// Scope Of the SCardEstablishContext() : card tracking and cardstate events
	/// </summary>
	public enum SCOPE
	{
		User     = 0,				// Scope is user space
		Terminal = 1,				// Scope is terminal system
		System   = 2			// Scope is system space
	}
	/// <summary>
	/// Share Mode
	/// </summary>
	public enum SHARE
	{
		Exclusive = 1,				// exclusive access to card
		Shared    = 2,				// shared access to card
		Direct    = 3
	}
	/// <summary>
	/// ChAr String / Hex String
	/// </summary>
	public enum StringInputFormatIdentifier {
		CharString = 0x00,
		HexString = 0x01
	}
	/// <summary>
	/// Readable Hex / HexWithOutWhiteSpace
	/// </summary>
	public enum StringOutputFormatIdentifier {
		ReadableHex = 0x00,
		HexWithOutWhiteSpace = 0x01
	}

    #endregion
    #region Structs
    /// <summary>
    /// Sequential layout lets the structs marshal directly to the WinSCard SCARD_IO_REQUEST and
    /// SCARD_READERSTATE.
    /// </summary>
    [
     System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public struct SCard_IO_Request
	{
		public uint m_dwProtocol;
		public uint m_cbPciLength;
	}
	[
     System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public struct SCard_ReaderState
	{
		public String m_szReader;		// reader name
		public IntPtr m_pvUserData;		// user defined data
		public uint m_dwCurrentState;	// current state of reader at time of call
		public uint m_dwEventState;		// state of reader after state change
		public uint m_cbAtr;
		/// <summary>
		/// The fixed 36-byte buffer matches the PC/SC reader-state ATR field. m_cbAtr tells how
		/// many bytes are valid.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=36)]
		public byte[] m_rgbAtr;				// atr from inserted card
	}
    #endregion
    #region  Delegates
    public delegate void CardInsertedEventHandler(System.EventArgs args);
    public delegate void CardRemovedEventHandler(System.EventArgs args);
    #endregion

    #region Interface
    /// <summary>
    /// Card I/O abstraction. The factory only needs GetAttribute to read the ATR.
    /// </summary>
    public interface ICommandTransmitter
    {
        string[] ListReaders(bool tokenPresent);
        void Connect(string Reader, SHARE ShareMode, PROTOCOL PreferredProtocols);
        void Disconnect(DISCONNECT Disposition);
        APDUResponse Transmit(APDUCommand ApduCmd);
        void BeginTransaction();
        void EndTransaction(DISCONNECT Disposition);
        byte[] GetAttribute(uint AttribId);
    }
    #endregion
}

using System;
using System.Linq;
using WelroRix;
using Xunit;

namespace Security.Tests.WelroRix
{
    public class WelroRixTests
    {
        static byte[] Hex(string s)
        {
            s = s.Replace(" ", "");
            return Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(2 * i, 2), 16)).ToArray();
        }

        static byte[] Tlv(int tag, byte[] value)
        {
            return new byte[] { (byte)tag, (byte)value.Length }.Concat(value).ToArray();
        }

        // ATRs "3B 09" + nine historical bytes (no interface bytes, so hist[i] is atr[2 + i]).
        [Theory]
        // category 80, "UEKAE" at hist[2..6], version 12 12 at hist[7..8]
        [InlineData("3B 09 80 31 55 45 4B 41 45 12 12", typeof(DalraraCommandsV12))]
        // version 14 12 at atr[9..10]
        [InlineData("3B 09 80 31 00 00 00 00 00 14 12", typeof(DalraraCommandsV14))]
        // version 20 12 at hist[7..8]
        [InlineData("3B 09 80 31 00 00 00 00 00 20 12", typeof(DalraraCommandsV20))]
        // chip 13 at hist[4], version 2.1 at hist[5]: the "2.1 and above" branch
        [InlineData("3B 09 80 31 00 00 13 21 00 00 00", typeof(DalraraCommandsV20))]
        public void Factory_PicksCommandSetFromAtr(string atr, Type expected)
        {
            DalraraCommands commands = WelroRixFactory.getWelroRixInstance(new AtrTransmitter(Hex(atr)));
            Assert.IsType(expected, commands);
        }

        [Theory]
        // no "UEKAE" magic where the layout expects it
        [InlineData("3B 09 80 31 4B 4F 4E 41 41 12 12", 15, "VERSIYON HATASI")]
        // magic present, version 15 12 has no command set
        [InlineData("3B 09 80 31 55 45 4B 41 45 15 12", 13, "NOT_DALRARA HATASI")]
        public void Factory_RejectsUnknownAtr(string atr, int code, string message)
        {
            DalraraException e = Assert.Throws<DalraraException>(() => WelroRixFactory.getWelroRixInstance(new AtrTransmitter(Hex(atr))));
            Assert.Equal(code, e.Code);
            Assert.Equal(message, e.Message);
        }

        // An FCI built from its fields and the FCP template a card returns for the same fields
        // (ISO 7816-4: tag 88 holds the SFI in its top five bits) read the same.
        [Fact]
        public void Fci_BuiltAndParsedFromFcp_Agree()
        {
            FCI built = new FCI(0x0100, new FDB(FileDescriptor.FixedRecord, 0x20, 5), new byte[] { 0x2F, 0x01 },
                null, null, 1, new ARR(Hex("CB 03 01 10 00")));
            byte[] fcp = Tlv(0x62, Tlv(0x80, new byte[] { 0x01, 0x00 })
                .Concat(Tlv(0x82, built.fdb.ToByteArray()))
                .Concat(Tlv(0x83, built.FID))
                .Concat(Tlv(0x88, new byte[] { 1 << 3 }))
                .Concat(Tlv(0xA1, built.access.ToByteArray())).ToArray());

            FCI parsed = new FCI(fcp);

            Assert.Equal(built.fileLen, parsed.fileLen);
            Assert.Equal(built.fdb.type, parsed.fdb.type);
            Assert.Equal(built.fdb.recordLength, parsed.fdb.recordLength);
            Assert.Equal(built.fdb.recordNumber, parsed.fdb.recordNumber);
            Assert.Equal(built.FID, parsed.FID);
            Assert.Equal(built.SFI, parsed.SFI);
            Assert.Equal(built.access.ToByteArray(), parsed.access.ToByteArray());
        }

        // The FDB of a fixed-record file without a record count is three bytes long.
        [Fact]
        public void Fdb_RecordLengthOnly_RoundTrips()
        {
            FDB parsed = new FDB(new FDB(FileDescriptor.FixedRecord, 0x20).ToByteArray());
            Assert.Equal(FileDescriptor.FixedRecord, parsed.type);
            Assert.Equal(0x20, parsed.recordLength);
        }

        [Fact]
        public void PinSdoHeader_BuiltAndParsedBack_KeepsFields()
        {
            SdoHeader header = new SdoHeader(0x03, new byte[] { 0x50, 0x49, 0x4E }, 3, 0x0100, -1, 8,
                new ARR(Hex("CB 03 01 10 00")), null, null);
            Pin pin = new Pin(header, 4, 8, new byte[] { 0x31, 0x32, 0x33, 0x34 }, null);

            Pin read = new Pin();
            read.CreateKeyFromSDO(pin.CreateSDOHeaderList(true));

            Assert.Equal(0x03, read.header.keyID);
            Assert.Equal(header.name, read.header.name);
            Assert.Equal(3, read.header.maxTryCount);
            Assert.Equal(0x0100, read.header.maxUsageCount);
            Assert.Equal(8, read.header.len);
            Assert.Equal(header.access.ToByteArray(), read.header.access.ToByteArray());
        }

        // The PIN update carries max and min PIN length; reading it back must take both.
        [Fact]
        public void PinUpdate_ParsedBack_KeepsMinAndMaxLength()
        {
            SdoHeader header = new SdoHeader(0x01, null, 3, -1, -1, -1, new ARR(Hex("CB 03 01 10 00")), null, null);
            byte[] value = { 0x31, 0x32, 0x33, 0x34, 0x35, 0x36 };
            Pin pin = new Pin(header, 6, 12, value, null);

            Pin read = new Pin(header, 4, 16, value, null);
            read.CreateKeyFromSDO(pin.SDOUpdate());

            Assert.Equal(pin.SDOUpdate(), read.SDOUpdate());
        }

        // A 1024-bit modulus (128 bytes) takes a two-byte BER length, which the 7F 49 template's length must count.
        [Fact]
        public void PublicModulusUpdate_CountsItsBerLength()
        {
            byte[] n = new byte[128];
            n[0] = 0xC1;
            RSAKey key = new RSAKey(new SdoHeader(0x02, null, 3, -1, -1, -1, new ARR(Hex("CB 03 01 10 00")), null, null), n, new byte[] { 1, 0, 1 }, null, 0);
            Assert.Equal(Hex("BF A0 02 81 87 7F 49 81 83 81 81 80 C1"), key.SDOUpdate(1, 0x81).Take(13).ToArray());
        }

        // NIST SP 800-38B, AES-128, example 2: K = 2b7e1516..., M = 6bc1bee2... (CMAC(M) = 070a16b4...).
        // RetailMacAES pads M first (ISO 9797-1 method 2, 80 00..00) and CMACs the padded blocks, so
        // the expected value is AES-CMAC(K, M || 80 00..00), computed with Python's cryptography.
        [Fact]
        public void RetailMacAES_IsCmacOfPaddedMessage()
        {
            byte[] mac = Crypto.RetailMacAES(Hex("6bc1bee22e409f96e93d7e117393172a"), Hex("2b7e151628aed2a6abf7158809cf4f3c"));
            Assert.Equal(Hex("51bd5f5e26de9fb8ea177d99a184aecd"), mac);
        }
    }
}

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// The part of a PKCS#11 CK_SLOT_INFO that callers read.
    /// </summary>
    public class SlotInfo
    {
        public char[] slotDescription;

        internal SlotInfo(string aSlotDescription)
        {
            slotDescription = aSlotDescription.ToCharArray();
        }
    }
}

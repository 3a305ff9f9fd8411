/*
 * Mobile signing contract: GetFingerPrint takes a phone number, operator and content hash, and
 * Sign returns bytes.
 */
using System;

namespace TalleZo.MobileSignature.Interfaces
{
    public interface IMobileSigner
    {
        Type FingerPritnResultType { get; }
        object GetFingerPrint(string phoneNumber, MobileSign.GsmOperator gsmOperator, string contentHashData);
        byte[] Sign(MobileSignRequestDto reqDto);
    }
}

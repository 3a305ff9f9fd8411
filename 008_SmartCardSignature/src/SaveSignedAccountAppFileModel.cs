/*
 * Holds one customer's identifier as a settable Guid, its only member.
 */
using System;
namespace SmartCardSignature
{
    public class SaveSignedAccountAppFileModel
    {
        public Guid CustomerId { get; set; }
    }
}

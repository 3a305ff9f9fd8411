/*
 * Plain exception type whose message is always supplied by the caller.
 */
using System;

namespace TalleZo
{
    public class SmartCardLoginException : Exception
    {
        public SmartCardLoginException(string message) : base(message) { }
    }
}

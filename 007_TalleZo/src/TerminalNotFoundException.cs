/*
 * Exception for a missing terminal, with a default message when none is given.
 */
using System;

namespace TalleZo
{
    public class TerminalNotFoundException : Exception
    {
        public TerminalNotFoundException(string message = "Terminal bulunamadı.") : base(message) { }
    } 
}

/*
 * Card reader entry; Name picks the slot and TotalCount seeds SmartCardManager's slot count.
 */
using System;

namespace ZenleNo.Model
{
    public class Terminals
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public int TotalCount { get; set; }
    }
}

/*
 * Holds two static read-only settings: a flag to work only with qualified certificates and a smart
 * card PIN.
 */
using System.IO.Ports;
using System.Windows.Forms;
using GarviRen.EImza.SignLib;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.common;


namespace SignLib
{
    class Constants
    {
        public static readonly bool WORK_ONLY_WITH_QUALIFIED_CERTS = true;
        public static readonly string SMART_CARD_PIN = "YOUR_SMART_CARD_PIN";
    }
}

using System;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.tools
{
    public static class ETransIdManager
    {

        public static String GetNewTransId()
        {
            DateTime date = DateTime.Now;

            int year = date.Year;
            int month = date.Month;
            int day = date.Day;
            int hour = date.Hour;
            int minute = date.Minute;
            int second = date.Second;

            // Fields are appended in local time without zero padding, in the order day, month,
            // year, hour, minute, second. For example, hour 9 and minute 7 add "97". Resolution is
            // one second.
            return ao.ap.aJ() + day + month + year + hour + minute + second;
        }
    }
}

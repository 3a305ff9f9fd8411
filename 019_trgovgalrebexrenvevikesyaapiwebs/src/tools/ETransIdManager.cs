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

            // Fields are appended in local time, zero-padded, in the order day, month, year, hour,
            // minute, second, then the milliseconds. For example, hour 9 and minute 7 add "0907".
            return ao.ap.aJ() + day.ToString("00") + month.ToString("00") + year + hour.ToString("00") + minute.ToString("00") + second.ToString("00") + date.ToString("fff");
        }
    }
}

/*
 * Converts between ASN.1 Time choices and nullable DateTime values. timeToDate reads whichever
 * UTCTime or GeneralizedTime alternative is set and returns local time, or null when nothing can
 * be read. DateTimeToTimeFor3280 picks UTCTime for years 1950 to 2049 in UTC and GeneralizedTime
 * otherwise.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.util
{
	public class UtilTime
	{
		public static Nullable<DateTime> timeToDate(Time aTime)
		{
			if (aTime == null || aTime.GetElement() == null)
			{
				return null;
			}
			// The Time object is locked while its element is read and converted.
			lock (aTime)
			{
				try
				{
					Asn1Time time = null;
					switch (aTime.ChoiceID)
					{
						case (Time._UTCTIME):
							time = (Asn1UTCTime)aTime.GetElement();
							int year = time.Year;
							// A UTC time whose year ends in 50 or higher is moved back a century;
							// for example, 2075 becomes 1975.
							if (year % 100 >= 50)
							{
								year -= 100;
							}
							// The kind follows the decoded UTC flag, and ToLocalTime then shifts a
							// UTC value to the local zone.
							return new DateTime(year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.UTC ? DateTimeKind.Utc : DateTimeKind.Local).ToLocalTime();
						case (Time._GENERALTIME):
							time = (Asn1GeneralizedTime)aTime.GetElement();
							return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.UTC ? DateTimeKind.Utc : DateTimeKind.Local).ToLocalTime();
						default:
							return null;
					}
				}
				catch (Asn1Exception e)
				{
					Console.WriteLine(e);
					return null;
				}
			}
		}

		public static Time DateTimeToTimeFor3280(Nullable<DateTime> aaCal)
		{
			Time time = new Time();
			// A null argument throws here, because Value is read without a check.
			DateTime value = aaCal.Value;
			value = value.ToUniversalTime();
			// The range check uses the UTC year, so a local time near a year boundary can fall on
			// the other side of the limit.
			if (value.Year < 1950 || value.Year > 2049)
			{
				Asn1GeneralizedTime t = new Asn1GeneralizedTime();
				try
				{
					t.SetTime(aaCal.Value);
					// Sets the fraction to "0" on the generalized form; the UTCTime branch does
					// not set one.
					t.Fraction = "0";
				}
				catch (Asn1Exception e1)
				{
					throw new ESYARuntimeException("Internal Error", e1);
				}
				time.Set_generalTime(t);
			}
			else
			{
				Asn1UTCTime t = new Asn1UTCTime();
				try
				{
					t.SetTime(aaCal.Value);
				}
				catch (Asn1Exception e1)
				{
					throw new ESYARuntimeException("Internal Error", e1);
				}
				time.Set_utcTime(t);
			}
			return time;
		}
	}
}

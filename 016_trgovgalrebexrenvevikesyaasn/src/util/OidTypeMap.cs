/*
 * Maps object identifiers to .NET types using two parallel lists that share an index. Register
 * appends a pair, and Find scans linearly for the first OID that compares equal, returning null
 * when none matches.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.util
{
	internal class OidTypeMap
	{
		public OidTypeMap()
		{
		}
		public void Register(Asn1ObjectIdentifier oid, Type type)
		{
			oids.Add(oid);
			types.Add(type);
		}
		/// <summary>
		/// With duplicate registrations the earliest one wins, because the scan stops at the first
		/// match.
		/// </summary>
		public Type Find(Asn1ObjectIdentifier oid)
		{
			for (int i = 0; i < oids.Count; i++)
			{
				if (((Asn1ObjectIdentifier)(oids[i])).Equals(oid))
				{
					return (Type)(types[i]);
				}
			}
			return null;
		}

		private ArrayList oids = new ArrayList();
		private ArrayList types = new ArrayList();
	}
}

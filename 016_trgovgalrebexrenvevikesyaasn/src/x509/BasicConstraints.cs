/*
 * Holds a cA flag and an optional non-negative path length limit, and converts them to and from a
 * BER SEQUENCE. Init sets cA to false rather than null, so a decoded sequence without a BOOLEAN
 * still reports false. Encode leaves cA out when it equals false, and Decode turns that back into
 * the same default. A negative path length is rejected in both directions.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class BasicConstraints:Asn1Type
	{
		static BasicConstraints() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ImplicitValues._rtkey);
		}
	
		/// <summary>
		/// Starts as false through Init; null arises only when passed to the constructor that takes
		/// objects.
		/// </summary>
		public Asn1Boolean cA;
		public Asn1Integer pathLenConstraint;


		
		public BasicConstraints()
		{
			this.Init();
		}
		
		public BasicConstraints(Asn1Boolean cA_, Asn1Integer pathLenConstraint_)
		{
			this.cA = cA_;
			this.pathLenConstraint = pathLenConstraint_;
		}
		
		/// <summary>
		/// Always creates a path length, so this form cannot express an absent limit; to leave it
		/// out, pass null through the other constructor.
		/// </summary>
		public BasicConstraints(bool cA_, long pathLenConstraint_)
		{
			this.cA = new Asn1Boolean(cA_);
			this.pathLenConstraint = new Asn1Integer(pathLenConstraint_);
		}
		
		
		public void  Init()
		{
			this.cA = new Asn1Boolean(false);
			this.pathLenConstraint = null;
		}
		
		public override bool Equals(System.Object obj)
		{
			if (this == obj)
				return true;
			if (!(obj is BasicConstraints))
				return false;
			BasicConstraints other = (BasicConstraints) obj;
			
			if (this.cA == null)
			{
				if (other.cA != null)
					return false;
			}
			else if (!((Asn1Type) this.cA).Equals((Asn1Type) other.cA))
				return false;
			
			if (this.pathLenConstraint == null)
			{
				if (other.pathLenConstraint != null)
					return false;
			}
			else if (!((Asn1Type) this.pathLenConstraint).Equals((Asn1Type) other.pathLenConstraint))
				return false;
			return true;
		}
		
		public override int GetHashCode()
		{
			int result = 1;
			if (this.cA != null)
				result = 31 * result + this.cA.GetHashCode();
			if (this.pathLenConstraint != null)
				result = 31 * result + this.pathLenConstraint.GetHashCode();
			return result;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			IntHolder lenHolder;
			int encodingLength = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			this.Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, encodingLength);
			lenHolder = new IntHolder();
			// Universal tag 1 is BOOLEAN and tag 2 is INTEGER. Both are optional, so each is
			// decoded only when its tag comes next.
			if (context.MatchElemTag(0, 0, 1, lenHolder, false))
			{
				this.cA = new Asn1Boolean();
				((Asn1Type) this.cA).Decode(buffer, true, lenHolder.mValue);
			}
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				this.pathLenConstraint = new Asn1Integer();
				((Asn1Type) this.pathLenConstraint).Decode(buffer, true, lenHolder.mValue);
				// Values below zero break the INTEGER(0..MAX) range; for example, -1 throws while
				// 0 is accepted.
				if(this.pathLenConstraint.mValue < 0)
					throw new Asn1ConsVioException("BasicConstraints.pathLenConstraint INTEGER(0.." + Asn1Integer.MAX + ")", this.pathLenConstraint.mValue);
			}
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedByteCount = 0;
			int encodedLength;

			// The path length is encoded first because output is built from the end, which places
			// it after cA.
			if (this.pathLenConstraint != null)
			{
				if(this.pathLenConstraint.mValue < 0)
					throw new Asn1ConsVioException("BasicConstraints.pathLenConstraint INTEGER(0.." + Asn1Integer.MAX + ")", this.pathLenConstraint.mValue);
				encodedLength = ((Asn1Type) this.pathLenConstraint).Encode(buffer, true);
				encodedByteCount += encodedLength;
			}
			// Skipped when cA equals false, so a default instance with no path length encodes as a
			// SEQUENCE with no content. cA must be non-null here.
			if (!this.cA.Equals(false))
			{
				encodedLength = ((Asn1Type) this.cA).Encode(buffer, true);
				encodedByteCount += encodedLength;
			}
			if (explicitTagging)
			{
				encodedByteCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedByteCount);
			}
			return encodedByteCount;
		}
		
		
		public override void  Print(TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {" );
			if (this.cA != null)
			{
				((Asn1Type) this.cA).Print(_out, "cA", _level + 1);
			}
			if (this.pathLenConstraint != null)
			{
				((Asn1Type) this.pathLenConstraint).Print(_out, "pathLenConstraint", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}

using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	/// <summary>
	/// ENUMERATED trust level of a root certificate in the depo, carried under implicit [10].
	/// The list of its values is not in the repository, so every value is accepted and printed as a
	/// number.
	/// </summary>
	public class KOKGuvenSeviyesi : Asn1Enumerated
	{
		static KOKGuvenSeviyesi()
		{
			SetKey2(_depoValues._rtkey);
		}

		protected KOKGuvenSeviyesi(int value_)
			: base(value_)
		{
		}

		public static KOKGuvenSeviyesi ValueOf(int _value)
		{
			return new KOKGuvenSeviyesi(_value);
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + mValue.ToString());
		}
	}
}

using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	/// <summary>
	/// ENUMERATED type of a root certificate in the depo, carried under implicit [9].
	/// The list of its values is not in the repository, so every value is accepted and printed as a
	/// number.
	/// </summary>
	public class KokSertifikaTipi : Asn1Enumerated
	{
		static KokSertifikaTipi()
		{
			SetKey2(_depoValues._rtkey);
		}

		protected KokSertifikaTipi(int value_)
			: base(value_)
		{
		}

		public static KokSertifikaTipi ValueOf(int _value)
		{
			return new KokSertifikaTipi(_value);
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + mValue.ToString());
		}
	}
}

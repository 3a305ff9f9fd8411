/*
 * Holds a SEQUENCE OF QCStatement and converts it to and from BER the same way as the GeneralName
 * list, but with no lower size limit: empty content decodes to a zero-length array, and an empty
 * array encodes as a SEQUENCE of length 0.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class QCStatements:Asn1Type
	{
		public QCStatement[] elements;
		public QCStatements()
		{
			elements = null;
		}
		public QCStatements(int numRecords)
		{
			elements = new QCStatement[numRecords];
		}
		public QCStatements(QCStatement[] elements_)
		{
			elements = elements_;
		}
		public int getLength()
		{
			return this.elements.Length;
		}

		static QCStatements()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implicitLength2 = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, implicitLength2);
			int count = 0;
			// Each QCStatement reads its own SEQUENCE header; the loop stops once the bytes
			// consumed reach the content length fixed when the context was built.
			while (!asn1BerDecodeContext.Expired())
			{
				QCStatement qCStatement = new QCStatement();
				qCStatement.Decode(buffer, true, count);
				arrayList.Add(qCStatement);
			}
			this.elements = new QCStatement[arrayList.Count];
			object[] array = this.elements;
			Asn1Util.ToArray(arrayList, array);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Reverse order because the buffer fills backwards; num totals the element bytes and
			// becomes the header length when explicitTagging is set.
			for (int i = this.elements.Length - 1; i >= 0; i--)
			{
				int num2 = this.elements[i].Encode(buffer, true);
				num += num2;
			}
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			}
			return num;
		}

		public override void Print(TextWriter textWriter_out, string text_varName, int _level)
		{
			// Elements print at the caller's level, each named from text_varName and its index; a
			// null array prints nothing.
			if (this.elements != null)
			{
				for (int i = 0; i < this.elements.Length; i++)
				{
                    string varName = text_varName + ja.jd.I() + i.ToString() + ja.jd.i();
					this.elements[i].Print(textWriter_out, varName, _level);
				}
			}
		}
	}
}

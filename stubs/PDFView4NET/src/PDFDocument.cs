// Stands in for O2S.Components.PDFView4NET.PDFDocument (commercial PDF viewer library, not served): only the
// members 015_DrasaRex calls — load from FilePath, Pages[i].Annotations, Save, Close, Dispose — handing on to
// iTextSharp.LGPLv2.Core (PdfReader/PdfStamper).
using System;
using System.IO;
using iTextSharp.text.pdf;

namespace O2S.Components.PDFView4NET
{
    public class PDFDocument : IDisposable
    {
        private PdfReader mReader;
        private string mFilePath;

        /// <summary>The library's licence serial; the stand-in has no licence and keeps it only.</summary>
        public string SerialNumber { get; set; }

        public PDFPageCollection Pages { get; private set; }

        /// <summary>Setting it loads the document (read into memory, so the file may be replaced later).</summary>
        public string FilePath
        {
            get { return mFilePath; }
            set
            {
                mReader?.Close();
                mFilePath = value;
                mReader = new PdfReader(File.ReadAllBytes(value));
                Pages = new PDFPageCollection(mReader);
            }
        }

        /// <summary>Writes the document with its changed annotations to the file.</summary>
        public void Save(string aFileName)
        {
            using (FileStream output = new FileStream(aFileName, FileMode.Create, FileAccess.Write))
            {
                PdfStamper stamper = new PdfStamper(mReader, output);
                stamper.Close();
            }
        }

        public void Close()
        {
            mReader?.Close();
            mReader = null;
            Pages = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}

/*
 * Builds Turkish-language application forms as PDF byte arrays with iTextSharp, one static
 * CreatePdf overload per form type: e-invoice, integration definition, e-ledger, cash register
 * (ÖKC) and e-archive portal. Every overload follows the same path: it sets the shared static
 * fonts, attaches a PdfWriter to a MemoryStream, opens a Document, and adds paragraphs,
 * label/value tables and numbered lists. It then closes the document and returns the stream's
 * bytes. The font fields are static and shared by all calls, and each overload reassigns the ones
 * it uses before building. AddEmptyLine, NowShort, Now, FormatDate and TimeShort supply spacing
 * and date text.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using WebSocketSigner.Basvuru;

namespace WebSocketSigner
{
    /// <summary>
    /// Every CreatePdf overload and helper is static, so callers never need an instance; the public
    /// constructor does nothing.
    /// </summary>
    public class PDFUtil
    {
        public PDFUtil()
        {
        }

        private Font smallBold = new Font(2, 12f, 1);
        /// <summary>
        /// Static base font shared by all overloads and recreated at the start of each one.
        /// Helvetica is paired with code page 1254 (Windows Turkish) so that letters such as ş, ğ
        /// and İ map to glyphs. The false argument leaves the font program out of the file, which
        /// works because Helvetica is one of the standard PDF base fonts.
        /// </summary>
        private static BaseFont STF_Helvetica_Turkish;
        /// <summary>
        /// fontNormal and fontBold are static and are overwritten by every overload before use. The
        /// e-invoice, integration, cash register and e-archive forms use size 12, while the
        /// e-ledger form uses 10 and 11, so their values always reflect the most recent call.
        /// </summary>
        private static Font fontNormal ;
        private static Font fontBold;
        /// <summary>
        /// Only the e-ledger overload assigns this 9-point font, and only that overload reads it,
        /// for its justified request and commitment text.
        /// </summary>
        private static Font fontSmaller;
        /// <summary>
        /// Light grey fill (204 on each RGB channel) for section header cells in the integration,
        /// e-ledger, cash register and e-archive forms; the e-invoice form's header cells are left
        /// unfilled.
        /// </summary>
        static iTextSharp.text.BaseColor cellHeadarBackgroundColor = new iTextSharp.text.BaseColor(204, 204, 204);
        /// <summary>
        /// Elektronik Fatura Başvuru İşlemleri için Pdf 
        /// Hazırlar.
        /// </summary>
        /// <param name="form"></param> Form
        /// <param name="fileName"></param> Dosya İsmi
        /// <returns></returns> Pdf Dosyası
        public static byte[] CreatePdf(EFaturaBasvuruFormIstek form, String fileName)
        {
            // Picks the layout for the whole form: a non-null, non-empty Vkn gives the company
            // layout, anything else gives the individual layout. For example, Vkn "" with Tckn
            // filled prints the TC ID and name rows and skips the chamber and certificate
            // sections.
            bool isVkn = form.Vkn != null && !form.Vkn.Equals("");

            // The shared base font and the two fonts are rebuilt on every call, so this overload
            // does not depend on which form was built before it.
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);

            fontNormal = new Font(STF_Helvetica_Turkish, 12, Font.NORMAL);
            fontBold = new Font(STF_Helvetica_Turkish, 12, Font.BOLD);

            // A Document built with no arguments uses iTextSharp's default A4 page with 36-point
            // margins.
            Document document = new Document();
            MemoryStream memoryStream = new MemoryStream();
            // The writer registers itself with the document and writes into memoryStream. It must
            // be attached before Open, or the content would never reach the stream. The returned
            // writer is not kept because the document drives it from here on.
            PdfWriter.GetInstance(document, memoryStream);

            document.Open();
            // All four metadata entries get the same institution name.
            document.AddTitle("Gelir İdaresi Başkanlığı");
            document.AddSubject("Gelir İdaresi Başkanlığı");
            document.AddAuthor("Gelir İdaresi Başkanlığı");
            document.AddCreator("Gelir İdaresi Başkanlığı");
            // Container that collects the header lines, the table and the lead-in sentence. It is
            // handed to the document once, further down, and everything after that point is added
            // directly to the document.
            Paragraph paragraph = new Paragraph();

            // NowShort gives today's local date; its separators follow the current culture, as
            // explained at NowShort.
            Paragraph elm1 = new Paragraph("Tarih : " + PDFUtil.NowShort(), fontNormal);
            elm1.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm1);
            // fileName is only printed here as the form's number ("Sayı") line; no file is read or
            // written with it.
            Paragraph elm2 = new Paragraph("Sayı : " + fileName, fontNormal);
            elm2.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm2);


            // One line containing a single space, which gives one blank line of vertical space.
            PDFUtil.AddEmptyLine(paragraph, 1);

            Paragraph headerElm = new Paragraph("e-Fatura Uygulaması Başvuru Formu ve Taahhütnamesi", fontBold);
            headerElm.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(headerElm);
            Paragraph paragraph3 = new Paragraph("Gelir İdaresi Başkanlığı", fontNormal);
            paragraph3.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph3);
            Paragraph paragraph4 = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontNormal);
            paragraph4.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph4);
            PDFUtil.AddEmptyLine(paragraph, 1);



            Paragraph paragraph5 = new Paragraph("e-Fatura Uygulamasından yararlanmak istiyorum. Talebimin değerlendirilmesi ve gerekli işlemlerin yapılarak kullanıcı hesabımın oluşturulması hususunda gereğini arz ederim. ", fontNormal);

            paragraph.Add(paragraph5);
            PDFUtil.AddEmptyLine(paragraph, 1);

            // Relative widths 1:2 give the label column one third and the value column two thirds
            // of a table that fills 90% of the text width. Cells fill rows left to right, so the
            // AddCell calls below must come in label/value pairs; one unpaired cell would shift
            // every later label into the value column.
            PdfPTable innerTable = new PdfPTable(new float[] { 1.0f, 2.0f });
            innerTable.WidthPercentage = 90;
            innerTable.HorizontalAlignment = Element.ALIGN_LEFT;
            // The header cell spans both columns and so fills a whole row without breaking the
            // pairing; unlike the later forms it has no grey fill.
            PdfPCell headerCell = new PdfPCell(new Paragraph("Mükellef Kimlik/Adres Bilgileri ", fontBold));
            headerCell.Colspan = 2;
            innerTable.AddCell(headerCell);
            // Only codes 0, 1, 2, 3, 55 and 56 print an application type row; any other value adds
            // nothing, which keeps the label/value pairing intact.
            switch (form.BasvuruTipi)
            {
                case 0:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    innerTable.AddCell(new Paragraph("BRIREDOR Portal", fontNormal));
                    break;
                case 1:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    innerTable.AddCell(new Paragraph("Entegrasyon", fontNormal));
                    break;
                case 2:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    innerTable.AddCell(new Paragraph("Özel Entegratör", fontNormal));
                    break;
                case 3:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    innerTable.AddCell(new Paragraph("Portal - Sadece İrsaliye", fontNormal));
                    break;
                case 55:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    // The year is computed from the local clock at generation time: code 55 shows
                    // the following year, so if the current year is Y the cell ends in Y+1. Code
                    // 56 uses the current year itself.
                    innerTable.AddCell(new Paragraph("Portal 01.01." + (System.DateTime.Now.Year + 1).ToString(), fontNormal));
                    break;
                case 56:
                    innerTable.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
                    innerTable.AddCell(new Paragraph("Portal 01.07." + System.DateTime.Now.Year.ToString(), fontNormal));
                    break;
            }
            // The company branch adds six rows: tax ID, title, trade registry number and office,
            // legal seat and founding date. The individual branch adds two: TC ID and full name.
            if (isVkn)
            {
                innerTable.AddCell(new Paragraph("Vergi Kimlik Numarası :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Vkn, fontNormal));
                innerTable.AddCell(new Paragraph("Unvanı :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Unvan, fontNormal));
                innerTable.AddCell(new Paragraph("Ticaret Sicil No :", fontNormal));
                innerTable.AddCell(new Paragraph(form.TicaretSicilNo, fontNormal));
                innerTable.AddCell(new Paragraph("Ticaret Sicil Memurluğu :", fontNormal));
                innerTable.AddCell(new Paragraph(form.TicaretSicilMemurlugu, fontNormal));
                innerTable.AddCell(new Paragraph("Kanuni Merkezi :", fontNormal));
                innerTable.AddCell(new Paragraph(form.KanuniMerkezi, fontNormal));
                innerTable.AddCell(new Paragraph("Kuruluş Tarihi :", fontNormal));
                innerTable.AddCell(new Paragraph(form.KurulusTarihi, fontNormal));

            }
            else
            {
                innerTable.AddCell(new Paragraph("T.C. Kimlik Numarası :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Tckn, fontNormal));
                innerTable.AddCell(new Paragraph("Ad Soyad :", fontNormal));
                // C# concatenation treats a null part as empty, so missing name parts give partial
                // text rather than an error; if both are null the cell holds a single space.
                innerTable.AddCell(new Paragraph(form.Ad + " " + form.Soyad, fontNormal));
            }

            // The address row is printed for both layouts, between the identity rows and the
            // company-only chamber rows.
            innerTable.AddCell(new Paragraph("Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Adres, fontNormal));
            // The chamber name and chamber registry rows appear only for companies.
            if (isVkn)
            {
                innerTable.AddCell(new Paragraph("Bağlı Bulunduğu Oda :", fontNormal));
                innerTable.AddCell(new Paragraph(form.BagliBulunduguOda, fontNormal));
                innerTable.AddCell(new Paragraph("Oda Sicil No :", fontNormal));
                innerTable.AddCell(new Paragraph(form.OdaSicilNo, fontNormal));
            }
            innerTable.AddCell(new Paragraph("Telefon Numarası :", fontNormal));
            innerTable.AddCell(new Paragraph(form.TelNo, fontNormal));

            // The fax row is left out entirely when Fax is null or empty, so the table has no
            // blank row for it; the website row below follows the same rule.
            if (form.Fax != null && !form.Fax.Equals(""))
            {
                innerTable.AddCell(new Paragraph("Fax Numarası :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Fax, fontNormal));

            }
            innerTable.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.EPosta, fontNormal));

            if (form.WebSitesi != null && !form.WebSitesi.Equals(""))
            {
                innerTable.AddCell(new Paragraph("Web Sitesi :", fontNormal));
                innerTable.AddCell(new Paragraph(form.WebSitesi, fontNormal));

            }
            // The certificate-responsible section uses the same isVkn test, so individuals never
            // get it. A bold sub-header spanning both columns opens it, followed by four
            // label/value rows.
            if (isVkn)
            {
                PdfPCell sorumluSertifikaCell = new PdfPCell(new Paragraph("Sertifika Sorumlusunun", fontBold));
                sorumluSertifikaCell.Colspan = 2;
                innerTable.AddCell(sorumluSertifikaCell);
                innerTable.AddCell(new Paragraph("T.C. Kimlik Numarası :", fontNormal));
                innerTable.AddCell(new Paragraph(form.SorumluTckn, fontNormal));
                innerTable.AddCell(new Paragraph("Adı Soyadı :", fontNormal));
                innerTable.AddCell(new Paragraph(form.SorumluAd + " " + form.SorumluSoyad, fontNormal));

                innerTable.AddCell(new Paragraph("Cep Telefonu :", fontNormal));
                innerTable.AddCell(new Paragraph(form.SorumluCepTel, fontNormal));
                innerTable.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
                innerTable.AddCell(new Paragraph(form.SorumluEPosta, fontNormal));
            }
            // The table is nested inside the container paragraph, followed by a blank line and the
            // sentence that introduces the numbered commitments.
            paragraph.Add(innerTable);
            PDFUtil.AddEmptyLine(paragraph, 1);
            paragraph.Add(new Paragraph("Tarafıma e-Fatura Uygulamasından yararlanma izninin verilmesi halinde;", fontNormal));
            // The container goes into the document here, before the list. The numbered list and
            // the closing phrase are then added as separate document elements, and their order on
            // the page follows the order of these Add calls.
            document.Add(paragraph);

            // List(true) makes an ordered list, so the five commitments are printed numbered 1 to
            // 5.
            iTextSharp.text.List olist = new iTextSharp.text.List(true);
            olist.Add(new ListItem("Başkanlık tarafından e-Fatura Uygulaması ile ilgili yayımlanan genel tebliğ ve diğer ilgili düzenlemelerle getirilecek usul ve esasların tümüne uyacağımı, e-Fatura Uygulamasının, Mali Mühür ve Nitelikli Elektronik Sertifikanın kullanımı ile ilgili her türlü sorumluluğu kabul ettiğimi,", fontNormal));
            olist.Add(new ListItem("Kullanıcı hesabımın yetkisiz ve ilgisiz kişilerce kullanımına izin vermeyeceğimi ve kullanıcı hesabı ile ilgili bilgilerimi kimseye devretmeyeceğimi, kiralamayacağımı, satmayacağımı ve maddi-gayrimaddi herhangi bir menfaate konu etmeyeceğimi, kullanıcı hesabım ile başkaları tarafından işlem yapıldığını öğrendiğim anda durumu Gelir İdaresi Başkanlığına bildireceğimi,", fontNormal));
            olist.Add(new ListItem("e-Fatura Uygulamasını başka amaçlarla kullanmayacağımı, belirlenen kurallar dışında e-fatura göndermeyeceğimi ve almayacağımı, aksi durumda doğacak her türlü sorumluluğun tarafıma ait olduğunu,", fontNormal));
            olist.Add(new ListItem("Kullanıcı hesabıma ulaştırılan fatura ile diğer tüm bilgi ve belgelerin, hesabıma ulaştırıldığı andan itibaren kurumumun bilgisi/bilgim dahiline girdiğini,", fontNormal));
            olist.Add(new ListItem("Gerek e-Fatura Uygulaması gerekse yapılacak diğer düzenlemeler çerçevesinde kullanıcı hesabım aracılığı ile yapılan tüm işlemlerin tespit ve tevsikinde Gelir İdaresi Başkanlığına ait kayıtların esas alınacağını,", fontNormal));

            document.Add(olist);

            // A fresh paragraph holds the phrase that finishes the sentence started before the
            // list, so it appears after the last numbered item.
            paragraph = new Paragraph();
            paragraph.Add(new Paragraph("kabul ve taahhüt ediyorum.", fontNormal));
            document.Add(paragraph);

            // Closing the document writes the PDF trailer and completes the output; ToArray must
            // come after this or the bytes would be an incomplete PDF. MemoryStream.ToArray still
            // returns the buffered contents after the stream has been closed.
            document.Close();
            memoryStream.Close();

            return memoryStream.ToArray();
        }


        /// <summary>
        /// Builds the integration definition form. It has no number line, puts a right-aligned date
        /// built by FormatDate(Now()) at the top, uses grey section headers and two tables, and
        /// wraps every failure in a plain Exception.
        /// </summary>
        public static byte[] CreatePdf(EntegrasyonBasvuru basvuru, String fileName)
        {

            // Any exception raised inside, including a NullReferenceException from a missing
            // field, is rethrown as a new Exception whose text is a Turkish prefix followed by the
            // original Message; only the message text is carried over.
            try
            {

                STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);

                fontNormal = new Font(STF_Helvetica_Turkish, 12, Font.NORMAL);
                fontBold = new Font(STF_Helvetica_Turkish, 12, Font.BOLD);

                Document document = new Document();
                MemoryStream memoryStream = new MemoryStream();
                PdfWriter.GetInstance(document, memoryStream);

                document.Open();
                document.AddTitle("Gelir İdaresi Başkanlığı");
                document.AddSubject("Gelir İdaresi Başkanlığı");
                document.AddAuthor("Gelir İdaresi Başkanlığı");
                document.AddCreator("Gelir İdaresi Başkanlığı");
                Paragraph paragraph = new Paragraph();

                Paragraph elm1 = new Paragraph(FormatDate(PDFUtil.Now()));
                elm1.Alignment = Element.ALIGN_RIGHT;
                paragraph.Add(elm1);


                // The label defaults to the development environment name and changes only for an
                // exact, case-sensitive match: "PROD" gives the live label and "TEST" gives the
                // test label, while "prod" stays on the default. A null System throws inside the
                // try and leaves through the generic catch.
                string sistem = "GELİŞTİRME";
                if (basvuru.System.Equals("PROD"))
                {
                    sistem = "CANLI";
                }
                else if (basvuru.System.Equals("TEST"))
                {
                    sistem = "TEST";
                }

                Paragraph headerElm = new Paragraph("E-Fatura Entegrasyon " + sistem + " Tanım Formu", fontBold);
                headerElm.Alignment = Element.ALIGN_CENTER;
                paragraph.Add(headerElm);

                PDFUtil.AddEmptyLine(paragraph, 1);

                // This table spans the full text width (100%) with the same 1:2 label/value split
                // used in the other forms.
                PdfPTable innerTable = new PdfPTable(new float[] { 1.0f, 2.0f });
                innerTable.WidthPercentage = 100;
                innerTable.HorizontalAlignment = Element.ALIGN_LEFT;

                PdfPCell headerCell = new PdfPCell(new Paragraph("MüKELLEF BİLGİLERİ", fontBold));
                headerCell.Colspan = 2;
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                innerTable.AddCell(headerCell);

                innerTable.AddCell(new Paragraph("UNVANI :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.Unvan, fontNormal));
                innerTable.AddCell(new Paragraph("VKN :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.Vkn, fontNormal));

                // A new header cell object is created for each section, with the same grey fill
                // and a span of two columns, so each section starts on a full row.
                headerCell = new PdfPCell(new Paragraph("GÖNDERİCİ BİRİM BİLGİLERİ", fontBold));
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                headerCell.Colspan = 2;
                innerTable.AddCell(headerCell);
                innerTable.AddCell(new Paragraph("Web Servis Uç Noktası :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.Gbws, fontNormal));
                innerTable.AddCell(new Paragraph("Sunucu IP Adresi :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.GbSunucuIp, fontNormal));
                innerTable.AddCell(new Paragraph("İstemci IP Adresi :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.GbIstemciIp, fontNormal));



                headerCell = new PdfPCell(new Paragraph("POSTA KUTUSU BİLGİLERİ", fontBold));
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                headerCell.Colspan = 2;
                innerTable.AddCell(headerCell);
                innerTable.AddCell(new Paragraph("Web Servis Uç Noktası :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.PkWs, fontNormal));
                innerTable.AddCell(new Paragraph("Sunucu IP Adresi :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.PkSunucuIp, fontNormal));
                innerTable.AddCell(new Paragraph("İstemci IP Adresi :", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.PkIstemciIp, fontNormal));
                // The first table is closed off into the paragraph before the second is built; the
                // two tables stack directly with no blank line between them.
                paragraph.Add(innerTable);

                // Three equal columns for name, e-mail and phone. The header spans all three, and
                // the next three AddCall calls form a bold column-title row.
                innerTable = new PdfPTable(new float[] { 1.0f, 1.0f, 1.0f });
                innerTable.WidthPercentage = 100;
                innerTable.HorizontalAlignment = Element.ALIGN_LEFT;
                headerCell = new PdfPCell(new Paragraph("SİSTEM SORUMLULARI VE UYGULAMA GELİŞTİRİCİLERE AİT BİLGİLERİ", fontBold));
                headerCell.Colspan = 3;
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                innerTable.AddCell(headerCell);
                innerTable.AddCell(new Paragraph("Adı ve Soyadı:", fontBold));
                innerTable.AddCell(new Paragraph("e-Posta Adresi:", fontBold));
                innerTable.AddCell(new Paragraph("Telefon No :", fontBold));


                // Each person adds exactly three cells, so every row is complete. An empty list
                // leaves only the section header and title rows. getKisiList() is called again for
                // each cell, so every cell reads the list as it is at that moment.
                for (int i = 0; i < basvuru.getKisiList().Count; i++)
                {
                    innerTable.AddCell(new Paragraph(basvuru.getKisiList()[i].Ad + " " + basvuru.getKisiList()[i].Soyad, fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.getKisiList()[i].Eposta, fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.getKisiList()[i].Telefon, fontNormal));
                }



                paragraph.Add(innerTable);
                PDFUtil.AddEmptyLine(paragraph, 1);
                // Bold closing line stating that the document was created and signed
                // electronically.
                Paragraph spc1 = new Paragraph("Bu belge elektronik ortamda oluşturulup, imzalanmıştır. ", fontBold);
                spc1.Alignment = Element.ALIGN_LEFT;
                paragraph.Add(spc1);

                // Everything, including both tables, goes to the document in a single Add call.
                document.Add(paragraph);

                document.Close();
                memoryStream.Close();

                return memoryStream.ToArray();

            }
            catch (iTextSharp.text.DocumentException dex)
            {
                throw new Exception("Pdf oluşturulurken bir hata oluştu. " + dex.Message);
            }
            catch (IOException ioex)
            {
                throw new Exception("Input output işlemleri sırasında bir hata oluştu." + ioex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Bir hata oluştu. " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the e-ledger application form. It has no date or number line and uses smaller
        /// fonts. The commitment list is nested inside the single container paragraph, so the whole
        /// form is added to the document in one call.
        /// </summary>
        public static byte[] CreatePdf(EDefterBasvuru basvuru, String fileName)
        {

            try
            {

                STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);

                // This form uses 10-point normal, 11-point bold and 9-point text, the only
                // overload that sets fontSmaller.
                fontNormal = new Font(STF_Helvetica_Turkish, 10, Font.NORMAL);
                fontBold = new Font(STF_Helvetica_Turkish, 11, Font.BOLD);
                fontSmaller = new Font(STF_Helvetica_Turkish, 9, Font.NORMAL);
                // Both columns follow the 1:2 label/value ratio, the same as the other forms' main
                // tables.
                var widths = new float[] { 1.0f, 2.0f };
                Document document = new Document();
                MemoryStream memoryStream = new MemoryStream();
                PdfWriter.GetInstance(document, memoryStream);

                document.Open();
                document.AddTitle("Gelir İdaresi Başkanlığı");
                document.AddSubject("Gelir İdaresi Başkanlığı");
                document.AddAuthor("Gelir İdaresi Başkanlığı");
                document.AddCreator("Gelir İdaresi Başkanlığı");
                Paragraph paragraph = new Paragraph();

                Paragraph headerElm = new Paragraph("E-DEFTER UYGULAMASI BAŞVURU FORMU VE TAAHHüTNAMESİ", fontBold);
                headerElm.Alignment = Element.ALIGN_CENTER;
                paragraph.Add(headerElm);

                headerElm = new Paragraph("Gelir İdaresi Başkanlığı", fontBold);
                headerElm.Alignment = Element.ALIGN_CENTER;
                paragraph.Add(headerElm);

                headerElm = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontBold);
                headerElm.Alignment = Element.ALIGN_CENTER;
                paragraph.Add(headerElm);



                PDFUtil.AddEmptyLine(paragraph, 1);


                 // The request paragraph is justified and set in the 9-point font, and headerElm
                 // is reused here for body text.
                 headerElm = new Paragraph("Yevmiye defterim ile büyük defterimi 1 Sıra No.lu Elektronik Defter Genel Tebliği düzenlemelerine uygun biçimde e-Defter olarak tutmak istiyorum. Talebimin değerlendirilmesi ve gerekli işlemlerin yapılması hususunda gereğini arz ederim. ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;
                paragraph.Add(headerElm);

                PDFUtil.AddEmptyLine(paragraph, 1);

                PdfPTable innerTable = new PdfPTable(widths);
                innerTable.WidthPercentage = 100;
                innerTable.HorizontalAlignment = Element.ALIGN_LEFT;

                PdfPCell headerCell = new PdfPCell(new Paragraph("MüKELLEF BİLGİLERİ", fontBold));
                headerCell.Colspan = 2;
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                innerTable.AddCell(headerCell);

                // IsTuzel() chooses between a legal-entity identity block (tax ID and title) and a
                // person block (TC ID, first name, surname and e-signature validity date).
                if (basvuru.IsTuzel())
                {
                    innerTable.AddCell(new Paragraph("VKN:                              ", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.Vkn, fontNormal));
                    innerTable.AddCell(new Paragraph("Unvanı:                           ", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.Unvan, fontNormal));

                }
                else
                {
                    innerTable.AddCell(new Paragraph("TCKN:                             ", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.Tckn, fontNormal));
                    innerTable.AddCell(new Paragraph("Adı:                              ", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.Ad, fontNormal));
                    innerTable.AddCell(new Paragraph("Soyadı:                           ", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.Soyad, fontNormal));
                    // The e-signature validity row exists only in the person block.
                    innerTable.AddCell(new Paragraph("Elektronik İmza Geçerlilik Tarihi:", fontNormal));
                    innerTable.AddCell(new Paragraph(basvuru.EImzaGecerlilikTarih, fontNormal));
                }

                // The rows from here to the end of the section are printed for both entity kinds,
                // and every one is printed even when its value is empty. That includes fax and
                // website, which the e-invoice and cash register forms leave out when empty.
                innerTable.AddCell(new Paragraph("Uygulama Başlangıç Tarihi:                ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.UygulamaBaslangicTarih, fontNormal));
                innerTable.AddCell(new Paragraph("Yazılım üreticisi Adı:            ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.YazilimUreticiAd, fontNormal));
                innerTable.AddCell(new Paragraph("Yazılım Adı:               ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.YazilimAd, fontNormal));
                innerTable.AddCell(new Paragraph("Versiyon/Sürüm No:                ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.Versiyon_surum_no, fontNormal));

                innerTable.AddCell(new Paragraph("Ticaret Sicil No:                 ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.TicaretSicilNo, fontNormal));
                innerTable.AddCell(new Paragraph("Ticaret Sicil Memurluğu:          ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.TicaretSicilMemurlugu, fontNormal));
                innerTable.AddCell(new Paragraph("Kanuni Merkezi:                   ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.KanuniMerkez, fontNormal));
                innerTable.AddCell(new Paragraph("Kuruluş Tarihi:                   ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.KurulusTarih, fontNormal));
                innerTable.AddCell(new Paragraph("Adresi:                           ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.Adresi, fontNormal));
                innerTable.AddCell(new Paragraph("Bağlı Bulunduğu Oda:              ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.BagliBulunduguOda, fontNormal));
                innerTable.AddCell(new Paragraph("Oda Sicil No:                     ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.OdaSicilNo, fontNormal));
                innerTable.AddCell(new Paragraph("Telefon Numarası:                 ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.MukellefTelNo, fontNormal));
                innerTable.AddCell(new Paragraph("Fax Numarası:                     ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.FaxNo, fontNormal));
                innerTable.AddCell(new Paragraph("Elektronik Posta Adresi:          ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.MukellefEPosta, fontNormal));
                innerTable.AddCell(new Paragraph("Web Sitesi:                       ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.WebSite, fontNormal));

                // Second grey section inside the same table, holding the contact person's name,
                // phones and e-mail; because it spans two columns it does not disturb the pairing.
                headerCell = new PdfPCell(new Paragraph("İRTİBAT KURULACAK KİŞİYE AİT BİLGİLER", fontBold));
                headerCell.Colspan = 2;
                headerCell.BackgroundColor = cellHeadarBackgroundColor;
                innerTable.AddCell(headerCell);
                innerTable.AddCell(new Paragraph("Adı:                              ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.IrtibatAdi, fontNormal));
                innerTable.AddCell(new Paragraph("Soyadı:                           ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.IrtibatSoyadi, fontNormal));
                innerTable.AddCell(new Paragraph("Telefon Numarası:                 ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.IrtibatTelNo, fontNormal));
                innerTable.AddCell(new Paragraph("Cep Telefonu:                     ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.IrtibatCepNo, fontNormal));
                innerTable.AddCell(new Paragraph("Elektronik Posta Adresi:          ", fontNormal));
                innerTable.AddCell(new Paragraph(basvuru.IrtibatEPosta, fontNormal));

                paragraph.Add(innerTable);
                PDFUtil.AddEmptyLine(paragraph, 1);


                // The lead-in sentence for the commitments is justified in the small font,
                // matching the list items.
                headerElm = new Paragraph("Tarafıma e-Defter Uygulamasından yararlanma izninin verilmesi halinde;", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;
                paragraph.Add(headerElm);

                // Numbered list with no extra left indentation, so the items line up with the
                // surrounding text.
                iTextSharp.text.List olist = new iTextSharp.text.List(true);
                olist.IndentationLeft = 0;

                 // ListItem derives from Paragraph, which is why the same headerElm variable can
                 // hold it and have its alignment set to justified.
                 headerElm = new ListItem("e-Defter Uygulaması ile ilgili yayımlanan genel tebliğ ve diğer ilgili düzenlemelerle getirilecek usul ve esasların tümüne uyacağımı, e-Defter Uygulamasının kullanımı ile ilgili her türlü sorumluluğu kabul ettiğimi, ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;
              

                olist.Add(headerElm);

                 headerElm = new ListItem("e-Defter Uygulamasında oluşturulan kullanıcı hesabımın yetkisiz ve ilgisiz kişilerce kullanımına izin vermeyeceğimi ve kullanıcı hesabı ile ilgili bilgilerimi kimseye devretmeyeceğimi, kiralamayacağımı, satmayacağımı ve maddi-gayrimaddi herhangi bir menfaate konu etmeyeceğimi, kullanıcı hesabım ile başkaları tarafından işlem yapıldığını öğrendiğim anda durumu Gelir İdaresi Başkanlığına bildireceğimi, ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;


                olist.Add(headerElm);

                 headerElm = new ListItem("e-Defter oluşturma, imzalama/mühürleme, muhafaza etme işlemlerimi sadece başvuru formu ekinde bildirdiğim yazılımla yerine getireceğimi, bunlar dışında başka yazılım, program ve araçları kullanmayacağımı, bildirdiğim yazılımı/yazılımları değiştirmek istemem halinde başvurumu yenileyeceğimi, ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED; 
                olist.Add(headerElm);


                headerElm = new ListItem("e-Defter Uygulamasını başka amaçlarla kullanmayacağımı, belirlenen kurallar dışında e-Defter ve/veya e-Defter beratı göndermeyeceğimi aksi durumda doğacak her türlü sorumluluğun tarafıma ait olduğunu, ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;
                olist.Add(headerElm);

                headerElm = new ListItem("Kullanıcı hesabıma ulaştırılan defter beratı ve diğer tüm bilgi ve belgelerin, hesabıma ulaştırıldığı andan itibaren bilgim dahiline girdiğini, ", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;

                olist.Add(headerElm);

                // The final item itself ends with the acceptance phrase, so unlike the e-invoice
                // form no separate closing paragraph follows the list.
                headerElm = new ListItem("Gerek e-Defter Uygulaması gerekse yapılacak diğer düzenlemeler çerçevesinde kullanıcı hesabım aracılığı ile yapılan tüm işlemlerin tespit ve tevsikinde Gelir İdaresi Başkanlığına ait kayıtların esas alınacağını, kabul ve taahhüt ediyorum.", fontSmaller);
                headerElm.Alignment = Element.ALIGN_JUSTIFIED;
                olist.Add(headerElm);


                // The list is nested in the container paragraph rather than added to the document,
                // so it prints after the table and lead-in sentence.
                paragraph.Add(olist);

                document.Add(paragraph);

                // Close finalizes the PDF before the bytes are read; a closed MemoryStream still
                // returns its contents from ToArray.
                document.Close();
                memoryStream.Close();

                return memoryStream.ToArray();

            }
            catch (iTextSharp.text.DocumentException dex)
            {
                throw new Exception("Pdf oluşturulurken bir hata oluştu. " + dex.Message);
            }
            catch (IOException ioex)
            {
                throw new Exception("Input output işlemleri sırasında bir hata oluştu." + ioex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Bir hata oluştu. " + ex.Message);
            }
        }


        /// <summary>
        /// Adds the given number of paragraphs containing a single space, each producing one blank
        /// line in the default font height; a number of zero or less adds nothing.
        /// </summary>
        private static void AddEmptyLine(Paragraph paragraph, int number)
        {
            for (int i = 0; i < number; i++)
            {
                paragraph.Add(new Paragraph(" "));
            }
        }

        /// <summary>
        /// Today's local date as day, month and year. In a .NET custom format string, "/" is
        /// replaced by the current culture's date separator, so a culture that uses dots prints
        /// dots here.
        /// </summary>
        public static string NowShort()
        {
            DateTime now = DateTime.Now;
            return string.Format("{0:dd/MM/yyyy}", now);
        }
        /// <summary>
        /// Parses the text with DateTime.Parse under the current culture and reformats it like
        /// NowShort, dropping any time part. Unparsable text throws FormatException and null throws
        /// ArgumentNullException.
        /// </summary>
        public static string TimeShort(string date)
        {
            DateTime ovceDate = DateTime.Parse(date); ;
            return string.Format("{0:dd/MM/yyyy}", ovceDate);
        }
        /// <summary>
        /// A 14-character local timestamp with a 24-hour clock and no separators, laid out so
        /// FormatDate can cut it at fixed positions.
        /// </summary>
        public static string Now()
        {
            DateTime now = DateTime.Now;
            return string.Format("{0:yyyyMMddHHmmss}", now);
        }
        /// <summary>
        /// Reorders the first eight characters of a year-month-day string into day/month/year with
        /// literal slashes, whatever the culture; characters after the eighth are ignored. Null or
        /// empty input returns a fixed fallback string, and input shorter than eight characters
        /// makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string FormatDate(String str)
        {
            if (str == null || "".Equals(str))
            {
                return "01/03/2010";
            }

            return str.Substring(6, 2) + "/" + str.Substring(4, 2) + "/" + str.Substring(0, 4);
        }
        /// <summary>
        /// Builds the cash register (ÖKC) continuation application. It uses the same date, number
        /// and header skeleton as the e-invoice form with grey section headers, and follows the
        /// table with fixed explanatory text. There is no try/catch, so failures reach the caller
        /// unchanged.
        /// </summary>
        public static byte[] CreatePdf(OKCBasvuru form, String fileName)
        {
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);

            fontNormal = new Font(STF_Helvetica_Turkish, 12, Font.NORMAL);
            fontBold = new Font(STF_Helvetica_Turkish, 12, Font.BOLD);

            Document document = new Document();
            MemoryStream memoryStream = new MemoryStream();
            PdfWriter.GetInstance(document, memoryStream);

            document.Open();
            document.AddTitle("Gelir İdaresi Başkanlığı");
            document.AddSubject("Gelir İdaresi Başkanlığı");
            document.AddAuthor("Gelir İdaresi Başkanlığı");
            document.AddCreator("Gelir İdaresi Başkanlığı");
            Paragraph paragraph = new Paragraph();

            Paragraph elm1 = new Paragraph("Tarih : " + PDFUtil.NowShort(), fontNormal);
            elm1.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm1);
            Paragraph elm2 = new Paragraph("Sayı : " + fileName, fontNormal);
            elm2.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm2);


            PDFUtil.AddEmptyLine(paragraph, 1);

            // The long form title is bold and centered and wraps across several lines.
            Paragraph headerElm = new Paragraph("Organize Perakende Sektöründe Faaliyet Gösteren ve Belli Büyüklüğe Sahip Mükelleflerin Eski Nesil ÖKC’lerin Mali Hafızaları Doluncaya Kadar Kullanmaya Devam Edilebilmesi İçin 483 No.lu VUK GT Uyarınca  Elektronik Ortamda Yapılacak Başvuru Formu", fontBold);
            headerElm.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(headerElm);
            Paragraph paragraph3 = new Paragraph("Gelir İdaresi Başkanlığı", fontNormal);
            paragraph3.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph3);
            Paragraph paragraph4 = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontNormal);
            paragraph4.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph4);
            // Together with the next call, this leaves two blank lines before the table.
            PDFUtil.AddEmptyLine(paragraph, 1);
            PDFUtil.AddEmptyLine(paragraph, 1);


            // The same 1:2 label/value table at 90% width as the e-invoice form; here the header
            // cell has the grey fill.
            PdfPTable innerTable = new PdfPTable(new float[] { 1.0f, 2.0f });
            innerTable.WidthPercentage = 90;
            innerTable.HorizontalAlignment = Element.ALIGN_LEFT;
            PdfPCell headerCell = new PdfPCell(new Paragraph("MÜKELLEF KİMLİK/ADRES BİLGİLERİ", fontBold));
            headerCell.BackgroundColor = cellHeadarBackgroundColor;
            headerCell.Colspan = 2;
            innerTable.AddCell(headerCell);

            // The identifier's length alone picks the labels: exactly 10 characters gives the tax
            // ID and title labels, and any other length gives the TC ID and name labels. A null
            // Vkn throws a NullReferenceException here.
            if (form.Vkn.Length == 10)
            {
                innerTable.AddCell(new Paragraph("Vergi Kimlik Numarası :", fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph("TC Kimlik Numarası :", fontNormal));
            }

            innerTable.AddCell(new Paragraph(form.Vkn, fontNormal));
            if (form.Vkn.Length == 10)
            {
                innerTable.AddCell(new Paragraph("Unvanı :", fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph("Ad Soyad :", fontNormal));
            }

            // Unvan is printed as the value under either label, so for individuals it must already
            // hold the person's name.
            innerTable.AddCell(new Paragraph(form.Unvan, fontNormal));
            innerTable.AddCell(new Paragraph("Faaliyet Başlama Tarihi:", fontNormal));
            innerTable.AddCell(new Paragraph(form.FaaliyetBasTar, fontNormal));
            innerTable.AddCell(new Paragraph("Telefon Numarası :", fontNormal));
            innerTable.AddCell(new Paragraph(form.IsTel, fontNormal));
            // Fax and website rows are left out when their values are null or empty; every other
            // row is always printed.
            if (form.Fax != null && !form.Fax.Equals(""))
            {
                innerTable.AddCell(new Paragraph("Fax Numarası :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Fax, fontNormal));
            }
            innerTable.AddCell(new Paragraph("Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Adres, fontNormal));
            innerTable.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Eposta, fontNormal));

            if (form.Webadres != null && !form.Webadres.Equals(""))
            {
                innerTable.AddCell(new Paragraph("Web Sitesi :", fontNormal));
                innerTable.AddCell(new Paragraph(form.Webadres, fontNormal));
            }

            innerTable.AddCell(new Paragraph("Kanuni Merkezi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.KanuniMerkez, fontNormal));

            innerTable.AddCell(new Paragraph("Mali Rapor Dönemi :", fontNormal));
            // Codes "1", "2" and "3" print daily, every ten days and monthly; any other code gets an empty value cell.
            switch (form.Donem)
            {
                case "1":
                    innerTable.AddCell(new Paragraph("GÜNLÜK", fontNormal));
                    break;
                case "2":
                    innerTable.AddCell(new Paragraph("ON'AR GÜNLÜK", fontNormal));
                    break;
                case "3":
                    innerTable.AddCell(new Paragraph("AYLIK", fontNormal));
                    break;
                default:
                    innerTable.AddCell(new Paragraph("", fontNormal));
                    break;
            }


            // The company-responsible section is always printed, with no check on the identifier
            // kind.
            PdfPCell sorumluSertifikaCell = new PdfPCell(new Paragraph("ŞİRKET SORUMLUSU BİLGİLERİ", fontBold));
            sorumluSertifikaCell.Colspan = 2;
            sorumluSertifikaCell.BackgroundColor = cellHeadarBackgroundColor;
            innerTable.AddCell(sorumluSertifikaCell);
            innerTable.AddCell(new Paragraph("TC Kimlik Numarası :", fontNormal));
            innerTable.AddCell(new Paragraph(form.SorumluTckn, fontNormal));
            innerTable.AddCell(new Paragraph("Adı Soyadı :", fontNormal));
            innerTable.AddCell(new Paragraph(form.SorumluAdSoyad, fontNormal));

            innerTable.AddCell(new Paragraph("Cep Telefonu :", fontNormal));
            innerTable.AddCell(new Paragraph(form.SorumluCepTel, fontNormal));
            innerTable.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.SorumluEPosta, fontNormal));

            paragraph.Add(innerTable);
            PDFUtil.AddEmptyLine(paragraph, 1);

            // A fixed confirmation sentence, followed by a blank line and the lead-in for the
            // numbered list.
            paragraph.Add(new Paragraph("483 Sıra No.lu Vergi Usul Kanunu Genel Tebliğinin 3'üncü maddesi kapsamında bulunduğunuzdan başvurunuz alınmıştır.", fontNormal));
            PDFUtil.AddEmptyLine(paragraph, 1);

            paragraph.Add(new Paragraph("483 Sıra No.lu Tebliğde öngörüldüğü üzere ayrıca; ", fontNormal));

            // Ordered list of three items; the third is an empty string, so it is numbered with no
            // text.
            iTextSharp.text.List olist = new iTextSharp.text.List(true);
            olist.Add(new ListItem("1/1/2018 tarihine kadar ÖKC fişlerine ait günlük mali bilgileri BRIREDOR bilgi sistemine e-Arşiv uygulaması aracılığı ile elektronik ortamda bildirebilecek teknik alt yapıyı tesis etmeniz;", fontNormal));
            olist.Add(new ListItem("1/7/2018 tarihine kadar da perakende mal satışı ve hizmet ifalarına yönelik olarak ÖKC’lerden düzenlenen ÖKC günlük kapanış (Z) raporlarına ait ilgili bilgileri (www.efatura.gov.tr) internet adresinde yayınlanan “Perakende Mal Satışları ile Hizmet İfalarına İlişkin Mali Rapor Bildirim Kılavuzu”nda yapılan açıklamalara uygun olarak, güvenli veri depolama ve sorgulama sistemlerinde muhafaza ve BRIREDOR’in erişimine sunacak alt yapıyı tesis etmeniz  veya bir dış hizmet sağlayıcı tarafından bu niteliklere haiz olarak oluşturulan alt yapı hizmetinden yararlanmanız gerekmektedir.", fontNormal));
            olist.Add(new ListItem("", fontNormal));
            paragraph.Add(olist);

            // Three single-line calls leave three blank lines before the closing paragraphs.
            PDFUtil.AddEmptyLine(paragraph, 1);
            PDFUtil.AddEmptyLine(paragraph, 1);
            PDFUtil.AddEmptyLine(paragraph, 1);

            paragraph.Add(new Paragraph("Belirtilen bu şartların yerine getirilmemesi halinde; 483 No.lu Tebliğle getirilen imkandan (eski nesil ÖKC'lerinizi  ilk alış faturası tarihinden itibaren 10 yıl boyunca kullanabilme imkanından) yararlanabilmeniz mümkün olmayacak ve sahip olduğunuz eski nesil ÖKC'leri  426 Sıra No.lu Vergi Usul Kanunu Genel Tebliği (Güncel) ile belirlenen kademeli geçiş tarihlerinde Yeni Nesil ÖKC'lerle değiştirerek kullanmaya başlamanız söz konusu olacaktır.", fontNormal));
            PDFUtil.AddEmptyLine(paragraph, 1);

            paragraph.Add(new Paragraph("Belirtilen şartların yerine getirilmesini müteakip; 1/7/2018 tarihinden itibaren ÖKC’lerden düzenlenen ÖKC günlük kapanış (Z) raporlarına ait ilgili bilgileri  bir mali rapor olarak (www.efatura.gov.tr) internet adresinde yayınlanan “Perakende Mal Satışları ile Hizmet İfalarına İlişkin Mali Rapor Bildirim Kılavuzu”nda yapılan açıklamalara uygun olarak e-Arşiv Uyguması üzerinden BRIREDOR'e göndermeniz gerekmektedir.", fontNormal));

            // The whole form, list included, reaches the document in one Add call.
            document.Add(paragraph);

            // Close must run before ToArray so the returned bytes form a complete PDF.
            document.Close();
            memoryStream.Close();

            return memoryStream.ToArray();
        }
        /// <summary>
        /// Builds the e-archive portal application. It uses the same date, number and header
        /// skeleton as the cash register form. Its table covers identity, registry, tax office,
        /// contact and location fields, the document type to be issued and the start date. There is
        /// no try/catch.
        /// </summary>
        public static byte[] CreatePdf(EAPortalBasvuru form, String fileName)
        {
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);

            fontNormal = new Font(STF_Helvetica_Turkish, 12, Font.NORMAL);
            fontBold = new Font(STF_Helvetica_Turkish, 12, Font.BOLD);

            Document document = new Document();
            MemoryStream memoryStream = new MemoryStream();
            PdfWriter.GetInstance(document, memoryStream);

            document.Open();
            document.AddTitle("Gelir İdaresi Başkanlığı");
            document.AddSubject("Gelir İdaresi Başkanlığı");
            document.AddAuthor("Gelir İdaresi Başkanlığı");
            document.AddCreator("Gelir İdaresi Başkanlığı");
            Paragraph paragraph = new Paragraph();

            Paragraph elm1 = new Paragraph("Tarih : " + PDFUtil.NowShort(), fontNormal);
            elm1.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm1);
            Paragraph elm2 = new Paragraph("Sayı : " + fileName, fontNormal);
            elm2.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(elm2);


            PDFUtil.AddEmptyLine(paragraph, 1);

            Paragraph headerElm = new Paragraph("E-Arşiv Portal Başvuru Formu", fontBold);
            headerElm.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(headerElm);
            Paragraph paragraph3 = new Paragraph("Gelir İdaresi Başkanlığı", fontNormal);
            paragraph3.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph3);
            Paragraph paragraph4 = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontNormal);
            paragraph4.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph4);
            PDFUtil.AddEmptyLine(paragraph, 1);
            PDFUtil.AddEmptyLine(paragraph, 1);


            PdfPTable innerTable = new PdfPTable(new float[] { 1.0f, 2.0f });
            innerTable.WidthPercentage = 90;
            innerTable.HorizontalAlignment = Element.ALIGN_LEFT;
            PdfPCell headerCell = new PdfPCell(new Paragraph("MÜKELLEF BİLGİLERİ", fontBold));
            headerCell.BackgroundColor = cellHeadarBackgroundColor;
            headerCell.Colspan = 2;
            innerTable.AddCell(headerCell);

            // The same 10-character test is applied three times so the label and value always
            // agree. Length 10 prints the tax ID label and Unvan; any other length prints the TC
            // ID label and Ad plus Soyad joined by a space.
            if (form.Vkn.Length == 10)
            {
                innerTable.AddCell(new Paragraph("Vergi Kimlik Numarası :", fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph("TC Kimlik Numarası :", fontNormal));
            }

            innerTable.AddCell(new Paragraph(form.Vkn, fontNormal));
            if (form.Vkn.Length == 10)
            {
                innerTable.AddCell(new Paragraph("Unvanı :", fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph("Ad Soyad :", fontNormal));
            }

            if (form.Vkn.Length == 10)
            {
                innerTable.AddCell(new Paragraph(form.Unvan, fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph(form.Ad + " " + form.Soyad, fontNormal));
            }
            // From here on every row is printed unconditionally, even when its value is empty.
            innerTable.AddCell(new Paragraph("Sicil No :", fontNormal));
            innerTable.AddCell(new Paragraph(form.SicilNo, fontNormal));
            innerTable.AddCell(new Paragraph("Vergi Dairesi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Vd, fontNormal));
            innerTable.AddCell(new Paragraph("Telefon Numarası :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Telefon, fontNormal));
            innerTable.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Eposta, fontNormal));
            innerTable.AddCell(new Paragraph("Kanuni Merkezi :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Kmerkez, fontNormal));
            innerTable.AddCell(new Paragraph("Mahalle/Semt/İlçe :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Ilce, fontNormal));
            innerTable.AddCell(new Paragraph("İl :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Il, fontNormal));
            innerTable.AddCell(new Paragraph("Ülke :", fontNormal));
            innerTable.AddCell(new Paragraph(form.Ulke, fontNormal));
            innerTable.AddCell(new Paragraph("Kesilecek Belge Türü :", fontNormal));
            // "12" is the combined code for e-archive invoice plus producer receipt. Only these
            // four codes print a document type; any other code gets an empty value cell.
            switch (form.BelgeTip)
            {
                case "1":
                    innerTable.AddCell(new Paragraph("E-Arşiv Fatura", fontNormal));
                    break;
                case "2":
                    innerTable.AddCell(new Paragraph("Müstahsil Makbuzu", fontNormal));
                    break;
                case "3":
                    innerTable.AddCell(new Paragraph("Serbest Meslek Makbuzu", fontNormal));
                    break;
                case "12":
                    innerTable.AddCell(new Paragraph("E-Arşiv Fatura ve Müstahsil Makbuzu", fontNormal));
                    break;
                default:
                    innerTable.AddCell(new Paragraph("", fontNormal));
                    break;
            }
            innerTable.AddCell(new Paragraph("Uygulama Başlama Tarihi : ", fontNormal));
            // "0" means start today, so the cell shows NowShort(). Any other value is parsed by
            // TimeShort, which throws on unparsable text. A null UygZaman throws a
            // NullReferenceException at this Equals call.
            if (form.UygZaman.Equals("0"))
            {
                innerTable.AddCell(new Paragraph(NowShort(), fontNormal));
            }
            else
            {
                innerTable.AddCell(new Paragraph(TimeShort(form.UygZaman), fontNormal));
            }
            // The table is followed by a blank line and the fixed sentence confirming the
            // application was received.
            paragraph.Add(innerTable);
            PDFUtil.AddEmptyLine(paragraph, 1);

            paragraph.Add(new Paragraph("E-Arşiv Portal başvurunuz alınmıştır.", fontNormal));
            PDFUtil.AddEmptyLine(paragraph, 1);

            document.Add(paragraph);

            // Close writes the trailer before the bytes are copied out; the closed MemoryStream
            // still returns its contents from ToArray.
            document.Close();
            memoryStream.Close();

            return memoryStream.ToArray();
        }
    }
}

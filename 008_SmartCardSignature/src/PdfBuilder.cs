/*
 * Builds two application-and-commitment forms as PDF files in memory and returns their bytes, with
 * one BuildPdf overload taking the e-Defter model and one taking the e-Fatura model. Each overload
 * first resets the shared static font fields. It then opens an iTextSharp Document bound to a
 * PdfWriter over a MemoryStream and adds centered headings, a two-column label/value table filled
 * from the model's PdfElements, and a numbered list of commitments. In both forms, the
 * mukellefTipi value chooses between legal-entity rows and individual rows. Closing the document
 * writes the finished PDF into the stream, so the bytes are read only after Close.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartCardSignature
{
    /// <summary>
    /// Both builders are static and work through the static font fields below, so no instance of
    /// this class is needed to produce a PDF.
    /// </summary>
    class PdfBuilder
    {
        private iTextSharp.text.Font smallBold = new iTextSharp.text.Font(iTextSharp.text.Font.TIMES_ROMAN, 12, iTextSharp.text.Font.BOLD);

        /// <summary>
        /// Light gray shading for the colspan-2 section headers; only the e-Defter form applies it,
        /// and the e-Fatura headers keep the default white background.
        /// </summary>
        static BaseColor cellHeadarBackgroundColor = new BaseColor(204, 204, 204);
        /// <summary>
        /// Helvetica with the CP1254 (Windows Turkish) code page, not embedded; it is null until
        /// the first BuildPdf call assigns it.
        /// </summary>
        static BaseFont STF_Helvetica_Turkish;
        /// <summary>
        /// These fonts are rebuilt at the start of each call with that form's sizes: the e-Defter
        /// form uses 10, 11 and 9 pt, and the e-Fatura form uses 12 pt for both normal and bold.
        /// </summary>
        static Font fontNormal;
        static Font fontBold;
        /// <summary>
        /// Only the e-Defter overload assigns fontSmaller; the e-Fatura overload never reads it.
        /// </summary>
        static Font fontSmaller;
        /// <summary>
        /// Collects every heading, the table and the list inside one outer Paragraph, then adds it
        /// to the document with a single call, so content appears in the order it was added to that
        /// paragraph.
        /// </summary>
        public static byte[] BuildPdf(EDefterBasvuruModel eDefterBasvuruModel)
        {
            // CP1254 lets the Turkish characters in the labels, such as ş, ğ and İ, map to glyphs
            // of the built-in Helvetica; false means the font is not embedded in the PDF.
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);
            fontNormal = new Font(STF_Helvetica_Turkish, 10, Font.NORMAL);
            fontBold = new Font(STF_Helvetica_Turkish, 11, Font.BOLD);
            fontSmaller = new Font(STF_Helvetica_Turkish, 9, Font.NORMAL);

            // Relative column widths: the label column gets one third of the table width and the
            // value column two thirds.
            float[] widths = new float[] { 1f, 2f };

            Document doc = new Document();


            MemoryStream memoryStream = new MemoryStream();

            // Binding the writer to the document and stream must happen before Open; content added
            // afterwards is serialized into memoryStream.
            PdfWriter.GetInstance(doc, memoryStream);

            doc.Open();

            doc.AddTitle("Gelir İdaresi Başkanlığı");
            doc.AddSubject("Gelir İdaresi Başkanlığı");
            doc.AddAuthor("Gelir İdaresi Başkanlığı");
            doc.AddCreator("Gelir İdaresi Başkanlığı");

            // Acts only as a container; each nested paragraph keeps its own alignment and font,
            // and the single-space paragraphs serve as blank-line spacers.
            Paragraph paragraph = new Paragraph();
            Paragraph paragraph2 = new Paragraph("E-DEFTER UYGULAMASI BAŞVURU FORMU VE TAAHHÜTNAMESİ", fontBold);
            paragraph2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2);
            paragraph2 = new Paragraph("Gelir İdaresi Başkanlığı", fontBold);
            paragraph2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2);
            paragraph2 = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontBold);
            paragraph2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2);
            paragraph.Add(new Paragraph(" "));
            paragraph2 = new Paragraph("Yevmiye defterim ile büyük defterimi 1 Sıra No.lu Elektronik Defter Genel Tebliği düzenlemelerine uygun biçimde e-Defter olarak tutmak istiyorum. Talebimin değerlendirilmesi ve gerekli işlemlerin yapılması hususunda gereğini arz ederim.", fontSmaller);
            paragraph2.Alignment = Element.ALIGN_JUSTIFIED;
            paragraph.Add(paragraph2);
            paragraph.Add(new Paragraph(" "));


            // Spans the full text width between the margins and is aligned left.
            PdfPTable table = new PdfPTable(widths);
            table.WidthPercentage = 100;
            table.HorizontalAlignment = Element.ALIGN_LEFT;


            // A header spanning both columns fills a whole row, so every later AddCell call must
            // come in label/value pairs to keep each value beside its label.
            PdfPCell cell = new PdfPCell(new Paragraph("MÜKELLEF BİLGİLERİ", fontBold));
            cell.Colspan = 2;
            cell.BackgroundColor = cellHeadarBackgroundColor;
            table.AddCell(cell);
            // Exact, case-sensitive comparison; any other value, including null, falls to the
            // individual branch. That branch adds four rows instead of two, including the
            // e-signature validity date.
            if (eDefterBasvuruModel.PdfElements.mukellefTipi == "Tuzel")
            {
                table.AddCell(new Paragraph("VKN:                              ", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.vkn, fontNormal));
                table.AddCell(new Paragraph("Unvanı:                         ", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.unvan, fontNormal));
            }
            else
            {
                table.AddCell(new Paragraph("TCKN:                             ", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.tckn, fontNormal));
                table.AddCell(new Paragraph("Adı:                             ", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.ad, fontNormal));
                table.AddCell(new Paragraph("Soyadı:                          ", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.soyad, fontNormal));
                table.AddCell(new Paragraph("Elektronik İmza Geçerlilik Tarihi:", fontNormal));
                table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.eImzaGecerlilikTarih, fontNormal));
            }


            // From here on, rows are added for both taxpayer types, so individuals also get rows
            // for trade registry, chamber and founding date.
            table.AddCell(new Paragraph("Uygulama Başlangıç Tarihi:                ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.uygulamayaBaslamaTarihi, fontNormal));
            table.AddCell(new Paragraph("Yazılım Üreticisi Adı:           ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.yazilimUreticiAdi, fontNormal));
            table.AddCell(new Paragraph("Yazılım Adı:            ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.yazilim, fontNormal));
            table.AddCell(new Paragraph("Versiyon/Sürüm No:                 ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.versiyon, fontNormal));
            table.AddCell(new Paragraph("Ticaret Sicil No:                 ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.ticaretSicilNo, fontNormal));
            table.AddCell(new Paragraph("Ticaret Sicil Memurluğu:         ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.ticaretSicilMemurlugu, fontNormal));


            table.AddCell(new Paragraph("Kanuni Merkezi:                   ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.kanuniMerkezi, fontNormal));
            table.AddCell(new Paragraph("Kuruluş Tarihi:                   ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.kurulusTarihi, fontNormal));
            table.AddCell(new Paragraph("Adresi:                           ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.adresi, fontNormal));
            table.AddCell(new Paragraph("Bağlı Bulunduğu Oda:              ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.bagliBulunduguOda, fontNormal));
            table.AddCell(new Paragraph("Oda Sicil No:                     ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.odaSicilNo, fontNormal));
            table.AddCell(new Paragraph("Telefon Numarası:               ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.mukellefTelNo, fontNormal));
            table.AddCell(new Paragraph("Fax Numarası:                   ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.faxNo, fontNormal));
            table.AddCell(new Paragraph("Elektronik Posta Adresi:          ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.mukellefEmail, fontNormal));
            table.AddCell(new Paragraph("Web Sitesi:                       ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.websitesi, fontNormal));

            // Second section header, also spanning both columns; the contact-person rows below
            // follow the same pair rule.
            cell = new PdfPCell(new Paragraph("İRTİBAT KURULACAK KİŞİYE AİT BİLGİLER", fontBold));
            cell.Colspan = 2;
            cell.BackgroundColor = cellHeadarBackgroundColor;
            table.AddCell(cell);
            table.AddCell(new Paragraph("Adı:                             ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.irtibatAdi, fontNormal));
            table.AddCell(new Paragraph("Soyadı:                          ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.irtibatSoyadi, fontNormal));
            table.AddCell(new Paragraph("Telefon Numarası:                ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.irtibatTelNo, fontNormal));
            table.AddCell(new Paragraph("Cep Telefonu:                     ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.irtibatCepNo, fontNormal));
            table.AddCell(new Paragraph("Elektronik Posta Adresi:          ", fontNormal));
            table.AddCell(new Paragraph(eDefterBasvuruModel.PdfElements.irtibatEmail, fontNormal));


            // The table is nested in the outer paragraph and is only written to the document when
            // that paragraph is added at the end.
            paragraph.Add(table);
            paragraph.Add(new Paragraph(" "));
            paragraph2 = new Paragraph("Tarafıma e-Defter Uygulamasından yararlanma izninin verilmesi halinde;", fontSmaller);
            paragraph2.Alignment = Element.ALIGN_JUSTIFIED;
            paragraph.Add(paragraph2);


            // true makes a numbered list, so the six clauses print as 1 to 6. Zero left
            // indentation lines the numbers up with the body text margin.
            iTextSharp.text.List list = new iTextSharp.text.List(true);
            list.IndentationLeft = 0f;
            ListItem liitem = new ListItem("e-Defter Uygulaması ile ilgili yayımlanan genel tebliğ ve diğer ilgili düzenlemelerle getirilecek usul ve esasların tümüne uyacağımı, e-Defter Uygulamasının kullanımı ile ilgili her türlü sorumluluğu kabul ettiğimi", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            liitem = new ListItem("e-Defter Uygulamasında oluşturulan kullanıcı hesabımın yetkisiz ve ilgisiz kişilerce kullanımına izin vermeyeceğimi ve kullanıcı hesabı ile ilgili bilgilerimi kimseye devretmeyeceğimi, kiralamayacağımı, satmayacağımı ve maddi-gayrimaddi herhangi bir menfaate konu etmeyeceğimi, kullanıcı hesabım ile başkaları tarafından işlem yapıldığını öğrendiğim anda durumu Gelir İdaresi Başkanlığına bildireceğimi,", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            liitem = new ListItem("e-Defter oluşturma, imzalama/mühürleme, muhafaza etme işlemlerimi sadece başvuru formu ekinde bildirdiğim yazılımla yerine getireceğimi, bunlar dışında başka yazılım, program ve araçları kullanmayacağımı, bildirdiğim yazılımı/yazılımları değiştirmek istemem halinde başvurumu yenileyeceğimi, ", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            liitem = new ListItem("e-Defter Uygulamasını başka amaçlarla kullanmayacağımı, belirlenen kurallar dışında e-Defter ve/veya e-Defter beratı göndermeyeceğimi aksi durumda doğacak her türlü sorumluluğun tarafıma ait olduğunu, ", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            liitem = new ListItem("Kullanıcı hesabıma ulaştırılan defter beratı ve diğer tüm bilgi ve belgelerin, hesabıma ulaştırıldığı andan itibaren bilgim dahiline girdiğini, ", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            // The last item holds the closing statement that all earlier clauses lead into, so any
            // new clause belongs before it.
            liitem = new ListItem("Gerek e-Defter Uygulaması gerekse yapılacak diğer düzenlemeler çerçevesinde kullanıcı hesabım aracılığı ile yapılan tüm işlemlerin tespit ve tevsikinde Gelir İdaresi Başkanlığına ait kayıtların esas alınacağını, kabul ve taahhüt ediyorum.", fontSmaller);
            liitem.Alignment = Element.ALIGN_JUSTIFIED;
            list.Add(liitem);
            paragraph.Add(list);


            
            // One Add places the whole form. Close then finishes the PDF structure in the stream,
            // and this must happen before the bytes are read.
            doc.Add(paragraph);
            doc.Close();
            memoryStream.Close();

            // MemoryStream.ToArray still returns the buffer after the stream is closed, so reading
            // it here gets the complete file.
            return memoryStream.ToArray();
        }


        /// <summary>
        /// Unlike the e-Defter overload, this one adds the intro paragraph, the list and a closing
        /// paragraph to the document separately. It also leaves out optional rows when their values
        /// are blank.
        /// </summary>
        public static byte[] BuildPdf(EFaturaBasvuruModel eFaturaBasvuruModel)
        {
            // Computed once because three separate blocks below depend on it; like the other
            // overload, any value but exactly "Tuzel" counts as an individual.
            bool isTuzel = eFaturaBasvuruModel.PdfElements.mukellefTipi == "Tuzel";


            // Only the normal and bold fonts are reset here, both at 12 pt.
            STF_Helvetica_Turkish = BaseFont.CreateFont("Helvetica", "CP1254", false);
            fontNormal = new Font(STF_Helvetica_Turkish, 12, Font.NORMAL);
            fontBold = new Font(STF_Helvetica_Turkish, 12, Font.BOLD);

            Document doc = new Document();
            MemoryStream memoryStream = new MemoryStream();
            PdfWriter.GetInstance(doc, memoryStream);
            doc.Open();

            doc.AddTitle("Gelir İdaresi Başkanlığı");
            doc.AddSubject("Gelir İdaresi Başkanlığı");
            doc.AddAuthor("Gelir İdaresi Başkanlığı");
            doc.AddCreator("Gelir İdaresi Başkanlığı");

            Paragraph paragraph = new Paragraph();
            // The quoted slashes print a literal '/' whatever date separator the current culture
            // uses; day 5 of month 3 prints as "05/03/" followed by the four-digit year, taken
            // from the local clock when the PDF is built.
            Paragraph paragraph2 = new Paragraph("Tarih : " + System.DateTime.Now.ToString("dd'/'MM'/'yyyy"), fontNormal);
            paragraph2.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(paragraph2);
            // Prints the model's fileName as the document number; a null fileName concatenates as
            // empty, leaving just "Sayı : ".
            Paragraph paragraph2_1 = new Paragraph("Sayı : " +eFaturaBasvuruModel.PdfElements.fileName, fontNormal);
            paragraph2_1.Alignment = Element.ALIGN_LEFT;
            paragraph.Add(paragraph2_1);
            paragraph.Add(new Paragraph(" "));
            Paragraph paragraph2_2 = new Paragraph("e-Fatura Uygulaması Başvuru Formu ve Taahhütnamesi", fontBold);
            paragraph2_2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2_2);
            paragraph2 = new Paragraph("Gelir İdaresi Başkanlığı", fontNormal);
            paragraph2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2);
            paragraph2 = new Paragraph("Uygulama ve Veri Yönetimi Daire Başkanlığı (III)", fontNormal);
            paragraph2.Alignment = Element.ALIGN_CENTER;
            paragraph.Add(paragraph2);
            paragraph.Add(new Paragraph(" "));
            paragraph2_1 = new Paragraph("e-Fatura Uygulamasından yararlanmak istiyorum. Talebimin değerlendirilmesi ve gerekli işlemlerin yapılarak kullanıcı hesabımın oluşturulması hususunda gereğini arz ederim.", fontNormal);
            paragraph.Add(paragraph2_1);
            paragraph.Add(new Paragraph(" "));


            // Same one-third/two-thirds split as the e-Defter table, but only 90 percent wide,
            // leaving the right tenth of the text width blank.
            float[] widths = new float[] { 1f, 2f };
            PdfPTable table = new PdfPTable(widths);
            table.WidthPercentage = 90;
            table.HorizontalAlignment = Element.ALIGN_LEFT;

            // Section header spanning both columns, drawn without the gray background used in the
            // e-Defter form.
            PdfPCell cell = new PdfPCell(new Paragraph("Mükellef Kimlik/Adres Bilgileri", fontBold));
            cell.Colspan = 2;
            table.AddCell(cell);

            // Another basvuruTipi gets an empty value cell, so the following cells keep their places.
            table.AddCell(new Paragraph("Başvuru Tipi :", fontNormal));
            // Maps the numeric application type to the printed label: codes 0 to 3, 55 and 56 each
            // have their own text.
            switch (eFaturaBasvuruModel.PdfElements.basvuruTipi)
            {
                case 0:
                    table.AddCell(new Paragraph("BRIREDOR Portal", fontNormal));
                    break;
                case 1:
                    table.AddCell(new Paragraph("Entegrasyon", fontNormal));
                    break;
                case 2:
                    table.AddCell(new Paragraph("Özel Entegratör", fontNormal));
                    break;
                case 3:
                    table.AddCell(new Paragraph("Portal - Sadece İrsaliye", fontNormal));
                    break;
                case 55:
                    table.AddCell(new Paragraph("Portal 01.01.1", fontNormal));
                    break;
                case 56:
                    table.AddCell(new Paragraph("Portal 01.07.1", fontNormal));
                    break;
                default:
                    table.AddCell(new Paragraph("", fontNormal));
                    break;

            }
       

            // A legal entity gets six identity rows here, and an individual gets two.
            if (isTuzel)
            {
                table.AddCell(new Paragraph("Vergi Kimlik Numarası :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.vkn, fontNormal));
                table.AddCell(new Paragraph("Unvanı :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.unvan, fontNormal));
                table.AddCell(new Paragraph("Ticaret Sicil No :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.ticaretSicilNo, fontNormal));
                table.AddCell(new Paragraph("Ticaret Sicil Memurluğu :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.ticaretSicilMemurlugu, fontNormal));
                table.AddCell(new Paragraph("Kanuni Merkezi :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.kanuniMerkezi, fontNormal));
                table.AddCell(new Paragraph("Kuruluş Tarihi :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.kurulusTarihi, fontNormal));
            }
            else
            {
                table.AddCell(new Paragraph("T.C. Kimlik Numarası :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.tckn, fontNormal));
                table.AddCell(new Paragraph("Ad Soyad :", fontNormal));
                // First and last name share one cell, joined by a space; a null soyad concatenates
                // as empty, so the cell shows the ad followed by a trailing space.
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.ad + " " + eFaturaBasvuruModel.PdfElements.soyad, fontNormal));
            }


            table.AddCell(new Paragraph("Adresi :", fontNormal));
            table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.adresi, fontNormal));

            // Chamber rows appear only for legal entities and come after the address row, which
            // both types share.
            if (isTuzel)
            {
                table.AddCell(new Paragraph("Bağlı Bulunduğu Oda :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.bagliBulunduguOda, fontNormal));
                table.AddCell(new Paragraph("Oda Sicil No :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.odaSicilNo, fontNormal));
            }

            table.AddCell(new Paragraph("Telefon Numarası :", fontNormal));
            table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.mukellefTelNo, fontNormal));
            // A null or empty fax number drops both the label and the value, so the table never
            // gets a half-filled row that would shift later cells.
            if (eFaturaBasvuruModel.PdfElements.faxNo != null && eFaturaBasvuruModel.PdfElements.faxNo != "")
            {
                table.AddCell(new Paragraph("Fax Numarası :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.faxNo, fontNormal));
            }

            table.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
            table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.mukellefEmail, fontNormal));
            // Same rule as the fax row: no website means neither cell is added.
            if (eFaturaBasvuruModel.PdfElements.websitesi != null && eFaturaBasvuruModel.PdfElements.websitesi != "")
            {
                table.AddCell(new Paragraph("Web Sitesi :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.websitesi, fontNormal));
            }


            // Only legal entities get the certificate-holder section; it opens with its own
            // full-width header row and then adds four label/value pairs.
            if (isTuzel)
            {
                PdfPCell cell_tsortuzel = new PdfPCell(new Paragraph("Sertifika Sorumlusunun", fontBold));
                cell_tsortuzel.Colspan = 2;
                table.AddCell(cell_tsortuzel);


                table.AddCell(new Paragraph("T.C. Kimlik Numarası :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.sorumluTckn, fontNormal));
                table.AddCell(new Paragraph("Adı Soyadı :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.sorumluAd + " " + eFaturaBasvuruModel.PdfElements.sorumluSoyad, fontNormal));
                table.AddCell(new Paragraph("Cep Telefonu :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.sorumluCepNo, fontNormal));
                table.AddCell(new Paragraph("Elektronik Posta Adresi :", fontNormal));
                table.AddCell(new Paragraph(eFaturaBasvuruModel.PdfElements.sorumluEmail, fontNormal));
            }

            // The table rides inside the paragraph and reaches the document when the paragraph is
            // added below.
            paragraph.Add(table);

            paragraph.Add(new Paragraph(" "));
            paragraph.Add(new Paragraph("Tarafıma e-Fatura Uygulamasından yararlanma izninin verilmesi halinde;", fontNormal));



            // Adding the paragraph before the list puts the intro and table first on the page,
            // since the document prints items in the order of its Add calls.
            doc.Add(paragraph);

            // A numbered list added straight to the document, with default indentation (not zeroed
            // as in the e-Defter form).
            iTextSharp.text.List list = new iTextSharp.text.List(true);
            list.Add(new ListItem("Başkanlık tarafından e-Fatura Uygulaması ile ilgili yayımlanan genel tebliğ ve diğer ilgili düzenlemelerle getirilecek usul ve esasların tümüne uyacağımı, e-Fatura Uygulamasının, Mali Mühür ve Nitelikli Elektronik Sertifikanın kullanımı ile ilgili her türlü sorumluluğu kabul ettiğimi,", fontNormal));
            list.Add(new ListItem("Kullanıcı hesabımın yetkisiz ve ilgisiz kişilerce kullanımına izin vermeyeceğimi ve kullanıcı hesabı ile ilgili bilgilerimi kimseye devretmeyeceğimi, kiralamayacağımı, satmayacağımı ve maddi-gayrimaddi herhangi bir menfaate konu etmeyeceğimi, kullanıcı hesabım ile başkaları tarafından işlem yapıldığını öğrendiğim anda durumu Gelir İdaresi Başkanlığına bildireceğimi,", fontNormal));
            list.Add(new ListItem("e-Fatura Uygulamasını başka amaçlarla kullanmayacağımı, belirlenen kurallar dışında e-fatura göndermeyeceğimi ve almayacağımı, aksi durumda doğacak her türlü sorumluluğun tarafıma ait olduğunu,", fontNormal));
            list.Add(new ListItem("Kullanıcı hesabıma ulaştırılan fatura ile diğer tüm bilgi ve belgelerin, hesabıma ulaştırıldığı andan itibaren kurumumun bilgisi/bilgim dahiline girdiğini,", fontNormal));
            // This fifth item holds only the start of its sentence; the rest is printed by the
            // paragraph added after the list.
            list.Add(new ListItem("Gerek e-Fatura Uygulaması gerekse yapılacak diğer düzenlemeler çerçevesinde kullanıcı", fontNormal));
            doc.Add(list);
            // Reuses the variable for a fresh container; the earlier paragraph is already in the
            // document and is not touched again.
            paragraph = new Paragraph();
            paragraph.Add(new Paragraph(" "));
            // The leading spaces push these continuation lines roughly under the list item text,
            // while the final line starts at the margin.
            paragraph.Add(new Paragraph("   hesabım aracılığı ile yapılan tüm işlemlerin tespit ve tevsikinde Gelir İdaresi Başkanlığına ait", fontNormal));
            paragraph.Add(new Paragraph("   kayıtların esas alınacağını,", fontNormal));
            paragraph.Add(new Paragraph("kabul ve taahhüt ediyorum.", fontNormal));

            doc.Add(paragraph);


            // Close finishes the PDF inside memoryStream; ToArray still works on the closed stream
            // and returns the whole file.
            doc.Close();
            memoryStream.Close();

            return memoryStream.ToArray();
        }
    }
}

/*
 * Tests the signing engine's card check and its training-notification signing, with the WinForms
 * signing dialog answered from Application.Idle. The card check runs once against a live SoftHSM2
 * card and once against a SoftHSM2 configuration whose token folder is empty. The signing test
 * runs in both modes. It expects the engine to sign either the notification XML itself or the
 * lowercase hex of its SHA-256. It then checks the returned base64 detached CMS against the card
 * certificate. Both tests join the SoftHsmToken collection, so xUnit does not run them in parallel
 * with other card tests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Security.Tests.SmartCard;
using Selvofen.Imzala;
using Selvofen.Imzala.Forms;
using Selvofen.Imzala.Models;
using Xunit;

namespace Security.Tests.SignLib
{
    /// <summary>010's entry as its host calls it, with the signing dialog answered as a user would.</summary>
    [Collection(SoftHsmToken.Collection)]
    public class ImzaEngineTests
    {
        /// <summary>
        /// The exact XML the engine is expected to build from the request in the signing test, and
        /// the content its signature is checked over. Any difference in element order, number text
        /// or whitespace fails verification. The test runs under tr-TR, whose decimal separator is
        /// a comma, yet Suresi 1.5 and 2 must appear here as "1.5" and "2.0".
        /// </summary>
        private const string Bildirim = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><EgitimDVO><egitimBildirim><belgeTipi>2</belgeTipi>"
            + "<isgProfTckNo>11111111110</isgProfTckNo><calisanObject><calisanTckNo>22222222220</calisanTckNo><calisanTckNo>33333333330</calisanTckNo>"
            + "</calisanObject><egitimObject><egitimKoduId>7</egitimKoduId><egitimSuresi>1.5</egitimSuresi><egitimKoduId>8</egitimKoduId>"
            + "<egitimSuresi>2.0</egitimSuresi></egitimObject><egitimTarihi>01.12.2026</egitimTarihi><egitimYer>1</egitimYer><egitimTur>3</egitimTur>"
            + "<sgkTescilNo>1234567</sgkTescilNo><egiticiTckNo>44444444440</egiticiTckNo></egitimBildirim></EgitimDVO>";

        [Fact]
        public void KartTakiliMi_TellsWhetherACardIsInserted()
        {
            // The card is created and disposed inside the using, so its module is released before
            // the empty configuration is loaded below.
            bool withCard;
            using (new SignLibCard())
                withCard = ImzaEngine.KartTakiliMi();
            // A reader without a card: SoftHSM2 with no initialised token.
            string empty = Path.Combine(Path.GetTempPath(), "softhsm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(empty, "tokens"));
            File.WriteAllText(Path.Combine(empty, "softhsm2.conf"), "directories.tokendir = " + Path.Combine(empty, "tokens") + "\nobjectstore.backend = file\n");
            // From here, SoftHSM2 loads this config, whose token folder holds no initialised
            // token, so it presents a slot without a card.
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(empty, "softhsm2.conf"));
            // The current folder is the host folder set by SignLibCard, so any hata.txt seen at
            // the final check was written by the no-card call.
            File.Delete("hata.txt");
            try
            {
                // The assertions are kept inside try so the temporary SoftHSM2 folder is removed
                // even when one fails.
                Assert.True(withCard);
                Assert.False(ImzaEngine.KartTakiliMi());
                Assert.False(File.Exists("hata.txt"));
            }
            finally
            {
                Directory.Delete(empty, true);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void IsgImzala_SignsTheNotificationInTheDialog(bool aSha256)
        {
            // The culture is saved here and restored in finally, so later tests on this thread
            // keep their own number formatting.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                using (SignLibCard card = new SignLibCard())
                {
                    IsgCokluImzalaRequest request = new IsgCokluImzalaRequest
                    {
                        BelgeTipi = 2, IsgProfTCKimlikNo = 11111111110, CalisanTCKimlikNo = { 22222222220, 33333333330 },
                        Egitim = { new IsgEgitim { KoduId = 7, Suresi = 1.5 }, new IsgEgitim { KoduId = 8, Suresi = 2 } },
                        EgitimTarihi = "01.12.2026", EgitimYer = 1, EgitimTur = 3, SgkTescilNo = "1234567", EgiticiTcKimlikNo = 44444444440
                    };
                    // The handler is assigned null first so the lambda can refer to itself and
                    // unsubscribe.
                    EventHandler answer = null;
                    answer = (s, e) =>
                    {
                        // Idle fires many times while the modal dialog's message loop runs. Until
                        // a visible FrmImzala exists, the handler does nothing and waits for the
                        // next idle.
                        FrmImzala frm = Application.OpenForms.OfType<FrmImzala>().FirstOrDefault(f => f.Visible);
                        if (frm == null)
                            return;
                        // It unsubscribes before clicking, so the PIN is typed and the button
                        // pressed only once.
                        Application.Idle -= answer;
                        frm.Controls["txtPin"].Text = card.Pin;
                        ((Button)frm.Controls["btnImzala"]).PerformClick();
                    };
                    Application.Idle += answer;

                    // The call blocks in the dialog until the Idle handler presses btnImzala, then
                    // returns the signature in Message.
                    ImzalaResponse response = ImzaEngine.IsgImzala(request, aSha256);

                    Assert.True(response.Status, response.Message);
                    // With SHA-256 the signed content is the 64-character lowercase hex text of
                    // the digest, as UTF-8 bytes, not the 32 raw digest bytes.
                    string signedText = aSha256
                        ? string.Concat(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Bildirim)).Select(b => b.ToString("x2")))
                        : Bildirim;
                    card.AssertDetachedCms(Convert.FromBase64String(response.Message), Encoding.UTF8.GetBytes(signedText));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

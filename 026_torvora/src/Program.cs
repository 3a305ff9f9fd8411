/*
 * Starts one signing run. It clears old .txt and .xml files from the temp folder beside the
 * executable and hides the console window. Next it runs the daily update check, validates the
 * single argument and reads app settings, with each missing key leaving its default. It then sets
 * the process-wide default web proxy and loads imza.dll by reflection to call its imzalaGonder.
 * The static updatePath must be overwritten from the updateUrl setting before UygulamaGuncelle
 * runs, and the check rewrites files only after every listed name has passed validation.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Diagnostics;
using System.ServiceModel;

using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Net;
using System.Runtime.CompilerServices;

namespace torvora
{
    class Program
    {
        /// <summary>
        /// Fallback base address for versiyon.txt and the update files. Main replaces it with the
        /// updateUrl setting when that key exists.
        /// </summary>
        private static string updatePath = "https://www.updates.example/apps/torvora";

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName,string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Directory of the running assembly. It is used to locate imza.dll, the guncelleme.dat
        /// stamp and the temp folder cleared at startup, whatever the working directory is.
        /// </summary>
        static string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        [STAThread]
        static void Main(string[] args)
        {
            InitializeLogFiles();

            try{
                Console.Title = "torvora-eimzaUygulamsı";
                // Finds the console window by the title set just above, and ShowWindow with 0
                // hides it, so the two titles must stay identical.
                var ConsoleWindowHandle = FindWindow(null, "torvora-eimzaUygulamsı");
                ShowWindow(ConsoleWindowHandle, 0);
            }catch(Exception){ // also the EntryPointNotFoundException of a system without user32 (Mono on Linux)

            }

            logwrite("Uygulama başladı", false);

            // AppSettings returns null for a missing key, so ToString throws and the empty catch
            // keeps the default. The same pattern applies to every setting read below.
            try{
                updatePath = ConfigurationManager.AppSettings["updateUrl"].ToString();
            }catch{

            }
            
            UygulamaGuncelle();

            // On failure the reason has already been logged to sonuc.txt. The call also replaces
            // args[0] with the text after its first '?'.
            if (!ParametreKontrol(args))
                return;
            string apiUrl = "";
            string webisgUrl = "";
            bool parametreGoster = false;
            bool ibysGonderimYap = false;
            bool useProxy = false;
            bool usetoken = true;
            string proxyServer = "";
            string proxyUser = "";
            string proxyPassword = "";

            string inputPath = "";
            try{
                apiUrl = ConfigurationManager.AppSettings["apiUrl"].ToString();    
            }catch{

            }
            
            try {
                webisgUrl = ConfigurationManager.AppSettings["webisgUrl"].ToString();
            } catch{}
            try{
                parametreGoster = ConfigurationManager.AppSettings["parametregoster"].ToString() == "1";
            }catch(Exception){}
            try{
                ibysGonderimYap = ConfigurationManager.AppSettings["ibysgonderimyap"].ToString() == "1";
            }catch{

            }

            try {
                usetoken = ConfigurationManager.AppSettings["usetoken"].ToString() == "1";
            } catch {

            }

            string _token = "";
            try{
                _token = args[0].Split('?')[1];
            }catch{

            }
            
            
            try
            {
                try
                {
                    useProxy = ConfigurationManager.AppSettings["useProxy"].ToString() == "1";
                }
                catch { }

                // When the proxy is enabled but a key is missing, ToString throws and the outer
                // catch leaves the previous default proxy in place. When a key is present but
                // empty, Main logs and ends without signing.
                if (useProxy)
                {

                    proxyServer = ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = ConfigurationManager.AppSettings["proxyPassword"].ToString();

                    if (proxyServer != "" && proxyUser != "" && proxyPassword != "")
                    {
                        WebProxy proxy = new WebProxy(proxyServer);
                        proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                        WebRequest.DefaultWebProxy = proxy;
                    }
                    else
                    {
                        logwrite("Proxy bilgileri tanımlanmamış", true);
                        return;
                    }
                }
                else
                {
                    // Without a configured proxy, requests go through the system proxy using the
                    // logged-on user's credentials.
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

            try
            {
                // Built with a backslash, so this lookup assumes Windows paths. A missing file or
                // type throws and is logged below instead of ending the process.
                Assembly imzaAssembly = Assembly.LoadFile(appPath + "\\imza.dll");
                Type imzaType = imzaAssembly.GetType("imza.ESigner");
                dynamic imzaClass = Activator.CreateInstance(imzaType);
                // args[0] here is only the validated part after '?', and inputPath is always
                // empty. Being dynamic, the call binds at run time and ret is converted to bool
                // only in the if.
                dynamic ret = imzaClass.imzalaGonder(args[0],parametreGoster,webisgUrl,apiUrl,ibysGonderimYap,usetoken,inputPath);
                if (ret)
                {
                }
                else
                {
                }

            }
            catch (Exception ex)
            {
                logwrite(ex.Message, true);

            }
        }

        /// <summary>
        /// Shape of versiyon.txt: VERSION is a dotted version string and FILES is a comma-separated
        /// list of file names relative to the update base address.
        /// </summary>
        class update{
            public string VERSION{get;set;}
            public string FILES{get;set;}
        }

        static void UygulamaGuncelle(){
            // Defaults to one day ago, so a missing, empty or unparsable stamp lets the check run.
            DateTime sonGuncelleTarih = DateTime.Now.AddDays(-1);
            string guncellemesaveFile = appPath + "\\guncelleme.dat";
            string guncellemesonTarih="";

            if(File.Exists(guncellemesaveFile)){
                StreamReader sr = new StreamReader(guncellemesaveFile);
                guncellemesonTarih = sr.ReadLine();
                sr.Close();
                if(guncellemesonTarih != ""){
                    try{
                        sonGuncelleTarih = Convert.ToDateTime(guncellemesonTarih);
                    }catch{

                    }
                }
            }

            // Only whole days count. A stamp of day D, which parses as midnight, blocks checks
            // until midnight of D+1.
            TimeSpan tarihFarklari = DateTime.Now - sonGuncelleTarih;
            if(Convert.ToInt32(tarihFarklari.Days) < 1)
                return;

            update obj = null;
            try {
                WebClient wc = new WebClient();
                Stream sMain = wc.OpenRead(updatePath + "/versiyon.txt");
                StreamReader sr = new StreamReader(sMain);
                string ret = sr.ReadToEnd();
                obj = JsonConvert.DeserializeObject<update>(ret);
                if (obj == null || obj.VERSION=="")
                {
                    logwrite("Güncelleme bilgisi alınamadı" + Environment.NewLine, true);
                    return;
                }
            }
            catch (Exception ex)
            {
                logwrite("Güncelleme kontrolü yapılamadı: " + ex.Message + Environment.NewLine, true);
                return;
            }

            try
            {
                if (string.IsNullOrEmpty(obj.FILES) || string.IsNullOrEmpty(obj.VERSION)) return;
                var imzaVersion = FileVersionInfo.GetVersionInfo(appPath + "\\imza.dll");

                if (new Version(imzaVersion.ProductMajorPart, imzaVersion.ProductMinorPart, imzaVersion.ProductBuildPart, imzaVersion.ProductPrivatePart) < new Version(obj.VERSION))
                {
                    string[] files = obj.FILES.Split(',');
                    // Files are written to the current working directory, not appPath. The
                    // trailing separator stops a sibling folder such as app2 from passing the
                    // prefix test for app.
                    string hedefKlasor = Path.GetFullPath(Directory.GetCurrentDirectory());
                    if (!hedefKlasor.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        hedefKlasor += Path.DirectorySeparatorChar;
                    string[] hedefler = new string[files.Length];
                    for (int i = 0; i < files.Length; i++)
                    {
                        string hedef = Path.GetFullPath(Path.Combine(hedefKlasor, files[i]));
                        // Names such as "..\x.dll" resolve outside the folder. Every name is
                        // checked before the first download, so one bad name cancels the whole
                        // batch.
                        if (!hedef.StartsWith(hedefKlasor, StringComparison.OrdinalIgnoreCase))
                        {
                            logwrite("Güncelleme dosya adı geçersiz: " + files[i], true);
                            return;
                        }
                        hedefler[i] = hedef;
                    }
                    for (int i = 0; i < files.Length; i++)
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.DownloadFile(updatePath + "/" + files[i], hedefler[i]);
                        }
                    }
                    // The stamp is written only after downloading, so while imza.dll is already
                    // current the check repeats on every launch.
                    File.WriteAllText(guncellemesaveFile, DateTime.Now.ToShortDateString());
                }
            }
            catch (Exception ex)
            {
                logwrite("Güncelleme alınırken bir hata oluştu: " + ex.Message, true);
            }
        }

        /// <summary>
        /// Writes under the user temp path. Every entry goes to islemlog.txt and loglar.txt, the
        /// latter followed by a separator line, and sonuc.txt gets the entry only when sonucyaz is
        /// true.
        /// </summary>
        private static void logwrite(string log, bool sonucyaz = true)
        {
            var _temppath = Path.GetTempPath();
            string textlog = "[" + DateTime.Now.ToString() + "] -" + log + Environment.NewLine;
            System.IO.File.AppendAllText(_temppath + "\\islemlog.txt", textlog);
            System.IO.File.AppendAllText(_temppath + "\\loglar.txt", textlog);
            System.IO.File.AppendAllText(_temppath + "\\loglar.txt", "-----------------------------------------------------");
            System.IO.File.AppendAllText(_temppath + "\\loglar.txt", Environment.NewLine);
            if (sonucyaz) System.IO.File.AppendAllText(_temppath + "\\sonuc.txt", textlog);
        }


        #region Kontrol methodları
        private static bool ParametreKontrol(string[] parametreler)
        {
            // Exactly one argument is accepted, and the logged message ends with the actual count.
            if (parametreler.Count() != 1)
            {
                logwrite("Hata Kodu: -1. Parametre sayısı hatalı." + parametreler.Count().ToString(), true);
                return false;
            }

            try{
                // Writing into the caller's array changes args[0] in Main. An argument without '?'
                // throws IndexOutOfRangeException here, and "x?a?b" keeps only "a".
                parametreler[0] = parametreler[0].Split('?')[1];    
            }catch{
                logwrite("Hata Kodu: -1. Parametre yapısı hatalı.", true);
                return false;    
            }
            

            // Accepts only Base64 characters with at most two trailing '=' padding characters. An
            // empty remainder, as in "x?", also matches.
            Match match = Regex.Match(parametreler[0], @"^[a-zA-Z0-9\+/]*={0,2}$");
            if (!match.Success)
            {
                logwrite("Hata Kodu: -1. Parametre yapısı hatalı", true);
                return false;
            }
            return true;
        }
        #endregion



        #region Log with printDialog
        static void InitializeLogFiles()
        {
            // This is the temp folder under the executable's directory, not the user temp path
            // that logwrite uses. A missing folder makes GetFiles throw, and only a console
            // message is printed.
            string directoryPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)+ "\\temp\\";
            try
            {

                string[] files = System.IO.Directory.GetFiles(directoryPath, "*.txt");

                foreach (var item in files)
                {
                    System.IO.File.Delete(item);

                }

                string[] filesXML = System.IO.Directory.GetFiles(directoryPath, "*.xml");
                foreach (var item in filesXML)
                {
                    System.IO.File.Delete(item);
                }
            }
            catch
            {
                Console.WriteLine("Log dosyaları başlatılamadı");
            }

        }
        #endregion
    }
}

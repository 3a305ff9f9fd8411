/*
 * Reads the identity of an assembly file (name, version, culture, public key token and
 * architecture) and then either prints it, or adds or removes a matching binding entry in the
 * machine-wide configuration file. Main gathers the identity from the arguments first, because
 * every later XPath lookup is built from those values. The lookup finds an existing
 * assemblyIdentity and decides what happens next. An install may rewrite the codeBase href in
 * place, or replace the entry, or add a new one. An uninstall deletes the entry. toLower supplies
 * the case-folding XPath wrapper that each lookup uses to compare attribute values.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Configuration;

namespace MacCfgUpd
{
    class Program
    {
        static void Main(string[] args)
        {
            // id ends up as the namespace of the assemblyBinding element, href as the file URI of
            // the assembly, and path as the location of the machine configuration file that is
            // edited and saved.
            string id = string.Empty;
            string href = string.Empty;
            string name = string.Empty;
            string culture = string.Empty;
            string token = string.Empty;
            string version = string.Empty;
            string arch = string.Empty;
            string path = string.Empty;
            bool install = false;
            bool unistall = false;

            //
            // parse arguments
            //
            for (int i = 0; i < args.Length; i++)
            {
                bool flag = false;
                // If more than one existing file is passed, each later one overwrites the identity
                // values taken from the earlier ones. Arguments that are neither flags nor
                // existing files are ignored.
                string fullName = args[i].Trim();
                // A leading slash marks a switch only when no file exists by that exact name, so a
                // file path that starts with a slash is still treated as an assembly.
                if (fullName.Substring(0, 1) == "/" && !System.IO.File.Exists(fullName))
                {
                    flag = true;
                    fullName = fullName.Substring(1);
                }
                if (!flag && System.IO.File.Exists(fullName))
                {
                    // The path is made absolute first, because the Uri constructor rejects a
                    // relative path.
                    Uri uri = new Uri(System.IO.Path.GetFullPath(fullName));
                    href = uri.AbsoluteUri;
                    // The assembly is loaded for reflection only, so its metadata can be read
                    // without running any of its code.
                    Assembly assem = Assembly.ReflectionOnlyLoadFrom(fullName);
                    if (assem != null)
                    {
                        AssemblyName an = new AssemblyName(assem.FullName);
                        name = an.Name;
                        culture = an.CultureName;
                        version = an.Version.ToString();
                        byte[] bToken = an.GetPublicKeyToken();
                        token = string.Empty;
                        // Each byte becomes two lowercase hex digits, so bytes 0xB7 and 0x7A give
                        // "b77a". An unsigned assembly has an empty token array, so token stays
                        // empty and its clause is left out of every lookup.
                        for (int j = 0; j < bToken.GetLength(0); j++)
                            token += string.Format("{0:x2}", bToken[j]);
                        //
                        // Map .Net ProcessorArchitecture and manifest architecture of application
                        //
                        switch (an.ProcessorArchitecture)
                        {
                            case ProcessorArchitecture.None:
                                arch = "None";  // As reference assemblies add check for binding redirect "msil"
                                break;
                            case ProcessorArchitecture.MSIL:
                                arch = "MSIL";
                                break;
                            case ProcessorArchitecture.X86:
                                arch = "x86";
                                break;
                            case ProcessorArchitecture.IA64:
                                arch = "ia64";
                                break;
                            case ProcessorArchitecture.Amd64:
                                arch = "amd64";
                                break;
                            case ProcessorArchitecture.Arm:
                                // An empty architecture drops the processorArchitecture clause
                                // from the fallback lookups. Values not listed here leave arch as
                                // it was.
                                arch = "";
                                break;
                        }
                    }
                }
                else if (flag)
                {
                    // The case-insensitive compare already accepts "INSTALL" or "Install". The
                    // single-letter checks cover both cases explicitly.
                    if (fullName == "i" || fullName == "I" || String.Compare(fullName, "install", true) == 0)
                        install = true;
                    if (fullName == "u" || fullName == "U" || String.Compare(fullName, "uninstall", true) == 0)
                        unistall = true;
                }
            }

            if (culture == string.Empty)
                culture = "neutral"; // As reference assemblies add check for binding redirect ""

            if (install & unistall)
            {
               Console.WriteLine("Install and uninstall can not use same time.");
               return; 
            }
            // name is filled in only when an assembly file was loaded, so an empty name means no
            // file was given.
            if (install && name == string.Empty)
            {
                Console.WriteLine("No assembly file given to install.");
                return;
            }
            // With no switch the tool only reports the identity. If no file was given, every field
            // is empty except culture, which prints as "neutral".
            if (!install && !unistall)
            {
                Console.WriteLine("Assembly Info : ");
                Console.WriteLine("  Name                  : " + name);
                Console.WriteLine("  Culture               : " + culture);
                Console.WriteLine("  Version               : " + version);
                Console.WriteLine("  PublicKeyToken        : " + token);
                Console.WriteLine("  ProcessorArchitecture : " + arch);
                return;
            }

            string NSPrefix = "";
            XmlNamespaceManager NSManager = null;

            // Only the path of the machine configuration is taken from the Configuration API. The
            // file itself is then edited as raw XML.
            Configuration config = ConfigurationManager.OpenMachineConfiguration(); 
            ConfigXmlDocument doc = new ConfigXmlDocument();
            path = config.FilePath;
            doc.Load(path);
            XmlNode runtimeNode = doc.SelectSingleNode("//configuration/runtime");
            // The first assemblyBinding element under runtime is taken as the binding container,
            // and its xmlns decides the namespace used for every lookup and every new element.
            XmlNode bindingsNode = runtimeNode.SelectSingleNode("*[local-name()='assemblyBinding']");
            if (bindingsNode != null)
            {
                XmlAttribute ns = (XmlAttribute)bindingsNode.Attributes["xmlns"];
                if (ns != null)
                    id = ns.InnerText;
                else
                    id = "urn:schemas-microsoft-com:asm.v1";
            }
            else
            {
                id = "urn:schemas-microsoft-com:asm.v1";
            }
            //
            // set xml namespace manager
            //
            NSManager = new XmlNamespaceManager(doc.NameTable);
            NSPrefix = "mc:";
            // XPath cannot match elements in a default namespace without a prefix, so "mc" is
            // bound to id. The trailing colon is kept in NSPrefix so it can be joined directly
            // into path steps.
            NSManager.AddNamespace(NSPrefix.Substring(0, NSPrefix.Length - 1), id);

            // read nodes info (nodes assemblyIdentity and codeBase)
            string nodePath = "./" + NSPrefix + "assemblyBinding/"
                + NSPrefix + "dependentAssembly/"
                + NSPrefix + "assemblyIdentity";
            string name2 = Program.toLower("@name") + "='" + name.ToLower() + "' ";
            string version2 = string.IsNullOrEmpty(version) ? "" : "and "
               + Program.toLower("@version") + "='" + version.ToLower() + "' ";
            string token2 = string.IsNullOrEmpty(token) ? "" : "and "
               + Program.toLower("@publicKeyToken") + "='" + token.ToLower() + "' ";
            XmlNode idnode = runtimeNode.SelectSingleNode(nodePath + "[" + name2 + version2 + token2 + "]", NSManager);
            XmlNode dnode = null;
            // The first lookup matches on name, version and token. It falls back to culture and
            // architecture matching when nothing is found.
            if (idnode == null)
            {
                // Culture is never empty here, because it defaults to "neutral", so this clause is
                // always present. Unlike the other values, it is not lowercased.
                string culture2 = string.IsNullOrEmpty(culture) ? "" : "and "
                   + Program.toLower("@culture") + "='" + culture + "' ";
                string arch2 = string.IsNullOrEmpty(arch) ? "" : "and "
                   + Program.toLower("@processorArchitecture") + "='" + arch.ToLower() + "' ";

                idnode = runtimeNode.SelectSingleNode(nodePath + "[" + name2 + token2 + culture2 + arch2 + "]", NSManager);
                // When the assembly reports no architecture, an entry marked msil is accepted
                // before the architecture clause is dropped.
                if (idnode == null && arch == "None")
                    idnode = runtimeNode.SelectSingleNode(nodePath + "[" + name2 + token2 + culture2 + "and " + Program.toLower("@processorArchitecture") + "='msil' ]", NSManager);
                if (idnode == null)
                    idnode = runtimeNode.SelectSingleNode(nodePath + "[" + name2 + token2 + arch2 + "]", NSManager);
                // The last fallback matches on name and token alone, so any version of the
                // assembly can be found here.
                if (idnode == null)
                    idnode = runtimeNode.SelectSingleNode(nodePath + "[" + name2 + token2 + "]", NSManager);
            }

            if (idnode != null)
            {
                XmlNode uNode = idnode.ParentNode;

                if (install)
                {
                    // this assembly already installed?
                    dnode = uNode.SelectSingleNode("./" + NSPrefix + "codeBase[" + Program.toLower("@version") + "='" + version.ToLower() + "']", NSManager);

                    if (dnode != null)
                    {
                        XmlAttribute codeBase =  (XmlAttribute)dnode.Attributes["href"];
                        if (codeBase != null)
                        {
                            // The two-argument compare is case-sensitive, so an href that differs
                            // only in case counts as different and gets rewritten.
                            if (String.Compare(codeBase.InnerText, href) == 0)
                            {
                                Console.WriteLine("Assembly " + name + " already installed");
                                return;
                            }
                            // The existing identity and version are kept, and only the location
                            // moves to the new file.
                            codeBase.InnerText = href;
                            doc.Save(path);
                            return;
                        }
                        // remove dependentAssembly with its assemblyIdentity and codeBase
                        uNode.ParentNode.RemoveChild(uNode);
                        idnode = null;
                        uNode = null;
                    }
                    else
                    {
                        // remove old assemblyIdentity, dependentAssembly
                        uNode.ParentNode.RemoveChild(uNode);
                        idnode = null;
                        uNode = null;
                    }
                }
                else if (unistall)
                {
                    // remove dependentAssembly with its assemblyIdentity and codeBase
                    uNode.ParentNode.RemoveChild(uNode);
                    doc.Save(path);
                    return;
                }
            }

            // On every path that reaches here during install, idnode is null, because a matched
            // entry has either returned or been removed.
            if (install)
            {
                XmlAttribute attrib = null;              

                // When runtime has no assemblyBinding element, a new one is created in
                // namespace id. The xmlns attribute built here is never appended, because the
                // element's namespace already serialises it.
                if (bindingsNode == null)
                {
                    //
                    // add node namespace to configuration,runtime
                    //
                    bindingsNode = doc.CreateElement("assemblyBinding", id);
                    // The new assemblyBinding goes last under runtime, in the namespace taken as
                    // id.
                    runtimeNode.AppendChild(bindingsNode);
                    attrib = doc.CreateAttribute("xmlns");
                    attrib.Value = id;

                }

                XmlNode depNode = doc.CreateElement("dependentAssembly", id);
                // The new entry always goes into bindingsNode, which is the first assemblyBinding,
                // even when the removed entry sat in another one.
                bindingsNode.AppendChild(depNode);
                
                if (idnode == null)
                {

                    // The identity is written with name, version, culture and publicKeyToken, but
                    // no processorArchitecture, even though the lookups can match on it.
                    idnode = doc.CreateElement("assemblyIdentity", id);
                    depNode.AppendChild(idnode);

                    attrib = doc.CreateAttribute("name");
                    attrib.Value = name;
                    idnode.Attributes.Append(attrib);

                    if (!string.IsNullOrEmpty(version))
                    {
                        attrib = doc.CreateAttribute("version");
                        attrib.Value = version;
                        idnode.Attributes.Append(attrib);
                    }

                    if (!string.IsNullOrEmpty(culture))
                    {
                        attrib = doc.CreateAttribute("culture");
                        attrib.Value = culture;
                        idnode.Attributes.Append(attrib);
                    }
                    if (!string.IsNullOrEmpty(token))
                    {
                        attrib = doc.CreateAttribute("publicKeyToken");
                        attrib.Value = token;
                        idnode.Attributes.Append(attrib);
                    }
                }

                // A codeBase is created only while dnode is still null.
                if (dnode == null)
                {
                    //
                    // register new application (new name version)
                    //
                    dnode = doc.CreateElement("codeBase", id);
                    depNode.AppendChild(dnode);
                    if (!string.IsNullOrEmpty(version))
                    {
                        attrib = doc.CreateAttribute("version");
                        attrib.Value = version;
                        dnode.Attributes.Append(attrib);
                    }
                    if (!string.IsNullOrEmpty(href))
                    {
                        attrib = doc.CreateAttribute("href");
                        attrib.Value = href;
                        dnode.Attributes.Append(attrib);
                    }
                }

                // we need to flush it
                doc.Save(path);
                return;
            }
        }

        static internal string toLower(string nodeName)
        {
            // translate maps only the ASCII letters A to Z to lowercase, so translate(@name, …)
            // turns "MyLib" into "mylib". Other characters pass through unchanged.
            return "translate(" + nodeName + ", 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')";
        }
    }
}

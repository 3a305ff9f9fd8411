using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }
        public static bool _Needs_Context = true;
    }

    internal partial class marshal_context : IDisposable
    {
        public marshal_context()
        {
        }
        private void CleanUp()
        {
            // Every IDisposable in the clean-up list is disposed in insertion order; other items
            // are skipped.
            IDisposable disposable;
            object item = null;
            var enumerator = _clean_up_list.GetEnumerator();
            while (enumerator.MoveNext())
            {
                item = enumerator.Current;
                disposable = item as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public unsafe sbyte* MarshalString(ref string _from)
        {
            // The clean-up list is passed to marshal_as, so anything it adds there is disposed
            // together with this context.
            sbyte* s = StringMarshaler.marshal_as(ref _from, _clean_up_list);
            return s;
        }

        // Data
        internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();

        // Embedded types
        public partial class StringMarshaler
        {
            public StringMarshaler()
            {
            }
        }
    }

    internal class UnmanagedBuffer : context_node_base, IDisposable
    {
        private unsafe void Release()
        {
            FreePointer();
        }
        private unsafe void FreePointer()
        {
            // A null pointer is never passed on.
            if (_ptr != (null))
            {
                Module1.fp((void*) _ptr);
            }
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]  bool disposing)
        {
            // Both paths end in FreePointer, so the native pointer is handed to Module1.fp whether
            // or not disposal was explicit.
            if (disposing)
            {
                Release();
            }
            else
            {
                FreePointer();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Data
        private unsafe sbyte* _ptr;
    }
}

namespace managedPkcs11
{
    /// <summary>
    /// This class provides a minimal layer to initialize the library and to connect to the
    /// native PKCS#11 library.
    /// </summary>
    public partial class PKCS11Implementation : iaik.pkcs.pkcs11.wrapper.PKCS11
    {
        /// <summary>
        /// This routine initializes the library.
        /// </summary>
        protected static void initializeLibrary()
        {
            // The lock serializes setup with teardown and with disconnect.
            lock (s_LockObject)
            {
            }
        }
        /// <summary>
        /// This routine finalizes the library. This comprises the removal of all module and
        /// notify entries.
        /// </summary>
        protected static void finalizeLibrary()
        {
            // Teardown runs under the same lock as setup and disconnect, so no module entry is
            // removed halfway through a clear.
            lock (s_LockObject)
            {
                ModuleList.getInstance().removeAllModuleEntries();
                // This drains the notify table. Each call removes one entry while any remain and
                // returns null once the table is empty, so the loop ends.
                while (NotifyList.getInstance().removeFirstNotifyEntry() != null)
                {
                }
            }
        }
        /// <summary>
        /// Ensure that the library is initialized.
        /// </summary>
        public static void ensureLinkedAndInitialized()
        {
            lock (s_LockObject)
            {
                // Monitor locks are re-entrant, so initializeLibrary and finalizeLibrary can take
                // s_LockObject again while this method already holds it.
                if (linkedAndInitialized_)
                {
                    return;
                }
                initializeLibrary();
                // The flag is set only after initializeLibrary returns, so if that call throws,
                // the next call tries again.
                linkedAndInitialized_ = true;
            }
        }
        /// <summary>
        /// Ensure that the library is finalized.
        /// </summary>
        public static void ensureUnlinkedAndFinalized()
        {
            lock (s_LockObject)
            {
                if (!linkedAndInitialized_)
                {
                    return;
                }
                finalizeLibrary();
                // If finalizeLibrary throws, the flag stays true and the library still counts as
                // initialized.
                linkedAndInitialized_ = false;
            }
        }
        /// <summary>
        /// Obsolete constructor.
        /// </summary>
        /// <param name="pkcs11ModulePath">
        /// The path to the native PKCS#11 library.
        /// </param>
        /// <param name="pkcs11WrapperPath">
        /// The path to the native wrapper library.
        /// </param>
        /// <remarks>
        /// This constructor is not supported.
        /// </remarks>
        public PKCS11Implementation(string pkcs11ModulePath, string pkcs11WrapperPath)
        {
            // This constructor neither runs library setup, sets the module path nor connects; it
            // only writes a message.
            Console.WriteLine("Bu constructor su anda desteklenmiyor");
        }
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="pkcs11ModulePath">
        /// The path to the native PKCS#11 library.
        /// </param>
        public PKCS11Implementation(string pkcs11ModulePath)
        {
            // Library setup comes first so that the shared registries are in place before this
            // module connects.
            ensureLinkedAndInitialized();

            // The path must be set before connect, because Equals, GetHashCode and ToString of
            // this instance all read it.
            pkcs11ModulePath_ = pkcs11ModulePath;

            connect(pkcs11ModulePath);
        }
        /// <summary>
        /// Removes the module entry of this module from the <code>ModuleList</code>.
        /// </summary>
        protected void disconnect()
        {
            lock (s_LockObject)
            {
                // Removal matches keys by Equals, so this also removes an entry put there by
                // another instance whose path resolves to the same file.
                ModuleList.getInstance().removeModuleEntry(this);
            }
        }
        /// <summary>
        /// Tests if this PKCS11Implementation is "equal" to some other object. PKCS11-objects
        /// are equal, if they are located in the same path of operating system.
        /// </summary>
        /// <param name="otherObject">
        /// An object.
        /// </param>
        /// <returns>
        /// <code>true</code> if the given object is "equal" to this pkcs#11 module,
        /// <code>false</code> otherwise.
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object otherObject)
        {
            bool __retVal;
            PKCS11Implementation pkcs11OtherImplementation = null;
            System.IO.FileInfo fileIn = null;
            System.IO.FileInfo fileIn2 = null;

            fileIn = null;
            // The == on object compares references, so identity is checked before any path work.
            if (this == otherObject)
            {
                __retVal = true;
            }
            else if (otherObject is PKCS11Implementation)
            {
                pkcs11OtherImplementation = otherObject as PKCS11Implementation;
                // Equal raw path strings short-circuit to true. Otherwise both paths are resolved
                // to absolute FullName form, so a relative and an absolute path to the same file
                // count as equal. ModuleList keys on this, so such instances share one entry.
                if (pkcs11ModulePath_.Equals(pkcs11OtherImplementation.pkcs11ModulePath_))
                {
                    __retVal = true;
                }
                else
                {
                    try
                    {
                        fileIn = new System.IO.FileInfo(pkcs11ModulePath_);
                        fileIn2 = new System.IO.FileInfo(pkcs11OtherImplementation.pkcs11ModulePath_);
                        if (fileIn.FullName.Equals(fileIn2.FullName))
                        {
                            __retVal = true;
                        }
                        else
                        {
                            __retVal = false;
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        __retVal = false;
                    }
                }
            }
            else
            {
                __retVal = false;
            }
            return __retVal;
        }
        /// <summary>
        /// A hash code for this pkcs#11 module.
        /// </summary>
        /// <returns>
        /// A hash code for this pkcs#11 module.
        /// </returns>
        public override int GetHashCode()
        {
            int __retVal;

            System.IO.FileInfo fileIn = null;

            try
            {
                fileIn = new System.IO.FileInfo(pkcs11ModulePath_);
                // The hash comes from FullName, just as Equals compares FullName, so two instances
                // that Equals calls equal also get the same hash. Only an IOException falls back
                // to hashing the raw path string.
                __retVal = fileIn.FullName.GetHashCode();
            }
            catch (System.IO.IOException)
            {
                __retVal = pkcs11ModulePath_.GetHashCode();
            }
            return __retVal;
        }
        /// <summary>
        /// Returns a string representation of this PKCS11Implementation.
        /// </summary>
        /// <returns>
        /// A string representation of this PKCS11.
        /// </returns>
        public override string ToString()
        {
            System.Text.StringBuilder txt = null;

            txt = new System.Text.StringBuilder();

            txt.Append("Module Name: ");
            txt.Append(pkcs11ModulePath_);
            return txt.ToString();
        }
        /// <summary>
        /// A path for PKCS#11 implementation module.
        /// </summary>
        protected string pkcs11ModulePath_;
        /// <summary>
        /// Indicates if the library is initialized.
        /// </summary>
        protected static bool linkedAndInitialized_;

        // Data
        private static object s_LockObject = new object();
        private static string PKCS11_WRAPPER = "pkcs11wrapper";
    }

    /// <summary>
    /// These are static bridges that forward the mutex callbacks to the application's handlers and
    /// turn a thrown PKCS11Exception into a uint status code.
    /// </summary>
    public class InitArgs
    {
        public static uint callJCreateMutex(out object pMutex)
        {
            object mutex = null;
            System.Exception jException;
            iaik.pkcs.pkcs11.wrapper.PKCS11Exception pkcs11Ex = null;
            uint rv;

            jException = null;

            rv = 0;
            mutex = null;
            try
            {
                mutex = initArgs.CreateMutex.ck_createmutex();
            }
            catch (System.Exception e)
            {
                jException = e;
                // The caught exception is expected to be a PKCS11Exception. Its ErrorCode,
                // truncated to uint, is the status handed back; 0 means success.
                pkcs11Ex = (iaik.pkcs.pkcs11.wrapper.PKCS11Exception) jException;
                rv = ((uint) pkcs11Ex.ErrorCode);
            }
            pMutex = mutex;

            return rv;
        }

        public static uint callJDestroyMutex(object mutex)
        {
            uint rv;
            System.Exception jException;

            iaik.pkcs.pkcs11.wrapper.PKCS11Exception pkcs11Ex = null;
            jException = null;

            rv = 0;
            try
            {
                initArgs.DestroyMutex.ck_destroymutex(mutex);
            }
            catch (System.Exception e)
            {
                jException = e;
                pkcs11Ex = (iaik.pkcs.pkcs11.wrapper.PKCS11Exception) jException;
                rv = ((uint) pkcs11Ex.ErrorCode);
            }

            return rv;
        }

        public static uint callJLockMutex(object mutex)
        {
            uint rv;
            System.Exception jException;
            iaik.pkcs.pkcs11.wrapper.PKCS11Exception pkcs11Ex = null;
            jException = null;

            rv = 0;
            try
            {
                initArgs.LockMutex.ck_lockmutex(mutex);
            }
            catch (System.Exception e)
            {
                jException = e;
                pkcs11Ex = (iaik.pkcs.pkcs11.wrapper.PKCS11Exception) jException;
                rv = ((uint) pkcs11Ex.ErrorCode);
            }

            return rv;
        }

        public static uint callJUnlockMutex(object mutex)
        {
            uint rv;
            System.Exception jException;
            iaik.pkcs.pkcs11.wrapper.PKCS11Exception pkcs11Ex = null;
            jException = null;

            rv = 0;
            try
            {
                initArgs.UnlockMutex.ck_unlockmutex(mutex);
            }
            catch (System.Exception e)
            {
                jException = e;
                pkcs11Ex = (iaik.pkcs.pkcs11.wrapper.PKCS11Exception) jException;
                rv = ((uint) pkcs11Ex.ErrorCode);
            }

            return rv;
        }
        /// <summary>
        /// This returns the single instance created at type initialization. The private constructor
        /// prevents others.
        /// </summary>
        public static InitArgs getInstance()
        {
            InitArgs instanceLocal_ = instance;
            return instanceLocal_;
        }
        // Private
        private InitArgs()
        {
        }

        // Data
        private static iaik.pkcs.pkcs11.wrapper.CK_C_INITIALIZE_ARGS initArgs;
        private static readonly InitArgs instance = new InitArgs();
    }
}

namespace msclr
{
    internal struct _detail_class
    {
        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }

        public static string _safe_true = _detail_class.dummy_struct.dummy_string;
        public static string _safe_false = null;
    }
}

namespace managedPkcs11
{
    public class ModuleListNode
    {
        public object pkcs11Implementation;
        public ModuleData moduleData;
        public ModuleListNode(object aPkcs11Implementation, ModuleData aModuleData)
        {
            pkcs11Implementation = aPkcs11Implementation;
            moduleData = aModuleData;
        }
        public static int count = 0;
    }
    /// <summary>
    /// This is the registry of loaded modules, keyed by PKCS11Implementation with its path-based
    /// equality, mapping each key to its ModuleListNode.
    /// </summary>
    public class ModuleList
    {
        /// <summary>
        /// Prints info about the modules.
        /// </summary>
        /// <returns>
        /// Number of modules
        /// </returns>
        public int printModuleInfo()
        {
            System.Collections.IDictionaryEnumerator enumerator = null;

            // This prints the count and then each key with the default string form of its node.
            System.Console.WriteLine("printModuleInfo():{0} adet modul var", syncModuleList.Count);
            enumerator = syncModuleList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry) enumerator.Current;
                System.Console.WriteLine("Key = {0}, Value = {1}", de.Key,
                    de.Value);
            }
            return (syncModuleList.Count);
        }
        /// <summary>
        /// Puts an entry into this <code>ModuleList</code>.
        /// </summary>
        /// <param name="aPkcs11Implementation">
        /// A <code>PKCS11Implementation</code> , may not be <code>NULL</code>
        /// </param>
        /// <param name="aModuleData">
        /// A <code>ModuleData</code> .
        /// </param>
        public void putModuleEntry(object aPkcs11Implementation, ModuleData aModuleData)
        {
            ModuleListNode jModuleListNode = null;
            System.Exception je = null;

            // A null implementation or null module data is ignored silently, so the table never
            // holds a null ModuleData.
            if (aPkcs11Implementation == null)
            {
                return;
            }
            if (aModuleData == null)
            {
                return;
            }
            jModuleListNode = new ModuleListNode(aPkcs11Implementation,
                aModuleData);

            try
            {
                // Hashtable.Add throws ArgumentException on a key that is already present, so an
                // existing entry is removed first and the new node replaces it. Keys compare
                // through PKCS11Implementation.Equals, so a second instance for the same module
                // file replaces the first instance's entry.
                if (syncModuleList.Contains(aPkcs11Implementation))
                {
                    syncModuleList.Remove(aPkcs11Implementation);
                    syncModuleList.Add(aPkcs11Implementation, jModuleListNode);
                }
                else
                {
                    syncModuleList.Add(aPkcs11Implementation, jModuleListNode);
                }
            }
            catch (System.Exception e)
            {
                je = e;
                throw (je);
            }
        }

        /// <summary>
        /// Gets an entry from this <code>ModuleList</code> for a given
        /// <code>PKCS11</code> object.
        /// </summary>
        /// <param name="aPkcs11Implementation">
        /// A <code>PKCS11Implementation</code> .
        /// </param>
        /// <returns>
        /// A <code>ModuleData</code> if an entry exists, otherwise
        /// <code>NULL</code> is returned. <code>NULL</code> is also returned
        /// if <code>aPkcs11Implementation == NULL</code>.
        /// </returns>
        public ModuleData getModuleEntry(object aPkcs11Implementation)
        {
            ModuleData __retVal;
            ModuleListNode jModuleListNode = null;

            jModuleListNode = null;
            // Null is returned for a null key, an empty table or a key that is absent.
            if (aPkcs11Implementation == null || syncModuleList.Count == 0)
            {
                return (null);
            }
            if (syncModuleList.Contains(aPkcs11Implementation))
            {
                jModuleListNode = (ModuleListNode) syncModuleList[aPkcs11Implementation];
            }
            else
            {
                return (null);
            }
            __retVal = jModuleListNode.moduleData;
            return __retVal;
        }

        /// <summary>
        /// Test, whether a given PKCS#11 module is present in the module list.
        /// </summary>
        /// <param name="aPkcs11Implementation">
        /// The pkcs#11 module.
        /// </param>
        /// <returns>
        /// <code>true</code> if the module is present. <code>false</code>
        /// otherwise.
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool isModulePresent(object aPkcs11Implementation)
        {
            bool __retVal;
            ModuleData jModuleData = null;

            jModuleData = getModuleEntry(aPkcs11Implementation);
            // Since putModuleEntry never stores null ModuleData, presence here is the same as
            // having an entry in the table.
            if (jModuleData == null)
            {
                __retVal = false;
            }
            else
            {
                __retVal = true;
            }
            return __retVal;
        }

        /// <summary>
        /// Removes an entry from the <code>ModuleList</code> for a given
        /// <code>PKCS11</code> module.
        /// </summary>
        /// <param name="aPkcs11Implementation">
        /// A <code>PKCS11Implementation</code> , may not be <code>NULL</code>
        /// .
        /// </param>
        /// <returns>
        /// The removed <code>ModuleData</code> or <code>NULL</code> if no
        /// entry exists.
        /// </returns>
        public ModuleData removeModuleEntry(object aPkcs11Implementation)
        {
            ModuleData __retVal;
            ModuleListNode jModuleListNode = null;

            jModuleListNode = null;
            if (aPkcs11Implementation == null || syncModuleList.Count == 0)
            {
                return (null);
            }

            if (syncModuleList.ContainsKey(aPkcs11Implementation))
            {
                jModuleListNode = (ModuleListNode) syncModuleList[aPkcs11Implementation];
            }
            else
            {
                jModuleListNode = null;
            }

            // Remove is a no-op when the key is absent, so the result is null in that case.
            syncModuleList.Remove(aPkcs11Implementation);

            __retVal = jModuleListNode == null ? null : jModuleListNode.moduleData;
            return __retVal;
        }

        /// <summary>
        /// Removes all elements form a <code>ModuleList</code>.
        /// </summary>
        public void removeAllModuleEntries()
        {
            syncModuleList.Clear();
        }

        /// <summary>
        /// Returns the given ModuleList node.
        /// </summary>
        /// <param name="aPkcs11Implementation">
        /// The pkcs#11 module.
        /// </param>
        /// <param name="aModuleListNode">
        /// The ModuleList node.
        /// </param>
        /// <returns>
        /// The given ModuleList node.
        /// </returns>
        public static ModuleListNode getInputParameter(object aPkcs11Implementation, ModuleListNode aModuleListNode)
        {
            ModuleListNode instanceParamLocal = aModuleListNode;
            return instanceParamLocal;
        }
        /// <summary>
        /// There is one shared ModuleList per process, created at type initialization. The private
        /// constructor prevents any other instance.
        /// </summary>
        public static ModuleList getInstance()
        {
            ModuleList instanceLocal_ = instance;
            return instanceLocal_;
        }
        // Private
        private ModuleList()
        {
            moduleList = new System.Collections.Hashtable();
            // All access goes through the synchronized wrapper, so each single Hashtable call is
            // thread-safe for writers. The raw table is kept only as the wrapper's store.
            syncModuleList = System.Collections.Hashtable.Synchronized(moduleList);
        }

        // Data
        private System.Collections.Hashtable moduleList;
        private System.Collections.Hashtable syncModuleList;

        private static readonly ModuleList instance = new ModuleList();
    }
    /// <summary>
    /// Encapsulation.
    /// </summary>
    public class NotifyEncapsulation
    {
        public NotifyEncapsulation()
        {
        }
        public object jNotifyObject;
        public object jApplicationData;
    }
    public class NotifyListNode
    {
        public uint hSession;
        public NotifyEncapsulation notifyEncapsulation;
        public NotifyListNode(uint session, NotifyEncapsulation aNotifyEncapsulation)
        {
            hSession = session;
            notifyEncapsulation = aNotifyEncapsulation;
        }
    }
    /// <summary>
    /// This is the registry of notify handlers, keyed by boxed uint session handle, with at most
    /// one node per handle.
    /// </summary>
    public class NotifyList
    {
        /// <summary>
        /// Puts an entry into this <code>NotifyList</code>.
        /// </summary>
        /// <param name="hSession">
        /// The session handle.
        /// </param>
        /// <param name="notifyEncapsulation">
        /// A <code>NotifyEncapsulation</code>, may not be <code>NULL</code>.
        /// </param>
        public void putNotifyEntry(uint hSession, NotifyEncapsulation notifyEncapsulation)
        {
            System.Exception je = null;

            NotifyListNode jNotifyListNode = null;
            je = null;
            if (notifyEncapsulation == null)
            {
                return;
            }

            jNotifyListNode = new NotifyListNode(hSession, notifyEncapsulation);

            try
            {
                // Only one notify entry may exist per session handle. A second Add for the same
                // handle throws ArgumentException, which is logged and rethrown to the caller.
                syncNotifyList.Add(hSession, jNotifyListNode);
            }
            catch (System.Exception e)
            {
                je = e;
                System.Console.WriteLine("NotifyList::putNotifyEntry : {0}", je);
                throw (je);
            }
        }

        /// <summary>
        /// Removes an entry from the <code>NotifyList</code>.
        /// </summary>
        /// <param name="hSession">
        /// The session handle.
        /// </param>
        /// <returns>
        /// The removed <code>NotifyEncapsulation</code> or <code>NULL</code>
        /// if no entry exists.
        /// </returns>
        public NotifyEncapsulation removeNotifyEntry(uint hSession)
        {
            NotifyEncapsulation __retVal;
            NotifyListNode jNotifyListNode = null;

            jNotifyListNode = null;
            if (syncNotifyList.Count == 0)
            {
                return (null);
            }

            if (syncNotifyList.ContainsKey(hSession))
            {
                jNotifyListNode = (NotifyListNode) syncNotifyList[hSession];
            }
            else
            {
                jNotifyListNode = null;
            }

            // Hashtable.Remove does nothing for a missing key. Both a missing handle and an empty
            // table give null.
            syncNotifyList.Remove(hSession);

            __retVal = jNotifyListNode == null ? null : jNotifyListNode.notifyEncapsulation;
            return __retVal;
        }

        public NotifyEncapsulation removeFirstNotifyEntry()
        {
            NotifyEncapsulation __retVal;
            System.Collections.IDictionaryEnumerator enumerator = null;

            if (syncNotifyList.Count == 0)
            {
                return (null);
            }

            enumerator = syncNotifyList.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return (null);
            }
            // Hashtable order is unspecified, so the entry called "first" is arbitrary. The
            // enumerator only supplies one key and is not moved again after the removal. Keys are
            // always boxed uint from putNotifyEntry, so the unboxing cast matches.
            __retVal = removeNotifyEntry((uint) ((System.Collections.DictionaryEntry) enumerator.Current).Key);

            return __retVal;
        }
        /// <summary>
        /// Gets a info about notify to print.
        /// </summary>
        /// <returns>
        /// Number of notify.
        /// </returns>
        public int printNotifyInfo()
        {
            System.Collections.IDictionaryEnumerator enumerator = null;

            // This prints the count and then each session handle with the default string form of
            // its node.
            System.Console.WriteLine("{0} adet NOTIFY_ENCAP var", syncNotifyList.Count);
            enumerator = syncNotifyList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry) enumerator.Current;
                System.Console.WriteLine("Key = {0}, Value = {1}", de.Key,
                    de.Value);
            }
            return (syncNotifyList.Count);
        }

        /// <summary>
        /// This static method calls the C_Notify method of an application (callback method).
        /// </summary>
        /// <param name="hSession">
        /// The session handle.
        /// </param>
        /// <param name="event"> 
        /// The notification event type.
        /// </param>
        /// <param name="pApplication">
        /// The application
        /// </param>
        public static uint notifyCallback(uint hSession, uint @event, NotifyEncapsulation pApplication)
        {
            uint rv;
            NotifyEncapsulation ntfyApplication_ = null;
            System.Exception jException;
            iaik.pkcs.pkcs11.wrapper.PKCS11Exception pkcs11Ex = null;
            iaik.pkcs.pkcs11.wrapper.CK_NOTIFY ck_notify = null;

            pkcs11Ex = null;
            jException = null;
            rv = 0;
            // With no encapsulation there is nothing to call, and 0 is returned, which PKCS#11
            // defines as CKR_OK.
            if (pApplication == null)
            {
                return rv;
            }
            ntfyApplication_ = pApplication;

            // The uint handle and event are widened to the wrapper's long parameters without a
            // change of sign: 0xFFFFFFFF becomes 4294967295, not -1.
            long lhSession = hSession;
            long levent = @event;

            try
            {
                ck_notify = ntfyApplication_.jNotifyObject as iaik.pkcs.pkcs11.wrapper.CK_NOTIFY;
                ck_notify.ck_notify(lhSession, levent, ntfyApplication_.jApplicationData);
            }
            catch (System.Exception e)
            {
                jException = e;
                // A PKCS11Exception's ErrorCode becomes the returned PKCS#11 status, any other
                // exception gives CKR_FUNCTION_FAILED, and 0 means the application callback succeeded.
                pkcs11Ex = jException as iaik.pkcs.pkcs11.wrapper.PKCS11Exception;
                rv = pkcs11Ex != null ? ((uint) pkcs11Ex.ErrorCode) : 0x00000006u;
            }

            return rv;
        }
        /// <summary>
        /// There is one shared NotifyList per process, created at type initialization.
        /// </summary>
        public static NotifyList getInstance()
        {
            NotifyList instanceLocal_ = instance;
            return instanceLocal_;
        }
        // Private
        private NotifyList()
        {
            notifyList = new System.Collections.Hashtable();
            // All access goes through the synchronized wrapper, so each single call is serialized
            // for writers.
            syncNotifyList = System.Collections.Hashtable.Synchronized(notifyList);
        }

        // Data
        private System.Collections.Hashtable notifyList;
        private System.Collections.Hashtable syncNotifyList;

        private static readonly NotifyList instance = new NotifyList();
    }
}

/// <summary>
/// The private field only fills the 4 bytes given by Size. The struct carries no managed data.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB()]
public struct HINSTANCE__
{
    private int unused;
}

/// <summary>
/// The Size attribute sets the native size, not the field: this struct is 16 bytes although its one
/// field takes 8. The size must match the native type for interop.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB()]
internal struct _EXCEPTION_POINTERS
{

    // Data
    private long _u;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB()]
internal struct OpaqueHandle
{
    private long _u;
}

namespace b
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB()]
    internal struct LanguageSupport
    {

        // Data
        private long _Impl;
    }
}

namespace StdTypes
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [Microsoft.VisualC.DebugInfoInPDB()]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    internal struct StdOpaqueHandle
    {
        private long valptr;
    }
}

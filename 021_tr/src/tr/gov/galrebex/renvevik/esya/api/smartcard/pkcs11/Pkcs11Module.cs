using System;
using System.Collections.Generic;
using iaik.pkcs.pkcs11.wrapper;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// A PKCS#11 module loaded through Pkcs11Interop, shared by every card object of the process that uses the same
    /// file. It is initialised when the first user takes it and finalised when the last one gives it back, so the
    /// next user sees the tokens as they are then (SoftHSM2, for one, reads its config at initialisation).
    /// </summary>
    internal sealed class Pkcs11Module
    {
        internal static readonly Pkcs11InteropFactories Factories = new Pkcs11InteropFactories();
        private static readonly Dictionary<string, Pkcs11Module> sModules = new Dictionary<string, Pkcs11Module>();

        private readonly string mPath;
        private readonly IPkcs11Library mLibrary;
        private int mUsers;

        private Pkcs11Module(string aPath, IPkcs11Library aLibrary)
        {
            mPath = aPath;
            mLibrary = aLibrary;
        }

        /// <summary>
        /// Takes the module of the card type, loading it if no one holds it; give it back with release().
        /// </summary>
        internal static Pkcs11Module acquire(CardType aCardType)
        {
            string path = aCardType.getModulePath();
            if (path == null)
                throw new SmartCardException("No PKCS#11 module is configured for card type " + aCardType.getName());
            lock (sModules)
            {
                Pkcs11Module module;
                if (!sModules.TryGetValue(path, out module))
                {
                    IPkcs11Library library;
                    try
                    {
                        library = Factories.Pkcs11LibraryFactory.LoadPkcs11Library(Factories, path, AppType.MultiThreaded);
                    }
                    catch (Pkcs11Exception e)
                    {
                        throw new PKCS11Exception((long)e.RV);
                    }
                    catch (Exception e)
                    {
                        throw new SmartCardException("PKCS#11 module " + path + " of card type " + aCardType.getName() + " could not be loaded", e);
                    }
                    module = new Pkcs11Module(path, library);
                    sModules[path] = module;
                }
                module.mUsers++;
                return module;
            }
        }

        internal void release()
        {
            lock (sModules)
            {
                if (--mUsers > 0)
                    return;
                sModules.Remove(mPath);
                mLibrary.Dispose();
            }
        }

        internal List<ISlot> getSlots(bool aTokenPresent)
        {
            return call(() => mLibrary.GetSlotList(aTokenPresent ? SlotsType.WithTokenPresent : SlotsType.WithOrWithoutTokenPresent));
        }

        internal ISlot getSlot(long aSlotId)
        {
            foreach (ISlot slot in getSlots(false))
            {
                if (slot.SlotId == (ulong)aSlotId)
                    return slot;
            }
            throw new PKCS11Exception((long)CKR.CKR_SLOT_ID_INVALID);
        }

        /// <summary>
        /// Runs a PKCS#11 call, turning a failed return value into PKCS11Exception.
        /// </summary>
        internal static T call<T>(Func<T> aCall)
        {
            try
            {
                return aCall();
            }
            catch (Pkcs11Exception e)
            {
                throw new PKCS11Exception((long)e.RV);
            }
        }

        internal static void call(Action aCall)
        {
            call(() => { aCall(); return true; });
        }
    }
}

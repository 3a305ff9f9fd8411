/*
 * Holds a module handle, its function list pointer and a mutex handler object; a copy constructor
 * shares those values, and Dispose releases them through DestructorImpl.
 */
using System;

namespace managedPkcs11 {
    public partial class ModuleData : IDisposable {

        /// <summary>
        /// Static, so shared by all instances; only the parameterless constructor increments it.
        /// </summary>
        public  static int count = 0;

        public  unsafe HINSTANCE__* hModule;
        public  unsafe CK_FUNCTION_LIST* ckFunctionListPtr;
        public  object applicationMutexHandler;


        /// <summary>
        /// Copies the pointers themselves, so both instances refer to the same module and function
        /// list.
        /// </summary>
        public unsafe ModuleData(ModuleData aModuleData) {
            this.hModule = aModuleData.hModule;
            this.ckFunctionListPtr = aModuleData.ckFunctionListPtr;
            this.applicationMutexHandler = aModuleData.applicationMutexHandler;
        }
    
        public  unsafe ModuleData() {
            count ++;
            this.hModule = ((HINSTANCE__ *)0);
        }

        private void __dtor() {
            this.DestructorImpl();
        }

        /// <summary>
        /// Both branches end in DestructorImpl; the true branch goes through __dtor.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                this.__dtor();
            } else {
                this.DestructorImpl();
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

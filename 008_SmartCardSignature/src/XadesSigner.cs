/*
 * Serializes signing across processes with a system-wide named mutex and forwards the work to an
 * IDocumentSigner. The mutex is acquired in the constructor and released in Dispose, together with
 * disposing the wrapped signer. Each instance should therefore be used inside a using block on the
 * thread that created it.
 */
using System;
using System.Threading;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;

namespace SmartCardSignature
{
    internal class XadesSigner : IDisposable
    {
        IDocumentSigner signer;

        Mutex mutex { get; set; }
        private bool disposed = false;

        public XadesSigner(IDocumentSigner documentSigner)
        {
            try
            {
                // Opens the existing mutex and blocks until its current holder releases it.
                mutex = Mutex.OpenExisting("EPlatform");
                mutex.WaitOne();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // When no mutex of that name exists, it is created already owned by this thread,
                // so no wait is needed.
                mutex = new Mutex(true, "EPlatform");
            }
            catch (AbandonedMutexException ex)
            {
                if (ex.Mutex != null)
                {
                    ex.Mutex.ReleaseMutex();
                    mutex = Mutex.OpenExisting("EPlatform");
                    mutex.WaitOne();
                }
            }


            signer = documentSigner;
        }

        public byte[] Sign(ECertificate cert, BaseSigner baseSigner)
        {
            return signer.CreateSign(cert, baseSigner);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                signer.Dispose();
                // Only the owning thread can release a mutex, which is why the release happens
                // here and not on the finalizer path.
                mutex.ReleaseMutex();
            }
            disposed = true;
        }

        ~XadesSigner()
        {
            // Passes false, so the finalizer releases nothing and does not touch the wrapped
            // signer.
            Dispose(false);
        }

    }
}

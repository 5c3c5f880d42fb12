/*
 * Wraps a native I/O module. The constructor allocates it, Init attaches it to a node on a
 * network, Dout8Write writes an 8-bit output group, and Dispose or ReleaseWaiter deletes it.
 * Native errors are rethrown as exceptions carrying the error text.
 */
using System;

namespace CMLCOMLib
{
    public partial class IOObj : IDisposable
    {
        private canOpenObj cObj;
        public unsafe CML.IOModule* cmlIO;

        public unsafe void ShowErr(CML.Error* err)
        {
            throw new Exception(getString(err));
        }

        private unsafe string getString(CML.Error* err)
        {
            return new string(err->text);
        }

        /// <summary>
        /// Attaches this module to the I/O module at nodeID on the network of canObj.
        /// </summary>
        public void Init(canOpenObj canObj, short nodeID)
        {
            unsafe
            {
                CML.Error* err;

                // The network object is stored before the native call, so the reference is kept
                // even when initialisation fails.
                this.cObj = canObj;
                // The module pointer is reinterpreted as a different native module type for the
                // helper, and the last argument is passed as null.
                err = Module1.IoModuleInit((CML.ElrivoIO*)cmlIO, (CML.Network*)canObj.cmlCanOpen, nodeID, null);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        private void DeleteModule()
        {
            unsafe
            {
                CML.CML.delete(cmlIO);
                cmlIO = null;
            }
        }

        public void Dout8Write(int group, int value, bool viaSDO)
        {
            unsafe
            {
                CML.Error* err;

                // group and value are narrowed to byte, so only their low 8 bits are sent: 0x1FF
                // writes 0xFF. viaSDO is passed through unchanged.
                err = CML.CML.IO8Dout8Write(cmlIO, (byte)group, (byte)value, viaSDO);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void ReleaseWaiter()
        {
            if (this != null)
            {
                // Disposes this module, which deletes its native object.
                this.Dispose();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeleteModule();
                return;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IOObj()
        {
            unsafe
            {

                this.cmlIO = CML.CML.IO();
                return;
            }
        }

    }
}

/*
 * Runs node-configuration operations on a network through one native LSS object, which the
 * constructor creates from a canOpenObj and Dispose deletes. FindAmps collects amplifier serial
 * numbers. The per-serial calls use those numbers to set, read, enable or disable node IDs.
 * FindAndDisableAmps combines the search with disabling every amplifier found. Global mode
 * switching, selection, setting and activating the bit rate, and storing the configuration each
 * map to one native call, whose error is rethrown as an exception.
 */
using System;

namespace CMLCOMLib
{
    public partial class LSSObj : IDisposable
    {
        protected unsafe CML.LSS* cmlLSS;
        /// <summary>
        /// Starts at the BITRATE_1000K value of CML_BIT_RATES. SetBitRate takes its rate as an
        /// argument and does not read this field.
        /// </summary>
        public int userBitRate;
        /// <summary>
        /// Holds the count from the latest FindAndDisableAmps; it is 0 until that method runs.
        /// </summary>
        public int ampCount;

        public unsafe void ShowErr(CML.Error* err)
        {
            throw new Exception(getString(err));
        }

        private unsafe string getString(CML.Error* err)
        {
            return new string(err->text);
        }

        /// <summary>
        /// Searches the network for up to max amplifiers, copies as many of their serial numbers as
        /// serial holds, and returns how many were found.
        /// </summary>
        public int FindAmps(int max, UInt32[] serial)
        {
            unsafe
            {
                CML.Error* err;
                int count;
                // Native results go into a scratch array of length max, so serial may be shorter
                // than max. A negative max throws OverflowException here.
                UInt32[] found = new UInt32[max];

                // The array is pinned only for the native call, so its address stays fixed while
                // the native code writes into it.
                fixed (UInt32* p = found)
                {
                    err = CML.CML.LSSFindAmps(cmlLSS, max, p, &count);
                }
                if (err != null)
                    throw new Exception(getString(err));
                // Copies no more entries than serial can hold but returns the full count. With max
                // 100, a serial of length 2 and 5 amplifiers found, serial gets the first 2
                // numbers and 5 is returned.
                Array.Copy(found, serial, Math.Min(count, serial.Length));
                return count;
            }
        }

        private void DeleteLss()
        {
            unsafe
            {
                CML.CML.delete(cmlLSS);
                cmlLSS = null;
            }
        }

        public void SwitchModeGlobal(bool config)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LSSSwitchModeGlobal(cmlLSS, config);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public int FindAndDisableAmps(UInt32[] serial)
        {
            Int32 i;

            // Searches for up to 100 amplifiers. serial must have at least as many entries as are
            // found, because the loop below indexes it up to ampCount.
            ampCount = FindAmps(100, serial);

            for (i = 0; i < ampCount; i++)
            {
                // A native error here ends the loop with an exception. Later amplifiers stay
                // untouched, and ampCount is already set.
                this.DisableAmplifier(serial[i]);
            }

            return ampCount;
        }

        public void StoreConfig()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LSSStoreConfig(cmlLSS);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public unsafe void GetAmplifierNodeID(UInt32 serial, byte* nodeID)
        {
            CML.Error* err;
            // The native call writes the node ID through the caller's pointer, which must point to
            // writable memory.
            err = CML.CML.LSSGetAmpNodeId(cmlLSS, serial, nodeID);
            if (err != null)
                throw new Exception(getString(err));
        }


        public void SetAmplifierNodeID(UInt32 serial, byte nodeID)
        {
            unsafe
            {
                CML.Error* err;
                err = CML.CML.LSSSetAmpNodeId(cmlLSS, serial, nodeID);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void DisableAmplifier(UInt32 serial)
        {
            unsafe
            {
                CML.Error* err;
                // Sets the node ID to 0xff through the same native call that SetAmplifierNodeID
                // uses; EnableAmplifier uses 0x7f instead.
                err = CML.CML.LSSSetAmpNodeId(cmlLSS, serial, 0xff);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void EnableAmplifier(UInt32 serial)
        {
            unsafe
            {
                CML.Error* err;
                err = CML.CML.LSSSetAmpNodeId(cmlLSS, serial, 0x7f);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void SetNodeID(byte nodeID)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LSSSetNodeId(cmlLSS, nodeID);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void SelectAmp(UInt32 serial)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LSSSelectAmp(cmlLSS, serial);
                if (err != null)
                    throw new Exception(getString(err));

            }
        }

        public void SetBitRate(uint rate)
        {
            unsafe
            {
                CML.Error* err = CML.CML.LSSSetBitRate(cmlLSS, rate);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void ActivateBitRate(UInt32 delay)
        {
            unsafe
            {
                // In an unchecked context only the low 16 bits of delay are sent, so 70000 becomes
                // 4464.
                CML.Error* err = CML.CML.LSSActivateBitRate(cmlLSS, (UInt16)delay);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeleteLss();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public LSSObj(canOpenObj canObj)
        {
            unsafe
            {

                this.userBitRate = (int)CML_BIT_RATES.BITRATE_1000K;
                this.ampCount = 0;
                // The native object is created on the network of the canOpenObj passed in.
                this.cmlLSS = CML.CML.LSS(canObj.cmlCanOpen);
                return;
            }
        }

    }
}

/*
 * Holds a native linkage settings struct, allocated in the constructor and deleted on Dispose,
 * which LinkageObj.InitializeExt passes to the native linkage.
 */
using System;

namespace CMLCOMLib
{
    public class LinkageSettingsObj : IDisposable
    {
        public unsafe CML.LinkSettings* cmlSettings;

        private unsafe void DeleteSettings()
        {
            CML.CML.delete(cmlSettings);
            cmlSettings = null;
        }

        public int moveAckTimeout
        {
            set
            {
                unsafe
                {

                    // The int is stored natively as a float. The getter casts it back to int, so
                    // any fraction is truncated toward zero: 2.9 reads as 2.
                    cmlSettings->moveAckTimeout = (float)value;
                }
            }
            get
            {
                unsafe
                {

                    return (int)cmlSettings->moveAckTimeout;
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeleteSettings();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public LinkageSettingsObj()
        {
            unsafe
            {
                cmlSettings = CML.CML.LinkageSettings();

            }
        }

       
    }
}

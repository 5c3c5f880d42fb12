using System;

namespace CMLCOMLib
{
    public partial class LinkageObj : IDisposable
    {
        private unsafe CML.Linkage* cmlLinkage;
        private unsafe ampLinkTrajectory* aLink;
        private AmpObj[] ampObj;
        private eventObj EventObj;

        public unsafe void ShowErr(CML.Error* err)
        {
            throw new Exception(getString(err));
        }

        public void InitializeExt(AmpObj[] ampAray, LinkageSettingsObj linkageSettings)
        {
            unsafe
            {
                CML.Error* err;

                // The native linkage settings are applied before the amplifiers are attached. If
                // that step fails, Initialize is never called.
                err = CML.CML.LinkageInitializeExt(cmlLinkage, linkageSettings.cmlSettings);
                if (err != null)
                {
                    throw new Exception(getString(err));
                }
                this.Initialize(ampAray);
            }
        }

        public void SetMoveLimits(double vel, double acc, double dec, double jrk)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LinkageSetMoveLimits(cmlLinkage, vel, acc, dec, jrk);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WaitMoveDone(int timeout)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LinkageWaitMoveDone(cmlLinkage, timeout);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void HaltMove()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.LinkageHalt(cmlLinkage);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        protected virtual void Dispose(bool A_0)
        {
            if (A_0)
            {
                this.inj();
                return;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public LinkageObj()
        {
            unsafe
            {
                int i;

                this.aLink= CML.CML.LinkageTrajectory();
                // The array always holds 32 entries, each a non-null AmpObj whose cmlAmp is set to
                // null. Code walking the array must test the native pointer, not the entry.
                this.ampObj = new AmpObj[32];
                this.cmlLinkage = CML.CML.Linkage();

                for (i = 0; i < 32; i++)
                {
                    this.ampObj[i] = new AmpObj();
                    this.ampObj[i].cmlAmp = null;
                }


                return;
            }
        }
    }
}

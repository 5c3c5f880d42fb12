/*
 * Groups up to 32 amplifiers into one native linkage so they can share move limits and can be
 * waited on and halted together. The constructor allocates the native linkage and a trajectory
 * object and fills ampObj with placeholder amplifiers whose native pointer is null. Initialize, or
 * InitializeExt after it applies the linkage settings, hands the real amplifiers' native pointers
 * to the linkage and records their AmpObj references. Dispose deletes both native objects.
 */
using System;

namespace CMLCOMLib
{
    public partial class LinkageObj : IDisposable
    {
        private unsafe CML.Linkage* cmlLinkage;
        private unsafe ampLinkTrajectory* aLink;
        /// <summary>
        /// Has a fixed 32 slots. Initialize overwrites the first ampAray.Length of them, and the
        /// remaining slots stay placeholders.
        /// </summary>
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

                // Settings are applied to the native linkage before the amplifiers are added; if
                // this step fails, Initialize is never reached.
                err = CML.CML.LinkageInitializeExt(cmlLinkage, linkageSettings.cmlSettings);
                if (err != null)
                {
                    throw new Exception(getString(err));
                }
                this.Initialize(ampAray);
            }
        }

        private unsafe string getString(CML.Error* err)
        {
            return new string(err->text);
        }

        /// <summary>
        /// Puts the amplifiers into the native linkage and into ampObj. From 1 to 32 amplifiers, each
        /// initialized on a network, are accepted.
        /// </summary>
        public void Initialize(AmpObj[] ampAray)
        {
            unsafe
            {
                CML.Error* err;
                int i;
                // Holds one native pointer per amplifier on the stack, valid only while this
                // method runs.
                CML.Amp** amps = stackalloc CML.Amp*[ampAray.Length];

                for (i = 0; i < ampAray.Length; i++)
                    amps[i] = ampAray[i].cmlAmp;
                err = CML.CML.LinkageInit(cmlLinkage, ampAray.Length, amps);
                if (err != null)
                    throw new Exception(getString(err));
                // The managed references are recorded only after the native linkage accepts the
                // amplifiers, so a failed init leaves ampObj as it was.
                for (i = 0; i < ampAray.Length; i++)
                    this.ampObj[i] = ampAray[i];
            }
        }

        private void DeleteLinkage()
        {
            unsafe
            {
                CML.CML.delete(cmlLinkage);
                CML.CML.delete(aLink);
                cmlLinkage = null;
                aLink = null;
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

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeleteLinkage();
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
                this.ampObj = new AmpObj[32];
                this.cmlLinkage = CML.CML.Linkage();

                for (i = 0; i < 32; i++)
                {
                    this.ampObj[i] = new AmpObj();
                    // The placeholder's native amplifier pointer is cleared, so the slot holds no
                    // amplifier until Initialize replaces it.
                    this.ampObj[i].cmlAmp = null;
                }


                return;
            }
        }
    }
}

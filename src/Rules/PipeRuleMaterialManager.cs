/*
 * Declares the PipeType numbering and a disposable manager that holds no native record. Its
 * Dispose pattern matches the rule wrappers, but ReleaseNative is empty, so disposing only
 * suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleMaterialManager : IDisposable
    {
        /// <summary>
        /// Values run from 1 to 6 but are listed out of order; conversions to and from int go by
        /// the numbers shown, not by position.
        /// </summary>
        public enum PipeType
        {
            Heating = 5,
            Gas = 4,
            Sewage = 3,
            Rainwater = 2,
            WaterSupply = 1,
            Power = 6
        }

        public PipeRuleMaterialManager()
        {
        }

        /// <summary>
        /// Empty: this class has no pointer or ownership flag to release.
        /// </summary>
        [SecurityCritical]
        private void ReleaseNative()
        {
        }

        [SecurityCritical]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
        }

        [SecuritySafeCritical]
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

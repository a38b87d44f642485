/*
 * Wraps a native diameter/slope rule record through a raw pointer and exposes the double at its
 * start as Diameter, accessed in place. Internal code can fetch the pointer with GetImpObj and
 * claim ownership with SetAutoDelete(true). Dispose releases through Module1.DeletingDestructor
 * only when owning, then clears the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleDiameterSlope : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_DIAMETER_SLOPE* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleDiameterSlope(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_DIAMETER_SLOPE*)unmanagedPointer.ToPointer();
            m_bAutoDelete = false;
        }

        [SecuritySafeCritical]
        private unsafe void ReleaseNative()
        {
            if (m_bAutoDelete)
            {
                // A null record is skipped instead of being passed to Module1.DeletingDestructor.
                if (m_pImp != null)
                {
                    Module1.DeletingDestructor(m_pImp, 1u);
                }
                // Nulling the field ends the wrapper's link to the record; repeated Dispose calls
                // then skip the destructor.
                m_pImp = null;
            }
        }

        public unsafe double Diameter
        {
            [SecuritySafeCritical]
            get
            {
                return *(double*)m_pImp;
            }
            [SecuritySafeCritical]
            set
            {
                *(double*)m_pImp = value;
            }
        }

        [CLSCompliant(false)]
        [SecurityCritical]
        internal unsafe PIPE_RULE_DIAMETER_SLOPE* GetImpObj()
        {
            // Returns the same pointer the wrapper uses, so changes made through it show up in
            // Diameter and the reverse.
            return m_pImp;
        }

        [SecuritySafeCritical]
        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            m_bAutoDelete = bAutoDelete;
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
            // Called after Dispose(true) so no finalizer runs for an object whose release has
            // already been handled.
            System.GC.SuppressFinalize(this);
        }
    }
}

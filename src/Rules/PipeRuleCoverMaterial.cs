/*
 * Wraps a native cover-material rule record given by pointer and exposes the double at its start
 * as Cover, read and written in place. The wrapper owns the record only after SetAutoDelete(true);
 * an owning Dispose then hands it to Module1.DeletingDestructor and clears the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleCoverMaterial : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_COVER_MATERIAL* m_pImp;

        /// <summary>
        /// False after construction, so disposing a wrapper built from a caller's pointer leaves
        /// that record alone.
        /// </summary>
        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleCoverMaterial(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_COVER_MATERIAL*)unmanagedPointer.ToPointer();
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
                // Clearing the pointer makes a second Dispose skip the destructor call even while
                // auto-delete stays on.
                m_pImp = null;
            }
        }

        public unsafe double Cover
        {
            [SecuritySafeCritical]
            get
            {
                // Reads the first eight bytes of the record as a double; m_pImp must not be null,
                // so this cannot be used after an owning Dispose has cleared it.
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
        internal unsafe PIPE_RULE_COVER_MATERIAL* GetImpObj()
        {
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
            System.GC.SuppressFinalize(this);
        }
    }
}

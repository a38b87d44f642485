/*
 * Wraps a native horizontal-clearance rule record and exposes the int at its start as PipeType1,
 * read and written in native memory. The record belongs to the caller until SetAutoDelete(true).
 * An owning Dispose passes it once to Module1.DeletingDestructor and nulls the pointer so a second
 * call does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleHorizontalClearance : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_HORIZONTAL_CLEARANCE* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleHorizontalClearance(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_HORIZONTAL_CLEARANCE*)unmanagedPointer.ToPointer();
            // Construction never takes ownership; disposing right away leaves the record
            // untouched.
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
                m_pImp = null;
            }
        }

        public unsafe int PipeType1
        {
            [SecuritySafeCritical]
            get
            {
                // Reads four bytes at offset zero as an int; m_pImp must not be null, so this is
                // invalid after an owning Dispose.
                return *(int*)m_pImp;
            }
            [SecuritySafeCritical]
            set
            {
                *(int*)m_pImp = value;
            }
        }

        [CLSCompliant(false)]
        [SecurityCritical]
        internal unsafe PIPE_RULE_HORIZONTAL_CLEARANCE* GetImpObj()
        {
            return m_pImp;
        }

        [SecuritySafeCritical]
        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            // Only the flag changes here; release happens later, and only through Dispose(true).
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

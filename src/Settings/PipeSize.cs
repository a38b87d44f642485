/*
 * Wraps a native pipe-size record and exposes the double at its start as NominalDiameter, read and
 * written in place. Ownership begins off; after SetAutoDelete(true), Dispose releases the record
 * through Module1.delete rather than the destructor call used by the rule wrappers, then clears
 * the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Settings
{
    public class PipeSize : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_SIZE* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeSize(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_SIZE*)unmanagedPointer.ToPointer();
            m_bAutoDelete = false;
        }

        [SecuritySafeCritical]
        private unsafe void ReleaseNative()
        {
            if (m_bAutoDelete)
            {
                // Runs whenever auto-delete is set, without first checking m_pImp for null.
                Module1.delete(m_pImp);
                m_pImp = null;
            }
        }

        public unsafe double NominalDiameter
        {
            [SecuritySafeCritical]
            get
            {
                // Offset zero read as a double; m_pImp must still be non-null.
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
        internal unsafe PIPE_SIZE* GetImpObj()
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
            // Dispose(false) leaves the record and the pointer as they are.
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

/*
 * Wraps a native pipe-material record and exposes its text as a read-only Name. The pointer is
 * borrowed until SetAutoDelete(true); an owning Dispose passes the record to
 * Module1.DeletingDestructor and clears the pointer, so a second Dispose skips the call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Settings
{
    public class PipeMaterial : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_MATERIAL* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeMaterial(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_MATERIAL*)unmanagedPointer.ToPointer();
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
                // Nulling the field keeps a repeated Dispose from reaching the destructor again.
                m_pImp = null;
            }
        }

        public unsafe string Name
        {
            [SecuritySafeCritical]
            get
            {
                // Reinterprets the record start as a CharBuffer and builds a fresh managed string
                // from Module1.GetString's result; each read makes a new string.
                return new string(Module1.GetString((CharBuffer*)m_pImp));
            }
        }

        [CLSCompliant(false)]
        [SecurityCritical]
        internal unsafe PIPE_MATERIAL* GetImpObj()
        {
            return m_pImp;
        }

        [SecuritySafeCritical]
        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            // Internal only, so public callers cannot make the wrapper take over a pointer they
            // passed in.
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

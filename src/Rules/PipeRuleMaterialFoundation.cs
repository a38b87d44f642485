/*
 * Wraps a native material-foundation rule record and exposes MaterialName as a read-only string
 * taken from the record's start. The pointer is borrowed until SetAutoDelete(true); Dispose then
 * hands it to Module1.DeletingDestructor and clears it, and a later Dispose finds null and skips
 * the call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleMaterialFoundation : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_MATERIAL_FOUNDATION* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleMaterialFoundation(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_MATERIAL_FOUNDATION*)unmanagedPointer.ToPointer();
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
                // Cleared after release so the wrapper no longer refers to the record.
                m_pImp = null;
            }
        }

        public unsafe string MaterialName
        {
            [SecuritySafeCritical]
            get
            {
                // Treats the start of the record as a CharBuffer, gets its text from
                // Module1.GetString and builds a new managed string, so the returned value does
                // not follow later edits to the record.
                return new string(Module1.GetString((CharBuffer*)m_pImp));
            }
        }

        [CLSCompliant(false)]
        [SecurityCritical]
        internal unsafe PIPE_RULE_MATERIAL_FOUNDATION* GetImpObj()
        {
            return m_pImp;
        }

        [SecuritySafeCritical]
        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            // Setting true makes this wrapper responsible for the record; setting false hands that
            // back to the caller.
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

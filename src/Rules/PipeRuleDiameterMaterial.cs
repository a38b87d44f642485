/*
 * Wraps a native diameter/material rule record and reads or writes the double at its start as
 * Diameter directly in native memory. The pointer comes from the caller and is not owned until
 * SetAutoDelete(true). An owning Dispose sends it to Module1.DeletingDestructor and clears the
 * field, so later Dispose calls do nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleDiameterMaterial : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_DIAMETER_MATERIAL* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleDiameterMaterial(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_DIAMETER_MATERIAL*)unmanagedPointer.ToPointer();
            // Non-owning by default: whoever supplied the pointer stays responsible for it unless
            // internal code turns auto-delete on.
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

        public unsafe double Diameter
        {
            [SecuritySafeCritical]
            get
            {
                // The double occupies the first eight bytes of the record; this needs a live,
                // non-null m_pImp.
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
        internal unsafe PIPE_RULE_DIAMETER_MATERIAL* GetImpObj()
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
            // A false argument releases nothing; only the public Dispose passes true.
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

/*
 * Wraps a native diameter/cover/material rule record held by pointer, exposing the double at the
 * record's start as Diameter with no copy in between. Ownership starts off, so Dispose touches
 * nothing until SetAutoDelete(true) is called; after that Dispose passes the record to
 * Module1.DeletingDestructor once and nulls the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleDiameterCoverMaterial : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_DIAMETER_COVER_MATERIAL* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleDiameterCoverMaterial(IntPtr unmanagedPointer)
        {
            // An IntPtr.Zero argument gives a null pointer here; the constructor does not check
            // it, and every accessor would then dereference null.
            m_pImp = (PIPE_RULE_DIAMETER_COVER_MATERIAL*)unmanagedPointer.ToPointer();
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
                // With the field nulled, a repeated Dispose finds nothing and makes no second
                // destructor call.
                m_pImp = null;
            }
        }

        public unsafe double Diameter
        {
            [SecuritySafeCritical]
            get
            {
                // Offset zero of the record, read as a double; writes through the setter change
                // the native record itself.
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
        internal unsafe PIPE_RULE_DIAMETER_COVER_MATERIAL* GetImpObj()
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

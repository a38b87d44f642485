/*
 * Wraps a native rainwater-calculation rule record and exposes the double at its start as
 * Diameter, accessed directly in native memory. The wrapper starts non-owning; after
 * SetAutoDelete(true), Dispose hands the record to Module1.DeletingDestructor once and nulls the
 * pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleRainwaterCalc : IDisposable
    {
        [SecurityCritical]
        private unsafe PIPE_RULE_RAINWATER_CALC* m_pImp;

        [SecurityCritical]
        private bool m_bAutoDelete;

        [SecurityCritical]
        public unsafe PipeRuleRainwaterCalc(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_RAINWATER_CALC*)unmanagedPointer.ToPointer();
            // Default of false keeps the caller's record alive however this wrapper is disposed.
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
                // Eight bytes at offset zero read as a double; requires a non-null m_pImp, which
                // an owning Dispose clears.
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
        internal unsafe PIPE_RULE_RAINWATER_CALC* GetImpObj()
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
            // Only the true path releases; false leaves the record and pointer as they are.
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

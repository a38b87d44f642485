/*
 * Wraps a native vertical-clearance rule object through a raw pointer and exposes its first int as
 * UpperPipeType. The native object is tied to Dispose only after SetAutoDelete(true).
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleVerticalClearance : IDisposable
    {
        unsafe PIPE_RULE_VERTICAL_CLEARANCE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe PipeRuleVerticalClearance(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_VERTICAL_CLEARANCE*)unmanagedPointer.ToPointer();
            m_bAutoDelete = false;
        }
        unsafe void ReleaseImp()
        {
            if (m_bAutoDelete)
            {
                Module1.delete(m_pImp);
                // Nulling the pointer after the delete means GetImpObj afterwards returns null
                // instead of the freed address.
                m_pImp = null;
            }
        }
        unsafe public int UpperPipeType
        {
            get
            {
                // Reinterprets offset zero of the native object as a 4-byte int. Setting writes
                // straight into native memory, and no range check is applied to the value.
                var upperPipeType = *(int*)m_pImp;
                return upperPipeType;
            }
            set
            {
                *(int*)m_pImp = value;
            }
        }
        internal unsafe PIPE_RULE_VERTICAL_CLEARANCE* GetImpObj()
        {
            var imp = m_pImp;
            return imp;
        }
        internal unsafe void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            m_bAutoDelete = bAutoDelete;
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseImp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

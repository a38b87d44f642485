/*
 * Wraps a native sewage-calculation rule object behind a raw pointer and exposes its first double
 * as Diameter. The native object is freed on Dispose only after SetAutoDelete(true) has handed
 * ownership to this wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleSewageCalc : IDisposable
    {
        unsafe PIPE_RULE_SEWAGE_CALC* m_pImp;
        /// <summary>
        /// False by default, so a wrapper built from a pointer only borrows the native object; only
        /// when true does ReleaseImp free it and clear the pointer.
        /// </summary>
        private bool m_bAutoDelete;

        public unsafe PipeRuleSewageCalc(IntPtr unmanagedPointer)
        {
            m_pImp = (PIPE_RULE_SEWAGE_CALC*)unmanagedPointer.ToPointer();
            m_bAutoDelete = false;
        }
        unsafe void ReleaseImp()
        {
            if (m_bAutoDelete)
            {
                Module1.delete(m_pImp);
                m_pImp = null;
            }
        }
        public unsafe double Diameter
        {
            get
            {
                // Reads the 8 bytes at offset zero of the native object, so Diameter is whatever
                // double sits first in that layout; the setter writes the same address.
                var diameter = *(double*)m_pImp;
                return diameter;
            }
            set
            {
                *(double*)m_pImp = value;
            }
        }
        internal unsafe PIPE_RULE_SEWAGE_CALC* GetImpObj()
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
    };
};

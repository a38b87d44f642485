/*
 * Wraps a native trench-size object through a raw pointer and exposes its first double as
 * InnerWidth. The native object is freed on Dispose only after SetAutoDelete(true) transfers
 * ownership to this wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class TrenchSize : IDisposable
    {
        unsafe TRENCH_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe TrenchSize(IntPtr unmanagedPointer)
        {
            m_pImp = (TRENCH_SIZE*)unmanagedPointer.ToPointer();
            // Starts non-owning, so disposing a wrapper made straight from a pointer leaves the
            // native object alive for whoever created it.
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
        unsafe public double InnerWidth
        {
            get
            {
                // Dereferences offset zero directly. The getter and setter share that address, so
                // a width that is written is read back unchanged.
                var innerWidth = *(double*)m_pImp;
                return innerWidth;
            }
            set
            {
                *(double*)m_pImp = value;
            }
        }
        internal unsafe TRENCH_SIZE* GetImpObj()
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
        /// <summary>
        /// Do not use an owning wrapper after Dispose, because m_pImp is cleared.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

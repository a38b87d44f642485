/*
 * Wraps a native trench-material object through a raw pointer and exposes its name as a read-only
 * managed string. Dispose runs the native deleting destructor only when SetAutoDelete(true) has
 * made this wrapper the owner.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class TrenchMaterial : IDisposable
    {
        unsafe TRENCH_MATERIAL* m_pImp;
        private bool m_bAutoDelete;

        public unsafe TrenchMaterial(IntPtr unmanagedPointer)
        {
            m_pImp = (TRENCH_MATERIAL*)unmanagedPointer.ToPointer();
            m_bAutoDelete = false;
        }
        unsafe void ReleaseImp()
        {
            if (m_bAutoDelete)
            {
                // Because the first release clears m_pImp, a second Dispose skips the destructor
                // call entirely.
                if (m_pImp != null)
                {
                    Module1.DeletingDestructor(m_pImp, 1u);
                }
                m_pImp = null;
            }
        }
        unsafe public string Name
        {
            get
            {
                // Treats the start of the native object as a CharBuffer. Each read builds a fresh
                // managed string, so changes to the native text show up on the next read.
                var chars = Module1.GetString((CharBuffer*)m_pImp);
                var name = new string(chars);
                return name;
            }
        }
        internal unsafe TRENCH_MATERIAL* GetImpObj()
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

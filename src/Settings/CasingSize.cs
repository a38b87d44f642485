/*
 * Wraps a native CASING_SIZE through a raw pointer and exposes a nominal diameter stored as the
 * first double at that address. Reads and writes go straight to native memory. Disposal frees the
 * object through Module1.delete only once SetAutoDelete(true) has given this wrapper ownership.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class CasingSize : IDisposable
    {
        private unsafe CASING_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe CasingSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (CASING_SIZE*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            if (this.m_bAutoDelete)
            {
                // Releases through Module1.delete rather than DeletingDestructor, then clears the
                // field so GetImpObj returns null afterwards.
                Module1.delete(this.m_pImp);
                this.m_pImp = null;
            }
        }

        /// <summary>
        /// Both accessors treat the object's start address as a double, so a value of 0.5 set here
        /// is read back as 0.5 by any holder of the same pointer.
        /// </summary>
        public unsafe double NominalDiameter
        {
            get
            {
                return *((double*) this.m_pImp);
            }
            set
            {
                *((double*) this.m_pImp) = value;
            }
        }

        internal unsafe CASING_SIZE* GetImpObj()
        {
            CASING_SIZE* nativePtr = this.m_pImp;
            return nativePtr;
        }

        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            this.m_bAutoDelete = bAutoDelete;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyImp();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

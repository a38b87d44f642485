/*
 * Gives managed code a disposable view of a native CABLE_SIZE object held by raw pointer, with its
 * name readable as a string. The native object is released in Dispose only when
 * SetAutoDelete(true) has made this wrapper its owner.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class CableSize : IDisposable
    {
        private unsafe CABLE_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe CableSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (CABLE_SIZE*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            // Without ownership nothing is freed and the pointer is kept. With ownership, a null
            // pointer skips the destructor call but is still cleared.
            if (this.m_bAutoDelete)
            {
                if (this.m_pImp != null)
                {
                    Module1.DeletingDestructor(this.m_pImp, 1);
                }
                this.m_pImp = null;
            }
        }

        public unsafe string Name
        {
            get
            {
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        /// <summary>
        /// Hands out the raw pointer without transferring ownership, so callers must not keep using
        /// it after an owning wrapper has been disposed.
        /// </summary>
        internal unsafe CABLE_SIZE* GetImpObj()
        {
            CABLE_SIZE* nativePtr = this.m_pImp;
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

/*
 * Wraps a native PIPE_BLOCK_SIZE object through a raw pointer and reads its name as a managed
 * string. Ownership is off after construction, and Dispose destroys the native object only after
 * SetAutoDelete(true) has switched it on.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class PipeBlockSize : IDisposable
    {
        private unsafe PIPE_BLOCK_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe PipeBlockSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (PIPE_BLOCK_SIZE*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            // A null pointer while owning skips Module1.DeletingDestructor but still leaves the
            // field null.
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
                // Returns a new string each time, built from Module1.GetString on the object
                // viewed as an ATL.CharBuffer.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe PIPE_BLOCK_SIZE* GetImpObj()
        {
            PIPE_BLOCK_SIZE* nativePtr = this.m_pImp;
            return nativePtr;
        }

        /// <summary>
        /// Transfers ownership of the native object to this wrapper when true, so the next Dispose
        /// frees it.
        /// </summary>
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

/*
 * Wraps a native DOUBLE_TRENCH_SIZE object through a raw pointer and reads its name as a managed
 * string. Whether Dispose destroys the native object depends on the auto-delete flag, which is
 * false until SetAutoDelete changes it.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class DoubleTrenchSize : IDisposable
    {
        private unsafe DOUBLE_TRENCH_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe DoubleTrenchSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (DOUBLE_TRENCH_SIZE*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            // Non-owning wrappers skip release entirely and keep their pointer even after Dispose.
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
        /// Returns the same pointer the wrapper uses, so code in this assembly can pass the native
        /// object on without copying it.
        /// </summary>
        internal unsafe DOUBLE_TRENCH_SIZE* GetImpObj()
        {
            DOUBLE_TRENCH_SIZE* nativePtr = this.m_pImp;
            return nativePtr;
        }

        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            this.m_bAutoDelete = bAutoDelete;
        }

        /// <summary>
        /// Dispose() calls this with true. A false call releases nothing.
        /// </summary>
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

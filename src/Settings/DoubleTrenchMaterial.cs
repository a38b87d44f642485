/*
 * Exposes the name of a native DOUBLE_TRENCH_MATERIAL object, held by raw pointer, as a managed
 * string. Ownership stays with the caller by default. SetAutoDelete(true) makes Dispose run
 * Module1.DeletingDestructor on the object and then null the pointer.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class DoubleTrenchMaterial : IDisposable
    {
        /// <summary>
        /// Borrowed pointer from the constructor. It becomes null only after an owning Dispose.
        /// </summary>
        private unsafe DOUBLE_TRENCH_MATERIAL* m_pImp;
        private bool m_bAutoDelete;

        public unsafe DoubleTrenchMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (DOUBLE_TRENCH_MATERIAL*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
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
                // Each read builds a fresh string from Module1.GetString applied to the object
                // viewed as an ATL.CharBuffer. No value is cached.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe DOUBLE_TRENCH_MATERIAL* GetImpObj()
        {
            DOUBLE_TRENCH_MATERIAL* nativePtr = this.m_pImp;
            return nativePtr;
        }

        /// <summary>
        /// Must be set to true before Dispose for the native object to be destroyed. Setting it
        /// afterwards has no effect on an already cleared pointer.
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

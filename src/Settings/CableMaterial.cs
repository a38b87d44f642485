/*
 * Wraps a native CABLE_MATERIAL object reached through a raw pointer and exposes its name as a
 * managed string. The wrapper starts out not owning that object. Only after SetAutoDelete(true)
 * does Dispose destroy it through Module1.DeletingDestructor and clear the pointer.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class CableMaterial : IDisposable
    {
        private unsafe CABLE_MATERIAL* m_pImp;
        /// <summary>
        /// Ownership flag, false after construction, so disposal leaves the native object alive
        /// unless SetAutoDelete(true) was called first.
        /// </summary>
        private bool m_bAutoDelete;

        public unsafe CableMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (CABLE_MATERIAL*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            // The pointer is cleared after release, so a second Dispose frees nothing.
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
                // Views the native object as an ATL.CharBuffer and copies whatever
                // Module1.GetString returns into a new managed string on every read.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe CABLE_MATERIAL* GetImpObj()
        {
            CABLE_MATERIAL* nativePtr = this.m_pImp;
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

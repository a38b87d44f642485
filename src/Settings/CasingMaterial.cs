/*
 * Wraps a native CASING_MATERIAL through a raw pointer and reads its name as a managed string. The
 * constructor never takes ownership, so the native object outlives the wrapper unless
 * SetAutoDelete(true) is set before Dispose.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class CasingMaterial : IDisposable
    {
        private unsafe CASING_MATERIAL* m_pImp;
        private bool m_bAutoDelete;

        /// <summary>
        /// The IntPtr is only reinterpreted as a typed pointer and nothing is copied, so the native
        /// object must stay alive while this wrapper is in use.
        /// </summary>
        public unsafe CasingMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (CASING_MATERIAL*) unmanagedPointer.ToPointer();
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
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe CASING_MATERIAL* GetImpObj()
        {
            CASING_MATERIAL* nativePtr = this.m_pImp;
            return nativePtr;
        }

        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            this.m_bAutoDelete = bAutoDelete;
        }

        /// <summary>
        /// Only the disposing path releases anything. A call with false leaves both the native
        /// object and the pointer untouched.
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

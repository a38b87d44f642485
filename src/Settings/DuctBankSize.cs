/*
 * Wraps a native DUCT_BANK_SIZE object through a raw pointer and returns its name as a managed
 * string. The wrapper is non-owning after construction. SetAutoDelete(true) lets Dispose destroy
 * the native object with Module1.DeletingDestructor.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class DuctBankSize : IDisposable
    {
        /// <summary>
        /// Set from the constructor's IntPtr and shared with GetImpObj callers. Only an owning
        /// release writes null here.
        /// </summary>
        private unsafe DUCT_BANK_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe DuctBankSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (DUCT_BANK_SIZE*) unmanagedPointer.ToPointer();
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
                // Reads the name through Module1.GetString with the object seen as an
                // ATL.CharBuffer, producing a new string on each access.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe DUCT_BANK_SIZE* GetImpObj()
        {
            DUCT_BANK_SIZE* nativePtr = this.m_pImp;
            return nativePtr;
        }

        /// <summary>
        /// Decides the outcome of Dispose: true frees the native object, false leaves it to its
        /// other owner.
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

/*
 * Presents a native DUCT_BANK_MATERIAL object, reached by raw pointer, as a disposable managed
 * object with a readable name. The native object is freed by Dispose only when SetAutoDelete(true)
 * has marked the wrapper as owner.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class DuctBankMaterial : IDisposable
    {
        private unsafe DUCT_BANK_MATERIAL* m_pImp;
        private bool m_bAutoDelete;

        /// <summary>
        /// Takes the pointer as given and starts non-owning, so wrapping memory that something else
        /// frees is allowed.
        /// </summary>
        public unsafe DuctBankMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (DUCT_BANK_MATERIAL*) unmanagedPointer.ToPointer();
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
                // The string is taken from the native object's text through Module1.GetString each
                // time the property is read.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe DUCT_BANK_MATERIAL* GetImpObj()
        {
            DUCT_BANK_MATERIAL* nativePtr = this.m_pImp;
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

        /// <summary>
        /// Calling this twice is harmless when owning, because the first call leaves the pointer
        /// null.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

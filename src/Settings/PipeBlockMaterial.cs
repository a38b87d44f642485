/*
 * Exposes the name of a native PIPE_BLOCK_MATERIAL object, held by raw pointer, as a managed
 * string. The wrapper begins non-owning. SetAutoDelete(true) makes disposal destroy the native
 * object through Module1.DeletingDestructor and clear the pointer.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class PipeBlockMaterial : IDisposable
    {
        private unsafe PIPE_BLOCK_MATERIAL* m_pImp;
        /// <summary>
        /// False from the constructor, so by default the wrapper only borrows the native object.
        /// </summary>
        private bool m_bAutoDelete;

        public unsafe PipeBlockMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (PIPE_BLOCK_MATERIAL*) unmanagedPointer.ToPointer();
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
                // Each access asks Module1.GetString for the text of the object viewed as an
                // ATL.CharBuffer and copies it into a new managed string.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe PIPE_BLOCK_MATERIAL* GetImpObj()
        {
            PIPE_BLOCK_MATERIAL* nativePtr = this.m_pImp;
            return nativePtr;
        }

        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            this.m_bAutoDelete = bAutoDelete;
        }

        /// <summary>
        /// Only the true path reaches DestroyImp. Any release therefore depends on the ownership
        /// flag checked there.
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
            // Runs the release path, then suppresses finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

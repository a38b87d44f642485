/*
 * Wraps a native INSULATION_MATERIAL object by raw pointer and exposes its name as a managed
 * string. Dispose destroys the native object only when the wrapper has been made its owner through
 * SetAutoDelete(true), and it then clears the pointer.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class InsulationMaterial : IDisposable
    {
        /// <summary>
        /// Not owned by default. The constructor sets the ownership flag to false.
        /// </summary>
        private unsafe INSULATION_MATERIAL* m_pImp;
        private bool m_bAutoDelete;

        public unsafe InsulationMaterial(IntPtr unmanagedPointer)
        {
            this.m_pImp = (INSULATION_MATERIAL*) unmanagedPointer.ToPointer();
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
                // Builds the result from Module1.GetString on the object viewed as an
                // ATL.CharBuffer, so each read yields a new string instance.
                return new string(Module1.GetString((ATL.CharBuffer*) this.m_pImp));
            }
        }

        internal unsafe INSULATION_MATERIAL* GetImpObj()
        {
            INSULATION_MATERIAL* nativePtr = this.m_pImp;
            return nativePtr;
        }

        internal void SetAutoDelete([MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            this.m_bAutoDelete = bAutoDelete;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Releasing only when disposing is true keeps the false path free of native calls.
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

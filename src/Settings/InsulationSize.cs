/*
 * Wraps a native INSULATION_SIZE through a raw pointer and exposes a nominal diameter kept as the
 * first double of that object. Values are read and written directly in native memory. When
 * SetAutoDelete(true) has been called, Dispose frees the object with Module1.delete.
 */
namespace Welvivio.Pipe.Settings
{
    using System;
    using System.Runtime.InteropServices;

    public class InsulationSize : IDisposable
    {
        private unsafe INSULATION_SIZE* m_pImp;
        private bool m_bAutoDelete;

        public unsafe InsulationSize(IntPtr unmanagedPointer)
        {
            this.m_pImp = (INSULATION_SIZE*) unmanagedPointer.ToPointer();
            this.m_bAutoDelete = false;
        }

        private unsafe void DestroyImp()
        {
            // Owning wrappers free the object with Module1.delete and then null the field.
            // Non-owning ones change nothing.
            if (this.m_bAutoDelete)
            {
                Module1.delete(this.m_pImp);
                this.m_pImp = null;
            }
        }

        /// <summary>
        /// Setting the diameter, for example to 110, writes into the native object itself, so the
        /// change is seen through every other reference to the same pointer.
        /// </summary>
        public unsafe double NominalDiameter
        {
            get
            {
                return *((double*) this.m_pImp);
            }
            set
            {
                *((double*) this.m_pImp) = value;
            }
        }

        /// <summary>
        /// The returned pointer is null after an owning Dispose.
        /// </summary>
        internal unsafe INSULATION_SIZE* GetImpObj()
        {
            INSULATION_SIZE* nativePtr = this.m_pImp;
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

/*
 * Provides a single shared managed handle to a native pipe block material manager. Instance
 * creates it on first use through the private constructor, which stores the native pointer. Every
 * operation passes that pointer straight to its Module1 counterpart, so the managed class keeps no
 * list of its own. Get and delete by index first check the index against the native count at the
 * time of the call, and AddMaterial switches off the material's auto-delete before passing its
 * underlying object.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class PipeBlockMaterialManager
    {
        /// <summary>
        /// Assigned once in the constructor and passed to every Module1 call.
        /// </summary>
        private unsafe CPipeBlockMaterialManager* m_pImp;

        private static PipeBlockMaterialManager m_instance;

        public unsafe int GetMaterialCount()
        {
            return Module1.PipeBlockMaterialManager_GetMaterialCount(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMaterial(PipeBlockMaterial material)
        {
            // This happens before the add and is not reversed if the add returns false.
            material.SetAutoDelete(false);
            return Module1.PipeBlockMaterialManager_AddMaterial(m_pImp, material.GetImpObj());
        }
        public unsafe PipeBlockMaterial GetMaterialAt(int index)
        {
            // If the count is 0, every index throws, including 0.
            if ((index < 0) || (index >= Module1.PipeBlockMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            PIPE_BLOCK_MATERIAL* tmp = Module1.PipeBlockMaterialManager_GetMaterialAt(m_pImp, index);
            // Each request returns a new wrapper around the native pointer.
            return new PipeBlockMaterial(new IntPtr(tmp));
        }
        public unsafe void DeleteMaterialAt(int index)
        {
            // A rejected index never reaches the native delete.
            if ((index < 0) || (index >= Module1.PipeBlockMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            Module1.PipeBlockMaterialManager_DeleteMaterialAt(m_pImp, index);
        }
        public unsafe void DeleteAllMaterial()
        {
            Module1.PipeBlockMaterialManager_DeleteAllMaterial(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return Module1.PipeBlockMaterialManager_Load(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return Module1.PipeBlockMaterialManager_Save(m_pImp);
        }
        /// <summary>
        /// All later calls return this same object, so every caller shares one native manager.
        /// </summary>
        public static PipeBlockMaterialManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PipeBlockMaterialManager();
            }
            return m_instance;
        }

        private unsafe PipeBlockMaterialManager()
        {
            m_pImp = Module1.HyPipeBlockMaterialManager();
        }
    }
}

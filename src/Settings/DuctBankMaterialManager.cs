/*
 * Maps a native duct bank material manager onto a single managed object, created when Instance is
 * first called. That object holds the native pointer from its private constructor and forwards it
 * to a matching Module1 call for each operation. The index-based get and delete methods first
 * compare the index with the current native count. Materials are added by passing their underlying
 * object after their auto-delete is disabled.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class DuctBankMaterialManager
    {
        /// <summary>
        /// Obtained once in the constructor and shared by every method of this wrapper.
        /// </summary>
        private unsafe CDuctBankMaterialManager* m_pImp;

        private static DuctBankMaterialManager m_instance;

        public unsafe int GetMaterialCount()
        {
            return Module1.DuctBankMaterialManager_GetMaterialCount(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMaterial(DuctBankMaterial material)
        {
            // This runs before the native add and is not undone if the add returns false.
            material.SetAutoDelete(false);
            return Module1.DuctBankMaterialManager_AddMaterial(m_pImp, material.GetImpObj());
        }
        public unsafe DuctBankMaterial GetMaterialAt(int index)
        {
            // A count of 2 allows indices 0 and 1; any other value throws before the native call.
            if ((index < 0) || (index >= Module1.DuctBankMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            DUCT_BANK_MATERIAL* tmp = Module1.DuctBankMaterialManager_GetMaterialAt(m_pImp, index);
            // A new managed wrapper is created around the pointer on each request.
            return new DuctBankMaterial(new IntPtr(tmp));
        }
        public unsafe void DeleteMaterialAt(int index)
        {
            if ((index < 0) || (index >= Module1.DuctBankMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            Module1.DuctBankMaterialManager_DeleteMaterialAt(m_pImp, index);
        }
        public unsafe void DeleteAllMaterial()
        {
            Module1.DuctBankMaterialManager_DeleteAllMaterial(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return Module1.DuctBankMaterialManager_Load(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return Module1.DuctBankMaterialManager_Save(m_pImp);
        }
        /// <summary>
        /// Later calls return the same object, so every caller works on one native manager.
        /// </summary>
        public static DuctBankMaterialManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new DuctBankMaterialManager();
            }
            return m_instance;
        }

        private unsafe DuctBankMaterialManager()
        {
            m_pImp = Module1.HyDuctBankMaterialManager();
        }
    }
}

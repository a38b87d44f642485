/*
 * Wraps a native insulation material manager as one managed object that is shared by all callers
 * and created on the first Instance call. The private constructor stores the native pointer. Every
 * method forwards that pointer to its Module1 counterpart, so the managed side holds no list of
 * its own. Index arguments are checked against the count read from the native side at call time,
 * and AddMaterial disables the material's auto-delete before handing over its underlying object.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class InsulationMaterialManager
    {
        /// <summary>
        /// Native pointer assigned only in the constructor.
        /// </summary>
        private unsafe CInsulationMaterialManager* m_pImp;

        private static InsulationMaterialManager m_instance;

        public unsafe int GetMaterialCount()
        {
            return Module1.InsulationMaterialManager_GetMaterialCount(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMaterial(InsulationMaterial material)
        {
            // Auto-delete stays disabled even when the native add reports failure.
            material.SetAutoDelete(false);
            return Module1.InsulationMaterialManager_AddMaterial(m_pImp, material.GetImpObj());
        }
        public unsafe InsulationMaterial GetMaterialAt(int index)
        {
            // With 5 materials, index 5 throws while index 4 reaches the native call.
            if ((index < 0) || (index >= Module1.InsulationMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            INSULATION_MATERIAL* tmp = Module1.InsulationMaterialManager_GetMaterialAt(m_pImp, index);
            // A fresh InsulationMaterial is returned on every call.
            return new InsulationMaterial(new IntPtr(tmp));
        }
        public unsafe void DeleteMaterialAt(int index)
        {
            // A rejected index never reaches the native delete.
            if ((index < 0) || (index >= Module1.InsulationMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            Module1.InsulationMaterialManager_DeleteMaterialAt(m_pImp, index);
        }
        public unsafe void DeleteAllMaterial()
        {
            Module1.InsulationMaterialManager_DeleteAllMaterial(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return Module1.InsulationMaterialManager_Load(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return Module1.InsulationMaterialManager_Save(m_pImp);
        }
        /// <summary>
        /// Repeated calls return the same object, so all callers share one native manager.
        /// </summary>
        public static InsulationMaterialManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new InsulationMaterialManager();
            }
            return m_instance;
        }

        private unsafe InsulationMaterialManager()
        {
            m_pImp = Module1.HyInsulationMaterialManager();
        }
    }
}

/*
 * Presents a native double-trench material manager as one managed object that is created lazily.
 * Instance builds it on first use through the private constructor. The constructor stores the
 * native pointer, which every method then passes to its Module1 counterpart. GetMaterialAt and
 * DeleteMaterialAt reject indices outside 0 to count minus one before calling through, and
 * AddMaterial turns off the material's auto-delete first.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class DoubleTrenchMaterialManager
    {
        /// <summary>
        /// Set once by the constructor and never reassigned.
        /// </summary>
        private unsafe CDoubleTrenchMaterialManager* m_pImp;

        private static DoubleTrenchMaterialManager m_instance;

        public unsafe int GetMaterialCount()
        {
            return Module1.DoubleTrenchMaterialManager_GetMaterialCount(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMaterial(DoubleTrenchMaterial material)
        {
            material.SetAutoDelete(false);
            return Module1.DoubleTrenchMaterialManager_AddMaterial(m_pImp, material.GetImpObj());
        }
        public unsafe DoubleTrenchMaterial GetMaterialAt(int index)
        {
            // The count is queried each time, so after DeleteAllMaterial a count of 0 makes every
            // index throw.
            if ((index < 0) || (index >= Module1.DoubleTrenchMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            DOUBLE_TRENCH_MATERIAL* tmp = Module1.DoubleTrenchMaterialManager_GetMaterialAt(m_pImp, index);
            // No auto-delete call is made on the wrapper returned here.
            return new DoubleTrenchMaterial(new IntPtr(tmp));
        }
        public unsafe void DeleteMaterialAt(int index)
        {
            // A rejected index never reaches the native delete.
            if ((index < 0) || (index >= Module1.DoubleTrenchMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            Module1.DoubleTrenchMaterialManager_DeleteMaterialAt(m_pImp, index);
        }
        public unsafe void DeleteAllMaterial()
        {
            Module1.DoubleTrenchMaterialManager_DeleteAllMaterial(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return Module1.DoubleTrenchMaterialManager_Load(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return Module1.DoubleTrenchMaterialManager_Save(m_pImp);
        }
        /// <summary>
        /// Repeated calls return the same object, so all callers share one native manager.
        /// </summary>
        public static DoubleTrenchMaterialManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new DoubleTrenchMaterialManager();
            }
            return m_instance;
        }

        private unsafe DoubleTrenchMaterialManager()
        {
            m_pImp = Module1.HyDoubleTrenchMaterialManager();
        }
    }
}

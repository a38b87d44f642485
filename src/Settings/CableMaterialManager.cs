/*
 * Wraps a native cable material manager in a managed class and keeps one wrapper for each cable
 * type. Instance creates the wrapper for a type on first request, and its private constructor
 * obtains the native manager pointer. Every other method passes that pointer to a matching Module1
 * call. Methods that take an index check it against the live native count before calling through.
 * AddMaterial hands over the material's underlying object after switching off its auto-delete.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe.Settings
{
    public class CableMaterialManager
    {
        /// <summary>
        /// Native manager pointer, set once in the constructor and passed to every Module1 call.
        /// </summary>
        private unsafe CCableMaterialManager* m_pImp;

        /// <summary>
        /// Created with three slots on first use and indexed by the numeric CableType value.
        /// </summary>
        private static CableMaterialManager[] m_instance;

        public unsafe int GetMaterialCount()
        {
            return Module1.CableMaterialManager_GetMaterialCount(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddMaterial(CableMaterial material)
        {
            // Auto-delete is switched off before the handover and stays off even if the add
            // returns false.
            material.SetAutoDelete(false);
            return Module1.CableMaterialManager_AddMaterial(m_pImp, material.GetImpObj());
        }
        public unsafe CableMaterial GetMaterialAt(int index)
        {
            // The count is read again on every call, so a count of 3 accepts indices 0 to 2 and
            // rejects 3.
            if ((index < 0) || (index >= Module1.CableMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            CABLE_MATERIAL* tmp = Module1.CableMaterialManager_GetMaterialAt(m_pImp, index);
            // Each call builds a new wrapper around the returned pointer.
            return new CableMaterial(new IntPtr(tmp));
        }
        public unsafe void DeleteMaterialAt(int index)
        {
            if ((index < 0) || (index >= Module1.CableMaterialManager_GetMaterialCount(m_pImp)))
            {
                throw new IndexOutOfRangeException();
            }
            Module1.CableMaterialManager_DeleteMaterialAt(m_pImp, index);
        }
        public unsafe void DeleteAllMaterial()
        {
            Module1.CableMaterialManager_DeleteAllMaterial(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return Module1.CableMaterialManager_Load(m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return Module1.CableMaterialManager_Save(m_pImp);
        }
        public static CableMaterialManager Instance(CableType cableType)
        {
            if (m_instance == null)
            {
                m_instance = new CableMaterialManager[3];
            }
            // For example, TelecomCable maps to slot 1, while a cast value outside 0 to 2 throws
            // IndexOutOfRangeException at the array access.
            int index = (int)cableType;
            if (m_instance[index] == null)
            {
                m_instance[index] = new CableMaterialManager(cableType);
            }
            return m_instance[index];
        }

        private unsafe CableMaterialManager(CableType cableType)
        {

            // The managed enum is converted to the native CableType by its numeric value.
            m_pImp = Module1.HyCableMaterialManager((CCableMaterialManager.CableType)cableType);
        }

        public enum CableType
        {
            TelevisionCable = 2,
            TelecomCable = 1,
            ElectricCable = 0
        }

    }
}

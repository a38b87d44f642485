/*
 * Gives a single shared wrapper over the native pipe-material list, built on the first Instance
 * call and returned after that. Materials are counted, added, read and deleted by index, cleared,
 * loaded and saved, and each call forwards to the native pointer set in the private constructor.
 */
using System;
using Welvivio.Shared.Pipe;


namespace Welvivio.Pipe.Settings
{
    public class PipeMaterialManager
    {
        private unsafe PipeMaterialManager()
        {
            m_pImp = NativeMethods.HyPipeMaterialManager();
        }

        public unsafe int GetMaterialCount() { return m_pImp->GetMaterialCount(); }
        /// <summary>
        /// Auto-delete is turned off on the material before its native object is passed to
        /// AddMaterial, even when that call returns false.
        /// </summary>
        public unsafe bool AddMaterial(PipeMaterial material) { material.SetAutoDelete(false); return m_pImp->AddMaterial(material.GetImpObj()); }
        public unsafe PipeMaterial GetMaterialAt(int index) 
        {
            //算法出错兼容
            if (index < 0 || index >= m_pImp->GetMaterialCount())
                throw new IndexOutOfRangeException();

            PipeMaterial ret;
            PIPE_MATERIAL* p = m_pImp->GetMaterialAt(index);
            // A new wrapper is made over the native pointer on every call; none is cached.
            ret = new PipeMaterial((IntPtr)p);
            return ret; 
        }
        public unsafe void DeleteMaterialAt(int index) 
        {
             //算法出错兼容
            if (index < 0 || index >= m_pImp->GetMaterialCount())
                throw new IndexOutOfRangeException();

            m_pImp->DeleteMaterialAt(index);
        }
        public unsafe void DeleteAllMaterial() { m_pImp->DeleteAllMaterial(); }
        public unsafe bool Load() { return m_pImp->Load(); }
        public unsafe bool Save() { return m_pImp->Save(); }


        //实例属性
        static unsafe public PipeMaterialManager Instance()
        {

            if (m_instance == null)
                m_instance = new PipeMaterialManager();

            return m_instance;

        }

        //
        //实现对象
        //
        unsafe private CPipeMaterialManager* m_pImp;

        //
        //实例对象
        //
        static private PipeMaterialManager m_instance;
    }

}

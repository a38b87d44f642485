/*
 * Keeps one native trench material list per trench kind and exposes count, add, indexed read,
 * delete, load and save, each forwarded through HyFuncMgd with the native pointer m_pImp. Instance
 * maps a TrenchType straight to a slot in a lazily created array. It builds the manager for that
 * kind on first request and returns the same object afterwards.
 */
using System;

namespace Welvivio.Pipe.Settings
{
    public unsafe class TrenchMaterialManager
    {

        /// <summary>
        /// The numeric values double as array slots in Instance, and the array size is taken from
        /// ShallowTrench. A kind with a higher value would need that size expression changed.
        /// </summary>
        public enum TrenchType
        {
            /// <summary>
            /// 放坡沟
            /// </summary>
            ShallowTrench = 3,
            /// <summary>
            /// 电缆沟
            /// </summary>
            CableTrench = 2,
            /// <summary>
            /// 管沟
            /// </summary>
            PipeTrench = 1,
            /// <summary>
            /// 水沟
            /// </summary>
            WaterTrench = 0,

        };

        public int GetMaterialCount()
        {
            int nRst = HyFuncMgd.TrenchMaterialManager_GetMaterialCount((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool AddMaterial(TrenchMaterial material)
        {
            // Auto-delete is turned off on the material wrapper before its native object is added,
            // and it stays off if the add fails.
            material.SetAutoDelete(false);
            bool nRst = HyFuncMgd.TrenchMaterialManager_AddMaterial((CBaseObjectMgd*)m_pImp,
                                               (CTrenchMaterialMgd*)(material.GetImpObj()));
            return nRst;
        }
	    public TrenchMaterial GetMaterialAt(int index)
        {
          // Checked against the live native material count: with 2 materials, only 0 and 1 reach
          // the native call.
          if (index < 0 || index >= HyFuncMgd.TrenchMaterialManager_GetMaterialCount((CBaseObjectMgd*)m_pImp))
          {
              throw new System.IndexOutOfRangeException();
          }
          TrenchMaterial res;
          TRENCH_MATERIAL*pStruct =
              HyFuncMgd.TrenchMaterialManager_GetMaterialAt((CBaseObjectMgd*)m_pImp, index);
          // A new TrenchMaterial wrapper is made over the native pointer on each call.
          res = new TrenchMaterial((System.IntPtr)pStruct);
          return res;
        }
        public void DeleteMaterialAt(int index)
        {
            if (index < 0 || index >= HyFuncMgd.TrenchMaterialManager_GetMaterialCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            
            HyFuncMgd.TrenchMaterialManager_DeleteMaterialAt((CBaseObjectMgd*)m_pImp, index);
        }

        public void DeleteAllMaterial()
        {
            HyFuncMgd.TrenchMaterialManager_DeleteAllMaterial((CBaseObjectMgd*)m_pImp);
        }

        public bool Load()
        {
            bool nRst = HyFuncMgd.TrenchMaterialManager_Load((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool Save()
        {
            bool nRst = HyFuncMgd.TrenchMaterialManager_Save((CBaseObjectMgd*)m_pImp);
            return nRst;
        }

        static TrenchMaterialManager[] m_instance;
        /// <summary>
        /// 返回沟道材料配置的单件。
        /// </summary>
        /// <param name="trenchType">指定沟道分类</param>
        /// <returns>TrenchMaterialManager单件</returns>
        public static TrenchMaterialManager Instance(TrenchMaterialManager.TrenchType trenchType)
        {
            if (m_instance == null)
            {
                // Sized from the largest enum value: ShallowTrench is 3, so the array has 4 slots,
                // 0 through 3.
                m_instance = new TrenchMaterialManager[(int)TrenchMaterialManager.TrenchType.ShallowTrench + 1];
            }

            // Unlike the pipe rule managers, no 1 is subtracted: WaterTrench (0) uses slot 0 and
            // CableTrench (2) uses slot 2. A value outside 0 to 3 throws IndexOutOfRangeException.
            int nIndex =(int)trenchType;
            if (m_instance[nIndex] == null)
            {
                m_instance[nIndex] = new TrenchMaterialManager(trenchType);
            }
            return m_instance[nIndex];
        }

        private CTrenchMaterialManager* m_pImp;
        private TrenchMaterialManager(TrenchMaterialManager.TrenchType trenchType)
        {
            // The managed TrenchType is cast to the native enum by its numeric value, so each kind
            // must carry the same number in both enums.
            m_pImp = HyFuncMgd.HyTrenchMaterialManager((CTrenchMaterialManager.TrenchType)trenchType);
        }
    }
}

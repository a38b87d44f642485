/*
 * Wraps two native pipe cover material rule managers, one keyed by pipe type alone and one by
 * nominal diameter. Each forwards rule counting, adding, reading, deleting, loading and saving
 * through HyFuncMgd, using the native pointer held in m_pImp. Each class keeps its own lazily
 * filled array of instances, one slot per pipe type, so callers obtain a manager through Instance
 * rather than constructing one. Index checks run in managed code against the native rule count
 * before any indexed native call.
 */
using System;

namespace Welvivio.Pipe.Rules
{
    public unsafe class PipeRuleCoverMaterialManager : PipeRuleMaterialManager
    {
        /// <summary>
        /// Native manager behind this wrapper; it is set once in the constructor and cast to
        /// CBaseObjectMgd* for every HyFuncMgd call in this class.
        /// </summary>
        private CPipeRuleCoverMaterialManager* m_pImp;

        public int GetRuleCount()
        {
            int nRst = HyFuncMgd.PipeRuleCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool AddRule(PipeRuleCoverMaterial rule)
        {
            // The rule wrapper's auto-delete flag is turned off before its native object is handed
            // to the manager, and it stays off even when the native add returns false.
            rule.SetAutoDelete(false);
            bool nRst = HyFuncMgd.PipeRuleCoverMaterialManager_AddRule((CBaseObjectMgd*)m_pImp, 
                                               (CPipeRuleCoverMaterialMgd*)(rule.GetImpObj()));
            return nRst;
        }
        public PipeRuleCoverMaterial GetRuleAt(int index)
        {
            // The count is read from the native side on each call, so the check reflects earlier
            // adds and deletes: with 3 rules, indexes 0 to 2 pass, while 3 or -1 throws before any
            // native call.
            if (index < 0 || index >= HyFuncMgd.PipeRuleCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            PipeRuleCoverMaterial res;
            PIPE_RULE_COVER_MATERIAL* pStruct =
                HyFuncMgd.PipeRuleCoverMaterialManager_GetRuleAt((CBaseObjectMgd*)m_pImp, index);

            // A new wrapper is built around the returned native pointer on each call, so two calls
            // with the same index give distinct wrapper objects over the same rule.
            res = new PipeRuleCoverMaterial((System.IntPtr)pStruct);
            return res;
        }

        public void DeleteRuleAt(int index)
        {
            // The bounds are evaluated against the current native count, so in a loop of deletions
            // each check sees the count left by the previous deletion.
            if (index < 0 || index >= HyFuncMgd.PipeRuleCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            
            HyFuncMgd.PipeRuleCoverMaterialManager_DeleteRuleAt((CBaseObjectMgd*)m_pImp, index);
        }

        public void DeleteAllRule()
        {
            HyFuncMgd.PipeRuleCoverMaterialManager_DeleteAllRule((CBaseObjectMgd*)m_pImp);
        }

        public bool Load()
        {
            bool nRst = HyFuncMgd.PipeRuleCoverMaterialManager_Load((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool Save()
        {
            bool nRst = HyFuncMgd.PipeRuleCoverMaterialManager_Save((CBaseObjectMgd*)m_pImp);
            return nRst;
        }

        /// <summary>
        /// Lazily created slots, one per pipe type; Instance maps a PipeType value v to slot v - 1,
        /// so only values 1 through 6 fit.
        /// </summary>
        static PipeRuleCoverMaterialManager[] m_instance;
        /// <summary>
        /// 返回管管单材料配置的单件。
        /// </summary>
        /// <param name="pipeBasis">指定管道分类</param>
        /// <returns>PipeRuleCoverMaterialManager单件</returns>
        public static PipeRuleCoverMaterialManager Instance(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            if (m_instance == null)
            {
                m_instance = new PipeRuleCoverMaterialManager[6];
            }

            // PipeType 1 goes to slot 0 and 6 to slot 5; a value of 0 or above 6 makes the array
            // access throw IndexOutOfRangeException.
            int nIndex = (int)pipeBasis - 1;
            if (m_instance[nIndex] == null)
            {
                m_instance[nIndex] = new PipeRuleCoverMaterialManager(pipeBasis);
            }
            return m_instance[nIndex];
        }


        /// <summary>
        /// If the native factory call throws, bCreate stays false and the finally block runs
        /// Dispose(true) before the exception leaves. Instance then never stores the object, so the
        /// next call for that pipe type tries again.
        /// </summary>
        private PipeRuleCoverMaterialManager(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            bool bCreate = false;
            try
            {
                m_pImp = HyFuncMgd.HyPipeRuleCoverMaterialManager((CPipeRuleMaterialManager.PipeType)pipeBasis);
                bCreate = true;
            }
            finally
            {
                if (!bCreate)
                {
                    // 构造过程中出现异常		
                    Dispose(true);
                }
            }
        }
    }

    /*
     * 管公称直径材料缺省匹配管理。
    */
    public unsafe class PipeRuleDiameterCoverMaterialManager : PipeRuleMaterialManager
    {
        /// <summary>
        /// Native diameter cover material manager; this class uses the same index checks and
        /// per-pipe-type slots as PipeRuleCoverMaterialManager but has its own instance array.
        /// </summary>
        private CPipeRuleDiameterCoverMaterialManager* m_pImp;

        public int GetRuleCount()
        {
            int nRst = HyFuncMgd.PipeRuleDiameterCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool AddRule(PipeRuleDiameterCoverMaterial rule)
        {
            rule.SetAutoDelete(false);
            bool nRst = HyFuncMgd.PipeRuleDiameterCoverMaterialManager_AddRule((CBaseObjectMgd*)m_pImp,
                                               (CPipeRuleDiameterCoverMaterialMgd*)(rule.GetImpObj()));
            return nRst;
        }
        public PipeRuleDiameterCoverMaterial GetRuleAt(int index)
        {
            if (index < 0 || index >= HyFuncMgd.PipeRuleDiameterCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            PipeRuleDiameterCoverMaterial res;
            PIPE_RULE_DIAMETER_COVER_MATERIAL* pStruct =
                HyFuncMgd.PipeRuleDiameterCoverMaterialManager_GetRuleAt((CBaseObjectMgd*)m_pImp, index);

            res = new PipeRuleDiameterCoverMaterial((System.IntPtr)pStruct);
            return res;
        }

        public void DeleteRuleAt(int index)
        {
            if (index < 0 || index >= HyFuncMgd.PipeRuleDiameterCoverMaterialManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }

            HyFuncMgd.PipeRuleDiameterCoverMaterialManager_DeleteRuleAt((CBaseObjectMgd*)m_pImp, index);
        }

        public void DeleteAllRule()
        {
            HyFuncMgd.PipeRuleDiameterCoverMaterialManager_DeleteAllRule((CBaseObjectMgd*)m_pImp);
        }

        public bool Load()
        {
            bool nRst = HyFuncMgd.PipeRuleDiameterCoverMaterialManager_Load((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        public bool Save()
        {
            bool nRst = HyFuncMgd.PipeRuleDiameterCoverMaterialManager_Save((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// Filled independently of PipeRuleCoverMaterialManager's array, again with slot v - 1 for
        /// PipeType value v.
        /// </summary>
        static PipeRuleDiameterCoverMaterialManager[] m_instance;
        /// <summary>
        /// 返回管管单材料配置的单件。
        /// </summary>
        /// <param name="pipeBasis">指定管道分类</param>
        /// <returns>PipeRuleDiameterCoverMaterialManager单件</returns>
        public static PipeRuleDiameterCoverMaterialManager Instance(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            if (m_instance == null)
            {
                m_instance = new PipeRuleDiameterCoverMaterialManager[6];
            }

            int nIndex = (int)pipeBasis - 1;
            if (m_instance[nIndex] == null)
            {
                m_instance[nIndex] = new PipeRuleDiameterCoverMaterialManager(pipeBasis);
            }
            return m_instance[nIndex];
        }

        private PipeRuleDiameterCoverMaterialManager(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            bool bCreate = false;
            try
            {
                m_pImp = HyFuncMgd.HyPipeRuleDiameterCoverMaterialManager((CPipeRuleMaterialManager.PipeType)pipeBasis);
                bCreate = true;
            }
            finally
            {
                if (!bCreate)
                {
                    // 构造过程中出现异常		
                    Dispose(true);
                }
            }
        }
    }
}

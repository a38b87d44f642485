/*
 * Wraps the single native table of preferred gravity-flow slopes keyed by pipe diameter. Count,
 * add, indexed read, diameter lookup, delete, load and save calls are forwarded through HyFuncMgd
 * with the native pointer in m_pImp. Instance creates the one manager on first use and returns it
 * afterwards; unlike the material managers, it takes no pipe type and has no base class.
 */
using System;

namespace Welvivio.Pipe.Rules
{
    /// <summary>
    /// 重力流管道优先坡度表。
    /// 在绘制污水、雨水、重力流管时，根据管径设置优先坡度值。
    /// </summary>
    public unsafe class PipeRuleSewageCalcManager
    {
        /// <summary>
        /// Set once by the private constructor; every method passes it to HyFuncMgd cast to
        /// CBaseObjectMgd*.
        /// </summary>
        private CPipeRuleSewageCalcManager* m_pImp;
        /// <summary>
        /// 管道坡度表配置
        /// </summary>
        /// <returns>int</returns>
        public int GetRuleCount()
        {
            int nRst = HyFuncMgd.PipeRuleSewageCalcManager_GetRuleCount((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// 管道坡度表配置
        /// </summary>
        /// <param name="rule"> 优先坡度规则类</param> 
        /// <returns>是否添加成功</returns>		
        public bool AddRule(PipeRuleSewageCalc rule)
        {
            // Auto-delete is turned off on the rule wrapper before its native object is passed in,
            // and it stays off if the add fails.
            rule.SetAutoDelete(false);
            bool nRst = HyFuncMgd.PipeRuleSewageCalcManager_AddRule((CBaseObjectMgd*)m_pImp,
                                               (CPipeRuleSewageCalcMgd*)(rule.GetImpObj()));
            return nRst;
        }

        /// <summary>
        /// 管道坡度表配置
        /// </summary>
        /// <param name="index">获取第几个规则</param>
        /// <returns>PipeRuleSewageCalc</returns>	
        public PipeRuleSewageCalc GetRuleAt(int index)
        {
            // Checked against the live native count, so an index that was valid before a
            // DeleteRuleAt may throw afterwards.
            if (index < 0 || index >= HyFuncMgd.PipeRuleSewageCalcManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            PipeRuleSewageCalc res = new PipeRuleSewageCalc((System.IntPtr)
                                                    HyFuncMgd.PipeRuleSewageCalcManager_GetRuleAt((CBaseObjectMgd*)m_pImp, index));
            return res;
        }
        /// <summary>
        /// 根据管道的直径查找优先设定，未找到时返回null
        /// </summary>
        /// <param name="diameter">输入直径</param>
        /// <returns>PipeRuleSewageCalc </returns>
        public PipeRuleSewageCalc FindRule(double diameter)
        {
            PipeRuleSewageCalc res;
            // Matching a diameter to a rule is done natively. Only a non-null pointer is wrapped,
            // giving a new PipeRuleSewageCalc object for each successful lookup.
            PIPE_RULE_SEWAGE_CALC* pStruct =
                HyFuncMgd.PipeRuleSewageCalcManager_FindRule((CBaseObjectMgd*)m_pImp, diameter);
            if (pStruct == null)
            {
                res = null;
            }
            else
            {
                res = new PipeRuleSewageCalc((System.IntPtr)pStruct);
            }
            return res;
        }
        /// <summary>
        /// 删除某个规则
        /// </summary> 
        public void DeleteRuleAt(int index)
        {
            // Same live-count bounds as GetRuleAt, checked before the native delete runs.
            if (index < 0 || index >= HyFuncMgd.PipeRuleSewageCalcManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }

            HyFuncMgd.PipeRuleSewageCalcManager_DeleteRuleAt((CBaseObjectMgd*)m_pImp, index);
        }
        /// <summary>
        /// 管道坡度表配置
        /// </summary> 
        public void DeleteAllRule()
        {
            HyFuncMgd.PipeRuleSewageCalcManager_DeleteAllRule((CBaseObjectMgd*)m_pImp);
        }
        /// <summary>
        /// 确认加载
        /// </summary>
        /// <returns>bool</returns>
        public bool Load()
        {
            bool nRst = HyFuncMgd.PipeRuleSewageCalcManager_Load((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// 确认保存
        /// </summary>
        /// <returns>bool</returns>
        public bool Save()
        {
            bool nRst = HyFuncMgd.PipeRuleSewageCalcManager_Save((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// Null until the first Instance call; nothing in this class resets it afterwards, so every
        /// later call returns the same object.
        /// </summary>
        private static PipeRuleSewageCalcManager m_instance;
        /// <summary>
        /// 返回管道坡度表配置的单件。
        /// </summary> 
        /// <returns>PipeRuleSewageCalcManager单件</returns>
        public static PipeRuleSewageCalcManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PipeRuleSewageCalcManager();
            }
            return m_instance;
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the manager.
        /// </summary>
        private PipeRuleSewageCalcManager()
        {
            m_pImp = HyFuncMgd.HyPipeRuleSewageCalcManager();
        }
    }
}

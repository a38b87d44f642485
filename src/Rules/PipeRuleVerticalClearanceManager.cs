/*
 * Wraps the single native table of vertical clearance rules between pipes, forwarding count, add,
 * indexed read, delete, load and save through HyFuncMgd with the pointer held in m_pImp. FindRule
 * asks the native side for the clearance required between an upper and a lower pipe. Each pipe is
 * described by an integer pipe type code and an integer laying mode code. Instance builds the one
 * manager on first use and returns it on later calls.
 */
using System;

namespace Welvivio.Pipe.Rules
{//管道净高匹配 
    public unsafe class PipeRuleVerticalClearanceManager
    {
        /// <summary>
        /// Set once by the private constructor and cast to CBaseObjectMgd* for each native call.
        /// </summary>
        private CPipeRuleVerticalClearanceManager* m_pImp;
        /// <summary>
        /// 管道净高匹配设置
        /// </summary>
        /// <returns>int </returns>
        public int GetRuleCount()
        {
            int nRst = HyFuncMgd.PipeRuleVerticalClearanceManager_GetRuleCount((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// 添加检查间距的规则
        /// </summary>
        /// <param name="rule"> 添加净高的规则类</param> 
        /// <returns>是否添加成功</returns>		
        public bool AddRule(PipeRuleVerticalClearance rule)
        {
            // Auto-delete is switched off on the rule wrapper before the native add, whatever the
            // result.
            rule.SetAutoDelete(false);
            bool nRst = HyFuncMgd.PipeRuleVerticalClearanceManager_AddRule((CBaseObjectMgd*)m_pImp,
                                               (CPipeRuleVerticalClearanceMgd*)(rule.GetImpObj()));
            return nRst;
        }

        /// <summary>
        /// 管道净高配置
        /// </summary>
        /// <param name="index">获取第几个规则</param>
        /// <returns>PipeRuleVerticalClearance</returns>	
        public PipeRuleVerticalClearance GetRuleAt(int index)
        {
            // An index of -1, or one equal to the live native count, throws here before the native
            // read.
            if (index < 0 || index >= HyFuncMgd.PipeRuleVerticalClearanceManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }
            PipeRuleVerticalClearance res;
            PIPE_RULE_VERTICAL_CLEARANCE* pStruct =
                HyFuncMgd.PipeRuleVerticalClearanceManager_GetRuleAt((CBaseObjectMgd*)m_pImp, index );

            // Each call wraps the native pointer in a fresh PipeRuleVerticalClearance object.
            res = new PipeRuleVerticalClearance((System.IntPtr)pStruct);
            return res;

        }

        /// <summary>
        /// 根据查找去获与其接近的管道之间间距要求
        /// </summary>
        /// <param name="upperPipeType"> 框选的第一根管道的类型</param> 
        /// /// <param name="upperLayingMode">框选的第一根管道的铺设方式</param> 
        /// /// <param name="lowerPipeType">鼠标点到的管道的类型</param> 
        /// /// <param name="lowerLayingMode">鼠标点到的管道的铺设方式</param> 
        /// <returns>double =-1没有找到,其他 满足间距要求的安全间距 </returns>		
        public  double FindRule(int upperPipeType, int upperLayingMode, int lowerPipeType, int lowerLayingMode)
        {
            // The native result replaces this initial value and is returned unchanged. Argument
            // order matters: the upper pipe's type and laying mode come first and the lower pipe's
            // follow.
            double nRst = -1;
            nRst = HyFuncMgd.PipeRuleVerticalClearanceManager_FindRule((CBaseObjectMgd*)m_pImp,
                                               upperPipeType,
                                               upperLayingMode,
                                               lowerPipeType,
                                               lowerLayingMode);
            return nRst;
        }
        /// <summary>
        /// 删除某个规则
        /// </summary> 
        public void DeleteRuleAt(int index)
        {
            // Bounds are checked against the native count at the moment of the call.
            if (index < 0 || index >= HyFuncMgd.PipeRuleVerticalClearanceManager_GetRuleCount((CBaseObjectMgd*)m_pImp))
            {
                throw new System.IndexOutOfRangeException();
            }

            HyFuncMgd.PipeRuleVerticalClearanceManager_DeleteRuleAt((CBaseObjectMgd*)m_pImp, index);
        }
        /// <summary>
        /// 删除所有规则
        /// </summary> 
        public void DeleteAllRule()
        {
            HyFuncMgd.PipeRuleVerticalClearanceManager_DeleteAllRule((CBaseObjectMgd*)m_pImp);
        }
        /// <summary>
        /// 确认加载
        /// </summary>
        /// <returns>bool</returns>
        public bool Load()
        {
            bool nRst = HyFuncMgd.PipeRuleVerticalClearanceManager_Load((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// 确认保存
        /// </summary>
        /// <returns>bool</returns>
        public bool Save()
        {
            bool nRst = HyFuncMgd.PipeRuleVerticalClearanceManager_Save((CBaseObjectMgd*)m_pImp);
            return nRst;
        }
        /// <summary>
        /// Null until the first Instance call, which builds the only manager this class hands out.
        /// </summary>
        static PipeRuleVerticalClearanceManager m_instance;

        /// <summary>
        /// 返回管道净高配置的单件。
        /// </summary> 
        /// <returns>PipeRuleVerticalClearanceManager单件</returns>
        public static PipeRuleVerticalClearanceManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PipeRuleVerticalClearanceManager();
            }
            return m_instance;
        }

        private PipeRuleVerticalClearanceManager()
        {
            m_pImp = HyFuncMgd.HyPipeRuleVerticalClearanceManager();
        }

    }
}

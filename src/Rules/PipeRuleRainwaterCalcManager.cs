/*
 * Gives a single shared wrapper over the native rainwater-calculation rule manager, created on the
 * first Instance call. Besides indexed add, read and delete, plus load and save, it looks up rules
 * by diameter through FindRule. Every call forwards to the native pointer set in the private
 * constructor.
 */
using System;
using Welvivio.Shared.Pipe;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleRainwaterCalcManager
    {
        private unsafe PipeRuleRainwaterCalcManager()
        {
            m_pImp = NativeMethods.HyPipeRuleRainwaterCalcManager();
        }

        public unsafe int GetRuleCount() { return m_pImp->get_RuleCount(); }
        public unsafe bool AddRule(PipeRuleRainwaterCalc rule) { rule.SetAutoDelete(false); return m_pImp->AddRule(rule.GetImpObj()); }
        public unsafe PipeRuleRainwaterCalc GetRuleAt(int index)
        {
            if (index < 0 || index >= m_pImp->get_RuleCount())
                throw new IndexOutOfRangeException();

            // The index is checked against the native count first, so an out-of-range value throws
            // IndexOutOfRangeException instead of reaching native code.
            return new PipeRuleRainwaterCalc((IntPtr)m_pImp->GetRuleAt(index));
        }

        public unsafe PipeRuleRainwaterCalc FindRule(double diameter)
        {
            PIPE_RULE_RAINWATER_CALC* p = m_pImp->FindRule(diameter);
            PipeRuleRainwaterCalc ret;
            // A null native result is passed back as null instead of being wrapped, so callers
            // must check the result before using it.
            if (p == null)
                ret = null;
            else
                ret = new PipeRuleRainwaterCalc((IntPtr)p);

            return ret;

        }
        public unsafe void DeleteRuleAt(int index) 
        {
             //算法出错兼容
            if (index < 0 || index >= m_pImp->get_RuleCount())
                throw new IndexOutOfRangeException();

            m_pImp->DeleteRuleAt(index);
        
        }
        public unsafe void DeleteAllRule() { m_pImp->DeleteAllRule(); }
        public unsafe bool Load() { return m_pImp->Load(); }
        public unsafe bool Save() { return m_pImp->Save(); }


        //实例属性
        static unsafe public PipeRuleRainwaterCalcManager Instance()
        {

            if (m_instance == null)
                m_instance = new PipeRuleRainwaterCalcManager();

            return m_instance;

        }

        //
        //实现对象
        //
        unsafe private CPipeRuleRainwaterCalcManager* m_pImp;

        //
        //实例对象
        //
        static private PipeRuleRainwaterCalcManager m_instance;
    }

}

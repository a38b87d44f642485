/*
 * Gives a single shared wrapper over the native material–foundation rule manager; Instance builds
 * it on first use and returns it after that. Rules are added, read and deleted by index, or loaded
 * and saved, and each call goes straight to the native pointer set up in the private constructor.
 */
using System;
using Welvivio.Shared.Pipe;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleMaterialFoundationManager
    {
        private unsafe PipeRuleMaterialFoundationManager()
        {
            m_pImp = NativeMethods.HyPipeRuleMaterialFoundationManager();
        }

        public unsafe int GetRuleCount() { return m_pImp->get_RuleCount(); }
        public unsafe bool AddRule(PipeRuleMaterialFoundation rule) 
        {
            // Auto-delete is switched off on the rule before its native object is handed over,
            // whatever AddRule then returns.
            rule.SetAutoDelete(false);
            return m_pImp->AddRule(rule.GetImpObj());
        }
        public unsafe PipeRuleMaterialFoundation GetRuleAt(int index) 
        {
            if (index < 0 || index >= m_pImp->get_RuleCount())
                throw new IndexOutOfRangeException();

            PipeRuleMaterialFoundation ret;
            // Each call returns a fresh wrapper over the native rule pointer, so two calls for the
            // same index give two distinct wrapper objects.
            PIPE_RULE_MATERIAL_FOUNDATION* p = m_pImp->GetRuleAt(index);
            ret = new PipeRuleMaterialFoundation((IntPtr)p);
            return ret;
        }
        public unsafe void DeleteRuleAt(int index)
        {
            if (index < 0 || index >= m_pImp->get_RuleCount())
                throw new IndexOutOfRangeException();

            m_pImp->DeleteRuleAt(index);
        }
        public unsafe void DeleteAllRule() { m_pImp->DeleteAllRule(); }
        public unsafe bool Load() { return m_pImp->Load(); }
        public unsafe bool Save() { return m_pImp->Save(); }


        //实例属性
        static unsafe public PipeRuleMaterialFoundationManager Instance()
        {

            if (m_instance == null)
                m_instance = new PipeRuleMaterialFoundationManager();

            return m_instance;

        }

        //
        //实现对象
        //
        unsafe private CPipeRuleMaterialFoundationManager* m_pImp;

        //
        //实例对象
        //
        static private PipeRuleMaterialFoundationManager m_instance;
    }

}

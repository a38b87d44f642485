/*
 * Gives a single shared wrapper over the native horizontal-clearance settings manager, which
 * counts, reads by index, deletes, loads and saves settings. Instance creates the wrapper on its
 * first call and returns the same one afterwards. Each method forwards to the native pointer set
 * in the private constructor.
 */
using System;
using Welvivio.Shared.Pipe;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleHorizontalClearanceManager
    {
        private unsafe PipeRuleHorizontalClearanceManager()
        {
            m_pImp = NativeMethods.HyPipeRuleHorizontalClearanceManager();
        }

        public unsafe int GetSettingCount() { return m_pImp->get_SettingCount(); }

        public unsafe PipeRuleHorizontalClearance GetSettingAt(int index)
        {
            
            // An index below zero, or at or past the native setting count, throws
            // IndexOutOfRangeException before the native manager is called; an empty list rejects
            // every index.
            if (index < 0 || index >= m_pImp->get_SettingCount())
                throw new IndexOutOfRangeException();

            PipeRuleHorizontalClearance ret;
            PIPE_RULE_HORIZONTAL_CLEARANCE* p = m_pImp->GetSettingAt(index);
            ret = new PipeRuleHorizontalClearance((IntPtr)p);
            return ret;
        }
        
        public unsafe void DeleteSettingAt(int index) 
        {
            if (index < 0 || index >= m_pImp->get_SettingCount())
                throw new IndexOutOfRangeException();

            m_pImp->DeleteSettingAt(index);
        }
        public unsafe void DeleteAllSetting() { m_pImp->DeleteAllSetting(); }
        public unsafe bool Load() { return m_pImp->Load(); }
        public unsafe bool Save() { return m_pImp->Save(); }


        //实例属性
        static unsafe public PipeRuleHorizontalClearanceManager Instance()
        {

            if (m_instance == null)
                m_instance = new PipeRuleHorizontalClearanceManager();

            return m_instance;

        }

        //
        //实现对象
        //
        unsafe private CPipeRuleHorizontalClearanceManager* m_pImp;

        //
        //实例对象
        //
        static private PipeRuleHorizontalClearanceManager m_instance;
    }

}

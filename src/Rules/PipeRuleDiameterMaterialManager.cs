/*
 * Keeps one diameter–material rule manager per pipe type, each wrapping a native manager created
 * in the private constructor. Callers get a manager only through Instance. Every rule call
 * forwards to the native object, and the indexed calls check the index against the native count
 * first.
 */
using System;
using Welvivio.Shared.Pipe;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleDiameterMaterialManager : PipeRuleMaterialManager
    {
        /// <summary>
        /// If the native factory throws, bOk stays false and the finally block runs
        /// base.Dispose(true) before the exception propagates; on success nothing is disposed.
        /// </summary>
        private unsafe PipeRuleDiameterMaterialManager(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            bool bOk = false;
            try
            {
                m_pImp = NativeMethods.HyPipeRuleDiameterMaterialManager((CPipeRuleMaterialManager.PipeType)pipeBasis);
                bOk = true;
            }
            finally
            {
                if (!bOk)
                    base.Dispose(true);
            }


        }

        public unsafe int GetRuleCount() { return m_pImp->GetRuleCount(); }
        /// <summary>
        /// Auto-delete is turned off on the rule before its native object is passed in, and it
        /// stays off even when AddRule returns false.
        /// </summary>
        public unsafe bool AddRule(PipeRuleDiameterMaterial rule) { rule.SetAutoDelete(false); return m_pImp->AddRule(rule.GetImpObj()); }
        public unsafe PipeRuleDiameterMaterial GetRuleAt(int index)
        {
            //算法出错兼容
            if (index < 0 || index >= m_pImp->GetRuleCount())
                throw new IndexOutOfRangeException();

            PipeRuleDiameterMaterial ret;
            PIPE_RULE_DIAMETER_MATERIAL* p = m_pImp->GetRuleAt(index);
            // Each call builds a new wrapper around the returned native pointer; no wrapper is
            // kept between calls.
            ret = new PipeRuleDiameterMaterial((IntPtr)p);
            return ret;

        }
        public unsafe void DeleteRuleAt(int index) 
        {
             //算法出错兼容
            if (index < 0 || index >= m_pImp->GetRuleCount())
                throw new IndexOutOfRangeException();

            m_pImp->DeleteRuleAt(index); 
        }
        public unsafe void DeleteAllRule() { m_pImp->DeleteAllRule(); }
        public unsafe bool Load() { return m_pImp->Load(); }
        public unsafe bool Save() { return m_pImp->Save(); }


        //实例属性
        static unsafe public PipeRuleDiameterMaterialManager Instance(PipeRuleMaterialManager.PipeType pipeBasis)
        {
            if (m_instance == null)
                m_instance = new PipeRuleDiameterMaterialManager[6];

            // The slot is the enum value minus one, so a value of 1 uses slot 0 and a value of 6
            // uses slot 5; any value outside 1 to 6 makes the array access throw
            // IndexOutOfRangeException.
            int mapi = (int)pipeBasis - 1;
            if (m_instance[mapi] == null)
                m_instance[mapi] = new PipeRuleDiameterMaterialManager(pipeBasis);

            return m_instance[mapi];

        }

        //
        //实现对象
        //
        unsafe private CPipeRuleDiameterMaterialManager* m_pImp;

        //
        //实例对象
        //
        static private PipeRuleDiameterMaterialManager[] m_instance;
    }

}

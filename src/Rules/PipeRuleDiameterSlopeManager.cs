/*
 * Keeps one diameter–slope rule manager per drainage kind, each wrapping a native manager created
 * by the private constructor. Instance hands out the cached manager for a kind. Every other method
 * forwards to the native object, and the indexed methods check the index against the native rule
 * count first.
 */
using System;
using Welvivio.Shared.Pipe;

namespace Welvivio.Pipe.Rules
{
    public class PipeRuleDiameterSlopeManager
    {
        /// <summary>
        /// The member order sets both the array slot in Instance and the number passed to the
        /// native enum: Rainwater is 0 and OtherSewage is 3.
        /// </summary>
        public enum PipeType
        {
            Rainwater,
            Sewage,
            OtherRainwater,
            OtherSewage
        }

        private unsafe PipeRuleDiameterSlopeManager(PipeType mapType)
        {
            m_pImp = NativeMethods.HyPipeRuleDiameterSlopeManager((CPipeRuleDiameterSlopeManager.PipeType)mapType);
        }

        public unsafe int GetRuleCount() { return m_pImp->get_RuleCount(); }
        public unsafe bool AddRule(PipeRuleDiameterSlope rule)
        {
            rule.SetAutoDelete(false);
            return m_pImp->AddRule(rule.GetImpObj());
        }
        public unsafe PipeRuleDiameterSlope GetRuleAt(int index)
        {
            if (index < 0 || index >= m_pImp->get_RuleCount())
                throw new IndexOutOfRangeException();

            PipeRuleDiameterSlope ret;
            // Each call builds a new wrapper around the pointer the native manager returns; no
            // wrapper is kept.
            PIPE_RULE_DIAMETER_SLOPE* p = m_pImp->GetRuleAt(index);
            ret = new PipeRuleDiameterSlope((IntPtr)p);
            return ret;
        }
        public unsafe double FindNearRule(double diameter) { return m_pImp->FindNearRule(diameter); }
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
        static unsafe public PipeRuleDiameterSlopeManager Instance(PipeType mapType)
        {
            // There are four slots, one per PipeType member; a manager is created only the first
            // time its kind is requested and is reused after that.
            if (m_instance == null)
                m_instance = new PipeRuleDiameterSlopeManager[4];

            int mapi = (int)mapType;
            if (m_instance[mapi] == null)
                m_instance[mapi] = new PipeRuleDiameterSlopeManager(mapType);

            return m_instance[mapi];

        }

        //
        //实现对象
        //
        unsafe private CPipeRuleDiameterSlopeManager* m_pImp;

        //
        //实例对象
        //
        static private PipeRuleDiameterSlopeManager[] m_instance;
    }

}

using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe
{
    /// <summary>
    /// The records' deleting destructors and text, and the calls of the Cable, Casing, DoubleTrench,
    /// DuctBank, Insulation and PipeBlock material tables.
    /// </summary>
    internal static unsafe class Module1
    {
        // Deleting destructors: free the text the record owns, then the record itself when
        // flags & 1; return the record.
        public static void* auf(PIPE_RULE_COVER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        public static void* aug(PIPE_RULE_DIAMETER_COVER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        public static void* aue(PIPE_RULE_DIAMETER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        public static void* atq(PIPE_RULE_DIAMETER_SLOPE* p, uint flags) { return Destroy(p, flags); }
        public static void* atr(PIPE_RULE_HORIZONTAL_CLEARANCE* p, uint flags) { return Destroy(p, flags); }
        public static void* aud(PIPE_RULE_RAINWATER_CALC* p, uint flags) { return Destroy(p, flags); }
        public static void* auc(PIPE_RULE_MATERIAL_FOUNDATION* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* ats(PIPE_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* azf(TRENCH_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* arb(CABLE_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* ara(CABLE_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* arp(CASING_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* asa(DOUBLE_TRENCH_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* arz(DOUBLE_TRENCH_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* asl(DUCT_BANK_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* ask(DUCT_BANK_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* asv(INSULATION_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* atg(PIPE_BLOCK_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* atf(PIPE_BLOCK_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }

        private static void* DestroyText(CharBuffer* p, uint flags)
        {
            Marshal.FreeHGlobal((IntPtr)p->m_pszData);
            return Destroy(p, flags);
        }

        private static void* Destroy(void* p, uint flags)
        {
            if ((flags & 1) != 0)
            {
                Marshal.FreeHGlobal((IntPtr)p);
            }
            return p;
        }

        /// <summary>
        /// Frees a record that holds no text.
        /// </summary>
        public static void delete(void* p)
        {
            Destroy(p, 1);
        }

        public static char* bck(CharBuffer* p)
        {
            return p->m_pszData;
        }

        public static int bcs(CCableMaterialManager* p) { return p->m_table.Count(); }
        public static bool bcr(CCableMaterialManager* p, CABLE_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static CABLE_MATERIAL* bcq(CCableMaterialManager* p, int index) { return (CABLE_MATERIAL*)p->m_table.At(index); }
        public static void bco(CCableMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bcn(CCableMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool bcm(CCableMaterialManager* p) { return p->m_table.Load(); }
        public static bool bcl(CCableMaterialManager* p) { return p->m_table.Save(); }

        public static CCableMaterialManager* HyCableMaterialManager(CCableMaterialManager.CableType cableType)
        {
            return CNativeTable.Create<CCableMaterialManager, CABLE_MATERIAL>("CableMaterial." + (int)cableType, "s");
        }

        public static int bdf(CCasingMaterialManager* p) { return p->m_table.Count(); }
        public static bool bde(CCasingMaterialManager* p, CASING_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static CASING_MATERIAL* bdd(CCasingMaterialManager* p, int index) { return (CASING_MATERIAL*)p->m_table.At(index); }
        public static void bdb(CCasingMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bda(CCasingMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool bcz(CCasingMaterialManager* p) { return p->m_table.Load(); }
        public static bool bcy(CCasingMaterialManager* p) { return p->m_table.Save(); }

        public static CCasingMaterialManager* HyCasingMaterialManager()
        {
            return CNativeTable.Create<CCasingMaterialManager, CASING_MATERIAL>("CasingMaterial", "s");
        }

        public static int bdt(CDoubleTrenchMaterialManager* p) { return p->m_table.Count(); }
        public static bool bds(CDoubleTrenchMaterialManager* p, DOUBLE_TRENCH_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static DOUBLE_TRENCH_MATERIAL* bdr(CDoubleTrenchMaterialManager* p, int index) { return (DOUBLE_TRENCH_MATERIAL*)p->m_table.At(index); }
        public static void bdp(CDoubleTrenchMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bdo(CDoubleTrenchMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool bdn(CDoubleTrenchMaterialManager* p) { return p->m_table.Load(); }
        public static bool bdm(CDoubleTrenchMaterialManager* p) { return p->m_table.Save(); }

        public static CDoubleTrenchMaterialManager* HyDoubleTrenchMaterialManager()
        {
            return CNativeTable.Create<CDoubleTrenchMaterialManager, DOUBLE_TRENCH_MATERIAL>("DoubleTrenchMaterial", "s");
        }

        public static int beh(CDuctBankMaterialManager* p) { return p->m_table.Count(); }
        public static bool beg(CDuctBankMaterialManager* p, DUCT_BANK_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static DUCT_BANK_MATERIAL* bef(CDuctBankMaterialManager* p, int index) { return (DUCT_BANK_MATERIAL*)p->m_table.At(index); }
        public static void bed(CDuctBankMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bec(CDuctBankMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool beb(CDuctBankMaterialManager* p) { return p->m_table.Load(); }
        public static bool bea(CDuctBankMaterialManager* p) { return p->m_table.Save(); }

        public static CDuctBankMaterialManager* HyDuctBankMaterialManager()
        {
            return CNativeTable.Create<CDuctBankMaterialManager, DUCT_BANK_MATERIAL>("DuctBankMaterial", "s");
        }

        public static int beu(CInsulationMaterialManager* p) { return p->m_table.Count(); }
        public static bool bet(CInsulationMaterialManager* p, INSULATION_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static INSULATION_MATERIAL* bes(CInsulationMaterialManager* p, int index) { return (INSULATION_MATERIAL*)p->m_table.At(index); }
        public static void beq(CInsulationMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bep(CInsulationMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool beo(CInsulationMaterialManager* p) { return p->m_table.Load(); }
        public static bool ben(CInsulationMaterialManager* p) { return p->m_table.Save(); }

        public static CInsulationMaterialManager* HyInsulationMaterialManager()
        {
            return CNativeTable.Create<CInsulationMaterialManager, INSULATION_MATERIAL>("InsulationMaterial", "s");
        }

        public static int bfi(CPipeBlockMaterialManager* p) { return p->m_table.Count(); }
        public static bool bfh(CPipeBlockMaterialManager* p, PIPE_BLOCK_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static PIPE_BLOCK_MATERIAL* bfg(CPipeBlockMaterialManager* p, int index) { return (PIPE_BLOCK_MATERIAL*)p->m_table.At(index); }
        public static void bfe(CPipeBlockMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void bfd(CPipeBlockMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool bfc(CPipeBlockMaterialManager* p) { return p->m_table.Load(); }
        public static bool bfb(CPipeBlockMaterialManager* p) { return p->m_table.Save(); }

        public static CPipeBlockMaterialManager* HyPipeBlockMaterialManager()
        {
            return CNativeTable.Create<CPipeBlockMaterialManager, PIPE_BLOCK_MATERIAL>("PipeBlockMaterial", "s");
        }
    }
}

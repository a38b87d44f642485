/*
 * Gives five table kinds flat calls that take the table as an untyped CBaseObjectMgd pointer, cast
 * it back to the concrete manager struct and forward to that struct's embedded CNativeTable. The
 * file also holds factories that build each of these tables empty. Count, add, get, delete, load
 * and save all reach the same embedded table, so records added through one call are the ones later
 * saved, freed or replaced by another. A pointer handed to any of these calls must really point at
 * the manager type the call names, since nothing checks it.
 */
namespace Welvivio.Pipe
{
    /// <summary>
    /// The calls that the Cover, DiameterCover, SewageCalc, VerticalClearance and Trench material
    /// managers make: each casts the table it is handed back to its own type and does the call.
    /// </summary>
    internal static unsafe class HyFuncMgd
    {
        /// <summary>
        /// Returns the embedded table by ref, not by value. CNativeTable is a struct, so working on
        /// a copy would grow or shrink the copy's count and array while the manager's own table
        /// stayed as it was. The cast reaches the memory CNativeTable.Create set up because the
        /// table sits first in the manager struct.
        /// </summary>
        private static ref CNativeTable Cover(CBaseObjectMgd* p) { return ref ((CPipeRuleCoverMaterialManager*)p)->m_table; }

        public static int PipeRuleCoverMaterialManager_GetRuleCount(CBaseObjectMgd* p) { return Cover(p).Count(); }
        /// <summary>
        /// Hands ownership of the record to the table, which later frees it with
        /// Marshal.FreeHGlobal, so it must come from Marshal.AllocHGlobal and the caller must not
        /// free it. The add always succeeds, doubling the pointer array when it is full, as from 8
        /// slots to 16.
        /// </summary>
        public static bool PipeRuleCoverMaterialManager_AddRule(CBaseObjectMgd* p, CPipeRuleCoverMaterialMgd* pRecord) { return Cover(p).Add(pRecord); }
        /// <summary>
        /// The index is not checked, so it must lie in 0 to GetRuleCount() - 1. The pointer
        /// returned is the stored record itself and stops being valid once that record is deleted
        /// or a successful Load replaces the table's records.
        /// </summary>
        public static PIPE_RULE_COVER_MATERIAL* PipeRuleCoverMaterialManager_GetRuleAt(CBaseObjectMgd* p, int index) { return (PIPE_RULE_COVER_MATERIAL*)Cover(p).At(index); }
        /// <summary>
        /// Frees the record and closes the gap: deleting index 1 of four records moves the records
        /// at 2 and 3 down to 1 and 2 and leaves a count of three, so every later index shifts by
        /// one.
        /// </summary>
        public static void PipeRuleCoverMaterialManager_DeleteRuleAt(CBaseObjectMgd* p, int index) { Cover(p).DeleteAt(index); }
        public static void PipeRuleCoverMaterialManager_DeleteAllRule(CBaseObjectMgd* p) { Cover(p).DeleteAll(); }
        /// <summary>
        /// If the file is missing, gives an IO or access error, or has any line that fails to
        /// parse, the table keeps its old records. On success every old record is freed before the
        /// new ones go in.
        /// </summary>
        public static bool PipeRuleCoverMaterialManager_Load(CBaseObjectMgd* p) { return Cover(p).Load(); }
        public static bool PipeRuleCoverMaterialManager_Save(CBaseObjectMgd* p) { return Cover(p).Save(); }

        private static ref CNativeTable DiameterCover(CBaseObjectMgd* p) { return ref ((CPipeRuleDiameterCoverMaterialManager*)p)->m_table; }

        public static int PipeRuleDiameterCoverMaterialManager_GetRuleCount(CBaseObjectMgd* p) { return DiameterCover(p).Count(); }
        public static bool PipeRuleDiameterCoverMaterialManager_AddRule(CBaseObjectMgd* p, CPipeRuleDiameterCoverMaterialMgd* pRecord) { return DiameterCover(p).Add(pRecord); }
        public static PIPE_RULE_DIAMETER_COVER_MATERIAL* PipeRuleDiameterCoverMaterialManager_GetRuleAt(CBaseObjectMgd* p, int index) { return (PIPE_RULE_DIAMETER_COVER_MATERIAL*)DiameterCover(p).At(index); }
        public static void PipeRuleDiameterCoverMaterialManager_DeleteRuleAt(CBaseObjectMgd* p, int index) { DiameterCover(p).DeleteAt(index); }
        public static void PipeRuleDiameterCoverMaterialManager_DeleteAllRule(CBaseObjectMgd* p) { DiameterCover(p).DeleteAll(); }
        public static bool PipeRuleDiameterCoverMaterialManager_Load(CBaseObjectMgd* p) { return DiameterCover(p).Load(); }
        public static bool PipeRuleDiameterCoverMaterialManager_Save(CBaseObjectMgd* p) { return DiameterCover(p).Save(); }

        private static ref CNativeTable SewageCalc(CBaseObjectMgd* p) { return ref ((CPipeRuleSewageCalcManager*)p)->m_table; }

        public static int PipeRuleSewageCalcManager_GetRuleCount(CBaseObjectMgd* p) { return SewageCalc(p).Count(); }
        public static bool PipeRuleSewageCalcManager_AddRule(CBaseObjectMgd* p, CPipeRuleSewageCalcMgd* pRecord) { return SewageCalc(p).Add(pRecord); }
        public static PIPE_RULE_SEWAGE_CALC* PipeRuleSewageCalcManager_GetRuleAt(CBaseObjectMgd* p, int index) { return (PIPE_RULE_SEWAGE_CALC*)SewageCalc(p).At(index); }
        public static void PipeRuleSewageCalcManager_DeleteRuleAt(CBaseObjectMgd* p, int index) { SewageCalc(p).DeleteAt(index); }
        public static void PipeRuleSewageCalcManager_DeleteAllRule(CBaseObjectMgd* p) { SewageCalc(p).DeleteAll(); }
        public static bool PipeRuleSewageCalcManager_Load(CBaseObjectMgd* p) { return SewageCalc(p).Load(); }
        public static bool PipeRuleSewageCalcManager_Save(CBaseObjectMgd* p) { return SewageCalc(p).Save(); }

        /// <summary>
        /// Unlike the other sewage calls, this one does not reach the table through SewageCalc; it
        /// casts to the manager and uses that struct's own FindRule.
        /// </summary>
        public static PIPE_RULE_SEWAGE_CALC* PipeRuleSewageCalcManager_FindRule(CBaseObjectMgd* p, double diameter)
        {
            return ((CPipeRuleSewageCalcManager*)p)->FindRule(diameter);
        }

        private static ref CNativeTable VerticalClearance(CBaseObjectMgd* p) { return ref ((CPipeRuleVerticalClearanceManager*)p)->m_table; }

        public static int PipeRuleVerticalClearanceManager_GetRuleCount(CBaseObjectMgd* p) { return VerticalClearance(p).Count(); }
        public static bool PipeRuleVerticalClearanceManager_AddRule(CBaseObjectMgd* p, CPipeRuleVerticalClearanceMgd* pRecord) { return VerticalClearance(p).Add(pRecord); }
        public static PIPE_RULE_VERTICAL_CLEARANCE* PipeRuleVerticalClearanceManager_GetRuleAt(CBaseObjectMgd* p, int index) { return (PIPE_RULE_VERTICAL_CLEARANCE*)VerticalClearance(p).At(index); }
        public static void PipeRuleVerticalClearanceManager_DeleteRuleAt(CBaseObjectMgd* p, int index) { VerticalClearance(p).DeleteAt(index); }
        public static void PipeRuleVerticalClearanceManager_DeleteAllRule(CBaseObjectMgd* p) { VerticalClearance(p).DeleteAll(); }
        public static bool PipeRuleVerticalClearanceManager_Load(CBaseObjectMgd* p) { return VerticalClearance(p).Load(); }
        public static bool PipeRuleVerticalClearanceManager_Save(CBaseObjectMgd* p) { return VerticalClearance(p).Save(); }

        /// <summary>
        /// Passes the four keys unchanged to the manager's own FindRule, in the same order as the
        /// record's first four int fields.
        /// </summary>
        public static double PipeRuleVerticalClearanceManager_FindRule(CBaseObjectMgd* p, int upperPipeType, int upperLayingMode,
                                                                       int lowerPipeType, int lowerLayingMode)
        {
            return ((CPipeRuleVerticalClearanceManager*)p)->FindRule(upperPipeType, upperLayingMode, lowerPipeType, lowerLayingMode);
        }

        private static ref CNativeTable Trench(CBaseObjectMgd* p) { return ref ((CTrenchMaterialManager*)p)->m_table; }

        public static int TrenchMaterialManager_GetMaterialCount(CBaseObjectMgd* p) { return Trench(p).Count(); }
        /// <summary>
        /// Trench records each own a text buffer, which the table frees along with the record on
        /// delete, on clear, or when a successful load replaces them.
        /// </summary>
        public static bool TrenchMaterialManager_AddMaterial(CBaseObjectMgd* p, CTrenchMaterialMgd* pRecord) { return Trench(p).Add(pRecord); }
        public static TRENCH_MATERIAL* TrenchMaterialManager_GetMaterialAt(CBaseObjectMgd* p, int index) { return (TRENCH_MATERIAL*)Trench(p).At(index); }
        public static void TrenchMaterialManager_DeleteMaterialAt(CBaseObjectMgd* p, int index) { Trench(p).DeleteAt(index); }
        public static void TrenchMaterialManager_DeleteAllMaterial(CBaseObjectMgd* p) { Trench(p).DeleteAll(); }
        public static bool TrenchMaterialManager_Load(CBaseObjectMgd* p) { return Trench(p).Load(); }
        public static bool TrenchMaterialManager_Save(CBaseObjectMgd* p) { return Trench(p).Save(); }

        public static CPipeRuleCoverMaterialManager* HyPipeRuleCoverMaterialManager(CPipeRuleMaterialManager.PipeType pipeType)
        {
            // The file name carries the pipe type's numeric value, so a type whose value is 2
            // reads and writes PipeRuleCoverMaterial.2.txt in the Data folder, and each type keeps
            // its own file. "d" describes the record's single double at offset 0.
            return CNativeTable.Create<CPipeRuleCoverMaterialManager, PIPE_RULE_COVER_MATERIAL>("PipeRuleCoverMaterial." + (int)pipeType, "d");
        }

        public static CPipeRuleDiameterCoverMaterialManager* HyPipeRuleDiameterCoverMaterialManager(CPipeRuleMaterialManager.PipeType pipeType)
        {
            return CNativeTable.Create<CPipeRuleDiameterCoverMaterialManager, PIPE_RULE_DIAMETER_COVER_MATERIAL>("PipeRuleDiameterCoverMaterial." + (int)pipeType, "d");
        }

        public static CPipeRuleSewageCalcManager* HyPipeRuleSewageCalcManager()
        {
            // With no type suffix, every sewage table made here shares PipeRuleSewageCalc.txt, so
            // a Save from one overwrites what another saved. A blank line in that file fails the
            // double parse and makes the whole Load return false.
            return CNativeTable.Create<CPipeRuleSewageCalcManager, PIPE_RULE_SEWAGE_CALC>("PipeRuleSewageCalc", "d");
        }

        public static CPipeRuleVerticalClearanceManager* HyPipeRuleVerticalClearanceManager()
        {
            // The letters follow the record's fields in order. The four ints land at offsets 0, 4,
            // 8 and 12, and the double is aligned up from 12 to 16, which matches
            // PIPE_RULE_VERTICAL_CLEARANCE. So each file line holds five tab-separated values.
            return CNativeTable.Create<CPipeRuleVerticalClearanceManager, PIPE_RULE_VERTICAL_CLEARANCE>("PipeRuleVerticalClearance", "iiiid");
        }

        public static CTrenchMaterialManager* HyTrenchMaterialManager(CTrenchMaterialManager.TrenchType trenchType)
        {
            // With "s" as the only field, Parse gives the whole line, tabs included, to the name.
            // An empty line therefore loads as a material with an empty name rather than failing.
            return CNativeTable.Create<CTrenchMaterialManager, TRENCH_MATERIAL>("TrenchMaterial." + (int)trenchType, "s");
        }
    }
}

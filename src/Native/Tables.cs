/*
 * Gives each native rule or material table a managed layout that holds a CNativeTable in m_table.
 * Most of them pass counts, adds, indexed reads, deletions, loads and saves straight to that
 * table, and cast its untyped record pointer to their own record type. Three add a lookup over
 * those records: the slope for the nearest diameter, the clearance for the first rule matching two
 * pipes' types and laying modes, and the first calculation rule for a diameter. The rest hold only
 * m_table, some with an enum of type codes beside it. No state is kept beyond m_table, so every
 * result is read from the table at the moment of the call.
 */
using System;

namespace Welvivio.Pipe
{
    // The native tables, one per factory call. Each is a CNativeTable and adds only its record
    // type, its file (made by its factory) and its Find; the six that the wrappers call through
    // m_pImp-> carry those calls under the names written there.

    internal struct CPipeRuleMaterialManager
    {
        /// <summary>
        /// These codes start at 1, unlike the other enums here, so a zero value matches none of
        /// these names.
        /// </summary>
        internal enum PipeType
        {
            WaterSupply = 1,
            Rainwater = 2,
            Sewage = 3,
            Gas = 4,
            Heating = 5,
            Power = 6
        }
    }

    /// <summary>
    /// Structs of this shape add no members of their own, so callers reach the table only through
    /// m_table.
    /// </summary>
    internal struct CPipeRuleCoverMaterialManager
    {
        internal CNativeTable m_table;
    }

    internal struct CPipeRuleDiameterCoverMaterialManager
    {
        internal CNativeTable m_table;
    }

    /// <summary>
    /// Each wrapper method is one call on m_table with no check of its own, so index ranges and the
    /// pointer passed to AddRule are left to CNativeTable.
    /// </summary>
    internal unsafe struct CPipeRuleDiameterMaterialManager
    {
        internal CNativeTable m_table;

        internal int GetRuleCount() { return m_table.Count(); }
        internal bool AddRule(PIPE_RULE_DIAMETER_MATERIAL* pRule) { return m_table.Add(pRule); }
        /// <summary>
        /// The cast only retypes the pointer that At returns, so the fields read through it are
        /// right only if the table really holds PIPE_RULE_DIAMETER_MATERIAL records.
        /// </summary>
        internal PIPE_RULE_DIAMETER_MATERIAL* GetRuleAt(int index) { return (PIPE_RULE_DIAMETER_MATERIAL*)m_table.At(index); }
        internal void DeleteRuleAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllRule() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }
    }

    internal unsafe struct CPipeRuleDiameterSlopeManager
    {
        /// <summary>
        /// No values are given, so these run from 0 to 3 in the order written.
        /// </summary>
        internal enum PipeType
        {
            Rainwater,
            Sewage,
            OtherRainwater,
            OtherSewage
        }

        internal CNativeTable m_table;

        internal int get_RuleCount() { return m_table.Count(); }
        internal bool AddRule(PIPE_RULE_DIAMETER_SLOPE* pRule) { return m_table.Add(pRule); }
        internal PIPE_RULE_DIAMETER_SLOPE* GetRuleAt(int index) { return (PIPE_RULE_DIAMETER_SLOPE*)m_table.At(index); }
        internal void DeleteRuleAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllRule() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }

        /// <summary>
        /// The slope of the rule whose diameter is nearest (the first of equals); -1 when empty.
        /// </summary>
        internal double FindNearRule(double diameter)
        {
            // pNear stays null until the first record is seen, which is how an empty table is told
            // apart and gets -1.
            PIPE_RULE_DIAMETER_SLOPE* pNear = null;
            // This is a linear scan with no early exit, because a nearer diameter can come later
            // in the table.
            for (int i = 0; i < m_table.Count(); i++)
            {
                PIPE_RULE_DIAMETER_SLOPE* p = GetRuleAt(i);
                // Strict less-than keeps the earlier of two equally near rules. With diameters 300
                // and 500, a query of 400 is 100 from both, so the 300 rule wins. A query of 460
                // is 160 from 300 and 40 from 500, so it picks 500.
                if (pNear == null || Math.Abs(p->Diameter - diameter) < Math.Abs(pNear->Diameter - diameter))
                {
                    pNear = p;
                }
            }
            return pNear == null ? -1 : pNear->Slope;
        }
    }

    internal unsafe struct CPipeRuleHorizontalClearanceManager
    {
        internal CNativeTable m_table;

        internal int get_SettingCount() { return m_table.Count(); }
        internal PIPE_RULE_HORIZONTAL_CLEARANCE* GetSettingAt(int index) { return (PIPE_RULE_HORIZONTAL_CLEARANCE*)m_table.At(index); }
        internal void DeleteSettingAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllSetting() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }
    }

    internal unsafe struct CPipeRuleMaterialFoundationManager
    {
        internal CNativeTable m_table;

        internal int get_RuleCount() { return m_table.Count(); }
        internal bool AddRule(PIPE_RULE_MATERIAL_FOUNDATION* pRule) { return m_table.Add(pRule); }
        internal PIPE_RULE_MATERIAL_FOUNDATION* GetRuleAt(int index) { return (PIPE_RULE_MATERIAL_FOUNDATION*)m_table.At(index); }
        internal void DeleteRuleAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllRule() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }
    }

    /// <summary>
    /// FindRule below hands the diameter to CNativeTable.FindFirst and casts the match, so how
    /// diameters are compared is decided there.
    /// </summary>
    internal unsafe struct CPipeRuleRainwaterCalcManager
    {
        internal CNativeTable m_table;

        internal int get_RuleCount() { return m_table.Count(); }
        internal bool AddRule(PIPE_RULE_RAINWATER_CALC* pRule) { return m_table.Add(pRule); }
        internal PIPE_RULE_RAINWATER_CALC* GetRuleAt(int index) { return (PIPE_RULE_RAINWATER_CALC*)m_table.At(index); }
        internal void DeleteRuleAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllRule() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }

        /// <summary>
        /// The first rule for the diameter; null when none.
        /// </summary>
        internal PIPE_RULE_RAINWATER_CALC* FindRule(double diameter) { return (PIPE_RULE_RAINWATER_CALC*)m_table.FindFirst(diameter); }
    }

    /// <summary>
    /// Only the diameter lookup is declared here; every other table call goes through m_table.
    /// </summary>
    internal unsafe struct CPipeRuleSewageCalcManager
    {
        internal CNativeTable m_table;

        /// <summary>
        /// The first rule for the diameter; null when none.
        /// </summary>
        internal PIPE_RULE_SEWAGE_CALC* FindRule(double diameter) { return (PIPE_RULE_SEWAGE_CALC*)m_table.FindFirst(diameter); }
    }

    internal unsafe struct CPipeRuleVerticalClearanceManager
    {
        internal CNativeTable m_table;

        /// <summary>
        /// The clearance of the first rule for the two pipes, upper first; -1 when none.
        /// </summary>
        internal double FindRule(int upperPipeType, int upperLayingMode, int lowerPipeType, int lowerLayingMode)
        {
            // Records are checked in table order and the first full match returns, so a later rule
            // for the same two pipes is never reached.
            for (int i = 0; i < m_table.Count(); i++)
            {
                PIPE_RULE_VERTICAL_CLEARANCE* p = (PIPE_RULE_VERTICAL_CLEARANCE*)m_table.At(i);
                // All four codes must be equal, and upper is compared only with upper. A rule for
                // upper 1 over lower 2 does not match a query for upper 2 over lower 1.
                if (p->UpperPipeType == upperPipeType && p->UpperLayingMode == upperLayingMode &&
                    p->LowerPipeType == lowerPipeType && p->LowerLayingMode == lowerLayingMode)
                {
                    return p->Clearance;
                }
            }
            // A miss is -1 rather than 0, so a stored clearance of 0 still reads as found.
            return -1;
        }
    }

    internal unsafe struct CPipeMaterialManager
    {
        internal CNativeTable m_table;

        internal int GetMaterialCount() { return m_table.Count(); }
        internal bool AddMaterial(PIPE_MATERIAL* pMaterial) { return m_table.Add(pMaterial); }
        internal PIPE_MATERIAL* GetMaterialAt(int index) { return (PIPE_MATERIAL*)m_table.At(index); }
        internal void DeleteMaterialAt(int index) { m_table.DeleteAt(index); }
        internal void DeleteAllMaterial() { m_table.DeleteAll(); }
        internal bool Load() { return m_table.Load(); }
        internal bool Save() { return m_table.Save(); }
    }

    internal struct CTrenchMaterialManager
    {
        /// <summary>
        /// The values are fixed explicitly from 0 to 3, so reordering the names does not change the
        /// codes.
        /// </summary>
        internal enum TrenchType
        {
            WaterTrench = 0,
            PipeTrench = 1,
            CableTrench = 2,
            ShallowTrench = 3
        }

        internal CNativeTable m_table;
    }

    internal struct CCableMaterialManager
    {
        /// <summary>
        /// The explicit values 0 to 2 keep the codes fixed if names are reordered.
        /// </summary>
        internal enum CableType
        {
            ElectricCable = 0,
            TelecomCable = 1,
            TelevisionCable = 2
        }

        internal CNativeTable m_table;
    }

    internal struct CCasingMaterialManager
    {
        internal CNativeTable m_table;
    }

    internal struct CDoubleTrenchMaterialManager
    {
        internal CNativeTable m_table;
    }

    internal struct CDuctBankMaterialManager
    {
        internal CNativeTable m_table;
    }

    internal struct CInsulationMaterialManager
    {
        internal CNativeTable m_table;
    }

    internal struct CPipeBlockMaterialManager
    {
        internal CNativeTable m_table;
    }
}

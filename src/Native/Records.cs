/*
 * Declares the record layouts whose fields the tables read and write by computed offset. Each
 * struct must match the letters its factory passes, in order: d for a double, i for an int and s
 * for a CharBuffer.
 */
namespace Welvivio.Pipe
{
    // The native records behind the wrappers: the field a wrapper reads first, then only what a
    // table's Find reads. A caller allocates one with Marshal.AllocHGlobal(sizeof(...)).

    public struct PIPE_RULE_COVER_MATERIAL { public double Cover; }
    public struct PIPE_RULE_DIAMETER_COVER_MATERIAL { public double Diameter; }
    public struct PIPE_RULE_DIAMETER_MATERIAL { public double Diameter; }
    public struct PIPE_RULE_RAINWATER_CALC { public double Diameter; }
    public struct PIPE_RULE_SEWAGE_CALC { public double Diameter; }
    public struct PIPE_RULE_DIAMETER_SLOPE { public double Diameter; public double Slope; }
    public struct PIPE_RULE_HORIZONTAL_CLEARANCE { public int PipeType1; }

    /// <summary>
    /// The four ints fill offsets 0 to 15 and the double starts at 16, the same offsets
    /// CNativeTable computes from "iiiid". Reordering these fields would make saved lines read into
    /// the wrong fields.
    /// </summary>
    public struct PIPE_RULE_VERTICAL_CLEARANCE
    {
        public int UpperPipeType;
        public int UpperLayingMode;
        public int LowerPipeType;
        public int LowerLayingMode;
        public double Clearance;
    }

    /// <summary>
    /// Each text record keeps its CharBuffer at offset 0, which the CharBuffer cast in Module1's
    /// destructors depends on.
    /// </summary>
    public struct PIPE_RULE_MATERIAL_FOUNDATION { public CharBuffer MaterialName; }
    public struct CABLE_MATERIAL { public CharBuffer Name; }
    public struct CASING_MATERIAL { public CharBuffer Name; }
    public struct DOUBLE_TRENCH_MATERIAL { public CharBuffer Name; }
    public struct DUCT_BANK_MATERIAL { public CharBuffer Name; }
    public struct INSULATION_MATERIAL { public CharBuffer Name; }
    public struct PIPE_BLOCK_MATERIAL { public CharBuffer Name; }
    public struct PIPE_MATERIAL { public CharBuffer Name; }
    public struct TRENCH_MATERIAL { public CharBuffer Name; }
    public struct CABLE_SIZE { public CharBuffer Name; }
    public struct DOUBLE_TRENCH_SIZE { public CharBuffer Name; }
    public struct DUCT_BANK_SIZE { public CharBuffer Name; }
    public struct PIPE_BLOCK_SIZE { public CharBuffer Name; }
    public struct CASING_SIZE { public double NominalDiameter; }
    public struct INSULATION_SIZE { public double NominalDiameter; }
    public struct PIPE_SIZE { public double NominalDiameter; }
    public struct TRENCH_SIZE { public double InnerWidth; }

    // Pointer types only, under which HyFuncMgd takes a table or a record.
    internal struct CBaseObjectMgd { }
    /// <summary>
    /// Empty, and never read through; the table's Add only stores the address they carry.
    /// </summary>
    internal struct CPipeRuleCoverMaterialMgd { }
    internal struct CPipeRuleDiameterCoverMaterialMgd { }
    internal struct CPipeRuleSewageCalcMgd { }
    internal struct CPipeRuleVerticalClearanceMgd { }
    internal struct CTrenchMaterialMgd { }
}

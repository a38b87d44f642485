/*
 * Builds the empty tables for six rule and material kinds by giving CNativeTable.Create each
 * table's file name and the letters of its record's fields.
 */
using Welvivio.Pipe;

namespace Welvivio.Shared.Pipe
{
    /// <summary>
    /// The factories of the tables that the wrappers call through m_pImp->; each call makes a new,
    /// empty table.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        public static CPipeRuleDiameterMaterialManager* HyPipeRuleDiameterMaterialManager(CPipeRuleMaterialManager.PipeType pipeType)
        {
            // The pipe type's numeric value goes into the file name, so each type reads and writes
            // its own file.
            return CNativeTable.Create<CPipeRuleDiameterMaterialManager, PIPE_RULE_DIAMETER_MATERIAL>("PipeRuleDiameterMaterial." + (int)pipeType, "d");
        }

        public static CPipeRuleDiameterSlopeManager* HyPipeRuleDiameterSlopeManager(CPipeRuleDiameterSlopeManager.PipeType pipeType)
        {
            // Two doubles, at offsets 0 and 8, match Diameter then Slope, so each line holds two
            // tab-separated numbers, as 300 then 0.5.
            return CNativeTable.Create<CPipeRuleDiameterSlopeManager, PIPE_RULE_DIAMETER_SLOPE>("PipeRuleDiameterSlope." + (int)pipeType, "dd");
        }

        public static CPipeRuleHorizontalClearanceManager* HyPipeRuleHorizontalClearanceManager()
        {
            // Only PipeType1, an int at offset 0, is read from or written to each line.
            return CNativeTable.Create<CPipeRuleHorizontalClearanceManager, PIPE_RULE_HORIZONTAL_CLEARANCE>("PipeRuleHorizontalClearance", "i");
        }

        public static CPipeRuleMaterialFoundationManager* HyPipeRuleMaterialFoundationManager()
        {
            // One text field, so each whole line is a material name.
            return CNativeTable.Create<CPipeRuleMaterialFoundationManager, PIPE_RULE_MATERIAL_FOUNDATION>("PipeRuleMaterialFoundation", "s");
        }

        public static CPipeRuleRainwaterCalcManager* HyPipeRuleRainwaterCalcManager()
        {
            return CNativeTable.Create<CPipeRuleRainwaterCalcManager, PIPE_RULE_RAINWATER_CALC>("PipeRuleRainwaterCalc", "d");
        }

        public static CPipeMaterialManager* HyPipeMaterialManager()
        {
            return CNativeTable.Create<CPipeMaterialManager, PIPE_MATERIAL>("PipeMaterial", "s");
        }
    }
}

/*
 * Runs each rule table through the shared Native.RuleJob round trip, then checks what is special
 * to that table. The extra checks cover an edit in place, the nearest-diameter slope, lookups by
 * diameter or by both pipes, and a table shipped with the program. RuleJob ends by loading the two
 * rules it saved, 300 and then 500, so every check after it relies on exactly those two records in
 * that order.
 */
using System.IO;
using Welvivio.Pipe.Rules;
using Xunit;
using PipeType = Welvivio.Pipe.Rules.PipeRuleMaterialManager.PipeType;

namespace Welvivio.Pipe.Tests
{
    public class RuleTests
    {
        [Fact]
        public void CoverMaterialRulesAreKeptAndEditedInPlace()
        {
            PipeRuleCoverMaterialManager manager = PipeRuleCoverMaterialManager.Instance(PipeType.Gas);
            // The first lambda turns the job's numbers into Cover values, and the last one reads
            // Cover back for the job's asserts.
            Native.RuleJob(manager, c => new PipeRuleCoverMaterial(Native.New(new PIPE_RULE_COVER_MATERIAL { Cover = c })), r => r.Cover);
            // The value is read through a new GetRuleAt, so the assert checks that the set reached
            // the table's record.
            manager.GetRuleAt(1).Cover = 0.8;
            Assert.Equal(0.8, manager.GetRuleAt(1).Cover);
        }

        [Fact]
        public void DiameterCoverMaterialRulesAreKept()
        {
            Native.RuleJob(PipeRuleDiameterCoverMaterialManager.Instance(PipeType.Sewage),
                d => new PipeRuleDiameterCoverMaterial(Native.New(new PIPE_RULE_DIAMETER_COVER_MATERIAL { Diameter = d })), r => r.Diameter);
        }

        [Fact]
        public void DiameterMaterialRulesAreKept()
        {
            Native.RuleJob(PipeRuleDiameterMaterialManager.Instance(PipeType.WaterSupply),
                d => new PipeRuleDiameterMaterial(Native.New(new PIPE_RULE_DIAMETER_MATERIAL { Diameter = d })), r => r.Diameter);
        }

        [Fact]
        public void DiameterSlopeRulesGiveTheNearestDiametersSlope()
        {
            PipeRuleDiameterSlopeManager manager = PipeRuleDiameterSlopeManager.Instance(PipeRuleDiameterSlopeManager.PipeType.Sewage);
            // Slope is the diameter divided by 100000, so the loaded rules are 300 with 0.003 and
            // 500 with 0.005.
            Native.RuleJob(manager, d => new PipeRuleDiameterSlope(Native.New(new PIPE_RULE_DIAMETER_SLOPE { Diameter = d, Slope = d / 100000 })), r => r.Diameter);
            // 460 is 40 from 500 and 160 from 300.
            Assert.Equal(0.005, manager.FindNearRule(460));
            // 100 is nearer 300: 200 away, against 400 from 500.
            Assert.Equal(0.003, manager.FindNearRule(100));
            // 400 is 100 from both, and the earlier rule, 300, wins the tie.
            Assert.Equal(0.003, manager.FindNearRule(400));
        }

        [Fact]
        public void HorizontalClearanceSettingsLoadFromTheShippedTable()
        {
            string file = Native.DataFile("PipeRuleHorizontalClearance");
            // The shipped file is read first and written back in finally, because the Save below
            // overwrites it.
            byte[] shipped = File.ReadAllBytes(file);
            PipeRuleHorizontalClearanceManager manager = PipeRuleHorizontalClearanceManager.Instance();
            try
            {
                Assert.True(manager.Load());
                // This expects the shipped table of six settings, whose third has PipeType1 3.
                Assert.Equal(6, manager.GetSettingCount());
                Assert.Equal(3, manager.GetSettingAt(2).PipeType1);
                manager.DeleteSettingAt(0);
                // After the first setting is removed, the former second, with PipeType1 2, sits at
                // index 0.
                Assert.Equal(2, manager.GetSettingAt(0).PipeType1);
                Assert.True(manager.Save());
                manager.DeleteAllSetting();
                Assert.Equal(0, manager.GetSettingCount());
                Assert.True(manager.Load());
                // The save held five settings, so five come back.
                Assert.Equal(5, manager.GetSettingCount());
            }
            finally
            {
                File.WriteAllBytes(file, shipped);
            }
        }

        [Fact]
        public void MaterialFoundationRulesAreKeptByMaterialName()
        {
            PipeRuleMaterialFoundationManager manager = PipeRuleMaterialFoundationManager.Instance();
            manager.DeleteAllRule();
            // These records are known by a text MaterialName rather than a number, so RuleJob's
            // steps are written out here with names.
            Assert.True(manager.AddRule(new PipeRuleMaterialFoundation(Native.New(new PIPE_RULE_MATERIAL_FOUNDATION { MaterialName = Native.Text("PVC-U") }))));
            Assert.True(manager.AddRule(new PipeRuleMaterialFoundation(Native.New(new PIPE_RULE_MATERIAL_FOUNDATION { MaterialName = Native.Text("Concrete") }))));
            Assert.True(manager.Save());
            manager.DeleteRuleAt(0);
            Assert.Equal("Concrete", manager.GetRuleAt(0).MaterialName);
            manager.DeleteAllRule();
            Assert.Equal(0, manager.GetRuleCount());
            Assert.True(manager.Load());
            Assert.Equal(2, manager.GetRuleCount());
            Assert.Equal("PVC-U", manager.GetRuleAt(0).MaterialName);
        }

        [Fact]
        public void RainwaterCalcRulesAreFoundByDiameter()
        {
            PipeRuleRainwaterCalcManager manager = PipeRuleRainwaterCalcManager.Instance();
            Native.RuleJob(manager, d => new PipeRuleRainwaterCalc(Native.New(new PIPE_RULE_RAINWATER_CALC { Diameter = d })), r => r.Diameter);
            // The match is the second of the two loaded rules.
            Assert.Equal(500, manager.FindRule(500).Diameter);
        }

        [Fact]
        public void SewageCalcRulesAreFoundByDiameter()
        {
            PipeRuleSewageCalcManager manager = PipeRuleSewageCalcManager.Instance();
            Native.RuleJob(manager, d => new PipeRuleSewageCalc(Native.New(new PIPE_RULE_SEWAGE_CALC { Diameter = d })), r => r.Diameter);
            Assert.Equal(500, manager.FindRule(500).Diameter);
        }

        [Fact]
        public void VerticalClearanceRulesAreFoundByBothPipes()
        {
            PipeRuleVerticalClearanceManager manager = PipeRuleVerticalClearanceManager.Instance();
            Native.RuleJob(manager, t => new PipeRuleVerticalClearance(Native.New(new PIPE_RULE_VERTICAL_CLEARANCE
            {
                UpperPipeType = (int)t, UpperLayingMode = 1, LowerPipeType = 2, LowerLayingMode = 3, Clearance = t / 1000
            })), r => r.UpperPipeType);
            // This matches the second loaded rule on all four codes, in upper-then-lower order.
            Assert.Equal(0.5, manager.FindRule(500, 1, 2, 3));
        }
    }
}

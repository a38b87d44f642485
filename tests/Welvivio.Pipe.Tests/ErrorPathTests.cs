/*
 * Checks how the managed rule and material managers behave when a call cannot succeed. The cases
 * are an index out of range, a data file that is missing, unreadable or blocked, a lookup that
 * matches nothing, and two pipe types of one manager. Each manager comes from Instance and keeps
 * its records across tests, so each test clears the table before relying on its contents. Files
 * are located through Native.DataFile, and records are built by Native.New with only the fields a
 * test needs.
 */
using System;
using System.IO;
using Welvivio.Pipe.Rules;
using Welvivio.Pipe.Settings;
using Xunit;
using PipeType = Welvivio.Pipe.Rules.PipeRuleMaterialManager.PipeType;

namespace Welvivio.Pipe.Tests
{
    public class ErrorPathTests
    {
        /// <summary>
        /// Only Diameter is set; every other field of the new native record is zero.
        /// </summary>
        private static PipeRuleSewageCalc Sewage(double diameter)
        {
            return new PipeRuleSewageCalc(Native.New(new PIPE_RULE_SEWAGE_CALC { Diameter = diameter }));
        }

        private static PipeRuleRainwaterCalc Rainwater(double diameter)
        {
            return new PipeRuleRainwaterCalc(Native.New(new PIPE_RULE_RAINWATER_CALC { Diameter = diameter }));
        }

        /// <summary>
        /// Each call throws for an index below zero and for the count, and the table keeps its
        /// records.
        /// </summary>
        private static void AssertBadIndexes(Func<int> count, params Action<int>[] calls)
        {
            // Count is read once, so call(before) is the first index past the end: 1 for a table
            // of one record, 0 for an empty one.
            int before = count();
            foreach (Action<int> call in calls)
            {
                Assert.Throws<IndexOutOfRangeException>(() => call(-1));
                Assert.Throws<IndexOutOfRangeException>(() => call(before));
            }
            // A throwing call must leave the table as it was, with no record removed or added.
            Assert.Equal(before, count());
        }

        [Fact]
        public void AnIndexOutOfRangeThrowsAndLeavesTheTable()
        {
            PipeRuleSewageCalcManager sewage = PipeRuleSewageCalcManager.Instance();
            // The singleton may still hold records from another test, so the count is set by hand
            // before the bad indexes are tried.
            sewage.DeleteAllRule();
            sewage.AddRule(Sewage(300));
            // GetRuleAt returns a value, so it is wrapped in a lambda to fit Action<int>;
            // DeleteRuleAt fits as it is.
            AssertBadIndexes(sewage.GetRuleCount, i => sewage.GetRuleAt(i), sewage.DeleteRuleAt);

            TrenchMaterialManager trench = TrenchMaterialManager.Instance(TrenchMaterialManager.TrenchType.WaterTrench);
            trench.DeleteAllMaterial();
            trench.AddMaterial(new TrenchMaterial(Native.New(new TRENCH_MATERIAL { Name = Native.Text("Brick") })));
            AssertBadIndexes(trench.GetMaterialCount, i => trench.GetMaterialAt(i), trench.DeleteMaterialAt);

            PipeRuleDiameterSlopeManager slope = PipeRuleDiameterSlopeManager.Instance(PipeRuleDiameterSlopeManager.PipeType.Rainwater);
            slope.DeleteAllRule();
            // The table is left empty, so even index 0 must throw.
            AssertBadIndexes(slope.GetRuleCount, i => slope.GetRuleAt(i), slope.DeleteRuleAt);

            CasingMaterialManager casing = CasingMaterialManager.Instance();
            casing.DeleteAllMaterial();
            AssertBadIndexes(casing.GetMaterialCount, i => casing.GetMaterialAt(i), casing.DeleteMaterialAt);
        }

        [Fact]
        public void LoadOfAMissingOrUnreadableFileFailsAndLeavesTheTable()
        {
            string file = Native.DataFile("PipeRuleRainwaterCalc");
            PipeRuleRainwaterCalcManager manager = PipeRuleRainwaterCalcManager.Instance();
            manager.DeleteAllRule();
            manager.AddRule(Rainwater(300));
            // With no file the load fails, and the 300 rule added in memory is still first.
            File.Delete(file);
            Assert.False(manager.Load());
            Assert.Equal(300, manager.GetRuleAt(0).Diameter);

            // The second line is not a number. The load must fail without keeping the 500 from the
            // first line and without dropping the existing rule.
            File.WriteAllText(file, "500\nwide\n");
            Assert.False(manager.Load());
            Assert.Equal(1, manager.GetRuleCount());
            Assert.Equal(300, manager.GetRuleAt(0).Diameter);
        }

        [Fact]
        public void SaveThatCannotWriteFails()
        {
            string file = Native.DataFile("PipeRuleSewageCalc");
            File.Delete(file);
            // A directory at the file's path stops the save from writing a file there.
            Directory.CreateDirectory(file);
            try
            {
                Assert.False(PipeRuleSewageCalcManager.Instance().Save());
            }
            finally
            {
                // The directory is removed even when the assert fails, so later tests can save to
                // this path again.
                Directory.Delete(file);
            }
        }

        [Fact]
        public void AFindThatMissesGivesNullOrMinusOne()
        {
            PipeRuleSewageCalcManager sewage = PipeRuleSewageCalcManager.Instance();
            sewage.DeleteAllRule();
            sewage.AddRule(Sewage(300));
            // A query for 301 misses the rule for 300, so the find does not fall back to a near
            // diameter.
            Assert.Null(sewage.FindRule(301));

            PipeRuleRainwaterCalcManager rainwater = PipeRuleRainwaterCalcManager.Instance();
            rainwater.DeleteAllRule();
            rainwater.AddRule(Rainwater(300));
            Assert.Null(rainwater.FindRule(301));

            PipeRuleVerticalClearanceManager vertical = PipeRuleVerticalClearanceManager.Instance();
            vertical.DeleteAllRule();
            vertical.AddRule(new PipeRuleVerticalClearance(Native.New(new PIPE_RULE_VERTICAL_CLEARANCE
            {
                UpperPipeType = 1, UpperLayingMode = 0, LowerPipeType = 2, LowerLayingMode = 0, Clearance = 0.15
            })));
            // The same two pipes with upper and lower swapped do not match.
            Assert.Equal(-1, vertical.FindRule(2, 0, 1, 0));
            // Only the lower laying mode differs, and that alone is a miss.
            Assert.Equal(-1, vertical.FindRule(1, 0, 2, 1));

            PipeRuleDiameterSlopeManager slope = PipeRuleDiameterSlopeManager.Instance(PipeRuleDiameterSlopeManager.PipeType.OtherSewage);
            slope.DeleteAllRule();
            // An empty slope table gives -1 rather than a slope.
            Assert.Equal(-1, slope.FindNearRule(300));
        }

        [Fact]
        public void TwoPipeTypesOfOneManagerDoNotShareRecords()
        {
            PipeRuleDiameterMaterialManager gas = PipeRuleDiameterMaterialManager.Instance(PipeType.Gas);
            PipeRuleDiameterMaterialManager heating = PipeRuleDiameterMaterialManager.Instance(PipeType.Heating);
            gas.DeleteAllRule();
            heating.DeleteAllRule();
            gas.AddRule(new PipeRuleDiameterMaterial(Native.New(new PIPE_RULE_DIAMETER_MATERIAL { Diameter = 150 })));
            // The rule added for gas is not seen under heating.
            Assert.Equal(0, heating.GetRuleCount());

            Assert.True(gas.Save());
            Assert.True(heating.Save());
            // Both tables are saved before either is loaded. Counts of 1 and 0 after the loads
            // show that each pipe type keeps its own store.
            Assert.True(gas.Load());
            Assert.True(heating.Load());
            Assert.Equal(1, gas.GetRuleCount());
            Assert.Equal(0, heating.GetRuleCount());
        }
    }
}

using System;
using System.Runtime.InteropServices;
using Welvivio.Pipe;
using Welvivio.Pipe.Rules;

unsafe
{
    // The horizontal clearance table ships with the library in its Data folder.
    PipeRuleHorizontalClearanceManager clearance = PipeRuleHorizontalClearanceManager.Instance();
    Console.WriteLine("Horizontal clearance table loaded: " + clearance.Load());
    for (int i = 0; i < clearance.GetSettingCount(); i++)
    {
        Console.WriteLine("  setting " + i + ": pipe type " + clearance.GetSettingAt(i).PipeType1);
    }

    // New sewage calc rules: each record is allocated natively, wrapped and handed to the table,
    // which owns it from then on.
    PipeRuleSewageCalcManager sewage = PipeRuleSewageCalcManager.Instance();
    sewage.DeleteAllRule();
    foreach (double diameter in new[] { 300.0, 500.0 })
    {
        PIPE_RULE_SEWAGE_CALC* rule = (PIPE_RULE_SEWAGE_CALC*)Marshal.AllocHGlobal(sizeof(PIPE_RULE_SEWAGE_CALC));
        rule->Diameter = diameter;
        sewage.AddRule(new PipeRuleSewageCalc((IntPtr)rule));
    }
    Console.WriteLine("Sewage calc rules saved: " + sewage.Save());

    sewage.DeleteAllRule();
    Console.WriteLine("Sewage calc rules after clearing: " + sewage.GetRuleCount());
    Console.WriteLine("Sewage calc rules loaded back: " + sewage.Load());
    for (int i = 0; i < sewage.GetRuleCount(); i++)
    {
        Console.WriteLine("  rule " + i + ": diameter " + sewage.GetRuleAt(i).Diameter);
    }

    // A find gives the stored rule, or null when no rule has that diameter.
    foreach (double diameter in new[] { 500.0, 400.0 })
    {
        PipeRuleSewageCalc found = sewage.FindRule(diameter);
        Console.WriteLine(found == null
            ? "No sewage calc rule for diameter " + diameter
            : "Sewage calc rule found for diameter " + found.Diameter);
    }
}

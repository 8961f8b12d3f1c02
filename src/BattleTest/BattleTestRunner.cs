using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTest
{
    /// <summary>
    /// Runs every battle test case of the game, one after another, the way the engine's editor
    /// started them: each case sets up its battle, has it computed and reports through its
    /// callback; report gets "description: passed" or "description: failed: reason" per case, then
    /// done (if given) once all have run.
    /// </summary>
    public static class BattleTestRunner
    {
        public static void RunAll(Action<string> report, Action done = null)
        {
            var cases = new Queue<BattleTestCase>(typeof(BattleTestCase).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(BattleTestCase)) && !t.IsAbstract)
                .OrderBy(t => t.Name)
                .Select(t => (BattleTestCase) Activator.CreateInstance(t, true)));
            RunNext(cases, report, done);
        }

        private static void RunNext(Queue<BattleTestCase> cases, Action<string> report, Action done)
        {
            if (cases.Count == 0)
            {
                if (done != null)
                {
                    done();
                }
                return;
            }

            var testCase = cases.Dequeue();
            testCase.Init(() =>
            {
                report(testCase.TestDescription + ": " + (testCase.IsPassed ? "passed" : "failed: " + testCase.FailReason));
                RunNext(cases, report, done);
            });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Xunit;

namespace ZenviNia.Tests
{
    public class GhComponentsTests
    {
        /// <summary>
        /// As Grasshopper does when it loads the plug-in and opens a definition: every component,
        /// current or obsolete, is created, registers its parameters and solves on what its
        /// parameters hold by default, ending at most at the licence refusal.
        /// </summary>
        [Fact]
        public void EveryComponentConstructsRegistersAndSolves()
        {
            pelnoVan.LicenseSuppression = true;
            Type[] types = typeof(ZenviNia.GH.valroLixComp).Assembly.GetTypes()
                .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .ToArray();
            Assert.True(types.Length > 300);
            var guids = new HashSet<Guid>();
            var failures = new List<string>();
            foreach (Type t in types)
            {
                GH_Component component = (GH_Component)Activator.CreateInstance(t);
                Assert.True(guids.Add(component.ComponentGuid), t.Name + " repeats a component id");
                Assert.True(component.Params.Input.Count + component.Params.Output.Count > 0, t.Name + " registers no parameter");
                component.ComputeData();
                foreach (string message in component.RuntimeMessages(GH_RuntimeMessageLevel.Error))
                {
                    // A job behind the licence check ends at its refusal; anything else is a fault.
                    if (message.StartsWith("Solve failed: ") && !message.Contains("Access refused by the licence server"))
                        failures.Add(t.Name + ": " + message);
                }
            }
            Assert.Empty(failures);
        }
    }
}

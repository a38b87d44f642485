using System;
using System.IO;
using System.Runtime.InteropServices;
using ATL;
using Xunit;

// The managers are process-wide singletons over one data folder: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welvivio.Pipe.Tests
{
    /// <summary>
    /// Records made as a caller makes them, and the job that every rule or material table shares.
    /// </summary>
    internal static unsafe class Native
    {
        public static IntPtr New<T>(T record) where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = record;
            return (IntPtr)p;
        }

        public static CharBuffer Text(string text)
        {
            return new CharBuffer { m_pszData = (char*)Marshal.StringToHGlobalUni(text) };
        }

        public static string DataFile(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "Data", name + ".txt");
        }

        /// <summary>
        /// A rule table's job from a known state: add and list, save, delete one, delete all, and
        /// load back what was saved.
        /// </summary>
        public static void RuleJob(dynamic manager, Func<double, object> rule, Func<dynamic, double> value)
        {
            manager.DeleteAllRule();
            Assert.True(manager.AddRule((dynamic)rule(300)));
            Assert.True(manager.AddRule((dynamic)rule(500)));
            Assert.Equal(500, value(manager.GetRuleAt(1)));
            Assert.True(manager.Save());
            manager.DeleteRuleAt(0);
            Assert.Equal(500, value(manager.GetRuleAt(0)));
            manager.DeleteAllRule();
            Assert.Equal(0, (int)manager.GetRuleCount());
            Assert.True(manager.Load());
            Assert.Equal(2, (int)manager.GetRuleCount());
            Assert.Equal(300, value(manager.GetRuleAt(0)));
        }

        /// <summary>
        /// The same job for a material catalogue, whose materials are known by Name.
        /// </summary>
        public static void MaterialJob(dynamic manager, Func<string, object> material)
        {
            manager.DeleteAllMaterial();
            Assert.True(manager.AddMaterial((dynamic)material("PE")));
            Assert.True(manager.AddMaterial((dynamic)material("Ductile iron")));
            Assert.Equal("Ductile iron", (string)manager.GetMaterialAt(1).Name);
            Assert.True(manager.Save());
            manager.DeleteMaterialAt(0);
            Assert.Equal("Ductile iron", (string)manager.GetMaterialAt(0).Name);
            manager.DeleteAllMaterial();
            Assert.Equal(0, (int)manager.GetMaterialCount());
            Assert.True(manager.Load());
            Assert.Equal(2, (int)manager.GetMaterialCount());
            Assert.Equal("PE", (string)manager.GetMaterialAt(0).Name);
        }
    }
}

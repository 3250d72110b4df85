using NUnit.Framework;
namespace Tests { public class SmokeTest { [Test] public void Works() { Assert.AreEqual("A", Util.StringUtil.FirstToUpperCase("a")); } } }

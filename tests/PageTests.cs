using System;
using NUnit.Framework;

namespace CAP.Tests
{
    public class PageTests
    {
        [Test]
        public void UnderConstructionOpensInTheMasterPage()
        {
            string page = new Site().Get("UnderConstruction.aspx");
            StringAssert.Contains("Under Construction", page);
            StringAssert.Contains("<form", page);
        }
    }
}

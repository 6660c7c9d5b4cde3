/*
 * Tests the agent web methods end to end through Site. Each test empties tblAgents, seeds agents
 * by direct SQL or through SaveAgent, then calls the grid, drop-down, list and remove methods by
 * name and compares their HTML or the table contents. Seeded values are derived from code and
 * name, so every expected cell can be predicted.
 */
using NUnit.Framework;

namespace CAP.Tests
{
    public class AgentTests
    {
        readonly Site site = new Site();

        [SetUp]
        public void Clear() => Site.Sql("delete from tblAgents");

        /// <summary>
        /// The address is the name plus " St" and the contacts are the code plus -1 and -2.
        /// returning agentid hands back the key the table assigns.
        /// </summary>
        static int Add(string code, string name) => (int)Site.Scalar($"insert into tblAgents (agentcode, agentname, agentaddress, contactno1, contactno2) values ('{code}', '{name}', '{name} St', '{code}-1', '{code}-2') returning agentid");

        /// <summary>
        /// Uses the same derived address and contacts as Add, so grids built from either path can
        /// be checked the same way.
        /// </summary>
        string Save(int id, string code, string name) => (string)site.Call("SaveAgent", new { agentid = id, agentcode = code, agentname = name, agentaddress = name + " St", contactno1 = code + "-1", contactno2 = code + "-2" });

        /// <summary>
        /// Only FillAgentsDropDown takes an argument; its defaulttext becomes the value-0 first
        /// option.
        /// </summary>
        string Call(string name) => (string)site.Call(name, name == "FillAgentsDropDown" ? (object)new { defaulttext = "-A-" } : new { });

        [Test]
        public void FillAgentsGridByName()
        {
            // Banu is inserted first yet Anil is row 1, which shows the grid is ordered by name.
            // Each row carries the id in name and the address in title.
            int b = Add("BAG1", "B Banu"), a = Add("BAG2", "B Anil");
            string html = Call("FillAgentsGrid");
            StringAssert.Contains($"<tr name='{a}' title='B Anil St'><td>1</td><td align='left'>BAG2</td><td align='left'>B Anil</td><td align='left'>BAG2-1</td><td align='left'>BAG2-2</td>", html);
            StringAssert.Contains($"<tr name='{b}' title='B Banu St'><td>2</td>", html);
        }

        [Test]
        public void FillAgentsDropDown()
        {
            int a = Add("BAG1", "B Anil");
            Assert.AreEqual($"<select id='ddlagent'><option value='0'>-A-</option><option value='{a}'>B Anil</option></select>", Call("FillAgentsDropDown"));
        }

        [Test]
        public void SaveAgentAddsThenEdits()
        {
            Assert.AreEqual("", Save(0, "BAG1", "B Anil"));
            int a = (int)Site.Scalar("select agentid from tblAgents");
            // Editing keeps the same agentid. The apostrophe in O'Neil must come back HTML-encoded
            // as &#39; in both title and cell.
            Assert.AreEqual("", Save(a, "BAG9", "B O'Neil"));
            StringAssert.Contains($"<tr name='{a}' title='B O&#39;Neil St'><td>1</td><td align='left'>BAG9</td><td align='left'>B O&#39;Neil</td><td align='left'>BAG9-1</td>", Call("FillAgentsGrid"));
        }

        [Test]
        public void RemoveAgent()
        {
            int a = Add("BAG1", "B Anil"), b = Add("BAG2", "B Banu");
            Assert.AreEqual("", site.Call("RemoveAgent", new { agentid = a }));
            // string_agg of the remaining ids must be only b's id.
            Assert.AreEqual(b.ToString(), Site.Scalar("select string_agg(agentid::text, ',') from tblAgents"));
        }

        [Test]
        public void ShowAgentsList()
        {
            Add("BAG1", "B Anil");
            string html = Call("ShowAgentsList");
            foreach (string v in new[] { "CAP College", "AGENTS LIST", "'cellBorder'>1</td><td class='cellBorder' align='left'>BAG1</td>", "'left'>B Anil</td>", "'left'>B Anil St</td>", "'left'>BAG1-2</td>", "'Excel'" })
                StringAssert.Contains(v, html);
        }

        [Test]
        public void NoAgents()
        {
            // With no agents, each method gives its own fixed answer.
            StringAssert.EndsWith("<tr><td colspan='7' align='left' class='style24'>No agents data</td></tr></table>", Call("FillAgentsGrid"));
            Assert.AreEqual("<span class='style24'>No data found</span>", Call("ShowAgentsList"));
            Assert.AreEqual("<select id='ddlagent'><option value='0'>-A-</option></select>", Call("FillAgentsDropDown"));
        }

        [Test]
        public void DatabaseErrors()
        {
            Add("BAG1", "B Anil");
            StringAssert.Contains("duplicate key", Save(0, "BAG1", "B Arun"));
            // Renaming the table makes every agent query fail, and the finally block restores the
            // name so later tests find it. The lowercase "tblagents" is PostgreSQL folding the
            // unquoted name.
            Site.Sql("alter table tblAgents rename to tblAgentsB");
            try
            {
                Assert.AreEqual("<span class='style24'>Error when getting data !</span>", Call("FillAgentsGrid"));
                Assert.AreEqual("<span class='style24'>Error when getting agents list</span>", Call("ShowAgentsList"));
                StringAssert.Contains("tblagents", Save(0, "BAG2", "B Banu"));
            }
            finally
            {
                Site.Sql("alter table tblAgentsB rename to tblAgents");
            }
        }
    }
}

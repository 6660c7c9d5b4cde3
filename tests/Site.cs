/*
 * Gives tests a browser-like HTTP session and direct access to the site's database. Each instance
 * owns a cookie container, so cookies set by one response go with its later requests. The static
 * members find src/web.config by walking up from the test directory, take the CAP connection
 * string from it and run SQL through Npgsql. Get and Post block on the async calls and fail the
 * test on a non-success status, with the body as the message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using NUnit.Framework;
using Npgsql;

namespace CAP.Tests
{
    // A browser's view of the running site: one session (cookies), page requests, page method calls,
    // and the database behind it for putting rows in.
    public class Site
    {
        /// <summary>
        /// The trailing slash is trimmed and then one is added back, so relative paths such as
        /// ajax.axd resolve under the base path instead of replacing its last segment.
        /// </summary>
        public static readonly string Url = (Environment.GetEnvironmentVariable("CAP_SITE") ?? "http://localhost:8090").TrimEnd('/') + "/";
        /// <summary>
        /// Runs once when the type is initialised. If no parent directory holds src/web.config, the
        /// walk reaches the root, where GetDirectoryName gives null and Path.Combine throws.
        /// </summary>
        public static readonly string Root = FindRoot();
        static readonly JavaScriptSerializer json = new JavaScriptSerializer();
        readonly CookieContainer cookies = new CookieContainer();
        readonly HttpClient client;

        public Site()
        {
            // The handler shares the cookies field, which is what lets SessionId read the cookie
            // the server set.
            client = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = new Uri(Url) };
        }

        public string SessionId
        {
            // The indexer gives null until the server has set this cookie, so reading this before
            // any request throws.
            get { return cookies.GetCookies(new Uri(Url))["ASP.NET_SessionId"].Value; }
        }

        static string FindRoot()
        {
            string dir = TestContext.CurrentContext.TestDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "web.config")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "src");
        }

        public string Get(string path)
        {
            HttpResponseMessage response = client.GetAsync(path).Result;
            string body = response.Content.ReadAsStringAsync().Result;
            // The response body becomes the failure message, so a server error page shows up in
            // the test output.
            Assert.That(response.IsSuccessStatusCode, body);
            return body;
        }

        public string Post(string path, HttpContent content)
        {
            HttpResponseMessage response = client.PostAsync(path, content).Result;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.That(response.IsSuccessStatusCode, body);
            return body;
        }

        // puts the values into the session through the sign-in stand-in
        public void SignIn(string query)
        {
            // The caller's query is appended after signout=1, so it must be name=value pairs
            // joined by &.
            Get("signin.axd?signout=1&" + query);
        }

        // POST /jqmethods.aspx/name with the arguments as JSON, as the program's pages call it; returns "d"
        public object Call(string name, object args)
        {
            string body = Post("jqmethods.aspx/" + name, new StringContent(json.Serialize(args), Encoding.UTF8, "application/json"));
            return json.Deserialize<Dictionary<string, object>>(body)["d"];
        }

        public static string ConnectionString
        {
            get
            {
                // web.config is read again on every use. First throws if no add element is named
                // CAP.
                return XDocument.Load(Path.Combine(Root, "web.config")).Descendants("add")
                    .First(e => (string)e.Attribute("name") == "CAP").Attribute("connectionString").Value;
            }
        }

        public static void Sql(string sql)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                // Each call opens and disposes its own connection. Tests pass several statements
                // separated by semicolons in one string.
                new NpgsqlCommand(sql, con).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                // Returns the first column of the first row, for example the courseid produced by
                // an insert's returning clause.
                return new NpgsqlCommand(sql, con).ExecuteScalar();
            }
        }
    }
}

/*
 * Runs the site as a separate process and checks its pages over HTTP, along with one unit test of
 * InterfaceModel. SiteFixture is shared by all SiteTests through IClassFixture, so the site starts
 * once per class. It picks a port, launches start.sh, and polls until the home page loads. Each
 * test then calls Get, which returns the body even for error statuses, and asserts on fragments of
 * HTML or JSON. Dispose stops the site after the last test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TestKendoMenu.Models;
using Xunit;

namespace InterfaceManager.Tests
{
    /// <summary>
    /// Starts the site with start.sh on a free loopback port, waits until / answers without an error
    /// status (nginx answers 502 until the FastCGI server is up), and stops it with SIGTERM.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        private Process _Site;
        private string _BaseUrl;

        public SiteFixture()
        {
            // Port 0 lets the OS pick a free loopback port, which is read back and released so
            // start.sh can bind it through PORT.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _BaseUrl = "http://127.0.0.1:" + port + "/";
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's folder until it reaches the folder that holds
            // start.sh, so the tests run from any build output depth.
            while (!File.Exists(Path.Combine(root, "start.sh")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(root, "start.sh"));
            info.UseShellExecute = false;
            info.EnvironmentVariables["PORT"] = port.ToString();
            _Site = Process.Start(info);
            // DownloadString throws WebException both on refused connections and on error statuses
            // such as 502, so either case retries after one second; 180 tries give the site about
            // three minutes.
            for (int i = 0; i < 180; i++)
            {
                try
                {
                    new WebClient().DownloadString(_BaseUrl);
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(1000);
                }
            }
            throw new TimeoutException("The site did not answer at " + _BaseUrl);
        }

        /// <summary>
        /// Returns the body of the answer, an error status's included; data, when given, is POSTed.
        /// </summary>
        public string Get(string path, string data = null)
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            try
            {
                if (data == null)
                    return client.DownloadString(_BaseUrl + path);
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(_BaseUrl + path, data);
            }
            catch (WebException e)
            {
                // With no response, the failure was at the connection level and is rethrown;
                // otherwise the error page's body is returned so tests can assert on it.
                if (e.Response == null)
                    throw;
                return new StreamReader(e.Response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            }
        }

        public void Dispose()
        {
            // Waits for kill to finish sending SIGTERM, then gives the site process up to 30
            // seconds to exit.
            Process.Start("kill", "-TERM " + _Site.Id).WaitForExit();
            _Site.WaitForExit(30000);
        }
    }

    public class SiteTests : IClassFixture<SiteFixture>
    {
        private SiteFixture _Site;

        public SiteTests(SiteFixture site)
        {
            _Site = site;
        }

        [Fact]
        public void HomePageShowsTheMenu()
        {
            string page = _Site.Get("");
            Assert.Contains("href=\"/Home/ChooseInterface?actionType=1\"", page);
            Assert.Contains("href=\"/Home/InterestCalculationWZ\"", page);
            Assert.Contains("href=\"/Programs\"", page);
        }

        [Fact]
        public void ChooseInterfaceWithoutActionTypeShowsTheErrorView()
        {
            // The error view comes back with an error status, which Get still turns into a body.
            Assert.Contains("an error occurred while processing", _Site.Get("Home/ChooseInterface"));
        }

        [Fact]
        public void ChooserShowsTheActionTypeAndTheReadUrl()
        {
            string page = _Site.Get("Home/ChooseInterface?actionType=3");
            Assert.Contains("Action type: 3", page);
            Assert.Contains("\"/Home/ReadInterfaceListView\"", page);
        }

        [Fact]
        public void ListReadAnswersTheTestingInterface()
        {
            // Posts the form fields a grid read sends; Total 1 says exactly one interface remained
            // after filtering.
            string json = _Site.Get("Home/ReadInterfaceListView", "page=1&pageSize=10");
            Assert.Contains("\"InterfaceName\":\"Testing\"", json);
            Assert.Contains("\"Total\":1", json);
        }

        [Fact]
        public void WizardShowsTheParamsAndTheMonths()
        {
            string page = _Site.Get("Home/InterestCalculationWZ");
            Assert.Contains("Interest Calculation", page);
            Assert.Contains("name=\"Rate\" type=\"text\" value=\"3.5\"", page);
            Assert.Contains("name=\"Amount\" type=\"text\" value=\"10000\"", page);
            Assert.Contains("name=\"Years\" type=\"text\" value=\"5\"", page);
            // Exactly 12 options means the month list is the only list on the page; the two checks
            // below pin its first and last entries.
            Assert.Equal(12, Regex.Matches(page, "<option").Count);
            Assert.Contains("<option value=\"1\">ינואר</option>", page);
            Assert.Contains("<option value=\"12\">דצמבר</option>", page);
            Assert.Contains("type=\"date\"", page);
        }

        [Fact]
        public void WizardAnswersRequestsThatArriveTogether()
        {
            // .NET limits concurrent connections per host, 2 by default outside ASP.NET; raising
            // the limit to 40 lets all 40 threads of a round be in flight at once.
            ServicePointManager.DefaultConnectionLimit = 40;
            // A single request runs before the rounds, so the concurrent ones reach a page that
            // has already been served once.
            _Site.Get("Home/InterestCalculationWZ");
            for (int round = 0; round < 5; round++)
            {
                string[] pages = new string[40];
                Thread[] threads = new Thread[pages.Length];
                for (int i = 0; i < threads.Length; i++)
                {
                    // Copying i gives each lambda its own index; capturing i itself could write to
                    // pages[40] after the loop ends and throw.
                    int n = i;
                    threads[n] = new Thread(() => pages[n] = _Site.Get("Home/InterestCalculationWZ"));
                    threads[n].Start();
                }
                foreach (Thread thread in threads)
                    thread.Join();
                // Five rounds of 40 requests each; every body must be the full page, not an error
                // page.
                foreach (string page in pages)
                    Assert.Contains("Interest Calculation", page);
            }
        }

        [Fact]
        public void DatePickerHasItsDateField()
        {
            Assert.Contains("type=\"date\"", _Site.Get("Home/DatePicker"));
        }

        [Fact]
        public void ProgramsPageHasItsFormToTheSubjects()
        {
            string page = _Site.Get("Programs/Index");
            Assert.Contains("<form action=\"/Programs/MultiSelectDDL\" method=\"get\">", page);
            Assert.Contains("name=\"progId\" type=\"number\"", page);
        }

        [Fact]
        public void MultiSelectListsTheFourSubjects()
        {
            string page = _Site.Get("Programs/MultiSelectDDL?progId=7");
            Assert.Contains("multiple=\"multiple\" name=\"selectedSubject\"", page);
            Assert.Contains("<option value=\"-111\">All</option>", page);
            Assert.Contains("<option value=\"1\">good</option>", page);
            Assert.Contains("<option value=\"2\">better</option>", page);
            Assert.Contains("<option value=\"3\">best</option>", page);
        }
    }

    public class InterfaceModelTests
    {
        [Fact]
        public void GetParamValueByNameTakesTheFirstMatchOrAFixedLiteral()
        {
            InterfaceModel model = new InterfaceModel();
            model.InterfaceParams = new List<InterfaceParamsModel>
            {
                new InterfaceParamsModel { ParamName = "Rate", ParamDefaultValue = "3.5" },
                new InterfaceParamsModel { ParamName = "Years", ParamDefaultValue = "5" },
                new InterfaceParamsModel { ParamName = "Years", ParamDefaultValue = "10" }
            };
            // Years appears twice with 5 and 10, and the test expects 5, so the first match wins.
            Assert.Equal("3.5", model.GetParamValueByName("Rate"));
            Assert.Equal("5", model.GetParamValueByName("Years"));
            // The lookup is case-sensitive: "rate" matches nothing and gets the fixed literal back
            // instead of null.
            Assert.Equal("kukkuku", model.GetParamValueByName("rate"));
        }
    }
}

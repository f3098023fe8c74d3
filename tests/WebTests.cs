using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Dvd;
using Elm;
using Elm.Catalog.Element;
using Elm.DataLayer;
using Elm.Draw;
using Elm.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Payment;
using PaymentService;
using Utility;
using WebServices;
using Xunit;

namespace BraneDor.Tests
{
    /// <summary>
    /// The program against the web services stand-in, run on a free 127.0.0.1 port: the update
    /// check, the upload, content package downloads and the DVD order.
    /// </summary>
    public class WebTests : IDisposable
    {
        private readonly WebServicesHost _host;
        /// <summary>
        /// The folder the host serves files from; paths inside it are the request paths.
        /// </summary>
        private readonly string _files;
        /// <summary>
        /// Uploads are written here, which is how the tests check what was sent.
        /// </summary>
        private readonly string _uploads;

        public WebTests()
        {
            TestEnv.NewDataFolder();
            _files = TestEnv.NewFolder("web-files");
            _uploads = TestEnv.NewFolder("web-uploads");

            // Port 0 lets the system choose a free port. The probe is stopped again so the host
            // can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _host = new WebServicesHost(port, _files, _uploads);
            _host.Start();
            // Set for each test, since every test has its own host and port.
            global::BraneDor.Properties.Settings.Default["WebServicesURL"] = _host.Url;
        }

        public void Dispose()
        {
            _host.Stop();
        }

        // ---------------------------------------------------------------- update check

        [Fact]
        public void UpdateAnswerIsAppliedOnceForItsVersion()
        {
            // A Guid keeps the item distinct from the items of earlier runs of this test in the
            // shared database.
            string item = "Rose " + Guid.NewGuid().ToString("N");
            AddScrap("WebTest Update", item);
            string version = "patch-" + Guid.NewGuid().ToString("N");
            // The update answer is a set of key=value lines: a new version, a password, and a
            // delete list naming the scrap.
            WriteFile("update/update.txt", "version=" + version + "\npassword=zip-secret\ndelete=" + item + "\n");

            CheckForWebUpdates();

            Assert.DoesNotContain(item, CatalogItemNames("Scraps", "WebTest Update"));
            // A new DbVersionInfo reads the values that were stored, not values held in memory.
            DbVersionInfo stored = new DbVersionInfo();
            Assert.Equal(version, stored.DbPatch);
            Assert.Equal("zip-secret", stored.Password);
            Assert.Equal("zip-secret", ApplicationX.Password);

            // The same answer again: its version is stored already, so its delete list is not run.
            AddScrap("WebTest Update", item);
            CheckForWebUpdates();
            Assert.Contains(item, CatalogItemNames("Scraps", "WebTest Update"));
        }

        [Fact]
        public void UpdateCheckWithoutWebServicesChangesNothing()
        {
            // Read before stopping, so the check below shows that a failed check stores nothing.
            string before = new DbVersionInfo().DbPatch;
            // With the host stopped, the update request cannot connect. Dispose calls Stop once
            // more afterwards.
            _host.Stop();

            CheckForWebUpdates();

            Assert.Equal(UpdateInfoStatus.Failed, NetUpdate.Instance.Status);
            Assert.Equal(before, new DbVersionInfo().DbPatch);
        }

        // ---------------------------------------------------------------- upload

        [Fact]
        public void UploadArrivesAtTheWebServices()
        {
            string local = Path.Combine(TestEnv.NewFolder("upload"), "order.emm");
            File.WriteAllBytes(local, new byte[] { 1, 2, 3, 250 });

            // The target is the upload URL plus the file name; the host saves the file under that
            // name in _uploads.
            new WebUploader().Upload(local, NetConf.Instance.UpLoadURL + "order.emm");

            Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Path.Combine(_uploads, "order.emm")));
        }

        // ---------------------------------------------------------------- content packages

        [Fact]
        public void DownloadedPackageIsInstalledOnce()
        {
            string sub = "WebTest Flowers " + Guid.NewGuid().ToString("N");
            // PutPackage returns the package's name, here "Flowers " plus the subcategory.
            string package = PutPackage("flowers.zip", "Flowers " + sub, sub, "Tulip", "Daisy");

            // ShipperReader turns the Downloads list into its file names, here just flowers.zip.
            List<ProgressArgs> reports = Install(new ShipperReader("<Downloads><Download value=\"flowers.zip\"/></Downloads>").GetDownloadFiles(), false);

            // At least one report shows downloading and one shows installing before the end.
            Assert.Contains(reports, r => r.State == ProgressArgs.CurrentState.Downloading && !r.Done);
            Assert.Contains(reports, r => r.State == ProgressArgs.CurrentState.Installing && !r.Done);
            // Install returns once a Done report arrives, so the last report is that one.
            Assert.True(reports.Last().Done);
            Assert.Equal(new[] { "Daisy", "Tulip" }, CatalogItemNames("Scraps", sub).OrderBy(n => n));
            string[] installed = new PackageInstaller().GetInstalledPackages();
            Assert.Contains(package, installed);

            // A second install of the same file must not add items or another installed record.
            Install(new[] { "flowers.zip" }, false);

            Assert.Equal(2, CatalogItemNames("Scraps", sub).Length);
            Assert.Equal(installed.Length, new PackageInstaller().GetInstalledPackages().Length);
        }

        [Fact]
        public void CancelledDownloadInstallsNothing()
        {
            string sub = "WebTest Cancel " + Guid.NewGuid().ToString("N");
            string package = PutPackage("cancelled.zip", "Cancelled " + sub, sub, "Lily");

            // Cancels from the first progress report onwards.
            List<ProgressArgs> reports = Install(new[] { "cancelled.zip" }, true);

            Assert.True(reports.Last().Done);
            Assert.DoesNotContain(package, new PackageInstaller().GetInstalledPackages());
            // Nothing from the package reaches the catalog: not even its subcategory exists.
            Assert.Null(ElmDataModel.GetInstance().FindCategory("Scraps").FindSubCategory(sub));
        }

        [Fact]
        public void ArrowPackage_WithABrokenItem_IsNotRecorded_OnceMendedInstallsBothArrows()
        {
            string sub = "WebTest Arrows " + Guid.NewGuid().ToString("N");
            string folder = TestEnv.NewFolder("package");
            // For each colour and direction there are four images: a .gif plus three .png states,
            // 16 files in all.
            string arrows = Directory.CreateDirectory(Path.Combine(folder, "arrows")).FullName;
            foreach (string name in new[] { "Blue", "Green" })
            {
                foreach (string direction in new[] { " left", " right" })
                {
                    foreach (string file in new[] { ".gif", "_img.png", "_highlight.png", "_select.png" })
                    {
                        SaveImage(Path.Combine(arrows, name + direction + file));
                    }
                }
            }
            // The manifest lists two navigation items drawn from the arrows folder and one image
            // item whose file, star.png, is not written yet.
            File.WriteAllLines(Path.Combine(folder, "package.txt"), new[] { "package=Arrows " + sub, "category=Arrows",
                "subcategory=" + sub, "item=nav|Blue|arrows", "item=nav|Green|arrows", "item=image|Star|star.png" });
            PutZip("arrows.zip", folder);

            // The first install meets the missing star.png, so the package must not be recorded as
            // installed.
            Install(new[] { "arrows.zip" }, false);
            Assert.DoesNotContain("Arrows " + sub, new PackageInstaller().GetInstalledPackages());

            // Adding the file and zipping again replaces arrows.zip on the host.
            SaveImage(Path.Combine(folder, "star.png"));
            PutZip("arrows.zip", folder);
            Install(new[] { "arrows.zip" }, false);
            Assert.Contains("Arrows " + sub, new PackageInstaller().GetInstalledPackages());
            Assert.Equal(new[] { "Blue", "Green", "Star" }, CatalogItemNames("Arrows", sub).OrderBy(n => n));
        }

        // ---------------------------------------------------------------- DVD order

        [Fact]
        public void PaidOrderSendsArchiveWithBatchAndOneImagePerPage()
        {
            // Marks transaction T77 as paid with an answer carrying invoice I42. The finally block
            // resets this so other tests see unpaid orders.
            BillingService.SetPaid("T77", "SUCCESS\ninvoice=I42\nfirst_name=Test");
            try
            {
                IOrderResults results = BuildOrder(2);

                Assert.True(results.OrderComplete);
                // The archive name is built from the transaction and invoice ids.
                string sent = Path.Combine(_uploads, "EMM_T77-I42.emm");
                Assert.True(File.Exists(sent));
                List<string> names = new List<string>();
                using (ZipFile zip = new ZipFile(sent))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        // Only file names are kept, so folders inside the zip do not matter.
                        names.Add(Path.GetFileName(entry.Name));
                    }
                }
                Assert.Contains("batch.xml", names);
                // Exactly one P<digits>_IMG.jpg per album page, so two for two pages; the cover
                // pages do not match the pattern.
                Assert.Equal(2, names.Count(n => Regex.IsMatch(n, @"^P\d+_IMG\.jpg$", RegexOptions.IgnoreCase)));
            }
            finally
            {
                BillingService.SetUnpaid();
            }
        }

        [Fact]
        public void UnpaidOrderIsCancelledAndNothingSent()
        {
            // Without SetPaid the billing answer is unpaid.
            IOrderResults results = BuildOrder(1);

            Assert.False(results.AlbumFailed);
            Assert.True(results.OrderCancel);
            Assert.False(results.OrderComplete);
            // _uploads belongs to this test instance, so any file in it would have come from this
            // order.
            Assert.Empty(Directory.GetFiles(_uploads));
        }

        // ---------------------------------------------------------------- helpers

        /// <summary>Runs the program's update check and waits for its answer to be applied.</summary>
        private static void CheckForWebUpdates()
        {
            // The context is installed only for the call, so anything the check posts to the
            // current context runs through it; the previous context is restored afterwards.
            CallbackContext context = new CallbackContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                CatalogManager.GetInstance().CheckForWebUpdates();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Waits up to 20 seconds for the first posted callback to finish.
            Assert.True(context.Ran.Wait(20000), "update check did not finish");
            if (context.Error != null)
            {
                // A failure inside the posted callback is rethrown here, on the test thread, as
                // the inner exception.
                throw new Exception("update check failed", context.Error);
            }
        }

        /// <summary>Runs what is posted to it at once and says when it has.</summary>
        private sealed class CallbackContext : SynchronizationContext
        {
            public readonly ManualResetEventSlim Ran = new ManualResetEventSlim();
            public Exception Error;

            /// <summary>
            /// Runs the callback at once on the posting thread. Ran is set even when the callback
            /// throws, so the wait above ends either way.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
                Ran.Set();
            }
        }

        /// <summary>Downloads and installs as ScrapsControl does; optionally cancels at the first report.</summary>
        private static List<ProgressArgs> Install(string[] files, bool cancel)
        {
            // The list is locked while adding, since the handler runs on whatever thread the
            // installer raises its events from.
            List<ProgressArgs> reports = new List<ProgressArgs>();
            ManualResetEventSlim done = new ManualResetEventSlim();
            PackageInstaller installer = new PackageInstaller();
            installer.DownloadProgress += delegate(object sender, EventArgs e)
            {
                ProgressArgs args = (ProgressArgs)e;
                lock (reports)
                {
                    reports.Add(args);
                }
                if (cancel)
                {
                    // Called on every report while cancel is set, starting with the first one.
                    installer.Cancel();
                }
                if (args.Done)
                {
                    done.Set();
                }
            };
            installer.StartDownLoad(files);
            // Waits up to 30 seconds for the Done report.
            Assert.True(done.Wait(30000), "download did not finish");
            return reports;
        }

        /// <summary>Puts a package of scraps on the web stand-in; returns the package's name.</summary>
        private string PutPackage(string fileName, string packageName, string sub, params string[] items)
        {
            string folder = TestEnv.NewFolder("package");
            // The manifest is key=value lines; each item line reads "image|name|file".
            List<string> manifest = new List<string> { "package=" + packageName, "category=Scraps", "subcategory=" + sub };
            foreach (string item in items)
            {
                SaveImage(Path.Combine(folder, item + ".png"));
                manifest.Add("item=image|" + item + "|" + item + ".png");
            }
            File.WriteAllLines(Path.Combine(folder, "package.txt"), manifest);
            PutZip(fileName, folder);
            return packageName;
        }

        /// <summary>Serves the folder, zipped, as the content package of that file name.</summary>
        private void PutZip(string fileName, string folder)
        {
            // Packages are served from the content subfolder, which is created if missing.
            Directory.CreateDirectory(Path.Combine(_files, "content"));
            new Zipper().CreateZipFile(Path.Combine(Path.Combine(_files, "content"), fileName), folder);
        }

        private static void AddScrap(string sub, string name)
        {
            string file = Path.Combine(TestEnv.NewFolder("scrap"), "scrap.png");
            SaveImage(file);
            // Adds the image under the Scraps category and the given subcategory, creating them as
            // needed, then saves.
            AddElements elements = new AddElements();
            elements.AddCategory("Scraps");
            elements.AddSubCategory(sub);
            elements.AddItem(name, "image", file, "");
            elements.Save();
        }

        private static string[] CatalogItemNames(string category, string sub)
        {
            DLSubCategory dlSub = ElmDataModel.GetInstance().FindCategory(category).FindSubCategory(sub);
            // The subcategory is looked up in the data model, then loaded through CatalogManager
            // so its items are filled in.
            ElmSubCategory loaded = CatalogManager.GetInstance().LoadSubCat(new ElmSubCategory(dlSub));
            return loaded.Items.Select(i => ((ElmSubCategoryItem)i).Name).ToArray();
        }

        private void WriteFile(string relative, string text)
        {
            string path = Path.Combine(_files, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static void SaveImage(string path)
        {
            // A 40x30 PNG, red with a blue ellipse, so that every item has a real image file.
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    g.FillEllipse(Brushes.Blue, 5, 5, 20, 15);
                }
                bitmap.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Orders a complete album of the given number of pages (each with its two navigation
        /// buttons, covers with a title and a subtitle) the way the Make DVD tab does.
        /// </summary>
        private static IOrderResults BuildOrder(int pageCount)
        {
            SBPixAlbum album = new SBPixAlbum("WebTest Album");
            // The case cover and DVD cover each carry a title and a subtitle text.
            album.CaseCoverPage = NewPage("COVER", ElementConfig.DefaultCoverSize, new ElmText("Title"), new ElmText("Subtitle"));
            album.DVDCoverPage = NewPage("DVD", ElementConfig.DefaultDiskSize, new ElmText("Title"), new ElmText("Subtitle"));

            List<Page> pages = new List<Page>();
            for (int i = 0; i < pageCount; i++)
            {
                // Each page has Prev and Next buttons at x 20 and 580, plus its own text.
                pages.Add(NewPage("Page " + i, ElementConfig.DefaultPictureSize,
                    NewButton(NavCommand.Prev, 20), NewButton(NavCommand.Next, 580), new ElmText("Page " + i)));
            }

            DvdOrderManager manager = new DvdOrderManager();
            // Each order writes to a new output folder.
            manager.OutPath = TestEnv.NewFolder("dvd-out");
            manager.SetAlbum(album);
            manager.AddPageRange(pages);

            // The order dialog centres on the main window, so one must be open.
            using (Form main = new Form())
            {
                main.Show();
                return manager.Build();
            }
        }

        private static Page NewPage(string name, Size size, params Element[] elements)
        {
            Page page = new Page(0, name);
            page.Picture = new SBPix(name, size);
            foreach (Element element in elements)
            {
                page.Picture.Add(element);
            }
            return page;
        }

        /// <summary>A navigation button at the foot of the page, at x.</summary>
        private static ElmButton NewButton(NavCommand command, float x)
        {
            // Four blank 30x20 bitmaps for the button's image states.
            NavigateSet set = new NavigateSet(command, new Bitmap(30, 20), new Bitmap(30, 20), new Bitmap(30, 20), new Bitmap(30, 20));
            ElmButton button = new ElmButton(set, command);
            // y 420 places the button near the foot of the page.
            button.LocationF = new PointF(x, 420);
            return button;
        }
    }
}

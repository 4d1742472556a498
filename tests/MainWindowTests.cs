/*
 * These tests open the main window against a sheet file named by CYBERSC_SHEET, write 1-bit sheets
 * with a known pattern, click buttons and compare the resulting images pixel by pixel. Each test
 * instance gets its own temp path, set in the constructor; Dispose disposes the form and deletes
 * the file. Helpers find controls by name and read private fields by reflection. WaitFor pumps
 * messages so the window's timers and handlers run, and CloseNextMessageBox captures the text of a
 * modal message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScanDemo.Tests
{
    /// <summary>
    /// Drives MainWindow as the program starts it, against the scanner's stand-in in stubs/, whose
    /// sheet is the file that CYBERSC_SHEET names.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// 37 is not a multiple of 8, so each sheet row ends in padding bits, and decoding has to
        /// skip them.
        /// </summary>
        const int SheetWidth = 37;
        /// <summary>
        /// A fresh GUID name per test instance keeps the tests from sharing a sheet file.
        /// </summary>
        readonly string m_sheet = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pbm");
        MainWindow m_form;

        public MainWindowTests()
        {
            Environment.SetEnvironmentVariable("CYBERSC_SHEET", m_sheet);
        }

        public void Dispose()
        {
            m_form?.Dispose();
            // File.Delete does not throw on a missing file, so tests that never wrote a sheet, or
            // rejected it, also clean up.
            File.Delete(m_sheet);
        }

        [Fact]
        public void Start_WithoutScanner_SaysSoAndDoesNotPoll()
        {
            // Clearing the variable overrides the constructor, so the window starts with no sheet
            // source.
            Environment.SetEnvironmentVariable("CYBERSC_SHEET", null);
            m_form = new MainWindow();
            Assert.Equal("Unable to init scanner", CloseNextMessageBox(() => m_form.Show()));
            Assert.False(Field<System.Windows.Forms.Timer>("paperStatusTm").Enabled);
        }

        [Fact]
        public void PaperTimer_FollowsTheSheet()
        {
            Open();
            WriteSheet(80);
            // Paper is only seen when the window polls, so the test pumps messages until the label
            // changes.
            Assert.True(WaitFor(() => Control("paperLbl").Text == "Paper Detected"));
            File.Delete(m_sheet);
            Assert.True(WaitFor(() => Control("paperLbl").Text == "No Paper"));
        }

        [Fact]
        public void FullScan_ShowsTheWholeSheet()
        {
            Open();
            WriteSheet(80);
            Click("StartScnBtn");
            AssertSheetRows(Image(), 0, 80);
        }

        [Fact]
        public void FullScan_WithoutSheet_ShowsTheError()
        {
            Open();
            Assert.Equal("Scanner error 1, type 1", CloseNextMessageBox(() => Click("StartScnBtn")));
        }

        [Fact]
        public void PartScan_ShowsFirstStripAndQueuesTheRest()
        {
            Open();
            // 250 rows split into 100-row strips: rows 0–99 are shown, and strips of 100 rows and
            // 50 rows are queued.
            WriteSheet(250);
            Click("partScanBtn");
            AssertSheetRows(Image(), 0, 100);
            var queued = Field<Queue<Image>>("m_images").ToArray();
            Assert.Equal(2, queued.Length);
            AssertSheetRows(queued[0], 100, 100);
            AssertSheetRows(queued[1], 200, 50);
            Assert.True(Control("nextImageBtn").Enabled);
        }

        [Fact]
        public void NextImage_ShowsTheQueuedScanThenDisables()
        {
            // Two scans: the first is shown and the second waits in the queue until Next is
            // clicked, which empties the queue and disables the button.
            Open();
            WriteSheet(80);
            Click("StartScnBtn");
            WriteSheet(60);
            Click("StartScnBtn");
            AssertSheetRows(Image(), 0, 80);
            Click("nextImageBtn");
            AssertSheetRows(Image(), 0, 60);
            Assert.False(Control("nextImageBtn").Enabled);
        }

        [Fact]
        public void Reject_TakesTheSheetOut()
        {
            Open();
            WriteSheet(80);
            Assert.True(WaitFor(() => Control("paperLbl").Text == "Paper Detected"));
            Click("rejectBtn");
            Assert.False(File.Exists(m_sheet));
            Assert.True(WaitFor(() => Control("paperLbl").Text == "No Paper"));
        }

        [Fact]
        public void FakeCpuLoad_ClickStartsThenStops()
        {
            Open();
            // The field's type is not referenced here, so IsRunning is read by reflection.
            object eater = Field<object>("m_cpuEater");
            Func<bool> running = () => (bool)eater.GetType().GetProperty("IsRunning").GetValue(eater);
            Click("loadBtn");
            Assert.True(running());
            Click("loadBtn");
            Assert.False(running());
            // Closing the window during a load stops it, or its threads keep the process alive.
            Click("loadBtn");
            m_form.Close();
            Assert.False(running());
        }

        void Open()
        {
            m_form = new MainWindow();
            m_form.Show();
        }

        /// <summary>
        /// The string indexer searches only top-level controls and returns null for an unknown
        /// name.
        /// </summary>
        Control Control(string name) => m_form.Controls[name];

        Image Image() => ((PictureBox)Control("scanedImage")).Image;

        void Click(string button) => ((Button)Control(button)).PerformClick();

        T Field<T>(string name) =>
            (T)typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_form);

        /// <summary>
        /// Besides the two left columns, there is one diagonal pixel per row at column y % 37, so
        /// row 40 is black at column 3. A strip taken from the wrong rows fails the check.
        /// </summary>
        static bool Black(int x, int y) => x < 2 || x == y % SheetWidth;

        /// <summary>
        /// Puts a sheet of the given height into the scanner: a binary PBM, 1 bit black.
        /// </summary>
        void WriteSheet(int height)
        {
            // Each row is padded to whole bytes: (37 + 7) / 8 = 5 bytes, which is 40 bits, so 3
            // are unused.
            int rowBytes = (SheetWidth + 7) / 8;
            var data = new byte[rowBytes * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < SheetWidth; x++)
                    if (Black(x, y))
                        data[y * rowBytes + x / 8] |= (byte)(0x80 >> (x % 8));
            // The binary PBM header is P4, then the width and height, then one whitespace before
            // the raw rows.
            var head = Encoding.ASCII.GetBytes("P4\n" + SheetWidth + " " + height + "\n");
            File.WriteAllBytes(m_sheet, head.Concat(data).ToArray());
        }

        static void AssertSheetRows(Image image, int firstRow, int rows)
        {
            var bitmap = Assert.IsType<Bitmap>(image);
            Assert.Equal(new Size(SheetWidth, rows), bitmap.Size);
            for (int y = 0; y < rows; y++)
                for (int x = 0; x < SheetWidth; x++)
                    Assert.True(Black(x, firstRow + y) == (bitmap.GetPixel(x, y).ToArgb() == Color.Black.ToArgb()),
                        "pixel " + x + "," + y);
        }

        /// <summary>
        /// Pumps messages until done holds, for two seconds at most.
        /// </summary>
        static bool WaitFor(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(2);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets Windows Forms timers tick and click handlers finish on this
                // thread.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checking once more after the loop counts a condition that turns true right at the
            // deadline.
            return done();
        }

        /// <summary>
        /// Runs act, then returns the text of the message box that it opens and closes that box. A
        /// timer finds the box, as it ticks inside the box's own modal loop.
        /// </summary>
        static string CloseNextMessageBox(Action act)
        {
            string text = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The box is found by its form type name among the open forms.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    // Stopping first keeps later ticks from reading a box that is already closing.
                    timer.Stop();
                    text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                };
                timer.Start();
                // The act blocks in the box's modal loop until the tick closes the box.
                act();
                // If no box appears within two seconds, text stays null and so does the result.
                WaitFor(() => text != null);
            }
            return text;
        }
    }
}

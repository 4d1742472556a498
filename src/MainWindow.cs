using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

namespace ScanDemo
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// These delegates stay in fields for the form's lifetime so the garbage collector cannot
        /// reclaim them while native code holds their function pointers.
        /// </summary>
        CyberCs.ScanDataCallback m_fullImage;
        CyberCs.ScanPartDataCallback m_partImage;
        CyberCs.ErrorReportCallback m_errorReport;

        private CpuEater m_cpuEater = new CpuEater();
        Queue<Image> m_images;

        public MainWindow()
        {
            InitializeComponent();
            m_fullImage = ScanData;
            m_partImage = ScanPartData;
            m_errorReport = ErrorMessage;
            m_images = new Queue<System.Drawing.Image>();
        }


        private void MainWindow_Load(object sender, EventArgs e)
        {
            // ScInit returns 0 on failure. Paper polling starts only after a successful init.
            if (CyberCs.ScInit(m_fullImage, m_errorReport) == 0)
            {
                MessageBox.Show("Unable to init scanner");
                return;
            }
            paperStatusTm.Enabled = true;
        }

        private void StartScnBtn_Click(object sender, EventArgs e)
        {
            // Stop any running scan first, then set resolution, device and light before starting
            // and forcing the scan.
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_STOPSCAN, 0);      /* Stop scan */
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_SET_RESO, (int) Resolutions.EACRmFULL2);
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_SET_DEV, (int) DeviceCode.EDEV200A4_1728);
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_SET_LIGHT, 160);
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_STARTSCAN, 0);     /* Start scan */
            CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_FORCESCAN, 0);     /* Force to scan */
        }

        /// <summary>
        /// This runs only on the UI thread, through Invoke from the scan callbacks.
        /// </summary>
        void ReceiveImage(Bitmap image)
        {
            // show the first image right away, queue the rest
            if (scanedImage.Image == null)
            {
                scanedImage.Image = image;
            }
            else
            {
                m_images.Enqueue(image);
            }
            nextImageBtn.Enabled = m_images.Count > 0;
        }

        private void nextImageBtn_Click(object sender, EventArgs e)
        {
            // Dequeue throws on an empty queue. The button is enabled only while the queue holds
            // images.
            Image shown = scanedImage.Image;
            scanedImage.Image = m_images.Dequeue();
            shown.Dispose();
            nextImageBtn.Enabled = m_images.Count > 0;
        }

        private void partScanBtn_Click(object sender, EventArgs e)
        {
            // performs a part scan. Will trigger the ScanPartData callback for each scan.  In this example,
            // 3 partial scans were input so data callback will be called 3 times.
            int[] scanSteps = new int[] { 100, 100, 100 };
            CyberCs.ScSetupPartScan(scanSteps, scanSteps.Length, m_partImage);
        }

        private void rejectBtn_Click(object sender, EventArgs e)
        {
            // reject paper from the scanner
            CyberCs.ScRejectPaper();
        }

        private void loadBtn_Click(object sender, EventArgs e)
        {
            // Each click toggles the CPU load on or off.
            if( m_cpuEater.IsRunning )
            {
                m_cpuEater.Stop();
            }
            else
            {
                m_cpuEater.Run();
            }
        }

        private void paperStatusTm_Tick(object sender, EventArgs e)
        {
            // Poll paper status from the scanner
            if (CyberCs.ScSCalibrate(ConfigSettings.CV_CAL_PAPER, 0) != 0 )
            {
                paperLbl.Text = "Paper Detected";
            }
            else
            {
                paperLbl.Text = "No Paper";
            }
        }

        void ScanData(ref CyberImg img)
        {
            // receive image data from the scanner
            Bitmap image = new Bitmap(img.wWid, img.wHei, img.wWidBy, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, img.pIm);

            // The first Bitmap only wraps img.pIm. Invoke waits for the UI thread, so the copy
            // made by new Bitmap(image) is finished before this callback returns to native code.
            this.Invoke(new Action(() =>
            {
                // trigger the actual callback in the context of the UI thread
                this.ReceiveImage(new Bitmap(image));
            }));
            image.Dispose();

        }

        bool ScanPartData(ref CyberImg img)
        {
            // receive image data from the scanner
            Bitmap image = new Bitmap(img.wWid, img.wHei, img.wWidBy, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, img.pIm);

            // This follows the same copy-before-return rule as ScanData.
            this.Invoke(new Action(() =>
            {
                // trigger the actual callback in the context of the UI thread
                this.ReceiveImage(new Bitmap(image));
            }));
            image.Dispose();

            // keep scanning by returning true continue
            return true;
        }

        void ErrorMessage(int error, int type)
        {
            // The driver may call this from its own thread. BeginInvoke shows the box on the UI
            // thread without holding the driver until the box is closed.
            this.BeginInvoke(new Action(() =>
            {
                MessageBox.Show("Scanner error " + error + ", type " + type);
            }));
        }
    }
}

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// The start-up splash. Program.Main shows it before MainForm is built; MainForm's constructor
    /// parents the library's native message boxes to it (SplashHandle) while the library starts,
    /// then closes it. It lives on the UI thread, so it is painted once when shown: nothing pumps
    /// messages until Application.Run.
    /// </summary>
    internal class SplashScreen : Form
    {
        private static SplashScreen splash;

        private PictureBox pictureBoxSplash;
        private Label labelVersion;
        private Label labelCopyright;

        /// <summary>
        /// Window handle of the splash, or IntPtr.Zero when no splash is shown.
        /// </summary>
        internal static IntPtr SplashHandle
        {
            get { return (splash != null && splash.IsHandleCreated) ? splash.Handle : IntPtr.Zero; }
        }

        /// <summary>
        /// Shows the splash with the program version, release state, copyright year and release date.
        /// A second call while it is shown does nothing.
        /// </summary>
        internal static void ShowSplash(string copyrightYear, string releaseDate, string releaseState)
        {
            if (splash != null)
                return;

            splash = new SplashScreen(copyrightYear, releaseDate, releaseState);
            splash.Show();
            splash.Refresh();
        }

        /// <summary>
        /// Closes and releases the splash, if one is shown.
        /// </summary>
        internal static void CloseSplash()
        {
            if (splash == null)
                return;

            splash.Close();
            splash.Dispose();
            splash = null;
        }

        private SplashScreen(string copyrightYear, string releaseDate, string releaseState)
        {
            InitializeComponent();

            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            labelVersion.Text = (version + " " + releaseState).Trim();
            labelCopyright.Text = "\u00a9 " + copyrightYear + "   " + releaseDate;
        }

        private void InitializeComponent()
        {
            this.pictureBoxSplash = new System.Windows.Forms.PictureBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxSplash
            // 
            this.pictureBoxSplash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxSplash.Image = global::CalriNo.WinLase.Properties.Resources.wl6splash;
            this.pictureBoxSplash.Name = "pictureBoxSplash";
            this.pictureBoxSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSplash.TabStop = false;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion.Location = new System.Drawing.Point(12, 270);
            this.labelVersion.Name = "labelVersion";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.BackColor = System.Drawing.Color.Transparent;
            this.labelCopyright.Location = new System.Drawing.Point(12, 292);
            this.labelCopyright.Name = "labelCopyright";
            // 
            // SplashScreen
            // 
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.pictureBoxSplash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

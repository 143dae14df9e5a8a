/*
 * A small progress window for export work, usable in two ways. GetInstance builds a form on the
 * caller's thread and resets the static DataSet and column name. ShowSplashScreen instead starts a
 * background STA thread whose own message loop runs the form, and blocks until that form has a
 * window handle. CloseForm then closes whichever form m_frmSplash holds and clears the static
 * references. The bar either shows a caller-supplied percentage or cycles on the timer, and the
 * Quit button writes "Quit" to Streams.QBCommonUtilities.process.
 */
namespace TransactionImporter {
    using System;
    using System.Data;
    using System.Drawing;
    using System.Runtime;
    using System.Threading;
    using System.Windows.Forms;

    public class ExportSplashScreen : Form {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label labelMeessage;
        private System.Windows.Forms.Button buttonQuitSplashScreen;
        private System.Windows.Forms.ProgressBar progressBarStatusBar;
        private System.Windows.Forms.Timer timerStatus;
        public System.Windows.Forms.Label labelpercentage;

        /// <summary>
        /// Shared by the static methods: null means no splash is up, so ShowSplashScreen skips
        /// creating another one.
        /// </summary>
        private static ExportSplashScreen m_frmSplash = null;
        private static Thread m_Thread = null;
        private static string m_Status = "";
        private static System.Data.DataSet exportExcel = null;
        private static string name_column = null;
        private static string percentage = "";

        public string MessageToShow {
            get { return this.labelMeessage.Text; }
            set { this.labelMeessage.Text = value; }
        }

        public int PercentageComplete {
            set { this.progressBarStatusBar.Value = value; }
        }
     
        /// <summary>
        /// True starts the timer, so the bar cycles on its own regardless of real progress; false
        /// stops it.
        /// </summary>
        public bool IsEndLessLoop {
            set {
                if (value) {
                    this.timerStatus.Start();
                } else {
                    this.timerStatus.Stop();
                }
            }
        }

        /// <summary>
        /// Overwrites m_frmSplash with a new form on every call, and resets exportExcel to an empty
        /// DataSet and name_column to null.
        /// </summary>
        public static ExportSplashScreen GetInstance() {
            m_frmSplash = new ExportSplashScreen();
            ExportSplashScreen.exportExcel = new DataSet();
            name_column = null;
            return m_frmSplash;
        }

        public bool CancelSplash {
            set {
                this.buttonQuitSplashScreen.Visible = value;
            }
        }

        public ExportSplashScreen() {
            this.InitializeComponent();
            // At 50 ms per tick and the default Maximum of 100, one full timer-driven cycle of the
            // bar takes about five seconds.
            this.timerStatus.Interval = 50;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        }

        public static void ShowSplashScreen() {
            if (m_frmSplash != null)
                return;
            // The form must be created and run on this thread, because a WinForms message loop
            // needs an STA thread of its own; IsBackground keeps it from holding the process open.
            m_Thread = new Thread(new ThreadStart(ExportSplashScreen.ShowForm));
            m_Thread.IsBackground = true;
            m_Thread.SetApartmentState(ApartmentState.STA);
            m_Thread.Start();
            // Polls every 10 ms until the handle exists, so CloseForm can Invoke safely; it also
            // stops waiting if the thread has ended.
            while (m_Thread.IsAlive && (m_frmSplash == null || !m_frmSplash.IsHandleCreated))
                Thread.Sleep(10);
        }

        public static void SetSatusString(string statusMessage) {
            m_Status = statusMessage;
        }

        static void ShowForm() {
            m_frmSplash = new ExportSplashScreen();
            System.Windows.Forms.Application.Run(m_frmSplash); 
        }

        /// <summary>
        /// The form belongs to the splash thread, so Close is marshalled through Invoke when called
        /// from elsewhere.
        /// </summary>
        public static void CloseForm() {
            if (m_frmSplash != null) {
                if (m_frmSplash.InvokeRequired)
                    m_frmSplash.Invoke(new MethodInvoker(m_frmSplash.Close));
                else
                    m_frmSplash.Close();
            }
            m_Thread = null;
            m_frmSplash = null;
        }

        public void CloseExportSplash() {
            this.Close();
        }

        /// <summary>
        /// At Maximum the value wraps to 0 and then gains 1, e.g. 100 becomes 1 and the label shows
        /// "1 %".
        /// </summary>
        private void timerStatus_Tick(object sender, EventArgs e) {
            if (this.progressBarStatusBar.Value == this.progressBarStatusBar.Maximum)
                this.progressBarStatusBar.Value = 0;
            this.progressBarStatusBar.Value += 1;
            this.labelpercentage.Text = this.labelpercentage.Text = string.Format("{0} %", this.progressBarStatusBar.Value);
        }

        /// <summary>
        /// Turning the timer on means the bar keeps advancing from this value afterwards. Values
        /// outside 0..Maximum make ProgressBar throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetExportPercentageComplete(int percentageComplete) {
            this.timerStatus.Enabled = true;
            this.progressBarStatusBar.Value = percentageComplete;
            if (this.progressBarStatusBar.Value != 0){
                this.progressBarStatusBar.Text = this.progressBarStatusBar.ToString() + "%";
            }

            this.labelpercentage.Text = this.labelpercentage.Text = string.Format("{0} %", percentageComplete);
            this.progressBarStatusBar.Refresh();

        }

        private void ExportSplashScreen_Load(object sender, EventArgs e) {
            this.progressBarStatusBar.Value = 0;
            this.progressBarStatusBar.Text = "";
            this.labelpercentage.Text = string.Format("{0} %", 0);
        }

        /// <summary>
        /// Does not close the form; it only flags the shared process value.
        /// </summary>
        private void buttonQuitSplashScreen_Click(object sender, EventArgs e) {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Streams.QBCommonUtilities.process = "Quit";
        }

        public void ShowPercentMessage(string percent) {
            this.labelpercentage.Text = percent;
        }

        protected override void Dispose(bool disposing) {
            // The container owns the timer, so disposing it stops ticking.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is enabled here, so ticking starts once the form's message loop runs; the Quit
        /// button stays hidden until CancelSplash is set.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSplashScreen));
            this.labelMeessage = new System.Windows.Forms.Label();
            this.buttonQuitSplashScreen = new System.Windows.Forms.Button();
            this.progressBarStatusBar = new System.Windows.Forms.ProgressBar();
            this.timerStatus = new System.Windows.Forms.Timer(this.components);
            this.timerStatus.Tick += new System.EventHandler(this.timerStatus_Tick);
            this.labelpercentage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMeessage
            // 
            this.labelMeessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeessage.Location = new System.Drawing.Point(25, 18);
            this.labelMeessage.Name = "labelMeessage";
            this.labelMeessage.Size = new System.Drawing.Size(273, 26);
            this.labelMeessage.TabIndex = 2;
            // 
            // buttonQuitSplashScreen
            // 
            this.buttonQuitSplashScreen.Location = new System.Drawing.Point(255, 98);
            this.buttonQuitSplashScreen.Name = "buttonQuitSplashScreen";
            this.buttonQuitSplashScreen.Size = new System.Drawing.Size(77, 20);
            this.buttonQuitSplashScreen.TabIndex = 3;
            this.buttonQuitSplashScreen.Text = "Quit";
            this.buttonQuitSplashScreen.UseVisualStyleBackColor = true;
            this.buttonQuitSplashScreen.Visible = false;
            this.buttonQuitSplashScreen.Click += new System.EventHandler(this.buttonQuitSplashScreen_Click);
            // 
            // progressBarStatusBar
            // 
            this.progressBarStatusBar.Location = new System.Drawing.Point(52, 58);
            this.progressBarStatusBar.Name = "progressBarStatusBar";
            this.progressBarStatusBar.Size = new System.Drawing.Size(200, 23);
            this.progressBarStatusBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarStatusBar.TabIndex = 4;
            // 
            // timerStatus
            // 
            this.timerStatus.Enabled = true;
            // 
            // labelpercentage
            // 
            this.labelpercentage.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelpercentage.Location = new System.Drawing.Point(281, 58);
            this.labelpercentage.Name = "labelpercentage";
            this.labelpercentage.Size = new System.Drawing.Size(60, 25);
            this.labelpercentage.TabIndex = 15;
            this.labelpercentage.Text = "0 %";
            // 
            // ExportSplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(355, 130);
            this.ControlBox = false;
            this.Controls.Add(this.labelpercentage);
            this.Controls.Add(this.progressBarStatusBar);
            this.Controls.Add(this.buttonQuitSplashScreen);
            this.Controls.Add(this.labelMeessage);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ExportSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading...";
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows upload progress while another thread moves Fposition toward Fsize. The worker polls every
 * 100 ms and reports a percentage, which BackgroundWorker raises as ProgressChanged on the UI
 * thread when it is started from there. Polling stops when the upload is complete, when Cancel
 * sets bCancel, or when Dispose sets bClosed, which also keeps late reports away from the disposed
 * bar.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace SollaNor
{
    /// <summary>
    /// Ход загрузки программы: размер файла и число переданных байт. Пока диалог открыт,
    /// AsyncWorker двигает полосу по Fposition / Fsize; кнопка "Отмена" ставит bCancel.
    /// </summary>
    public class ProgDlg : Form
    {
        public long Fsize;
        public volatile uint Fposition;
        public volatile bool bCancel;
        public TextBox txtBoxSize;
        public TextBox txtBoxSend;
        public BackgroundWorker AsyncWorker;
        private ProgressBar progressBar;
        private Label label1;
        private Label label2;
        private Button btnCancel;
        private volatile bool bClosed;

        public ProgDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtBoxSize = new System.Windows.Forms.TextBox();
            this.txtBoxSend = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.AsyncWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Размер файла";
            //
            // txtBoxSize
            //
            this.txtBoxSize.Location = new System.Drawing.Point(120, 12);
            this.txtBoxSize.ReadOnly = true;
            this.txtBoxSize.Size = new System.Drawing.Size(120, 20);
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Передано";
            //
            // txtBoxSend
            //
            this.txtBoxSend.Location = new System.Drawing.Point(120, 42);
            this.txtBoxSend.ReadOnly = true;
            this.txtBoxSend.Size = new System.Drawing.Size(120, 20);
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(12, 75);
            this.progressBar.Size = new System.Drawing.Size(330, 20);
            //
            // btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(257, 105);
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // AsyncWorker
            //
            this.AsyncWorker.WorkerReportsProgress = true;
            this.AsyncWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.AsyncWorker_DoWork);
            this.AsyncWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.AsyncWorker_ProgressChanged);
            //
            // ProgDlg
            //
            this.ClientSize = new System.Drawing.Size(355, 140);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1, this.txtBoxSize, this.label2, this.txtBoxSend, this.progressBar, this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Загрузка программы";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            bCancel = true;
        }

        private void AsyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!bCancel && !bClosed && Fposition < Fsize)
            {
                // Fposition * 100 is computed as long, so large files do not wrap. Math.Max guards
                // against an Fsize of 0. Because the loop runs only while Fposition < Fsize, the
                // result stays below 100: 1024 of 4096 gives 25.
                AsyncWorker.ReportProgress((int)(Fposition * 100 / Math.Max(Fsize, 1)));
                Thread.Sleep(100);
            }
        }

        private void AsyncWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!bClosed)
                progressBar.Value = e.ProgressPercentage;
        }

        protected override void Dispose(bool disposing)
        {
            bClosed = true;
            base.Dispose(disposing);
        }
    }
}

/*
 * A password prompt. Enter or OK sets passOK, and under ShowDialog it closes the form with
 * DialogResult.OK even when the password is wrong, so callers must check passOK rather than the
 * result. Esc or Cancel closes with Cancel and leaves passOK false.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace SollaNor
{
    /// <summary>
    /// Ввод пароля сервисного режима. passOK истинно, только если введенный текст совпадает с
    /// паролем ServicePassword из файла настроек программы; пока пароль не задан, сброс запрещен.
    /// </summary>
    public class pass : Form
    {
        public bool passOK;
        private TextBox txtPass;
        private Button btnOK;
        private Button btnCancel;

        public pass()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtPass = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // txtPass
            //
            this.txtPass.Location = new System.Drawing.Point(12, 12);
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(200, 20);
            this.txtPass.TabIndex = 0;
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(12, 45);
            this.btnOK.Size = new System.Drawing.Size(95, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(117, 45);
            this.btnCancel.Size = new System.Drawing.Size(95, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            //
            // pass
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(225, 82);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtPass, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Пароль";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string password = ConfigurationManager.AppSettings["ServicePassword"];
            passOK = !string.IsNullOrEmpty(password) && txtPass.Text == password;
            DialogResult = DialogResult.OK;
        }
    }
}

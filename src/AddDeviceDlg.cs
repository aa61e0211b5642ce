/*
 * Modal dialog for entering a device's type, number, version and manufacturer; the caller reads
 * the public fields once OK closes it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace SollaNor
{
    /// <summary>
    /// Диалог добавления прибора в основной список: тип, номер, версия, производитель.
    /// Первое слово строки типа - код типа (EM, GM, HM, WWM, WM, CWM, PM).
    /// </summary>
    public class AddDeviceDlg : Form
    {
        public ComboBox cmbType;
        public TextBox txbNum;
        public TextBox txbVers;
        /// <summary>
        /// Input is forced to upper case and limited to 3 characters.
        /// </summary>
        public TextBox txbMan;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button btnOK;
        private Button btnCancel;

        public AddDeviceDlg()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which fills the list, so the first type is always
            // preselected.
            cmbType.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.txbNum = new System.Windows.Forms.TextBox();
            this.txbVers = new System.Windows.Forms.TextBox();
            this.txbMan = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Тип";
            //
            // cmbType
            //
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] {
            "EM Электричество",
            "GM Газ",
            "HM Тепло",
            "WWM Горячая вода",
            "WM Вода",
            "CWM Холодная вода",
            "PM Импульсы"});
            this.cmbType.Location = new System.Drawing.Point(120, 12);
            this.cmbType.Size = new System.Drawing.Size(180, 21);
            this.cmbType.TabIndex = 0;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Номер";
            //
            // txbNum
            //
            this.txbNum.Location = new System.Drawing.Point(120, 42);
            this.txbNum.Size = new System.Drawing.Size(180, 20);
            this.txbNum.TabIndex = 1;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Версия";
            //
            // txbVers
            //
            this.txbVers.Location = new System.Drawing.Point(120, 72);
            this.txbVers.Size = new System.Drawing.Size(180, 20);
            this.txbVers.TabIndex = 2;
            this.txbVers.Text = "1";
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(12, 105);
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Производитель";
            //
            // txbMan
            //
            this.txbMan.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txbMan.Location = new System.Drawing.Point(120, 102);
            this.txbMan.MaxLength = 3;
            this.txbMan.Size = new System.Drawing.Size(180, 20);
            this.txbMan.TabIndex = 3;
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(120, 140);
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(215, 140);
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Отмена";
            //
            // AddDeviceDlg
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 180);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1, this.cmbType, this.label2, this.txbNum, this.label3, this.txbVers,
            this.label4, this.txbMan, this.btnOK, this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Добавить прибор";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

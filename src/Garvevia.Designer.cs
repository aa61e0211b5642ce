namespace SollaNor
{
    partial class Garvevia
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ComPort = new System.IO.Ports.SerialPort(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.LinkPeriod = new System.Windows.Forms.ToolTip(this.components);
            this.LinkOffset = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipID = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tmrConnection = new System.Windows.Forms.Timer(this.components);
            this.tmrGsmRssi = new System.Windows.Forms.Timer(this.components);
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.strOpen = new System.Windows.Forms.ToolStripStatusLabel();
            this.Tsl1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TslGarvevia = new System.Windows.Forms.ToolStripStatusLabel();
            this.TslResult = new System.Windows.Forms.ToolStripStatusLabel();
            this.TslTeh = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.RfView = new System.Windows.Forms.TextBox();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.chkLog = new System.Windows.Forms.CheckBox();
            this.btnParseData = new System.Windows.Forms.Button();
            this.btnParseRSSI = new System.Windows.Forms.Button();
            this.btnSaveView = new System.Windows.Forms.Button();
            this.btnClearView = new System.Windows.Forms.Button();
            this.chkVisibleBox = new System.Windows.Forms.CheckBox();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.tabList = new System.Windows.Forms.TabPage();
            this.tabServer = new System.Windows.Forms.TabPage();
            this.tabRadio = new System.Windows.Forms.TabPage();
            this.tabTuning = new System.Windows.Forms.TabPage();
            this.tabItf = new System.Windows.Forms.TabPage();
            this.tabTechno = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ConfBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chbComport = new System.Windows.Forms.CheckBox();
            this.SerialBox = new System.Windows.Forms.ComboBox();
            this.btnScanPort = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.groupBox32 = new System.Windows.Forms.GroupBox();
            this.rbtExRf = new System.Windows.Forms.RadioButton();
            this.rbtEx485 = new System.Windows.Forms.RadioButton();
            this.cmbI415 = new System.Windows.Forms.ComboBox();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.chbServer = new System.Windows.Forms.CheckBox();
            this.rbtClient = new System.Windows.Forms.RadioButton();
            this.rbtServer = new System.Windows.Forms.RadioButton();
            this.label39 = new System.Windows.Forms.Label();
            this.ipServerBox = new iptb.IPTextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.ServerPortBox = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.tbTimeout = new System.Windows.Forms.TextBox();
            this.btnEthOpen = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.EditBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.VersBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SoftBox = new System.Windows.Forms.TextBox();
            this.btnMainRead = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.DatTimePick = new System.Windows.Forms.DateTimePicker();
            this.label34 = new System.Windows.Forms.Label();
            this.UTCBox = new System.Windows.Forms.ComboBox();
            this.SynkCheck = new System.Windows.Forms.CheckBox();
            this.btnReadRTC = new System.Windows.Forms.Button();
            this.btnWriteRTC = new System.Windows.Forms.Button();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.ChkBox485 = new System.Windows.Forms.CheckBox();
            this.ChkBox232 = new System.Windows.Forms.CheckBox();
            this.ChkBoxCan = new System.Windows.Forms.CheckBox();
            this.ChkBoxGSM = new System.Windows.Forms.CheckBox();
            this.ChkBoxEth = new System.Windows.Forms.CheckBox();
            this.grbBroadcast = new System.Windows.Forms.GroupBox();
            this.btnBroad = new System.Windows.Forms.Button();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.GarveviaView = new System.Windows.Forms.ListView();
            this.grBoxSendToServer = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.FileBox = new System.Windows.Forms.TextBox();
            this.btnFileToSave = new System.Windows.Forms.Button();
            this.btnSendToServer = new System.Windows.Forms.Button();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.Index = new System.Windows.Forms.ColumnHeader();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.Serial = new System.Windows.Forms.ColumnHeader();
            this.MVers = new System.Windows.Forms.ColumnHeader();
            this.Man = new System.Windows.Forms.ColumnHeader();
            this.DevView = new System.Windows.Forms.ListView();
            this.btnReadDevice = new System.Windows.Forms.Button();
            this.btnAddDevice = new System.Windows.Forms.Button();
            this.btnFromFile = new System.Windows.Forms.Button();
            this.btnMainDelete = new System.Windows.Forms.Button();
            this.btnClearMain = new System.Windows.Forms.Button();
            this.btnSaveList = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.txtDevCount = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.TType = new System.Windows.Forms.ColumnHeader();
            this.TSerial = new System.Windows.Forms.ColumnHeader();
            this.TVersion = new System.Windows.Forms.ColumnHeader();
            this.TMField = new System.Windows.Forms.ColumnHeader();
            this.TRSSI = new System.Windows.Forms.ColumnHeader();
            this.TempView = new System.Windows.Forms.ListView();
            this.btnTempRead = new System.Windows.Forms.Button();
            this.btnAddToMain = new System.Windows.Forms.Button();
            this.btnTempDelete = new System.Windows.Forms.Button();
            this.btnTempClear = new System.Windows.Forms.Button();
            this.btnSaveTemp = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.DomainBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.RemotePortBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.PinBox = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.rbtSrvChron = new System.Windows.Forms.RadioButton();
            this.rbtSrvOther = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.btnGSMRead = new System.Windows.Forms.Button();
            this.btnGSMWrite = new System.Windows.Forms.Button();
            this.grpBoxAdditionalServer = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.DomainAddBox = new System.Windows.Forms.TextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.RemoteAddPortBox = new System.Windows.Forms.TextBox();
            this.chkUseAdditionalSrv = new System.Windows.Forms.CheckBox();
            this.label57 = new System.Windows.Forms.Label();
            this.rbtAddSrvChron = new System.Windows.Forms.RadioButton();
            this.rbtAddSrvOther = new System.Windows.Forms.RadioButton();
            this.btnGSMAddRead = new System.Windows.Forms.Button();
            this.btnGSMAddWrite = new System.Windows.Forms.Button();
            this.groupBox34 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.apn_name = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.apn_login = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.apn_pass = new System.Windows.Forms.TextBox();
            this.btnApnRead = new System.Windows.Forms.Button();
            this.btnApnWrite = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.POSTBox = new System.Windows.Forms.TextBox();
            this.FreqBox = new System.Windows.Forms.ComboBox();
            this.btnPostRead = new System.Windows.Forms.Button();
            this.btnPostWrite = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.PeriodBox = new System.Windows.Forms.ComboBox();
            this.chbEvenHour = new System.Windows.Forms.CheckBox();
            this.btnPeriodRead = new System.Windows.Forms.Button();
            this.btnPeriodWrite = new System.Windows.Forms.Button();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.rbtGSM = new System.Windows.Forms.RadioButton();
            this.rbtEth = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.btnReadGSM = new System.Windows.Forms.Button();
            this.btnWriteGSM = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.groupBox33 = new System.Windows.Forms.GroupBox();
            this.NetModeBox = new System.Windows.Forms.ComboBox();
            this.btnNetModeRead = new System.Windows.Forms.Button();
            this.btnNetModeWrite = new System.Windows.Forms.Button();
            this.groupBox39 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.RemotIpTextBox = new iptb.IPTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.RemoteCtrlPortBox = new System.Windows.Forms.TextBox();
            this.PortBox = new System.Windows.Forms.TextBox();
            this.btnRemoteRead = new System.Windows.Forms.Button();
            this.btnRemoteWrite = new System.Windows.Forms.Button();
            this.groupEth = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtIPAuto = new System.Windows.Forms.RadioButton();
            this.rbtIPAddress = new System.Windows.Forms.RadioButton();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.IpAddressBox = new iptb.IPTextBox();
            this.lblIpMask = new System.Windows.Forms.Label();
            this.IpMaskBox = new iptb.IPTextBox();
            this.lblIpGateway = new System.Windows.Forms.Label();
            this.IpGatewayBox = new iptb.IPTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtDNSIP = new System.Windows.Forms.RadioButton();
            this.rbtHandIP = new System.Windows.Forms.RadioButton();
            this.ipTextBox1 = new iptb.IPTextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbtAutoDNS = new System.Windows.Forms.RadioButton();
            this.rbtHandDNS = new System.Windows.Forms.RadioButton();
            this.groupBoxDNS = new System.Windows.Forms.GroupBox();
            this.PreferredBox = new iptb.IPTextBox();
            this.btnReadEth = new System.Windows.Forms.Button();
            this.btnWriteEth = new System.Windows.Forms.Button();
            this.btnReadMyIp = new System.Windows.Forms.Button();
            this.lblMyIp = new System.Windows.Forms.Label();
            this.lblMyMask = new System.Windows.Forms.Label();
            this.lblMyGetway = new System.Windows.Forms.Label();
            this.lblMyDns = new System.Windows.Forms.Label();
            this.lblMyServer = new System.Windows.Forms.Label();
            this.lblMyMac = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.rbtReceive = new System.Windows.Forms.RadioButton();
            this.rbtListen = new System.Windows.Forms.RadioButton();
            this.btnReadMode = new System.Windows.Forms.Button();
            this.btnWriteMode = new System.Windows.Forms.Button();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.chkReceptAll = new System.Windows.Forms.CheckBox();
            this.chkCommand = new System.Windows.Forms.CheckBox();
            this.btnReadFlag = new System.Windows.Forms.Button();
            this.btnSetFlag = new System.Windows.Forms.Button();
            this.btnResetFlag = new System.Windows.Forms.Button();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.RfLenBox = new System.Windows.Forms.TextBox();
            this.btnReadDeviceLen = new System.Windows.Forms.Button();
            this.btnWriteDeviceLen = new System.Windows.Forms.Button();
            this.groupBox30 = new System.Windows.Forms.GroupBox();
            this.rbt4 = new System.Windows.Forms.RadioButton();
            this.rbt8 = new System.Windows.Forms.RadioButton();
            this.rbt12 = new System.Windows.Forms.RadioButton();
            this.rbt15 = new System.Windows.Forms.RadioButton();
            this.chbChange = new System.Windows.Forms.CheckBox();
            this.btnChanRead = new System.Windows.Forms.Button();
            this.btnChanWrite = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.rbtAll = new System.Windows.Forms.RadioButton();
            this.rbtNotSended = new System.Windows.Forms.RadioButton();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.btnAbortDownLoad = new System.Windows.Forms.Button();
            this.btnClearJournal = new System.Windows.Forms.Button();
            this.btnTransmit = new System.Windows.Forms.Button();
            this.btnTransmitOnly = new System.Windows.Forms.Button();
            this.btnReceptAll = new System.Windows.Forms.Button();
            this.btnFromServer = new System.Windows.Forms.Button();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SlaveView = new System.Windows.Forms.ListView();
            this.SlaveBox = new System.Windows.Forms.TextBox();
            this.chb485 = new System.Windows.Forms.CheckBox();
            this.btnSlaweRead = new System.Windows.Forms.Button();
            this.btnSlaveWrite = new System.Windows.Forms.Button();
            this.btnSlaveDelete = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.RfFreqBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.RfBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.ChannalBox = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.PATBox = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.ThresBox = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.RxAttenBox = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.DVGABox = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.LNABox = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.TAmpBox = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btnRFRead = new System.Windows.Forms.Button();
            this.btnRFWrite = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.label35 = new System.Windows.Forms.Label();
            this.TuneBox = new System.Windows.Forms.TextBox();
            this.btnSetFreq = new System.Windows.Forms.Button();
            this.btnMeter = new System.Windows.Forms.Button();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.btnMem = new System.Windows.Forms.Button();
            this.btnGsm = new System.Windows.Forms.Button();
            this.btnEth = new System.Windows.Forms.Button();
            this.btnCan = new System.Windows.Forms.Button();
            this.btn232 = new System.Windows.Forms.Button();
            this.btn485 = new System.Windows.Forms.Button();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.LoadChannelBox = new System.Windows.Forms.ComboBox();
            this.btnLoadProg = new System.Windows.Forms.Button();
            this.btnOldLoad = new System.Windows.Forms.Button();
            this.groupBox38 = new System.Windows.Forms.GroupBox();
            this.label52 = new System.Windows.Forms.Label();
            this.tbVOuter = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.tbVAccum = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.tbVGSM = new System.Windows.Forms.TextBox();
            this.btnVRead = new System.Windows.Forms.Button();
            this.chkGsmRSSI = new System.Windows.Forms.CheckBox();
            this.lblGsmRssi = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label58 = new System.Windows.Forms.Label();
            this.ImulBox = new System.Windows.Forms.TextBox();
            this.btnImulRead = new System.Windows.Forms.Button();
            this.btnImulWrite = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.IresBox = new System.Windows.Forms.TextBox();
            this.btnIread = new System.Windows.Forms.Button();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.EetIdBox = new System.Windows.Forms.GroupBox();
            this.label36 = new System.Windows.Forms.Label();
            this.IdBox = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.tbEdition = new System.Windows.Forms.TextBox();
            this.btnSetID = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.GroupProtect = new System.Windows.Forms.GroupBox();
            this.btnSetProtect = new System.Windows.Forms.Button();
            this.btnResetProtect = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.ItfView = new System.Windows.Forms.ListView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.DevTypeBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.DevSerialBox = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.ItfVersBox = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.ItfManBox = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.DevItfBox = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.DevAddrBox = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.DevBaudBox = new System.Windows.Forms.ComboBox();
            this.btnDevAdd = new System.Windows.Forms.Button();
            this.btnItfListRead = new System.Windows.Forms.Button();
            this.btnItfListDelete = new System.Windows.Forms.Button();
            this.btnItfListClear = new System.Windows.Forms.Button();
            this.btnAddItfFromFile = new System.Windows.Forms.Button();
            this.btnSaveItf = new System.Windows.Forms.Button();
            this.btnPoll = new System.Windows.Forms.Button();
            this.btnPollAll = new System.Windows.Forms.Button();
            this.groupBox37 = new System.Windows.Forms.GroupBox();
            this.cmbBdr485 = new System.Windows.Forms.ComboBox();
            this.label59 = new System.Windows.Forms.Label();
            this.RSpauseBox = new System.Windows.Forms.TextBox();
            this.btnRead485 = new System.Windows.Forms.Button();
            this.btnWrite485 = new System.Windows.Forms.Button();
            this.groupBox35 = new System.Windows.Forms.GroupBox();
            this.label43 = new System.Windows.Forms.Label();
            this.ModemSpeedBox = new System.Windows.Forms.ComboBox();
            this.label44 = new System.Windows.Forms.Label();
            this.ModemItfBox = new System.Windows.Forms.ComboBox();
            this.label45 = new System.Windows.Forms.Label();
            this.ModemParityBox = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.ModemOrderBox = new System.Windows.Forms.ComboBox();
            this.label47 = new System.Windows.Forms.Label();
            this.ModemDatBox = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.ModemStopBox = new System.Windows.Forms.ComboBox();
            this.btnModemRead = new System.Windows.Forms.Button();
            this.btnModemWrite = new System.Windows.Forms.Button();
            this.btnModemExit = new System.Windows.Forms.Button();
            this.groupBox36 = new System.Windows.Forms.GroupBox();
            this.label49 = new System.Windows.Forms.Label();
            this.WaitDataBox = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.NoDataBox = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.NoConnectBox = new System.Windows.Forms.TextBox();
            this.btnWaitRead = new System.Windows.Forms.Button();
            this.btnWaitWrite = new System.Windows.Forms.Button();
            this.btnDebug = new System.Windows.Forms.Button();
            this.Chk232 = new System.Windows.Forms.CheckBox();
            this.ChkEth = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabList.SuspendLayout();
            this.tabServer.SuspendLayout();
            this.tabRadio.SuspendLayout();
            this.tabTuning.SuspendLayout();
            this.tabItf.SuspendLayout();
            this.tabTechno.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox32.SuspendLayout();
            this.groupBox31.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.grbBroadcast.SuspendLayout();
            this.grBoxSendToServer.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.grpBoxAdditionalServer.SuspendLayout();
            this.groupBox34.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox22.SuspendLayout();
            this.groupBox33.SuspendLayout();
            this.groupBox39.SuspendLayout();
            this.groupEth.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxDNS.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox30.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox38.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.EetIdBox.SuspendLayout();
            this.GroupProtect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox37.SuspendLayout();
            this.groupBox35.SuspendLayout();
            this.groupBox36.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer3
            // 
            this.splitContainer3.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer3.Panel2.Controls.Add(this.RfView);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox25);
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Size = new System.Drawing.Size(1000, 698);
            this.splitContainer3.SplitterDistance = 500;
            this.splitContainer3.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 698);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // strOpen
            // 
            this.strOpen.AutoSize = false;
            this.strOpen.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.strOpen.Name = "strOpen";
            this.strOpen.Size = new System.Drawing.Size(40, 17);
            this.strOpen.Text = "COM";
            this.strOpen.ToolTipText = "Открыть/закрыть COM-порт";
            this.strOpen.Click += new System.EventHandler(this.strOpen_Click);
            // 
            // Tsl1
            // 
            this.Tsl1.Name = "Tsl1";
            this.Tsl1.Size = new System.Drawing.Size(200, 17);
            this.Tsl1.Text = "";
            this.Tsl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TslGarvevia
            // 
            this.TslGarvevia.Name = "TslGarvevia";
            this.TslGarvevia.Size = new System.Drawing.Size(230, 17);
            this.TslGarvevia.Text = "";
            this.TslGarvevia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TslResult
            // 
            this.TslResult.Name = "TslResult";
            this.TslResult.Size = new System.Drawing.Size(300, 17);
            this.TslResult.Text = "";
            this.TslResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TslTeh
            // 
            this.TslTeh.Name = "TslTeh";
            this.TslTeh.Size = new System.Drawing.Size(0, 17);
            this.TslTeh.Text = "";
            this.TslTeh.ToolTipText = "Технологическая вкладка";
            this.TslTeh.Click += new System.EventHandler(this.TslTeh_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabel1.Text = "";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabel2.Text = "";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(16, 20);
            this.toolStripSplitButton1.Text = "";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabMain);
            this.tabControl1.Controls.Add(this.tabList);
            this.tabControl1.Controls.Add(this.tabServer);
            this.tabControl1.Controls.Add(this.tabRadio);
            this.tabControl1.Controls.Add(this.tabTuning);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 500);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // RfView
            // 
            this.RfView.BackColor = System.Drawing.SystemColors.Window;
            this.RfView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RfView.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.RfView.Location = new System.Drawing.Point(0, 0);
            this.RfView.Multiline = true;
            this.RfView.Name = "RfView";
            this.RfView.ReadOnly = true;
            this.RfView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.RfView.Size = new System.Drawing.Size(850, 194);
            this.RfView.TabIndex = 0;
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.chkLog);
            this.groupBox25.Controls.Add(this.btnParseData);
            this.groupBox25.Controls.Add(this.btnParseRSSI);
            this.groupBox25.Controls.Add(this.btnSaveView);
            this.groupBox25.Controls.Add(this.btnClearView);
            this.groupBox25.Controls.Add(this.chkVisibleBox);
            this.groupBox25.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox25.Location = new System.Drawing.Point(850, 0);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(150, 194);
            this.groupBox25.TabIndex = 1;
            this.groupBox25.Text = "Журнал обмена";
            // 
            // chkLog
            // 
            this.chkLog.AutoSize = true;
            this.chkLog.Checked = true;
            this.chkLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLog.Location = new System.Drawing.Point(10, 18);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new System.Drawing.Size(100, 17);
            this.chkLog.TabIndex = 0;
            this.chkLog.Text = "Вести журнал";
            this.chkLog.UseVisualStyleBackColor = true;
            // 
            // btnParseData
            // 
            this.btnParseData.Location = new System.Drawing.Point(10, 40);
            this.btnParseData.Name = "btnParseData";
            this.btnParseData.Size = new System.Drawing.Size(130, 23);
            this.btnParseData.TabIndex = 1;
            this.btnParseData.Text = "Разбор .dat";
            this.btnParseData.UseVisualStyleBackColor = true;
            this.btnParseData.Click += new System.EventHandler(this.btnParseData_Click);
            // 
            // btnParseRSSI
            // 
            this.btnParseRSSI.Location = new System.Drawing.Point(10, 68);
            this.btnParseRSSI.Name = "btnParseRSSI";
            this.btnParseRSSI.Size = new System.Drawing.Size(130, 23);
            this.btnParseRSSI.TabIndex = 2;
            this.btnParseRSSI.Text = "Разбор .rss";
            this.btnParseRSSI.UseVisualStyleBackColor = true;
            this.btnParseRSSI.Click += new System.EventHandler(this.btnParseRSSI_Click);
            // 
            // btnSaveView
            // 
            this.btnSaveView.Location = new System.Drawing.Point(10, 96);
            this.btnSaveView.Name = "btnSaveView";
            this.btnSaveView.Size = new System.Drawing.Size(130, 23);
            this.btnSaveView.TabIndex = 3;
            this.btnSaveView.Text = "Сохранить";
            this.btnSaveView.UseVisualStyleBackColor = true;
            this.btnSaveView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSaveView_MouseClick);
            // 
            // btnClearView
            // 
            this.btnClearView.Location = new System.Drawing.Point(10, 124);
            this.btnClearView.Name = "btnClearView";
            this.btnClearView.Size = new System.Drawing.Size(130, 23);
            this.btnClearView.TabIndex = 4;
            this.btnClearView.Text = "Очистить";
            this.btnClearView.UseVisualStyleBackColor = true;
            this.btnClearView.Click += new System.EventHandler(this.btnClearView_Click);
            // 
            // chkVisibleBox
            // 
            this.chkVisibleBox.AutoSize = true;
            this.chkVisibleBox.Checked = true;
            this.chkVisibleBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVisibleBox.Location = new System.Drawing.Point(10, 154);
            this.chkVisibleBox.Name = "chkVisibleBox";
            this.chkVisibleBox.Size = new System.Drawing.Size(61, 17);
            this.chkVisibleBox.TabIndex = 5;
            this.chkVisibleBox.Text = "Скрыть";
            this.chkVisibleBox.UseVisualStyleBackColor = true;
            this.chkVisibleBox.CheckedChanged += new System.EventHandler(this.chkVisibleBox_CheckedChanged);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.groupBox1);
            this.tabMain.Controls.Add(this.groupBox2);
            this.tabMain.Controls.Add(this.groupBox31);
            this.tabMain.Controls.Add(this.groupBox3);
            this.tabMain.Controls.Add(this.groupBox5);
            this.tabMain.Controls.Add(this.groupBox29);
            this.tabMain.Controls.Add(this.grbBroadcast);
            this.tabMain.Controls.Add(this.grBoxSendToServer);
            this.tabMain.AutoScroll = true;
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(992, 474);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "Главная";
            this.tabMain.UseVisualStyleBackColor = true;
            this.tabMain.DoubleClick += new System.EventHandler(this.tabPage1_DoubleClick);
            // 
            // tabList
            // 
            this.tabList.Controls.Add(this.groupBox14);
            this.tabList.Controls.Add(this.groupBox4);
            this.tabList.AutoScroll = true;
            this.tabList.Location = new System.Drawing.Point(4, 22);
            this.tabList.Name = "tabList";
            this.tabList.Padding = new System.Windows.Forms.Padding(3);
            this.tabList.Size = new System.Drawing.Size(992, 474);
            this.tabList.TabIndex = 1;
            this.tabList.Text = "Списки";
            this.tabList.UseVisualStyleBackColor = true;
            // 
            // tabServer
            // 
            this.tabServer.Controls.Add(this.groupBox7);
            this.tabServer.Controls.Add(this.grpBoxAdditionalServer);
            this.tabServer.Controls.Add(this.groupBox34);
            this.tabServer.Controls.Add(this.groupBox8);
            this.tabServer.Controls.Add(this.groupBox6);
            this.tabServer.Controls.Add(this.groupBox22);
            this.tabServer.Controls.Add(this.groupBox33);
            this.tabServer.Controls.Add(this.groupBox39);
            this.tabServer.Controls.Add(this.groupEth);
            this.tabServer.AutoScroll = true;
            this.tabServer.Location = new System.Drawing.Point(4, 22);
            this.tabServer.Name = "tabServer";
            this.tabServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabServer.Size = new System.Drawing.Size(992, 474);
            this.tabServer.TabIndex = 2;
            this.tabServer.Text = "Сервер";
            this.tabServer.UseVisualStyleBackColor = true;
            // 
            // tabRadio
            // 
            this.tabRadio.Controls.Add(this.groupBox16);
            this.tabRadio.Controls.Add(this.groupBox28);
            this.tabRadio.Controls.Add(this.groupBox15);
            this.tabRadio.Controls.Add(this.groupBox30);
            this.tabRadio.Controls.Add(this.groupBox12);
            this.tabRadio.Controls.Add(this.btnTransmit);
            this.tabRadio.Controls.Add(this.btnTransmitOnly);
            this.tabRadio.Controls.Add(this.btnReceptAll);
            this.tabRadio.Controls.Add(this.btnFromServer);
            this.tabRadio.Controls.Add(this.groupBox10);
            this.tabRadio.AutoScroll = true;
            this.tabRadio.Location = new System.Drawing.Point(4, 22);
            this.tabRadio.Name = "tabRadio";
            this.tabRadio.Padding = new System.Windows.Forms.Padding(3);
            this.tabRadio.Size = new System.Drawing.Size(992, 474);
            this.tabRadio.TabIndex = 3;
            this.tabRadio.Text = "Эфир";
            this.tabRadio.UseVisualStyleBackColor = true;
            // 
            // tabTuning
            // 
            this.tabTuning.Controls.Add(this.groupBox9);
            this.tabTuning.Controls.Add(this.groupBox26);
            this.tabTuning.Controls.Add(this.groupBox27);
            this.tabTuning.Controls.Add(this.groupBox17);
            this.tabTuning.Controls.Add(this.groupBox38);
            this.tabTuning.Controls.Add(this.groupBox11);
            this.tabTuning.Controls.Add(this.groupBox18);
            this.tabTuning.Controls.Add(this.EetIdBox);
            this.tabTuning.Controls.Add(this.btnNew);
            this.tabTuning.Controls.Add(this.GroupProtect);
            this.tabTuning.AutoScroll = true;
            this.tabTuning.Location = new System.Drawing.Point(4, 22);
            this.tabTuning.Name = "tabTuning";
            this.tabTuning.Padding = new System.Windows.Forms.Padding(3);
            this.tabTuning.Size = new System.Drawing.Size(992, 474);
            this.tabTuning.TabIndex = 4;
            this.tabTuning.Text = "Сервис";
            this.tabTuning.UseVisualStyleBackColor = true;
            // 
            // tabItf
            // 
            this.tabItf.Controls.Add(this.splitContainer1);
            this.tabItf.AutoScroll = true;
            this.tabItf.Location = new System.Drawing.Point(4, 22);
            this.tabItf.Name = "tabItf";
            this.tabItf.Padding = new System.Windows.Forms.Padding(3);
            this.tabItf.Size = new System.Drawing.Size(992, 474);
            this.tabItf.TabIndex = 5;
            this.tabItf.Text = "Интерфейсы";
            this.tabItf.UseVisualStyleBackColor = true;
            // 
            // tabTechno
            // 
            this.tabTechno.Controls.Add(this.groupBox35);
            this.tabTechno.Controls.Add(this.groupBox36);
            this.tabTechno.Controls.Add(this.btnDebug);
            this.tabTechno.Controls.Add(this.Chk232);
            this.tabTechno.Controls.Add(this.ChkEth);
            this.tabTechno.AutoScroll = true;
            this.tabTechno.Location = new System.Drawing.Point(4, 22);
            this.tabTechno.Name = "tabTechno";
            this.tabTechno.Padding = new System.Windows.Forms.Padding(3);
            this.tabTechno.Size = new System.Drawing.Size(992, 474);
            this.tabTechno.TabIndex = 6;
            this.tabTechno.Text = "Технологическая";
            this.tabTechno.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ConfBox);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 50);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Номер концентратора";
            // 
            // ConfBox
            // 
            this.ConfBox.Location = new System.Drawing.Point(10, 19);
            this.ConfBox.Name = "ConfBox";
            this.ConfBox.Size = new System.Drawing.Size(150, 20);
            this.ConfBox.TabIndex = 0;
            this.ConfBox.Enter += new System.EventHandler(this.ConfBox_Enter);
            this.ConfBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfBox_KeyDown);
            this.ConfBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ConfBox_KeyUp);
            this.ConfBox.Validating += new System.ComponentModel.CancelEventHandler(this.ConfBox_Validating);
            this.toolTipID.SetToolTip(this.ConfBox, "Заводской номер концентратора");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chbComport);
            this.groupBox2.Controls.Add(this.SerialBox);
            this.groupBox2.Controls.Add(this.btnScanPort);
            this.groupBox2.Controls.Add(this.btnOpen);
            this.groupBox2.Controls.Add(this.groupBox32);
            this.groupBox2.Location = new System.Drawing.Point(6, 60);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(300, 150);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "COM-порт";
            // 
            // chbComport
            // 
            this.chbComport.AutoSize = true;
            this.chbComport.Checked = true;
            this.chbComport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbComport.Location = new System.Drawing.Point(10, 20);
            this.chbComport.Name = "chbComport";
            this.chbComport.Size = new System.Drawing.Size(152, 17);
            this.chbComport.TabIndex = 0;
            this.chbComport.Text = "Связь через COM-порт";
            this.chbComport.UseVisualStyleBackColor = true;
            this.chbComport.CheckedChanged += new System.EventHandler(this.chbComport_CheckedChanged);
            // 
            // SerialBox
            // 
            this.SerialBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SerialBox.FormattingEnabled = true;
            this.SerialBox.Location = new System.Drawing.Point(10, 45);
            this.SerialBox.Name = "SerialBox";
            this.SerialBox.Size = new System.Drawing.Size(90, 21);
            this.SerialBox.TabIndex = 1;
            // 
            // btnScanPort
            // 
            this.btnScanPort.Location = new System.Drawing.Point(106, 44);
            this.btnScanPort.Name = "btnScanPort";
            this.btnScanPort.Size = new System.Drawing.Size(85, 23);
            this.btnScanPort.TabIndex = 2;
            this.btnScanPort.Text = "Обновить";
            this.btnScanPort.UseVisualStyleBackColor = true;
            this.btnScanPort.Click += new System.EventHandler(this.btnScanPort_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(197, 44);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(93, 23);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.Text = "Открыть";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // groupBox32
            // 
            this.groupBox32.Controls.Add(this.rbtExRf);
            this.groupBox32.Controls.Add(this.rbtEx485);
            this.groupBox32.Controls.Add(this.cmbI415);
            this.groupBox32.Location = new System.Drawing.Point(10, 75);
            this.groupBox32.Name = "groupBox32";
            this.groupBox32.Size = new System.Drawing.Size(280, 65);
            this.groupBox32.TabIndex = 4;
            this.groupBox32.Text = "Адаптер";
            // 
            // rbtExRf
            // 
            this.rbtExRf.AutoSize = true;
            this.rbtExRf.Checked = true;
            this.rbtExRf.Location = new System.Drawing.Point(10, 18);
            this.rbtExRf.Name = "rbtExRf";
            this.rbtExRf.Size = new System.Drawing.Size(87, 17);
            this.rbtExRf.TabIndex = 0;
            this.rbtExRf.TabStop = true;
            this.rbtExRf.Text = "Радиомодем";
            this.rbtExRf.UseVisualStyleBackColor = true;
            this.rbtExRf.CheckedChanged += new System.EventHandler(this.rbtExRf_CheckedChanged);
            // 
            // rbtEx485
            // 
            this.rbtEx485.AutoSize = true;
            this.rbtEx485.Location = new System.Drawing.Point(10, 40);
            this.rbtEx485.Name = "rbtEx485";
            this.rbtEx485.Size = new System.Drawing.Size(61, 17);
            this.rbtEx485.TabIndex = 1;
            this.rbtEx485.Text = "RS-485";
            this.rbtEx485.UseVisualStyleBackColor = true;
            this.rbtEx485.CheckedChanged += new System.EventHandler(this.rbtEx485_CheckedChanged);
            // 
            // cmbI415
            // 
            this.cmbI415.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbI415.FormattingEnabled = true;
            this.cmbI415.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "1800",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "256000"});
            this.cmbI415.Location = new System.Drawing.Point(130, 38);
            this.cmbI415.Name = "cmbI415";
            this.cmbI415.Size = new System.Drawing.Size(90, 21);
            this.cmbI415.TabIndex = 2;
            this.cmbI415.Visible = false;
            // 
            // groupBox31
            // 
            this.groupBox31.Controls.Add(this.chbServer);
            this.groupBox31.Controls.Add(this.rbtClient);
            this.groupBox31.Controls.Add(this.rbtServer);
            this.groupBox31.Controls.Add(this.label39);
            this.groupBox31.Controls.Add(this.ipServerBox);
            this.groupBox31.Controls.Add(this.label40);
            this.groupBox31.Controls.Add(this.ServerPortBox);
            this.groupBox31.Controls.Add(this.label42);
            this.groupBox31.Controls.Add(this.tbTimeout);
            this.groupBox31.Controls.Add(this.btnEthOpen);
            this.groupBox31.Location = new System.Drawing.Point(6, 214);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(300, 130);
            this.groupBox31.TabIndex = 2;
            this.groupBox31.Text = "Сеть (TCP/IP)";
            // 
            // chbServer
            // 
            this.chbServer.AutoSize = true;
            this.chbServer.Location = new System.Drawing.Point(10, 20);
            this.chbServer.Name = "chbServer";
            this.chbServer.Size = new System.Drawing.Size(87, 17);
            this.chbServer.TabIndex = 0;
            this.chbServer.Text = "Через сеть";
            this.chbServer.UseVisualStyleBackColor = true;
            this.chbServer.CheckedChanged += new System.EventHandler(this.chbServer_CheckedChanged);
            // 
            // rbtClient
            // 
            this.rbtClient.AutoSize = true;
            this.rbtClient.Checked = true;
            this.rbtClient.Location = new System.Drawing.Point(120, 20);
            this.rbtClient.Name = "rbtClient";
            this.rbtClient.Size = new System.Drawing.Size(61, 17);
            this.rbtClient.TabIndex = 1;
            this.rbtClient.TabStop = true;
            this.rbtClient.Text = "Клиент";
            this.rbtClient.UseVisualStyleBackColor = true;
            this.rbtClient.CheckedChanged += new System.EventHandler(this.rbtServer_CheckedChanged);
            // 
            // rbtServer
            // 
            this.rbtServer.AutoSize = true;
            this.rbtServer.Location = new System.Drawing.Point(205, 20);
            this.rbtServer.Name = "rbtServer";
            this.rbtServer.Size = new System.Drawing.Size(61, 17);
            this.rbtServer.TabIndex = 2;
            this.rbtServer.Text = "Сервер";
            this.rbtServer.UseVisualStyleBackColor = true;
            this.rbtServer.CheckedChanged += new System.EventHandler(this.rbtServer_CheckedChanged);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(10, 48);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(59, 13);
            this.label39.TabIndex = 3;
            this.label39.Text = "IP-адрес:";
            // 
            // ipServerBox
            // 
            this.ipServerBox.Location = new System.Drawing.Point(100, 45);
            this.ipServerBox.Name = "ipServerBox";
            this.ipServerBox.Size = new System.Drawing.Size(120, 20);
            this.ipServerBox.TabIndex = 4;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(10, 74);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(35, 13);
            this.label40.TabIndex = 5;
            this.label40.Text = "Порт:";
            // 
            // ServerPortBox
            // 
            this.ServerPortBox.Location = new System.Drawing.Point(100, 71);
            this.ServerPortBox.Name = "ServerPortBox";
            this.ServerPortBox.Size = new System.Drawing.Size(60, 20);
            this.ServerPortBox.TabIndex = 6;
            this.ServerPortBox.Text = "5020";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(10, 100);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(78, 13);
            this.label42.TabIndex = 7;
            this.label42.Text = "Таймаут, мс:";
            // 
            // tbTimeout
            // 
            this.tbTimeout.Location = new System.Drawing.Point(100, 97);
            this.tbTimeout.Name = "tbTimeout";
            this.tbTimeout.Size = new System.Drawing.Size(60, 20);
            this.tbTimeout.TabIndex = 8;
            this.tbTimeout.Text = "3000";
            this.tbTimeout.Leave += new System.EventHandler(this.tbTimeout_Leave);
            // 
            // btnEthOpen
            // 
            this.btnEthOpen.Location = new System.Drawing.Point(200, 95);
            this.btnEthOpen.Name = "btnEthOpen";
            this.btnEthOpen.Size = new System.Drawing.Size(90, 23);
            this.btnEthOpen.TabIndex = 9;
            this.btnEthOpen.Text = "Открыть";
            this.btnEthOpen.UseVisualStyleBackColor = true;
            this.btnEthOpen.Click += new System.EventHandler(this.btnEthOpen_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.EditBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.VersBox);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.SoftBox);
            this.groupBox3.Controls.Add(this.btnMainRead);
            this.groupBox3.Location = new System.Drawing.Point(312, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 130);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.Text = "Основные данные";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Модель:";
            // 
            // EditBox
            // 
            this.EditBox.Location = new System.Drawing.Point(110, 19);
            this.EditBox.Name = "EditBox";
            this.EditBox.ReadOnly = true;
            this.EditBox.Size = new System.Drawing.Size(100, 20);
            this.EditBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Дата сборки:";
            // 
            // VersBox
            // 
            this.VersBox.Location = new System.Drawing.Point(110, 45);
            this.VersBox.Name = "VersBox";
            this.VersBox.ReadOnly = true;
            this.VersBox.Size = new System.Drawing.Size(100, 20);
            this.VersBox.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Версия ПО:";
            // 
            // SoftBox
            // 
            this.SoftBox.Location = new System.Drawing.Point(110, 71);
            this.SoftBox.Name = "SoftBox";
            this.SoftBox.ReadOnly = true;
            this.SoftBox.Size = new System.Drawing.Size(100, 20);
            this.SoftBox.TabIndex = 5;
            // 
            // btnMainRead
            // 
            this.btnMainRead.Location = new System.Drawing.Point(110, 98);
            this.btnMainRead.Name = "btnMainRead";
            this.btnMainRead.Size = new System.Drawing.Size(100, 23);
            this.btnMainRead.TabIndex = 6;
            this.btnMainRead.Text = "Читать";
            this.btnMainRead.UseVisualStyleBackColor = true;
            this.btnMainRead.Click += new System.EventHandler(this.btnMainRead_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.DatTimePick);
            this.groupBox5.Controls.Add(this.label34);
            this.groupBox5.Controls.Add(this.UTCBox);
            this.groupBox5.Controls.Add(this.SynkCheck);
            this.groupBox5.Controls.Add(this.btnReadRTC);
            this.groupBox5.Controls.Add(this.btnWriteRTC);
            this.groupBox5.Location = new System.Drawing.Point(312, 140);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(300, 125);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.Text = "Часы концентратора";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Дата и время:";
            // 
            // DatTimePick
            // 
            this.DatTimePick.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DatTimePick.Location = new System.Drawing.Point(10, 40);
            this.DatTimePick.Name = "DatTimePick";
            this.DatTimePick.Size = new System.Drawing.Size(180, 20);
            this.DatTimePick.TabIndex = 1;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(10, 72);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(84, 13);
            this.label34.TabIndex = 2;
            this.label34.Text = "Часовой пояс:";
            // 
            // UTCBox
            // 
            this.UTCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UTCBox.FormattingEnabled = true;
            this.UTCBox.Items.AddRange(new object[] {
            "UTC-12",
            "UTC-11",
            "UTC-10",
            "UTC-9",
            "UTC-8",
            "UTC-7",
            "UTC-6",
            "UTC-5",
            "UTC-4",
            "UTC-3",
            "UTC-2",
            "UTC-1",
            "UTC+0",
            "UTC+1",
            "UTC+2",
            "UTC+3",
            "UTC+4",
            "UTC+5",
            "UTC+6",
            "UTC+7",
            "UTC+8",
            "UTC+9",
            "UTC+10",
            "UTC+11",
            "UTC+12"});
            this.UTCBox.Location = new System.Drawing.Point(110, 69);
            this.UTCBox.Name = "UTCBox";
            this.UTCBox.Size = new System.Drawing.Size(80, 21);
            this.UTCBox.TabIndex = 3;
            // 
            // SynkCheck
            // 
            this.SynkCheck.AutoSize = true;
            this.SynkCheck.Location = new System.Drawing.Point(10, 98);
            this.SynkCheck.Name = "SynkCheck";
            this.SynkCheck.Size = new System.Drawing.Size(158, 17);
            this.SynkCheck.TabIndex = 4;
            this.SynkCheck.Text = "Синхронизировать с ПК";
            this.SynkCheck.UseVisualStyleBackColor = true;
            // 
            // btnReadRTC
            // 
            this.btnReadRTC.Location = new System.Drawing.Point(205, 38);
            this.btnReadRTC.Name = "btnReadRTC";
            this.btnReadRTC.Size = new System.Drawing.Size(85, 23);
            this.btnReadRTC.TabIndex = 5;
            this.btnReadRTC.Text = "Читать";
            this.btnReadRTC.UseVisualStyleBackColor = true;
            this.btnReadRTC.Click += new System.EventHandler(this.btnReadRTC_Click);
            // 
            // btnWriteRTC
            // 
            this.btnWriteRTC.Location = new System.Drawing.Point(205, 67);
            this.btnWriteRTC.Name = "btnWriteRTC";
            this.btnWriteRTC.Size = new System.Drawing.Size(85, 23);
            this.btnWriteRTC.TabIndex = 6;
            this.btnWriteRTC.Text = "Записать";
            this.btnWriteRTC.UseVisualStyleBackColor = true;
            this.btnWriteRTC.Click += new System.EventHandler(this.btnWriteRTC_Click);
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this.ChkBox485);
            this.groupBox29.Controls.Add(this.ChkBox232);
            this.groupBox29.Controls.Add(this.ChkBoxCan);
            this.groupBox29.Controls.Add(this.ChkBoxGSM);
            this.groupBox29.Controls.Add(this.ChkBoxEth);
            this.groupBox29.Location = new System.Drawing.Point(312, 269);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Size = new System.Drawing.Size(300, 70);
            this.groupBox29.TabIndex = 5;
            this.groupBox29.Text = "Интерфейсы концентратора";
            this.groupBox29.Visible = false;
            // 
            // ChkBox485
            // 
            this.ChkBox485.AutoCheck = false;
            this.ChkBox485.AutoSize = true;
            this.ChkBox485.Location = new System.Drawing.Point(10, 20);
            this.ChkBox485.Name = "ChkBox485";
            this.ChkBox485.Size = new System.Drawing.Size(61, 17);
            this.ChkBox485.TabIndex = 0;
            this.ChkBox485.Text = "RS-485";
            this.ChkBox485.UseVisualStyleBackColor = true;
            // 
            // ChkBox232
            // 
            this.ChkBox232.AutoCheck = false;
            this.ChkBox232.AutoSize = true;
            this.ChkBox232.Location = new System.Drawing.Point(100, 20);
            this.ChkBox232.Name = "ChkBox232";
            this.ChkBox232.Size = new System.Drawing.Size(61, 17);
            this.ChkBox232.TabIndex = 1;
            this.ChkBox232.Text = "RS-232";
            this.ChkBox232.UseVisualStyleBackColor = true;
            // 
            // ChkBoxCan
            // 
            this.ChkBoxCan.AutoCheck = false;
            this.ChkBoxCan.AutoSize = true;
            this.ChkBoxCan.Location = new System.Drawing.Point(190, 20);
            this.ChkBoxCan.Name = "ChkBoxCan";
            this.ChkBoxCan.Size = new System.Drawing.Size(41, 17);
            this.ChkBoxCan.TabIndex = 2;
            this.ChkBoxCan.Text = "CAN";
            this.ChkBoxCan.UseVisualStyleBackColor = true;
            // 
            // ChkBoxGSM
            // 
            this.ChkBoxGSM.AutoCheck = false;
            this.ChkBoxGSM.AutoSize = true;
            this.ChkBoxGSM.Location = new System.Drawing.Point(10, 44);
            this.ChkBoxGSM.Name = "ChkBoxGSM";
            this.ChkBoxGSM.Size = new System.Drawing.Size(41, 17);
            this.ChkBoxGSM.TabIndex = 3;
            this.ChkBoxGSM.Text = "GSM";
            this.ChkBoxGSM.UseVisualStyleBackColor = true;
            // 
            // ChkBoxEth
            // 
            this.ChkBoxEth.AutoCheck = false;
            this.ChkBoxEth.AutoSize = true;
            this.ChkBoxEth.Location = new System.Drawing.Point(100, 44);
            this.ChkBoxEth.Name = "ChkBoxEth";
            this.ChkBoxEth.Size = new System.Drawing.Size(74, 17);
            this.ChkBoxEth.TabIndex = 4;
            this.ChkBoxEth.Text = "Ethernet";
            this.ChkBoxEth.UseVisualStyleBackColor = true;
            // 
            // grbBroadcast
            // 
            this.grbBroadcast.Controls.Add(this.btnBroad);
            this.grbBroadcast.Controls.Add(this.GarveviaView);
            this.grbBroadcast.Location = new System.Drawing.Point(618, 6);
            this.grbBroadcast.Name = "grbBroadcast";
            this.grbBroadcast.Size = new System.Drawing.Size(364, 220);
            this.grbBroadcast.TabIndex = 6;
            this.grbBroadcast.Text = "Концентраторы в сети";
            // 
            // btnBroad
            // 
            this.btnBroad.Location = new System.Drawing.Point(10, 20);
            this.btnBroad.Name = "btnBroad";
            this.btnBroad.Size = new System.Drawing.Size(90, 23);
            this.btnBroad.TabIndex = 0;
            this.btnBroad.Text = "Поиск";
            this.btnBroad.UseVisualStyleBackColor = true;
            this.btnBroad.Click += new System.EventHandler(this.btnBroad_Click);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Концентратор";
            this.columnHeader8.Width = 320;
            // 
            // GarveviaView
            // 
            this.GarveviaView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8});
            this.GarveviaView.FullRowSelect = true;
            this.GarveviaView.GridLines = true;
            this.GarveviaView.HideSelection = false;
            this.GarveviaView.Location = new System.Drawing.Point(10, 50);
            this.GarveviaView.MultiSelect = false;
            this.GarveviaView.Name = "GarveviaView";
            this.GarveviaView.Size = new System.Drawing.Size(344, 160);
            this.GarveviaView.TabIndex = 1;
            this.GarveviaView.UseCompatibleStateImageBehavior = false;
            this.GarveviaView.View = System.Windows.Forms.View.Details;
            this.GarveviaView.ItemActivate += new System.EventHandler(this.GarveviaView_ItemActivate);
            // 
            // grBoxSendToServer
            // 
            this.grBoxSendToServer.Controls.Add(this.label31);
            this.grBoxSendToServer.Controls.Add(this.FileBox);
            this.grBoxSendToServer.Controls.Add(this.btnFileToSave);
            this.grBoxSendToServer.Controls.Add(this.btnSendToServer);
            this.grBoxSendToServer.Location = new System.Drawing.Point(618, 230);
            this.grBoxSendToServer.Name = "grBoxSendToServer";
            this.grBoxSendToServer.Size = new System.Drawing.Size(364, 85);
            this.grBoxSendToServer.TabIndex = 7;
            this.grBoxSendToServer.Text = "Отправка файла на сервер";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(10, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(35, 13);
            this.label31.TabIndex = 0;
            this.label31.Text = "Файл:";
            // 
            // FileBox
            // 
            this.FileBox.Location = new System.Drawing.Point(50, 21);
            this.FileBox.Name = "FileBox";
            this.FileBox.Size = new System.Drawing.Size(270, 20);
            this.FileBox.TabIndex = 1;
            // 
            // btnFileToSave
            // 
            this.btnFileToSave.Location = new System.Drawing.Point(326, 20);
            this.btnFileToSave.Name = "btnFileToSave";
            this.btnFileToSave.Size = new System.Drawing.Size(30, 22);
            this.btnFileToSave.TabIndex = 2;
            this.btnFileToSave.Text = "...";
            this.btnFileToSave.UseVisualStyleBackColor = true;
            this.btnFileToSave.Click += new System.EventHandler(this.btnFileToSave_Click);
            // 
            // btnSendToServer
            // 
            this.btnSendToServer.Location = new System.Drawing.Point(50, 50);
            this.btnSendToServer.Name = "btnSendToServer";
            this.btnSendToServer.Size = new System.Drawing.Size(100, 23);
            this.btnSendToServer.TabIndex = 3;
            this.btnSendToServer.Text = "Отправить";
            this.btnSendToServer.UseVisualStyleBackColor = true;
            this.btnSendToServer.Click += new System.EventHandler(this.btnSendToServer_Click);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.DevView);
            this.groupBox14.Controls.Add(this.btnReadDevice);
            this.groupBox14.Controls.Add(this.btnAddDevice);
            this.groupBox14.Controls.Add(this.btnFromFile);
            this.groupBox14.Controls.Add(this.btnMainDelete);
            this.groupBox14.Controls.Add(this.btnClearMain);
            this.groupBox14.Controls.Add(this.btnSaveList);
            this.groupBox14.Controls.Add(this.label11);
            this.groupBox14.Controls.Add(this.txtDevCount);
            this.groupBox14.Location = new System.Drawing.Point(6, 6);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(485, 455);
            this.groupBox14.TabIndex = 0;
            this.groupBox14.Text = "Основной список";
            // 
            // Index
            // 
            this.Index.Text = "№";
            this.Index.Width = 40;
            // 
            // Type
            // 
            this.Type.Text = "Тип";
            this.Type.Width = 80;
            // 
            // Serial
            // 
            this.Serial.Text = "Номер";
            this.Serial.Width = 90;
            // 
            // MVers
            // 
            this.MVers.Text = "Версия";
            this.MVers.Width = 60;
            // 
            // Man
            // 
            this.Man.Text = "Производитель";
            this.Man.Width = 90;
            // 
            // DevView
            // 
            this.DevView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Index,
            this.Type,
            this.Serial,
            this.MVers,
            this.Man});
            this.DevView.FullRowSelect = true;
            this.DevView.GridLines = true;
            this.DevView.HideSelection = false;
            this.DevView.Location = new System.Drawing.Point(8, 20);
            this.DevView.Name = "DevView";
            this.DevView.Size = new System.Drawing.Size(370, 425);
            this.DevView.TabIndex = 0;
            this.DevView.UseCompatibleStateImageBehavior = false;
            this.DevView.View = System.Windows.Forms.View.Details;
            this.DevView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.DevView_ColumnClick);
            // 
            // btnReadDevice
            // 
            this.btnReadDevice.Location = new System.Drawing.Point(384, 20);
            this.btnReadDevice.Name = "btnReadDevice";
            this.btnReadDevice.Size = new System.Drawing.Size(95, 23);
            this.btnReadDevice.TabIndex = 1;
            this.btnReadDevice.Text = "Читать";
            this.btnReadDevice.UseVisualStyleBackColor = true;
            this.btnReadDevice.Click += new System.EventHandler(this.btnMListRead_Click);
            // 
            // btnAddDevice
            // 
            this.btnAddDevice.Location = new System.Drawing.Point(384, 49);
            this.btnAddDevice.Name = "btnAddDevice";
            this.btnAddDevice.Size = new System.Drawing.Size(95, 23);
            this.btnAddDevice.TabIndex = 2;
            this.btnAddDevice.Text = "Добавить";
            this.btnAddDevice.UseVisualStyleBackColor = true;
            this.btnAddDevice.Click += new System.EventHandler(this.btnAddDevice_Click);
            // 
            // btnFromFile
            // 
            this.btnFromFile.Location = new System.Drawing.Point(384, 78);
            this.btnFromFile.Name = "btnFromFile";
            this.btnFromFile.Size = new System.Drawing.Size(95, 23);
            this.btnFromFile.TabIndex = 3;
            this.btnFromFile.Text = "Из файла";
            this.btnFromFile.UseVisualStyleBackColor = true;
            this.btnFromFile.Click += new System.EventHandler(this.btnFromFile_Click);
            // 
            // btnMainDelete
            // 
            this.btnMainDelete.Location = new System.Drawing.Point(384, 107);
            this.btnMainDelete.Name = "btnMainDelete";
            this.btnMainDelete.Size = new System.Drawing.Size(95, 23);
            this.btnMainDelete.TabIndex = 4;
            this.btnMainDelete.Text = "Удалить";
            this.btnMainDelete.UseVisualStyleBackColor = true;
            this.btnMainDelete.Click += new System.EventHandler(this.btnMainDelete_Click);
            // 
            // btnClearMain
            // 
            this.btnClearMain.Location = new System.Drawing.Point(384, 136);
            this.btnClearMain.Name = "btnClearMain";
            this.btnClearMain.Size = new System.Drawing.Size(95, 23);
            this.btnClearMain.TabIndex = 5;
            this.btnClearMain.Text = "Очистить";
            this.btnClearMain.UseVisualStyleBackColor = true;
            this.btnClearMain.Click += new System.EventHandler(this.btnClearMain_Click);
            // 
            // btnSaveList
            // 
            this.btnSaveList.Location = new System.Drawing.Point(384, 165);
            this.btnSaveList.Name = "btnSaveList";
            this.btnSaveList.Size = new System.Drawing.Size(95, 23);
            this.btnSaveList.TabIndex = 6;
            this.btnSaveList.Text = "Сохранить";
            this.btnSaveList.UseVisualStyleBackColor = true;
            this.btnSaveList.Click += new System.EventHandler(this.btnSaveList_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(384, 200);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Всего:";
            // 
            // txtDevCount
            // 
            this.txtDevCount.Location = new System.Drawing.Point(384, 218);
            this.txtDevCount.Name = "txtDevCount";
            this.txtDevCount.ReadOnly = true;
            this.txtDevCount.Size = new System.Drawing.Size(95, 20);
            this.txtDevCount.TabIndex = 8;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.TempView);
            this.groupBox4.Controls.Add(this.btnTempRead);
            this.groupBox4.Controls.Add(this.btnAddToMain);
            this.groupBox4.Controls.Add(this.btnTempDelete);
            this.groupBox4.Controls.Add(this.btnTempClear);
            this.groupBox4.Controls.Add(this.btnSaveTemp);
            this.groupBox4.Location = new System.Drawing.Point(497, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(485, 455);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.Text = "Услышанные приборы";
            // 
            // TType
            // 
            this.TType.Text = "Тип";
            this.TType.Width = 80;
            // 
            // TSerial
            // 
            this.TSerial.Text = "Номер";
            this.TSerial.Width = 90;
            // 
            // TVersion
            // 
            this.TVersion.Text = "Версия";
            this.TVersion.Width = 60;
            // 
            // TMField
            // 
            this.TMField.Text = "Производитель";
            this.TMField.Width = 90;
            // 
            // TRSSI
            // 
            this.TRSSI.Text = "Уровень";
            this.TRSSI.Width = 60;
            // 
            // TempView
            // 
            this.TempView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TType,
            this.TSerial,
            this.TVersion,
            this.TMField,
            this.TRSSI});
            this.TempView.FullRowSelect = true;
            this.TempView.GridLines = true;
            this.TempView.HideSelection = false;
            this.TempView.Location = new System.Drawing.Point(8, 20);
            this.TempView.Name = "TempView";
            this.TempView.Size = new System.Drawing.Size(370, 425);
            this.TempView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.TempView.TabIndex = 0;
            this.TempView.UseCompatibleStateImageBehavior = false;
            this.TempView.View = System.Windows.Forms.View.Details;
            this.TempView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TempView_ColumnClick);
            // 
            // btnTempRead
            // 
            this.btnTempRead.Location = new System.Drawing.Point(384, 20);
            this.btnTempRead.Name = "btnTempRead";
            this.btnTempRead.Size = new System.Drawing.Size(95, 23);
            this.btnTempRead.TabIndex = 1;
            this.btnTempRead.Text = "Читать";
            this.btnTempRead.UseVisualStyleBackColor = true;
            this.btnTempRead.Click += new System.EventHandler(this.btnTempRead_Click);
            // 
            // btnAddToMain
            // 
            this.btnAddToMain.Location = new System.Drawing.Point(384, 49);
            this.btnAddToMain.Name = "btnAddToMain";
            this.btnAddToMain.Size = new System.Drawing.Size(95, 23);
            this.btnAddToMain.TabIndex = 2;
            this.btnAddToMain.Text = "В основной";
            this.btnAddToMain.UseVisualStyleBackColor = true;
            this.btnAddToMain.Click += new System.EventHandler(this.btnAddToMain_Click);
            // 
            // btnTempDelete
            // 
            this.btnTempDelete.Location = new System.Drawing.Point(384, 78);
            this.btnTempDelete.Name = "btnTempDelete";
            this.btnTempDelete.Size = new System.Drawing.Size(95, 23);
            this.btnTempDelete.TabIndex = 3;
            this.btnTempDelete.Text = "Удалить";
            this.btnTempDelete.UseVisualStyleBackColor = true;
            this.btnTempDelete.Click += new System.EventHandler(this.btnTempDelete_Click);
            // 
            // btnTempClear
            // 
            this.btnTempClear.Location = new System.Drawing.Point(384, 107);
            this.btnTempClear.Name = "btnTempClear";
            this.btnTempClear.Size = new System.Drawing.Size(95, 23);
            this.btnTempClear.TabIndex = 4;
            this.btnTempClear.Text = "Очистить";
            this.btnTempClear.UseVisualStyleBackColor = true;
            this.btnTempClear.Click += new System.EventHandler(this.btnTempClear_Click);
            // 
            // btnSaveTemp
            // 
            this.btnSaveTemp.Location = new System.Drawing.Point(384, 136);
            this.btnSaveTemp.Name = "btnSaveTemp";
            this.btnSaveTemp.Size = new System.Drawing.Size(95, 23);
            this.btnSaveTemp.TabIndex = 5;
            this.btnSaveTemp.Text = "Сохранить";
            this.btnSaveTemp.UseVisualStyleBackColor = true;
            this.btnSaveTemp.Click += new System.EventHandler(this.btnSaveTemp_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label16);
            this.groupBox7.Controls.Add(this.DomainBox);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.RemotePortBox);
            this.groupBox7.Controls.Add(this.label9);
            this.groupBox7.Controls.Add(this.PinBox);
            this.groupBox7.Controls.Add(this.label55);
            this.groupBox7.Controls.Add(this.rbtSrvChron);
            this.groupBox7.Controls.Add(this.rbtSrvOther);
            this.groupBox7.Controls.Add(this.radioButton4);
            this.groupBox7.Controls.Add(this.btnGSMRead);
            this.groupBox7.Controls.Add(this.btnGSMWrite);
            this.groupBox7.Location = new System.Drawing.Point(6, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(330, 128);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.Text = "Основной сервер";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Адрес:";
            // 
            // DomainBox
            // 
            this.DomainBox.Location = new System.Drawing.Point(70, 19);
            this.DomainBox.Name = "DomainBox";
            this.DomainBox.Size = new System.Drawing.Size(250, 20);
            this.DomainBox.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Порт:";
            // 
            // RemotePortBox
            // 
            this.RemotePortBox.Location = new System.Drawing.Point(70, 45);
            this.RemotePortBox.Name = "RemotePortBox";
            this.RemotePortBox.Size = new System.Drawing.Size(60, 20);
            this.RemotePortBox.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(145, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = "PIN:";
            // 
            // PinBox
            // 
            this.PinBox.Location = new System.Drawing.Point(180, 45);
            this.PinBox.Name = "PinBox";
            this.PinBox.Size = new System.Drawing.Size(60, 20);
            this.PinBox.TabIndex = 5;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(10, 74);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(28, 13);
            this.label55.TabIndex = 6;
            this.label55.Text = "Тип:";
            // 
            // rbtSrvChron
            // 
            this.rbtSrvChron.AutoSize = true;
            this.rbtSrvChron.Location = new System.Drawing.Point(70, 72);
            this.rbtSrvChron.Name = "rbtSrvChron";
            this.rbtSrvChron.Size = new System.Drawing.Size(61, 17);
            this.rbtSrvChron.TabIndex = 7;
            this.rbtSrvChron.Text = "Хронос";
            this.rbtSrvChron.UseVisualStyleBackColor = true;
            // 
            // rbtSrvOther
            // 
            this.rbtSrvOther.AutoSize = true;
            this.rbtSrvOther.Checked = true;
            this.rbtSrvOther.Location = new System.Drawing.Point(150, 72);
            this.rbtSrvOther.Name = "rbtSrvOther";
            this.rbtSrvOther.Size = new System.Drawing.Size(61, 17);
            this.rbtSrvOther.TabIndex = 8;
            this.rbtSrvOther.TabStop = true;
            this.rbtSrvOther.Text = "Другой";
            this.rbtSrvOther.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(250, 72);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(22, 17);
            this.radioButton4.TabIndex = 9;
            this.radioButton4.Text = "";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.Visible = false;
            // 
            // btnGSMRead
            // 
            this.btnGSMRead.Location = new System.Drawing.Point(70, 97);
            this.btnGSMRead.Name = "btnGSMRead";
            this.btnGSMRead.Size = new System.Drawing.Size(85, 23);
            this.btnGSMRead.TabIndex = 10;
            this.btnGSMRead.Text = "Читать";
            this.btnGSMRead.UseVisualStyleBackColor = true;
            this.btnGSMRead.Click += new System.EventHandler(this.btnGSMRead_Click);
            // 
            // btnGSMWrite
            // 
            this.btnGSMWrite.Location = new System.Drawing.Point(160, 97);
            this.btnGSMWrite.Name = "btnGSMWrite";
            this.btnGSMWrite.Size = new System.Drawing.Size(85, 23);
            this.btnGSMWrite.TabIndex = 11;
            this.btnGSMWrite.Text = "Записать";
            this.btnGSMWrite.UseVisualStyleBackColor = true;
            this.btnGSMWrite.Click += new System.EventHandler(this.btnGSMWrite_Click);
            // 
            // grpBoxAdditionalServer
            // 
            this.grpBoxAdditionalServer.Controls.Add(this.label15);
            this.grpBoxAdditionalServer.Controls.Add(this.DomainAddBox);
            this.grpBoxAdditionalServer.Controls.Add(this.label56);
            this.grpBoxAdditionalServer.Controls.Add(this.RemoteAddPortBox);
            this.grpBoxAdditionalServer.Controls.Add(this.chkUseAdditionalSrv);
            this.grpBoxAdditionalServer.Controls.Add(this.label57);
            this.grpBoxAdditionalServer.Controls.Add(this.rbtAddSrvChron);
            this.grpBoxAdditionalServer.Controls.Add(this.rbtAddSrvOther);
            this.grpBoxAdditionalServer.Controls.Add(this.btnGSMAddRead);
            this.grpBoxAdditionalServer.Controls.Add(this.btnGSMAddWrite);
            this.grpBoxAdditionalServer.Location = new System.Drawing.Point(6, 138);
            this.grpBoxAdditionalServer.Name = "grpBoxAdditionalServer";
            this.grpBoxAdditionalServer.Size = new System.Drawing.Size(330, 128);
            this.grpBoxAdditionalServer.TabIndex = 1;
            this.grpBoxAdditionalServer.Text = "Дополнительный сервер";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Адрес:";
            // 
            // DomainAddBox
            // 
            this.DomainAddBox.Location = new System.Drawing.Point(70, 19);
            this.DomainAddBox.Name = "DomainAddBox";
            this.DomainAddBox.Size = new System.Drawing.Size(250, 20);
            this.DomainAddBox.TabIndex = 1;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(10, 48);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(35, 13);
            this.label56.TabIndex = 2;
            this.label56.Text = "Порт:";
            // 
            // RemoteAddPortBox
            // 
            this.RemoteAddPortBox.Location = new System.Drawing.Point(70, 45);
            this.RemoteAddPortBox.Name = "RemoteAddPortBox";
            this.RemoteAddPortBox.Size = new System.Drawing.Size(60, 20);
            this.RemoteAddPortBox.TabIndex = 3;
            // 
            // chkUseAdditionalSrv
            // 
            this.chkUseAdditionalSrv.AutoSize = true;
            this.chkUseAdditionalSrv.Location = new System.Drawing.Point(145, 47);
            this.chkUseAdditionalSrv.Name = "chkUseAdditionalSrv";
            this.chkUseAdditionalSrv.Size = new System.Drawing.Size(100, 17);
            this.chkUseAdditionalSrv.TabIndex = 4;
            this.chkUseAdditionalSrv.Text = "Использовать";
            this.chkUseAdditionalSrv.UseVisualStyleBackColor = true;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(10, 74);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(28, 13);
            this.label57.TabIndex = 5;
            this.label57.Text = "Тип:";
            // 
            // rbtAddSrvChron
            // 
            this.rbtAddSrvChron.AutoSize = true;
            this.rbtAddSrvChron.Location = new System.Drawing.Point(70, 72);
            this.rbtAddSrvChron.Name = "rbtAddSrvChron";
            this.rbtAddSrvChron.Size = new System.Drawing.Size(61, 17);
            this.rbtAddSrvChron.TabIndex = 6;
            this.rbtAddSrvChron.Text = "Хронос";
            this.rbtAddSrvChron.UseVisualStyleBackColor = true;
            // 
            // rbtAddSrvOther
            // 
            this.rbtAddSrvOther.AutoSize = true;
            this.rbtAddSrvOther.Checked = true;
            this.rbtAddSrvOther.Location = new System.Drawing.Point(150, 72);
            this.rbtAddSrvOther.Name = "rbtAddSrvOther";
            this.rbtAddSrvOther.Size = new System.Drawing.Size(61, 17);
            this.rbtAddSrvOther.TabIndex = 7;
            this.rbtAddSrvOther.TabStop = true;
            this.rbtAddSrvOther.Text = "Другой";
            this.rbtAddSrvOther.UseVisualStyleBackColor = true;
            // 
            // btnGSMAddRead
            // 
            this.btnGSMAddRead.Location = new System.Drawing.Point(70, 97);
            this.btnGSMAddRead.Name = "btnGSMAddRead";
            this.btnGSMAddRead.Size = new System.Drawing.Size(85, 23);
            this.btnGSMAddRead.TabIndex = 8;
            this.btnGSMAddRead.Text = "Читать";
            this.btnGSMAddRead.UseVisualStyleBackColor = true;
            this.btnGSMAddRead.Click += new System.EventHandler(this.btnGSMAddRead_Click);
            // 
            // btnGSMAddWrite
            // 
            this.btnGSMAddWrite.Location = new System.Drawing.Point(160, 97);
            this.btnGSMAddWrite.Name = "btnGSMAddWrite";
            this.btnGSMAddWrite.Size = new System.Drawing.Size(85, 23);
            this.btnGSMAddWrite.TabIndex = 9;
            this.btnGSMAddWrite.Text = "Записать";
            this.btnGSMAddWrite.UseVisualStyleBackColor = true;
            this.btnGSMAddWrite.Click += new System.EventHandler(this.btnGSMAddWrite_Click);
            // 
            // groupBox34
            // 
            this.groupBox34.Controls.Add(this.label7);
            this.groupBox34.Controls.Add(this.apn_name);
            this.groupBox34.Controls.Add(this.label38);
            this.groupBox34.Controls.Add(this.apn_login);
            this.groupBox34.Controls.Add(this.label41);
            this.groupBox34.Controls.Add(this.apn_pass);
            this.groupBox34.Controls.Add(this.btnApnRead);
            this.groupBox34.Controls.Add(this.btnApnWrite);
            this.groupBox34.Location = new System.Drawing.Point(6, 270);
            this.groupBox34.Name = "groupBox34";
            this.groupBox34.Size = new System.Drawing.Size(330, 128);
            this.groupBox34.TabIndex = 2;
            this.groupBox34.Text = "Точка доступа (APN)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Имя:";
            // 
            // apn_name
            // 
            this.apn_name.Location = new System.Drawing.Point(70, 19);
            this.apn_name.Name = "apn_name";
            this.apn_name.Size = new System.Drawing.Size(250, 20);
            this.apn_name.TabIndex = 1;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(10, 48);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 13);
            this.label38.TabIndex = 2;
            this.label38.Text = "Логин:";
            // 
            // apn_login
            // 
            this.apn_login.Location = new System.Drawing.Point(70, 45);
            this.apn_login.Name = "apn_login";
            this.apn_login.Size = new System.Drawing.Size(150, 20);
            this.apn_login.TabIndex = 3;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(10, 74);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(47, 13);
            this.label41.TabIndex = 4;
            this.label41.Text = "Пароль:";
            // 
            // apn_pass
            // 
            this.apn_pass.Location = new System.Drawing.Point(70, 71);
            this.apn_pass.Name = "apn_pass";
            this.apn_pass.Size = new System.Drawing.Size(150, 20);
            this.apn_pass.TabIndex = 5;
            // 
            // btnApnRead
            // 
            this.btnApnRead.Location = new System.Drawing.Point(70, 97);
            this.btnApnRead.Name = "btnApnRead";
            this.btnApnRead.Size = new System.Drawing.Size(85, 23);
            this.btnApnRead.TabIndex = 6;
            this.btnApnRead.Text = "Читать";
            this.btnApnRead.UseVisualStyleBackColor = true;
            this.btnApnRead.Click += new System.EventHandler(this.btnApnRead_Click);
            // 
            // btnApnWrite
            // 
            this.btnApnWrite.Location = new System.Drawing.Point(160, 97);
            this.btnApnWrite.Name = "btnApnWrite";
            this.btnApnWrite.Size = new System.Drawing.Size(85, 23);
            this.btnApnWrite.TabIndex = 7;
            this.btnApnWrite.Text = "Записать";
            this.btnApnWrite.UseVisualStyleBackColor = true;
            this.btnApnWrite.Click += new System.EventHandler(this.btnApnWrite_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label10);
            this.groupBox8.Controls.Add(this.POSTBox);
            this.groupBox8.Controls.Add(this.FreqBox);
            this.groupBox8.Controls.Add(this.btnPostRead);
            this.groupBox8.Controls.Add(this.btnPostWrite);
            this.groupBox8.Location = new System.Drawing.Point(342, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(250, 100);
            this.groupBox8.TabIndex = 3;
            this.groupBox8.Text = "Отправка данных на сервер";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Минута:";
            // 
            // POSTBox
            // 
            this.POSTBox.Location = new System.Drawing.Point(100, 19);
            this.POSTBox.Name = "POSTBox";
            this.POSTBox.Size = new System.Drawing.Size(50, 20);
            this.POSTBox.TabIndex = 1;
            this.LinkOffset.SetToolTip(this.POSTBox, "Минута часа, в которую концентратор отправляет данные (0-59)");
            // 
            // FreqBox
            // 
            this.FreqBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.FreqBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FreqBox.FormattingEnabled = true;
            this.FreqBox.Items.AddRange(new object[] {
            "Раз в сутки",
            "Два раза в сутки",
            "Четыре раза в сутки",
            "Каждый час"});
            this.FreqBox.Location = new System.Drawing.Point(10, 45);
            this.FreqBox.Name = "FreqBox";
            this.FreqBox.SelectedIndex = 0;
            this.FreqBox.Size = new System.Drawing.Size(230, 21);
            this.FreqBox.TabIndex = 2;
            this.FreqBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbxDesign_DrawItem);
            // 
            // btnPostRead
            // 
            this.btnPostRead.Location = new System.Drawing.Point(10, 71);
            this.btnPostRead.Name = "btnPostRead";
            this.btnPostRead.Size = new System.Drawing.Size(85, 23);
            this.btnPostRead.TabIndex = 3;
            this.btnPostRead.Text = "Читать";
            this.btnPostRead.UseVisualStyleBackColor = true;
            this.btnPostRead.Click += new System.EventHandler(this.btnPostRead_Click);
            // 
            // btnPostWrite
            // 
            this.btnPostWrite.Location = new System.Drawing.Point(100, 71);
            this.btnPostWrite.Name = "btnPostWrite";
            this.btnPostWrite.Size = new System.Drawing.Size(85, 23);
            this.btnPostWrite.TabIndex = 4;
            this.btnPostWrite.Text = "Записать";
            this.btnPostWrite.UseVisualStyleBackColor = true;
            this.btnPostWrite.Click += new System.EventHandler(this.btnPostWrite_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.PeriodBox);
            this.groupBox6.Controls.Add(this.chbEvenHour);
            this.groupBox6.Controls.Add(this.btnPeriodRead);
            this.groupBox6.Controls.Add(this.btnPeriodWrite);
            this.groupBox6.Location = new System.Drawing.Point(342, 110);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(250, 80);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.Text = "Период опроса приборов";
            // 
            // PeriodBox
            // 
            this.PeriodBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.PeriodBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PeriodBox.FormattingEnabled = true;
            this.PeriodBox.Items.AddRange(new object[] {
            "15 мин",
            "30 мин",
            "1 час",
            "2 часа",
            "3 часа",
            "4 часа",
            "6 часов",
            "8 часов",
            "12 часов",
            "24 часа"});
            this.PeriodBox.Location = new System.Drawing.Point(10, 20);
            this.PeriodBox.Name = "PeriodBox";
            this.PeriodBox.SelectedIndex = 2;
            this.PeriodBox.Size = new System.Drawing.Size(110, 21);
            this.PeriodBox.TabIndex = 0;
            this.PeriodBox.SelectedIndexChanged += new System.EventHandler(this.PeriodBox_SelectedIndexChanged);
            this.PeriodBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbxDesign_DrawItem);
            this.LinkPeriod.SetToolTip(this.PeriodBox, "Период опроса приборов");
            // 
            // chbEvenHour
            // 
            this.chbEvenHour.AutoSize = true;
            this.chbEvenHour.Location = new System.Drawing.Point(130, 22);
            this.chbEvenHour.Name = "chbEvenHour";
            this.chbEvenHour.Size = new System.Drawing.Size(106, 17);
            this.chbEvenHour.TabIndex = 1;
            this.chbEvenHour.Text = "В чётные часы";
            this.chbEvenHour.UseVisualStyleBackColor = true;
            // 
            // btnPeriodRead
            // 
            this.btnPeriodRead.Location = new System.Drawing.Point(10, 49);
            this.btnPeriodRead.Name = "btnPeriodRead";
            this.btnPeriodRead.Size = new System.Drawing.Size(85, 23);
            this.btnPeriodRead.TabIndex = 2;
            this.btnPeriodRead.Text = "Читать";
            this.btnPeriodRead.UseVisualStyleBackColor = true;
            this.btnPeriodRead.Click += new System.EventHandler(this.btnPeriodRead_Click);
            // 
            // btnPeriodWrite
            // 
            this.btnPeriodWrite.Location = new System.Drawing.Point(100, 49);
            this.btnPeriodWrite.Name = "btnPeriodWrite";
            this.btnPeriodWrite.Size = new System.Drawing.Size(85, 23);
            this.btnPeriodWrite.TabIndex = 3;
            this.btnPeriodWrite.Text = "Записать";
            this.btnPeriodWrite.UseVisualStyleBackColor = true;
            this.btnPeriodWrite.Click += new System.EventHandler(this.btnPeriodWrite_Click);
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.radioButton1);
            this.groupBox22.Controls.Add(this.rbtGSM);
            this.groupBox22.Controls.Add(this.rbtEth);
            this.groupBox22.Controls.Add(this.radioButton3);
            this.groupBox22.Controls.Add(this.btnReadGSM);
            this.groupBox22.Controls.Add(this.btnWriteGSM);
            this.groupBox22.Controls.Add(this.btnTestConnection);
            this.groupBox22.Location = new System.Drawing.Point(342, 194);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(250, 105);
            this.groupBox22.TabIndex = 5;
            this.groupBox22.Text = "Канал связи с сервером";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(10, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(41, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Нет";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // rbtGSM
            // 
            this.rbtGSM.AutoSize = true;
            this.rbtGSM.Location = new System.Drawing.Point(70, 20);
            this.rbtGSM.Name = "rbtGSM";
            this.rbtGSM.Size = new System.Drawing.Size(41, 17);
            this.rbtGSM.TabIndex = 1;
            this.rbtGSM.Text = "GSM";
            this.rbtGSM.UseVisualStyleBackColor = true;
            // 
            // rbtEth
            // 
            this.rbtEth.AutoSize = true;
            this.rbtEth.Location = new System.Drawing.Point(135, 20);
            this.rbtEth.Name = "rbtEth";
            this.rbtEth.Size = new System.Drawing.Size(74, 17);
            this.rbtEth.TabIndex = 2;
            this.rbtEth.Text = "Ethernet";
            this.rbtEth.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(225, 20);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(22, 17);
            this.radioButton3.TabIndex = 3;
            this.radioButton3.Text = "";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Visible = false;
            // 
            // btnReadGSM
            // 
            this.btnReadGSM.Location = new System.Drawing.Point(10, 45);
            this.btnReadGSM.Name = "btnReadGSM";
            this.btnReadGSM.Size = new System.Drawing.Size(85, 23);
            this.btnReadGSM.TabIndex = 4;
            this.btnReadGSM.Text = "Читать";
            this.btnReadGSM.UseVisualStyleBackColor = true;
            this.btnReadGSM.Click += new System.EventHandler(this.btnReadGSM_Click);
            // 
            // btnWriteGSM
            // 
            this.btnWriteGSM.Location = new System.Drawing.Point(100, 45);
            this.btnWriteGSM.Name = "btnWriteGSM";
            this.btnWriteGSM.Size = new System.Drawing.Size(85, 23);
            this.btnWriteGSM.TabIndex = 5;
            this.btnWriteGSM.Text = "Записать";
            this.btnWriteGSM.UseVisualStyleBackColor = true;
            this.btnWriteGSM.Click += new System.EventHandler(this.btnWriteGSM_Click);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(10, 74);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(175, 23);
            this.btnTestConnection.TabIndex = 6;
            this.btnTestConnection.Text = "Проверить связь";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // groupBox33
            // 
            this.groupBox33.Controls.Add(this.NetModeBox);
            this.groupBox33.Controls.Add(this.btnNetModeRead);
            this.groupBox33.Controls.Add(this.btnNetModeWrite);
            this.groupBox33.Location = new System.Drawing.Point(342, 303);
            this.groupBox33.Name = "groupBox33";
            this.groupBox33.Size = new System.Drawing.Size(250, 78);
            this.groupBox33.TabIndex = 6;
            this.groupBox33.Text = "Режим сети GSM";
            // 
            // NetModeBox
            // 
            this.NetModeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NetModeBox.FormattingEnabled = true;
            this.NetModeBox.Items.AddRange(new object[] {
            "Авто",
            "Только 2G",
            "Только 3G"});
            this.NetModeBox.Location = new System.Drawing.Point(10, 20);
            this.NetModeBox.Name = "NetModeBox";
            this.NetModeBox.SelectedIndex = 0;
            this.NetModeBox.Size = new System.Drawing.Size(175, 21);
            this.NetModeBox.TabIndex = 0;
            // 
            // btnNetModeRead
            // 
            this.btnNetModeRead.Location = new System.Drawing.Point(10, 48);
            this.btnNetModeRead.Name = "btnNetModeRead";
            this.btnNetModeRead.Size = new System.Drawing.Size(85, 23);
            this.btnNetModeRead.TabIndex = 1;
            this.btnNetModeRead.Text = "Читать";
            this.btnNetModeRead.UseVisualStyleBackColor = true;
            this.btnNetModeRead.Click += new System.EventHandler(this.btnNetModeRead_Click);
            // 
            // btnNetModeWrite
            // 
            this.btnNetModeWrite.Location = new System.Drawing.Point(100, 48);
            this.btnNetModeWrite.Name = "btnNetModeWrite";
            this.btnNetModeWrite.Size = new System.Drawing.Size(85, 23);
            this.btnNetModeWrite.TabIndex = 2;
            this.btnNetModeWrite.Text = "Записать";
            this.btnNetModeWrite.UseVisualStyleBackColor = true;
            this.btnNetModeWrite.Click += new System.EventHandler(this.btnNetModeWrite_Click);
            // 
            // groupBox39
            // 
            this.groupBox39.Controls.Add(this.label3);
            this.groupBox39.Controls.Add(this.RemotIpTextBox);
            this.groupBox39.Controls.Add(this.label5);
            this.groupBox39.Controls.Add(this.RemoteCtrlPortBox);
            this.groupBox39.Controls.Add(this.PortBox);
            this.groupBox39.Controls.Add(this.btnRemoteRead);
            this.groupBox39.Controls.Add(this.btnRemoteWrite);
            this.groupBox39.Location = new System.Drawing.Point(342, 385);
            this.groupBox39.Name = "groupBox39";
            this.groupBox39.Size = new System.Drawing.Size(250, 76);
            this.groupBox39.TabIndex = 7;
            this.groupBox39.Text = "Удалённое управление";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "IP:";
            // 
            // RemotIpTextBox
            // 
            this.RemotIpTextBox.Location = new System.Drawing.Point(30, 19);
            this.RemotIpTextBox.Name = "RemotIpTextBox";
            this.RemotIpTextBox.Size = new System.Drawing.Size(115, 20);
            this.RemotIpTextBox.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(150, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Порт:";
            // 
            // RemoteCtrlPortBox
            // 
            this.RemoteCtrlPortBox.Location = new System.Drawing.Point(190, 19);
            this.RemoteCtrlPortBox.Name = "RemoteCtrlPortBox";
            this.RemoteCtrlPortBox.Size = new System.Drawing.Size(50, 20);
            this.RemoteCtrlPortBox.TabIndex = 3;
            this.RemoteCtrlPortBox.Text = "0";
            this.RemoteCtrlPortBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // PortBox
            // 
            this.PortBox.Location = new System.Drawing.Point(190, 45);
            this.PortBox.Name = "PortBox";
            this.PortBox.Size = new System.Drawing.Size(50, 20);
            this.PortBox.TabIndex = 4;
            this.PortBox.Visible = false;
            // 
            // btnRemoteRead
            // 
            this.btnRemoteRead.Location = new System.Drawing.Point(10, 46);
            this.btnRemoteRead.Name = "btnRemoteRead";
            this.btnRemoteRead.Size = new System.Drawing.Size(85, 23);
            this.btnRemoteRead.TabIndex = 5;
            this.btnRemoteRead.Text = "Читать";
            this.btnRemoteRead.UseVisualStyleBackColor = true;
            this.btnRemoteRead.Click += new System.EventHandler(this.btnRemoteRead_Click);
            // 
            // btnRemoteWrite
            // 
            this.btnRemoteWrite.Location = new System.Drawing.Point(100, 46);
            this.btnRemoteWrite.Name = "btnRemoteWrite";
            this.btnRemoteWrite.Size = new System.Drawing.Size(85, 23);
            this.btnRemoteWrite.TabIndex = 6;
            this.btnRemoteWrite.Text = "Записать";
            this.btnRemoteWrite.UseVisualStyleBackColor = true;
            this.btnRemoteWrite.Click += new System.EventHandler(this.btnRemoteWrite_Click);
            // 
            // groupEth
            // 
            this.groupEth.Controls.Add(this.panel2);
            this.groupEth.Controls.Add(this.groupBox19);
            this.groupEth.Controls.Add(this.panel3);
            this.groupEth.Controls.Add(this.panel4);
            this.groupEth.Controls.Add(this.btnReadEth);
            this.groupEth.Controls.Add(this.btnWriteEth);
            this.groupEth.Controls.Add(this.btnReadMyIp);
            this.groupEth.Controls.Add(this.lblMyIp);
            this.groupEth.Controls.Add(this.lblMyMask);
            this.groupEth.Controls.Add(this.lblMyGetway);
            this.groupEth.Controls.Add(this.lblMyDns);
            this.groupEth.Controls.Add(this.lblMyServer);
            this.groupEth.Controls.Add(this.lblMyMac);
            this.groupEth.Location = new System.Drawing.Point(598, 6);
            this.groupEth.Name = "groupEth";
            this.groupEth.Size = new System.Drawing.Size(386, 455);
            this.groupEth.TabIndex = 8;
            this.groupEth.Text = "Ethernet";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtIPAuto);
            this.panel2.Controls.Add(this.rbtIPAddress);
            this.panel2.Location = new System.Drawing.Point(8, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(370, 48);
            this.panel2.TabIndex = 0;
            // 
            // rbtIPAuto
            // 
            this.rbtIPAuto.AutoSize = true;
            this.rbtIPAuto.Location = new System.Drawing.Point(3, 3);
            this.rbtIPAuto.Name = "rbtIPAuto";
            this.rbtIPAuto.Size = new System.Drawing.Size(223, 17);
            this.rbtIPAuto.TabIndex = 0;
            this.rbtIPAuto.Text = "Получать IP-адрес автоматически";
            this.rbtIPAuto.UseVisualStyleBackColor = true;
            this.rbtIPAuto.CheckedChanged += new System.EventHandler(this.rbtIPAuto_CheckedChanged);
            // 
            // rbtIPAddress
            // 
            this.rbtIPAddress.AutoSize = true;
            this.rbtIPAddress.Checked = true;
            this.rbtIPAddress.Location = new System.Drawing.Point(3, 26);
            this.rbtIPAddress.Name = "rbtIPAddress";
            this.rbtIPAddress.Size = new System.Drawing.Size(165, 17);
            this.rbtIPAddress.TabIndex = 1;
            this.rbtIPAddress.TabStop = true;
            this.rbtIPAddress.Text = "Использовать IP-адрес:";
            this.rbtIPAddress.UseVisualStyleBackColor = true;
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.lblIpAddress);
            this.groupBox19.Controls.Add(this.IpAddressBox);
            this.groupBox19.Controls.Add(this.lblIpMask);
            this.groupBox19.Controls.Add(this.IpMaskBox);
            this.groupBox19.Controls.Add(this.lblIpGateway);
            this.groupBox19.Controls.Add(this.IpGatewayBox);
            this.groupBox19.Location = new System.Drawing.Point(8, 68);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(370, 100);
            this.groupBox19.TabIndex = 1;
            this.groupBox19.Text = "Адреса концентратора";
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Location = new System.Drawing.Point(10, 22);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(59, 13);
            this.lblIpAddress.TabIndex = 0;
            this.lblIpAddress.Text = "IP-адрес:";
            // 
            // IpAddressBox
            // 
            this.IpAddressBox.Location = new System.Drawing.Point(110, 19);
            this.IpAddressBox.Name = "IpAddressBox";
            this.IpAddressBox.Size = new System.Drawing.Size(130, 20);
            this.IpAddressBox.TabIndex = 1;
            // 
            // lblIpMask
            // 
            this.lblIpMask.AutoSize = true;
            this.lblIpMask.Location = new System.Drawing.Point(10, 48);
            this.lblIpMask.Name = "lblIpMask";
            this.lblIpMask.Size = new System.Drawing.Size(41, 13);
            this.lblIpMask.TabIndex = 2;
            this.lblIpMask.Text = "Маска:";
            // 
            // IpMaskBox
            // 
            this.IpMaskBox.Location = new System.Drawing.Point(110, 45);
            this.IpMaskBox.Name = "IpMaskBox";
            this.IpMaskBox.Size = new System.Drawing.Size(130, 20);
            this.IpMaskBox.TabIndex = 3;
            // 
            // lblIpGateway
            // 
            this.lblIpGateway.AutoSize = true;
            this.lblIpGateway.Location = new System.Drawing.Point(10, 74);
            this.lblIpGateway.Name = "lblIpGateway";
            this.lblIpGateway.Size = new System.Drawing.Size(35, 13);
            this.lblIpGateway.TabIndex = 4;
            this.lblIpGateway.Text = "Шлюз:";
            // 
            // IpGatewayBox
            // 
            this.IpGatewayBox.Location = new System.Drawing.Point(110, 71);
            this.IpGatewayBox.Name = "IpGatewayBox";
            this.IpGatewayBox.Size = new System.Drawing.Size(130, 20);
            this.IpGatewayBox.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtDNSIP);
            this.panel3.Controls.Add(this.rbtHandIP);
            this.panel3.Controls.Add(this.ipTextBox1);
            this.panel3.Location = new System.Drawing.Point(8, 172);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(370, 48);
            this.panel3.TabIndex = 2;
            // 
            // rbtDNSIP
            // 
            this.rbtDNSIP.AutoSize = true;
            this.rbtDNSIP.Location = new System.Drawing.Point(3, 3);
            this.rbtDNSIP.Name = "rbtDNSIP";
            this.rbtDNSIP.Size = new System.Drawing.Size(197, 17);
            this.rbtDNSIP.TabIndex = 0;
            this.rbtDNSIP.Text = "Сервер по имени (через DNS)";
            this.rbtDNSIP.UseVisualStyleBackColor = true;
            // 
            // rbtHandIP
            // 
            this.rbtHandIP.AutoSize = true;
            this.rbtHandIP.Checked = true;
            this.rbtHandIP.Location = new System.Drawing.Point(3, 26);
            this.rbtHandIP.Name = "rbtHandIP";
            this.rbtHandIP.Size = new System.Drawing.Size(132, 17);
            this.rbtHandIP.TabIndex = 1;
            this.rbtHandIP.TabStop = true;
            this.rbtHandIP.Text = "IP-адрес сервера:";
            this.rbtHandIP.UseVisualStyleBackColor = true;
            this.rbtHandIP.CheckedChanged += new System.EventHandler(this.rbtHandIP_CheckedChanged);
            // 
            // ipTextBox1
            // 
            this.ipTextBox1.Location = new System.Drawing.Point(150, 25);
            this.ipTextBox1.Name = "ipTextBox1";
            this.ipTextBox1.Size = new System.Drawing.Size(130, 20);
            this.ipTextBox1.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbtAutoDNS);
            this.panel4.Controls.Add(this.rbtHandDNS);
            this.panel4.Controls.Add(this.groupBoxDNS);
            this.panel4.Enabled = false;
            this.panel4.Location = new System.Drawing.Point(8, 224);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(370, 56);
            this.panel4.TabIndex = 3;
            // 
            // rbtAutoDNS
            // 
            this.rbtAutoDNS.AutoSize = true;
            this.rbtAutoDNS.Checked = true;
            this.rbtAutoDNS.Location = new System.Drawing.Point(3, 5);
            this.rbtAutoDNS.Name = "rbtAutoDNS";
            this.rbtAutoDNS.Size = new System.Drawing.Size(132, 17);
            this.rbtAutoDNS.TabIndex = 0;
            this.rbtAutoDNS.TabStop = true;
            this.rbtAutoDNS.Text = "DNS автоматически";
            this.rbtAutoDNS.UseVisualStyleBackColor = true;
            this.rbtAutoDNS.CheckedChanged += new System.EventHandler(this.rbtAutoDNS_CheckedChanged);
            // 
            // rbtHandDNS
            // 
            this.rbtHandDNS.AutoSize = true;
            this.rbtHandDNS.Location = new System.Drawing.Point(3, 30);
            this.rbtHandDNS.Name = "rbtHandDNS";
            this.rbtHandDNS.Size = new System.Drawing.Size(93, 17);
            this.rbtHandDNS.TabIndex = 1;
            this.rbtHandDNS.Text = "DNS вручную";
            this.rbtHandDNS.UseVisualStyleBackColor = true;
            this.rbtHandDNS.CheckedChanged += new System.EventHandler(this.rbtHandDNS_CheckedChanged);
            // 
            // groupBoxDNS
            // 
            this.groupBoxDNS.Controls.Add(this.PreferredBox);
            this.groupBoxDNS.Location = new System.Drawing.Point(150, 0);
            this.groupBoxDNS.Name = "groupBoxDNS";
            this.groupBoxDNS.Size = new System.Drawing.Size(215, 50);
            this.groupBoxDNS.TabIndex = 2;
            this.groupBoxDNS.Text = "Предпочитаемый DNS";
            // 
            // PreferredBox
            // 
            this.PreferredBox.Location = new System.Drawing.Point(10, 20);
            this.PreferredBox.Name = "PreferredBox";
            this.PreferredBox.Size = new System.Drawing.Size(130, 20);
            this.PreferredBox.TabIndex = 0;
            // 
            // btnReadEth
            // 
            this.btnReadEth.Location = new System.Drawing.Point(8, 288);
            this.btnReadEth.Name = "btnReadEth";
            this.btnReadEth.Size = new System.Drawing.Size(85, 23);
            this.btnReadEth.TabIndex = 4;
            this.btnReadEth.Text = "Читать";
            this.btnReadEth.UseVisualStyleBackColor = true;
            this.btnReadEth.Click += new System.EventHandler(this.btnReadEth_Click);
            // 
            // btnWriteEth
            // 
            this.btnWriteEth.Location = new System.Drawing.Point(98, 288);
            this.btnWriteEth.Name = "btnWriteEth";
            this.btnWriteEth.Size = new System.Drawing.Size(85, 23);
            this.btnWriteEth.TabIndex = 5;
            this.btnWriteEth.Text = "Записать";
            this.btnWriteEth.UseVisualStyleBackColor = true;
            this.btnWriteEth.Click += new System.EventHandler(this.btnWriteEth_Click);
            // 
            // btnReadMyIp
            // 
            this.btnReadMyIp.Location = new System.Drawing.Point(8, 322);
            this.btnReadMyIp.Name = "btnReadMyIp";
            this.btnReadMyIp.Size = new System.Drawing.Size(175, 23);
            this.btnReadMyIp.TabIndex = 6;
            this.btnReadMyIp.Text = "Текущие адреса";
            this.btnReadMyIp.UseVisualStyleBackColor = true;
            this.btnReadMyIp.Click += new System.EventHandler(this.btnReadMyIp_Click);
            // 
            // lblMyIp
            // 
            this.lblMyIp.AutoSize = true;
            this.lblMyIp.Location = new System.Drawing.Point(8, 354);
            this.lblMyIp.Name = "lblMyIp";
            this.lblMyIp.Size = new System.Drawing.Size(35, 13);
            this.lblMyIp.TabIndex = 7;
            this.lblMyIp.Text = "IP: -";
            // 
            // lblMyMask
            // 
            this.lblMyMask.AutoSize = true;
            this.lblMyMask.Location = new System.Drawing.Point(190, 354);
            this.lblMyMask.Name = "lblMyMask";
            this.lblMyMask.Size = new System.Drawing.Size(53, 13);
            this.lblMyMask.TabIndex = 8;
            this.lblMyMask.Text = "Маска: -";
            // 
            // lblMyGetway
            // 
            this.lblMyGetway.AutoSize = true;
            this.lblMyGetway.Location = new System.Drawing.Point(8, 376);
            this.lblMyGetway.Name = "lblMyGetway";
            this.lblMyGetway.Size = new System.Drawing.Size(47, 13);
            this.lblMyGetway.TabIndex = 9;
            this.lblMyGetway.Text = "Шлюз: -";
            // 
            // lblMyDns
            // 
            this.lblMyDns.AutoSize = true;
            this.lblMyDns.Location = new System.Drawing.Point(190, 376);
            this.lblMyDns.Name = "lblMyDns";
            this.lblMyDns.Size = new System.Drawing.Size(41, 13);
            this.lblMyDns.TabIndex = 10;
            this.lblMyDns.Text = "DNS: -";
            // 
            // lblMyServer
            // 
            this.lblMyServer.AutoSize = true;
            this.lblMyServer.Location = new System.Drawing.Point(8, 398);
            this.lblMyServer.Name = "lblMyServer";
            this.lblMyServer.Size = new System.Drawing.Size(59, 13);
            this.lblMyServer.TabIndex = 11;
            this.lblMyServer.Text = "Сервер: -";
            // 
            // lblMyMac
            // 
            this.lblMyMac.AutoSize = true;
            this.lblMyMac.Location = new System.Drawing.Point(190, 398);
            this.lblMyMac.Name = "lblMyMac";
            this.lblMyMac.Size = new System.Drawing.Size(41, 13);
            this.lblMyMac.TabIndex = 12;
            this.lblMyMac.Text = "MAC: -";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.rbtReceive);
            this.groupBox16.Controls.Add(this.rbtListen);
            this.groupBox16.Controls.Add(this.btnReadMode);
            this.groupBox16.Controls.Add(this.btnWriteMode);
            this.groupBox16.Location = new System.Drawing.Point(6, 6);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(240, 80);
            this.groupBox16.TabIndex = 0;
            this.groupBox16.Text = "Режим";
            // 
            // rbtReceive
            // 
            this.rbtReceive.AutoSize = true;
            this.rbtReceive.Checked = true;
            this.rbtReceive.Location = new System.Drawing.Point(10, 20);
            this.rbtReceive.Name = "rbtReceive";
            this.rbtReceive.Size = new System.Drawing.Size(54, 17);
            this.rbtReceive.TabIndex = 0;
            this.rbtReceive.TabStop = true;
            this.rbtReceive.Text = "Приём";
            this.rbtReceive.UseVisualStyleBackColor = true;
            // 
            // rbtListen
            // 
            this.rbtListen.AutoSize = true;
            this.rbtListen.Location = new System.Drawing.Point(100, 20);
            this.rbtListen.Name = "rbtListen";
            this.rbtListen.Size = new System.Drawing.Size(106, 17);
            this.rbtListen.TabIndex = 1;
            this.rbtListen.Text = "Прослушивание";
            this.rbtListen.UseVisualStyleBackColor = true;
            // 
            // btnReadMode
            // 
            this.btnReadMode.Location = new System.Drawing.Point(10, 46);
            this.btnReadMode.Name = "btnReadMode";
            this.btnReadMode.Size = new System.Drawing.Size(85, 23);
            this.btnReadMode.TabIndex = 2;
            this.btnReadMode.Text = "Читать";
            this.btnReadMode.UseVisualStyleBackColor = true;
            this.btnReadMode.Click += new System.EventHandler(this.btnReadMode_Click);
            // 
            // btnWriteMode
            // 
            this.btnWriteMode.Location = new System.Drawing.Point(100, 46);
            this.btnWriteMode.Name = "btnWriteMode";
            this.btnWriteMode.Size = new System.Drawing.Size(85, 23);
            this.btnWriteMode.TabIndex = 3;
            this.btnWriteMode.Text = "Записать";
            this.btnWriteMode.UseVisualStyleBackColor = true;
            this.btnWriteMode.Click += new System.EventHandler(this.btnWriteMode_Click);
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.chkReceptAll);
            this.groupBox28.Controls.Add(this.chkCommand);
            this.groupBox28.Controls.Add(this.btnReadFlag);
            this.groupBox28.Controls.Add(this.btnSetFlag);
            this.groupBox28.Controls.Add(this.btnResetFlag);
            this.groupBox28.Location = new System.Drawing.Point(6, 90);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.Size = new System.Drawing.Size(240, 80);
            this.groupBox28.TabIndex = 1;
            this.groupBox28.Text = "Флаги";
            // 
            // chkReceptAll
            // 
            this.chkReceptAll.AutoSize = true;
            this.chkReceptAll.Location = new System.Drawing.Point(10, 20);
            this.chkReceptAll.Name = "chkReceptAll";
            this.chkReceptAll.Size = new System.Drawing.Size(106, 17);
            this.chkReceptAll.TabIndex = 0;
            this.chkReceptAll.Text = "Принимать все";
            this.chkReceptAll.UseVisualStyleBackColor = true;
            // 
            // chkCommand
            // 
            this.chkCommand.AutoSize = true;
            this.chkCommand.Location = new System.Drawing.Point(130, 20);
            this.chkCommand.Name = "chkCommand";
            this.chkCommand.Size = new System.Drawing.Size(67, 17);
            this.chkCommand.TabIndex = 1;
            this.chkCommand.Text = "Команды";
            this.chkCommand.UseVisualStyleBackColor = true;
            // 
            // btnReadFlag
            // 
            this.btnReadFlag.Location = new System.Drawing.Point(8, 46);
            this.btnReadFlag.Name = "btnReadFlag";
            this.btnReadFlag.Size = new System.Drawing.Size(70, 23);
            this.btnReadFlag.TabIndex = 2;
            this.btnReadFlag.Text = "Читать";
            this.btnReadFlag.UseVisualStyleBackColor = true;
            this.btnReadFlag.Click += new System.EventHandler(this.btnReadFlag_Click);
            // 
            // btnSetFlag
            // 
            this.btnSetFlag.Location = new System.Drawing.Point(82, 46);
            this.btnSetFlag.Name = "btnSetFlag";
            this.btnSetFlag.Size = new System.Drawing.Size(75, 23);
            this.btnSetFlag.TabIndex = 3;
            this.btnSetFlag.Text = "Установить";
            this.btnSetFlag.UseVisualStyleBackColor = true;
            this.btnSetFlag.Click += new System.EventHandler(this.btnSetFlag_Click);
            // 
            // btnResetFlag
            // 
            this.btnResetFlag.Location = new System.Drawing.Point(161, 46);
            this.btnResetFlag.Name = "btnResetFlag";
            this.btnResetFlag.Size = new System.Drawing.Size(70, 23);
            this.btnResetFlag.TabIndex = 4;
            this.btnResetFlag.Text = "Сбросить";
            this.btnResetFlag.UseVisualStyleBackColor = true;
            this.btnResetFlag.Click += new System.EventHandler(this.btnResetFlag_Click);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.RfLenBox);
            this.groupBox15.Controls.Add(this.btnReadDeviceLen);
            this.groupBox15.Controls.Add(this.btnWriteDeviceLen);
            this.groupBox15.Location = new System.Drawing.Point(6, 174);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(240, 80);
            this.groupBox15.TabIndex = 2;
            this.groupBox15.Text = "Длина RF-пакета, байт";
            // 
            // RfLenBox
            // 
            this.RfLenBox.Location = new System.Drawing.Point(10, 20);
            this.RfLenBox.Name = "RfLenBox";
            this.RfLenBox.Size = new System.Drawing.Size(60, 20);
            this.RfLenBox.TabIndex = 0;
            this.RfLenBox.Text = "64";
            this.RfLenBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // btnReadDeviceLen
            // 
            this.btnReadDeviceLen.Location = new System.Drawing.Point(10, 48);
            this.btnReadDeviceLen.Name = "btnReadDeviceLen";
            this.btnReadDeviceLen.Size = new System.Drawing.Size(85, 23);
            this.btnReadDeviceLen.TabIndex = 1;
            this.btnReadDeviceLen.Text = "Читать";
            this.btnReadDeviceLen.UseVisualStyleBackColor = true;
            this.btnReadDeviceLen.Click += new System.EventHandler(this.btnReadDeviceLen_Click);
            // 
            // btnWriteDeviceLen
            // 
            this.btnWriteDeviceLen.Location = new System.Drawing.Point(100, 48);
            this.btnWriteDeviceLen.Name = "btnWriteDeviceLen";
            this.btnWriteDeviceLen.Size = new System.Drawing.Size(85, 23);
            this.btnWriteDeviceLen.TabIndex = 2;
            this.btnWriteDeviceLen.Text = "Записать";
            this.btnWriteDeviceLen.UseVisualStyleBackColor = true;
            this.btnWriteDeviceLen.Click += new System.EventHandler(this.btnWriteDeviceLen_Click);
            // 
            // groupBox30
            // 
            this.groupBox30.Controls.Add(this.rbt4);
            this.groupBox30.Controls.Add(this.rbt8);
            this.groupBox30.Controls.Add(this.rbt12);
            this.groupBox30.Controls.Add(this.rbt15);
            this.groupBox30.Controls.Add(this.chbChange);
            this.groupBox30.Controls.Add(this.btnChanRead);
            this.groupBox30.Controls.Add(this.btnChanWrite);
            this.groupBox30.Location = new System.Drawing.Point(6, 258);
            this.groupBox30.Name = "groupBox30";
            this.groupBox30.Size = new System.Drawing.Size(240, 105);
            this.groupBox30.TabIndex = 3;
            this.groupBox30.Text = "Канал обмена";
            // 
            // rbt4
            // 
            this.rbt4.AutoSize = true;
            this.rbt4.Checked = true;
            this.rbt4.Location = new System.Drawing.Point(10, 20);
            this.rbt4.Name = "rbt4";
            this.rbt4.Size = new System.Drawing.Size(28, 17);
            this.rbt4.TabIndex = 0;
            this.rbt4.TabStop = true;
            this.rbt4.Text = "4";
            this.rbt4.UseVisualStyleBackColor = true;
            // 
            // rbt8
            // 
            this.rbt8.AutoSize = true;
            this.rbt8.Location = new System.Drawing.Point(60, 20);
            this.rbt8.Name = "rbt8";
            this.rbt8.Size = new System.Drawing.Size(28, 17);
            this.rbt8.TabIndex = 1;
            this.rbt8.Text = "8";
            this.rbt8.UseVisualStyleBackColor = true;
            // 
            // rbt12
            // 
            this.rbt12.AutoSize = true;
            this.rbt12.Location = new System.Drawing.Point(110, 20);
            this.rbt12.Name = "rbt12";
            this.rbt12.Size = new System.Drawing.Size(35, 17);
            this.rbt12.TabIndex = 2;
            this.rbt12.Text = "12";
            this.rbt12.UseVisualStyleBackColor = true;
            // 
            // rbt15
            // 
            this.rbt15.AutoSize = true;
            this.rbt15.Location = new System.Drawing.Point(160, 20);
            this.rbt15.Name = "rbt15";
            this.rbt15.Size = new System.Drawing.Size(35, 17);
            this.rbt15.TabIndex = 3;
            this.rbt15.Text = "15";
            this.rbt15.UseVisualStyleBackColor = true;
            // 
            // chbChange
            // 
            this.chbChange.AutoSize = true;
            this.chbChange.Location = new System.Drawing.Point(10, 44);
            this.chbChange.Name = "chbChange";
            this.chbChange.Size = new System.Drawing.Size(100, 17);
            this.chbChange.TabIndex = 4;
            this.chbChange.Text = "Смена канала";
            this.chbChange.UseVisualStyleBackColor = true;
            this.chbChange.CheckedChanged += new System.EventHandler(this.chbChange_CheckedChanged);
            // 
            // btnChanRead
            // 
            this.btnChanRead.Location = new System.Drawing.Point(10, 70);
            this.btnChanRead.Name = "btnChanRead";
            this.btnChanRead.Size = new System.Drawing.Size(85, 23);
            this.btnChanRead.TabIndex = 5;
            this.btnChanRead.Text = "Читать";
            this.btnChanRead.UseVisualStyleBackColor = true;
            this.btnChanRead.Click += new System.EventHandler(this.btnChanRead_Click);
            // 
            // btnChanWrite
            // 
            this.btnChanWrite.Location = new System.Drawing.Point(100, 70);
            this.btnChanWrite.Name = "btnChanWrite";
            this.btnChanWrite.Size = new System.Drawing.Size(85, 23);
            this.btnChanWrite.TabIndex = 6;
            this.btnChanWrite.Text = "Записать";
            this.btnChanWrite.UseVisualStyleBackColor = true;
            this.btnChanWrite.Click += new System.EventHandler(this.btnChanWrite_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.rbtAll);
            this.groupBox12.Controls.Add(this.rbtNotSended);
            this.groupBox12.Controls.Add(this.btnDownLoad);
            this.groupBox12.Controls.Add(this.btnAbortDownLoad);
            this.groupBox12.Controls.Add(this.btnClearJournal);
            this.groupBox12.Location = new System.Drawing.Point(252, 6);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(250, 110);
            this.groupBox12.TabIndex = 4;
            this.groupBox12.Text = "Журнал концентратора";
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Location = new System.Drawing.Point(10, 20);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.Size = new System.Drawing.Size(87, 17);
            this.rbtAll.TabIndex = 0;
            this.rbtAll.Text = "Все записи";
            this.rbtAll.UseVisualStyleBackColor = true;
            // 
            // rbtNotSended
            // 
            this.rbtNotSended.AutoSize = true;
            this.rbtNotSended.Checked = true;
            this.rbtNotSended.Location = new System.Drawing.Point(110, 20);
            this.rbtNotSended.Name = "rbtNotSended";
            this.rbtNotSended.Size = new System.Drawing.Size(113, 17);
            this.rbtNotSended.TabIndex = 1;
            this.rbtNotSended.TabStop = true;
            this.rbtNotSended.Text = "Неотправленные";
            this.rbtNotSended.UseVisualStyleBackColor = true;
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.Location = new System.Drawing.Point(10, 46);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(85, 23);
            this.btnDownLoad.TabIndex = 2;
            this.btnDownLoad.Text = "Выгрузить";
            this.btnDownLoad.UseVisualStyleBackColor = true;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // btnAbortDownLoad
            // 
            this.btnAbortDownLoad.Enabled = false;
            this.btnAbortDownLoad.Location = new System.Drawing.Point(100, 46);
            this.btnAbortDownLoad.Name = "btnAbortDownLoad";
            this.btnAbortDownLoad.Size = new System.Drawing.Size(85, 23);
            this.btnAbortDownLoad.TabIndex = 3;
            this.btnAbortDownLoad.Text = "Прервать";
            this.btnAbortDownLoad.UseVisualStyleBackColor = true;
            this.btnAbortDownLoad.Click += new System.EventHandler(this.btnAbortDownLoad_Click);
            // 
            // btnClearJournal
            // 
            this.btnClearJournal.Location = new System.Drawing.Point(10, 78);
            this.btnClearJournal.Name = "btnClearJournal";
            this.btnClearJournal.Size = new System.Drawing.Size(175, 23);
            this.btnClearJournal.TabIndex = 4;
            this.btnClearJournal.Text = "Очистить журнал";
            this.btnClearJournal.UseVisualStyleBackColor = true;
            this.btnClearJournal.Click += new System.EventHandler(this.btnClearJournal_Click);
            // 
            // btnTransmit
            // 
            this.btnTransmit.Location = new System.Drawing.Point(262, 126);
            this.btnTransmit.Name = "btnTransmit";
            this.btnTransmit.Size = new System.Drawing.Size(175, 23);
            this.btnTransmit.TabIndex = 5;
            this.btnTransmit.Text = "Пуск передачи";
            this.btnTransmit.UseVisualStyleBackColor = true;
            this.btnTransmit.Click += new System.EventHandler(this.btnTransmit_Click);
            // 
            // btnTransmitOnly
            // 
            this.btnTransmitOnly.Location = new System.Drawing.Point(262, 155);
            this.btnTransmitOnly.Name = "btnTransmitOnly";
            this.btnTransmitOnly.Size = new System.Drawing.Size(175, 23);
            this.btnTransmitOnly.TabIndex = 6;
            this.btnTransmitOnly.Text = "Только передача";
            this.btnTransmitOnly.UseVisualStyleBackColor = true;
            this.btnTransmitOnly.Click += new System.EventHandler(this.btnTransmitOnly_Click);
            // 
            // btnReceptAll
            // 
            this.btnReceptAll.Location = new System.Drawing.Point(262, 184);
            this.btnReceptAll.Name = "btnReceptAll";
            this.btnReceptAll.Size = new System.Drawing.Size(175, 23);
            this.btnReceptAll.TabIndex = 7;
            this.btnReceptAll.Text = "Запрос";
            this.btnReceptAll.UseVisualStyleBackColor = true;
            this.btnReceptAll.Click += new System.EventHandler(this.btnRequest_Click);
            // 
            // btnFromServer
            // 
            this.btnFromServer.Location = new System.Drawing.Point(262, 213);
            this.btnFromServer.Name = "btnFromServer";
            this.btnFromServer.Size = new System.Drawing.Size(175, 23);
            this.btnFromServer.TabIndex = 8;
            this.btnFromServer.Text = "Загрузить ПО с сервера";
            this.btnFromServer.UseVisualStyleBackColor = true;
            this.btnFromServer.Click += new System.EventHandler(this.btnFromServer_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.SlaveView);
            this.groupBox10.Controls.Add(this.SlaveBox);
            this.groupBox10.Controls.Add(this.chb485);
            this.groupBox10.Controls.Add(this.btnSlaweRead);
            this.groupBox10.Controls.Add(this.btnSlaveWrite);
            this.groupBox10.Controls.Add(this.btnSlaveDelete);
            this.groupBox10.Location = new System.Drawing.Point(508, 6);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(330, 260);
            this.groupBox10.TabIndex = 9;
            this.groupBox10.Text = "Связанные концентраторы";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Номер";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Канал";
            this.columnHeader3.Width = 60;
            // 
            // SlaveView
            // 
            this.SlaveView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader3});
            this.SlaveView.FullRowSelect = true;
            this.SlaveView.GridLines = true;
            this.SlaveView.HideSelection = false;
            this.SlaveView.Location = new System.Drawing.Point(10, 20);
            this.SlaveView.Name = "SlaveView";
            this.SlaveView.Size = new System.Drawing.Size(190, 230);
            this.SlaveView.TabIndex = 0;
            this.SlaveView.UseCompatibleStateImageBehavior = false;
            this.SlaveView.View = System.Windows.Forms.View.Details;
            // 
            // SlaveBox
            // 
            this.SlaveBox.Location = new System.Drawing.Point(210, 20);
            this.SlaveBox.Name = "SlaveBox";
            this.SlaveBox.Size = new System.Drawing.Size(110, 20);
            this.SlaveBox.TabIndex = 1;
            this.SlaveBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // chb485
            // 
            this.chb485.AutoSize = true;
            this.chb485.Location = new System.Drawing.Point(210, 45);
            this.chb485.Name = "chb485";
            this.chb485.Size = new System.Drawing.Size(100, 17);
            this.chb485.TabIndex = 2;
            this.chb485.Text = "Через RS-485";
            this.chb485.UseVisualStyleBackColor = true;
            // 
            // btnSlaweRead
            // 
            this.btnSlaweRead.Location = new System.Drawing.Point(210, 70);
            this.btnSlaweRead.Name = "btnSlaweRead";
            this.btnSlaweRead.Size = new System.Drawing.Size(110, 23);
            this.btnSlaweRead.TabIndex = 3;
            this.btnSlaweRead.Text = "Читать";
            this.btnSlaweRead.UseVisualStyleBackColor = true;
            this.btnSlaweRead.Click += new System.EventHandler(this.btnSlaweRead_Click);
            // 
            // btnSlaveWrite
            // 
            this.btnSlaveWrite.Location = new System.Drawing.Point(210, 99);
            this.btnSlaveWrite.Name = "btnSlaveWrite";
            this.btnSlaveWrite.Size = new System.Drawing.Size(110, 23);
            this.btnSlaveWrite.TabIndex = 4;
            this.btnSlaveWrite.Text = "Записать";
            this.btnSlaveWrite.UseVisualStyleBackColor = true;
            this.btnSlaveWrite.Click += new System.EventHandler(this.btnSlaveWrite_Click);
            // 
            // btnSlaveDelete
            // 
            this.btnSlaveDelete.Location = new System.Drawing.Point(210, 128);
            this.btnSlaveDelete.Name = "btnSlaveDelete";
            this.btnSlaveDelete.Size = new System.Drawing.Size(110, 23);
            this.btnSlaveDelete.TabIndex = 5;
            this.btnSlaveDelete.Text = "Удалить";
            this.btnSlaveDelete.UseVisualStyleBackColor = true;
            this.btnSlaveDelete.Click += new System.EventHandler(this.btnSlaveDelete_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label17);
            this.groupBox9.Controls.Add(this.RfFreqBox);
            this.groupBox9.Controls.Add(this.label18);
            this.groupBox9.Controls.Add(this.RfBox);
            this.groupBox9.Controls.Add(this.label19);
            this.groupBox9.Controls.Add(this.ChannalBox);
            this.groupBox9.Controls.Add(this.label20);
            this.groupBox9.Controls.Add(this.PATBox);
            this.groupBox9.Controls.Add(this.label25);
            this.groupBox9.Controls.Add(this.ThresBox);
            this.groupBox9.Controls.Add(this.label21);
            this.groupBox9.Controls.Add(this.RxAttenBox);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.DVGABox);
            this.groupBox9.Controls.Add(this.label23);
            this.groupBox9.Controls.Add(this.LNABox);
            this.groupBox9.Controls.Add(this.label24);
            this.groupBox9.Controls.Add(this.TAmpBox);
            this.groupBox9.Controls.Add(this.label26);
            this.groupBox9.Controls.Add(this.btnRFRead);
            this.groupBox9.Controls.Add(this.btnRFWrite);
            this.groupBox9.Controls.Add(this.label27);
            this.groupBox9.Location = new System.Drawing.Point(6, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(330, 190);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.Text = "Настройки радиомодуля";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(84, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Частота, МГц:";
            // 
            // RfFreqBox
            // 
            this.RfFreqBox.Location = new System.Drawing.Point(100, 19);
            this.RfFreqBox.Name = "RfFreqBox";
            this.RfFreqBox.Size = new System.Drawing.Size(60, 20);
            this.RfFreqBox.TabIndex = 1;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(84, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Частота, hex:";
            // 
            // RfBox
            // 
            this.RfBox.Location = new System.Drawing.Point(100, 45);
            this.RfBox.Name = "RfBox";
            this.RfBox.Size = new System.Drawing.Size(60, 20);
            this.RfBox.TabIndex = 3;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 74);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 13);
            this.label19.TabIndex = 4;
            this.label19.Text = "Канал:";
            // 
            // ChannalBox
            // 
            this.ChannalBox.Location = new System.Drawing.Point(100, 71);
            this.ChannalBox.Name = "ChannalBox";
            this.ChannalBox.Size = new System.Drawing.Size(60, 20);
            this.ChannalBox.TabIndex = 5;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 100);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(78, 13);
            this.label20.TabIndex = 6;
            this.label20.Text = "Мощность PA:";
            // 
            // PATBox
            // 
            this.PATBox.Location = new System.Drawing.Point(100, 97);
            this.PATBox.Name = "PATBox";
            this.PATBox.Size = new System.Drawing.Size(60, 20);
            this.PATBox.TabIndex = 7;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 126);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(41, 13);
            this.label25.TabIndex = 8;
            this.label25.Text = "Порог:";
            // 
            // ThresBox
            // 
            this.ThresBox.Location = new System.Drawing.Point(100, 123);
            this.ThresBox.Name = "ThresBox";
            this.ThresBox.Size = new System.Drawing.Size(60, 20);
            this.ThresBox.TabIndex = 9;
            this.ThresBox.Validating += new System.ComponentModel.CancelEventHandler(this.ThresBox_Validating);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(172, 22);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(59, 13);
            this.label21.TabIndex = 10;
            this.label21.Text = "RX Atten:";
            // 
            // RxAttenBox
            // 
            this.RxAttenBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RxAttenBox.FormattingEnabled = true;
            this.RxAttenBox.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.RxAttenBox.Location = new System.Drawing.Point(250, 19);
            this.RxAttenBox.Name = "RxAttenBox";
            this.RxAttenBox.Size = new System.Drawing.Size(70, 21);
            this.RxAttenBox.TabIndex = 11;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(172, 48);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(35, 13);
            this.label22.TabIndex = 12;
            this.label22.Text = "DVGA:";
            // 
            // DVGABox
            // 
            this.DVGABox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DVGABox.FormattingEnabled = true;
            this.DVGABox.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.DVGABox.Location = new System.Drawing.Point(250, 45);
            this.DVGABox.Name = "DVGABox";
            this.DVGABox.Size = new System.Drawing.Size(70, 21);
            this.DVGABox.TabIndex = 13;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(172, 74);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(28, 13);
            this.label23.TabIndex = 14;
            this.label23.Text = "LNA:";
            // 
            // LNABox
            // 
            this.LNABox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LNABox.FormattingEnabled = true;
            this.LNABox.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.LNABox.Location = new System.Drawing.Point(250, 71);
            this.LNABox.Name = "LNABox";
            this.LNABox.Size = new System.Drawing.Size(70, 21);
            this.LNABox.TabIndex = 15;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(172, 100);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(66, 13);
            this.label24.TabIndex = 16;
            this.label24.Text = "Амплитуда:";
            // 
            // TAmpBox
            // 
            this.TAmpBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TAmpBox.FormattingEnabled = true;
            this.TAmpBox.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.TAmpBox.Location = new System.Drawing.Point(250, 97);
            this.TAmpBox.Name = "TAmpBox";
            this.TAmpBox.Size = new System.Drawing.Size(70, 21);
            this.TAmpBox.TabIndex = 17;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(172, 126);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(72, 13);
            this.label26.TabIndex = 18;
            this.label26.Text = "(-8 ... +7)";
            // 
            // btnRFRead
            // 
            this.btnRFRead.Location = new System.Drawing.Point(8, 155);
            this.btnRFRead.Name = "btnRFRead";
            this.btnRFRead.Size = new System.Drawing.Size(85, 23);
            this.btnRFRead.TabIndex = 19;
            this.btnRFRead.Text = "Читать";
            this.btnRFRead.UseVisualStyleBackColor = true;
            this.btnRFRead.Click += new System.EventHandler(this.btnRFRead_Click);
            // 
            // btnRFWrite
            // 
            this.btnRFWrite.Location = new System.Drawing.Point(98, 155);
            this.btnRFWrite.Name = "btnRFWrite";
            this.btnRFWrite.Size = new System.Drawing.Size(85, 23);
            this.btnRFWrite.TabIndex = 20;
            this.btnRFWrite.Text = "Записать";
            this.btnRFWrite.UseVisualStyleBackColor = true;
            this.btnRFWrite.Click += new System.EventHandler(this.btnRFWrite_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(190, 160);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(84, 13);
            this.label27.TabIndex = 21;
            this.label27.Text = "частота в hex";
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.label35);
            this.groupBox26.Controls.Add(this.TuneBox);
            this.groupBox26.Controls.Add(this.btnSetFreq);
            this.groupBox26.Controls.Add(this.btnMeter);
            this.groupBox26.Location = new System.Drawing.Point(6, 200);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(330, 55);
            this.groupBox26.TabIndex = 1;
            this.groupBox26.Text = "Частота";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 24);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(47, 13);
            this.label35.TabIndex = 0;
            this.label35.Text = "Коэфф.:";
            // 
            // TuneBox
            // 
            this.TuneBox.Location = new System.Drawing.Point(70, 21);
            this.TuneBox.Name = "TuneBox";
            this.TuneBox.Size = new System.Drawing.Size(70, 20);
            this.TuneBox.TabIndex = 1;
            // 
            // btnSetFreq
            // 
            this.btnSetFreq.Location = new System.Drawing.Point(150, 19);
            this.btnSetFreq.Name = "btnSetFreq";
            this.btnSetFreq.Size = new System.Drawing.Size(85, 23);
            this.btnSetFreq.TabIndex = 2;
            this.btnSetFreq.Text = "Установить";
            this.btnSetFreq.UseVisualStyleBackColor = true;
            this.btnSetFreq.Click += new System.EventHandler(this.btnSetFreq_Click);
            // 
            // btnMeter
            // 
            this.btnMeter.Location = new System.Drawing.Point(240, 19);
            this.btnMeter.Name = "btnMeter";
            this.btnMeter.Size = new System.Drawing.Size(80, 23);
            this.btnMeter.TabIndex = 3;
            this.btnMeter.Text = "Измерить";
            this.btnMeter.UseVisualStyleBackColor = true;
            this.btnMeter.Click += new System.EventHandler(this.btnMeter_Click);
            // 
            // groupBox27
            // 
            this.groupBox27.Controls.Add(this.btnMem);
            this.groupBox27.Controls.Add(this.btnGsm);
            this.groupBox27.Controls.Add(this.btnEth);
            this.groupBox27.Controls.Add(this.btnCan);
            this.groupBox27.Controls.Add(this.btn232);
            this.groupBox27.Controls.Add(this.btn485);
            this.groupBox27.Location = new System.Drawing.Point(6, 259);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(330, 82);
            this.groupBox27.TabIndex = 2;
            this.groupBox27.Text = "Тесты оборудования";
            // 
            // btnMem
            // 
            this.btnMem.Location = new System.Drawing.Point(8, 20);
            this.btnMem.Name = "btnMem";
            this.btnMem.Size = new System.Drawing.Size(100, 23);
            this.btnMem.TabIndex = 0;
            this.btnMem.Text = "Память";
            this.btnMem.UseVisualStyleBackColor = true;
            this.btnMem.Click += new System.EventHandler(this.btnMem_Click);
            // 
            // btnGsm
            // 
            this.btnGsm.Location = new System.Drawing.Point(114, 20);
            this.btnGsm.Name = "btnGsm";
            this.btnGsm.Size = new System.Drawing.Size(100, 23);
            this.btnGsm.TabIndex = 1;
            this.btnGsm.Text = "GSM";
            this.btnGsm.UseVisualStyleBackColor = true;
            this.btnGsm.Click += new System.EventHandler(this.btnGsm_Click);
            // 
            // btnEth
            // 
            this.btnEth.Location = new System.Drawing.Point(220, 20);
            this.btnEth.Name = "btnEth";
            this.btnEth.Size = new System.Drawing.Size(100, 23);
            this.btnEth.TabIndex = 2;
            this.btnEth.Text = "Ethernet";
            this.btnEth.UseVisualStyleBackColor = true;
            this.btnEth.Click += new System.EventHandler(this.btnEth_Click);
            // 
            // btnCan
            // 
            this.btnCan.Location = new System.Drawing.Point(8, 49);
            this.btnCan.Name = "btnCan";
            this.btnCan.Size = new System.Drawing.Size(100, 23);
            this.btnCan.TabIndex = 3;
            this.btnCan.Text = "CAN";
            this.btnCan.UseVisualStyleBackColor = true;
            this.btnCan.Click += new System.EventHandler(this.btnCan_Click);
            // 
            // btn232
            // 
            this.btn232.Location = new System.Drawing.Point(114, 49);
            this.btn232.Name = "btn232";
            this.btn232.Size = new System.Drawing.Size(100, 23);
            this.btn232.TabIndex = 4;
            this.btn232.Text = "RS-232";
            this.btn232.UseVisualStyleBackColor = true;
            this.btn232.Click += new System.EventHandler(this.btn232_Click);
            // 
            // btn485
            // 
            this.btn485.Location = new System.Drawing.Point(220, 49);
            this.btn485.Name = "btn485";
            this.btn485.Size = new System.Drawing.Size(100, 23);
            this.btn485.TabIndex = 5;
            this.btn485.Text = "RS-485";
            this.btn485.UseVisualStyleBackColor = true;
            this.btn485.Click += new System.EventHandler(this.btn485_Click);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.LoadChannelBox);
            this.groupBox17.Controls.Add(this.btnLoadProg);
            this.groupBox17.Controls.Add(this.btnOldLoad);
            this.groupBox17.Location = new System.Drawing.Point(6, 345);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(330, 55);
            this.groupBox17.TabIndex = 3;
            this.groupBox17.Text = "Загрузка ПО";
            // 
            // LoadChannelBox
            // 
            this.LoadChannelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LoadChannelBox.FormattingEnabled = true;
            this.LoadChannelBox.Items.AddRange(new object[] {
            "Канал 11",
            "Канал 7"});
            this.LoadChannelBox.Location = new System.Drawing.Point(8, 20);
            this.LoadChannelBox.Name = "LoadChannelBox";
            this.LoadChannelBox.SelectedIndex = 0;
            this.LoadChannelBox.Size = new System.Drawing.Size(100, 21);
            this.LoadChannelBox.TabIndex = 0;
            // 
            // btnLoadProg
            // 
            this.btnLoadProg.Location = new System.Drawing.Point(114, 19);
            this.btnLoadProg.Name = "btnLoadProg";
            this.btnLoadProg.Size = new System.Drawing.Size(100, 23);
            this.btnLoadProg.TabIndex = 1;
            this.btnLoadProg.Text = "Загрузить ПО";
            this.btnLoadProg.UseVisualStyleBackColor = true;
            this.btnLoadProg.Click += new System.EventHandler(this.btnLoadEncodeProg_Click);
            // 
            // btnOldLoad
            // 
            this.btnOldLoad.Location = new System.Drawing.Point(220, 19);
            this.btnOldLoad.Name = "btnOldLoad";
            this.btnOldLoad.Size = new System.Drawing.Size(104, 23);
            this.btnOldLoad.TabIndex = 2;
            this.btnOldLoad.Text = "Старый загрузчик";
            this.btnOldLoad.UseVisualStyleBackColor = true;
            this.btnOldLoad.Click += new System.EventHandler(this.btnLoadProg_Click);
            // 
            // groupBox38
            // 
            this.groupBox38.Controls.Add(this.label52);
            this.groupBox38.Controls.Add(this.tbVOuter);
            this.groupBox38.Controls.Add(this.label53);
            this.groupBox38.Controls.Add(this.tbVAccum);
            this.groupBox38.Controls.Add(this.label54);
            this.groupBox38.Controls.Add(this.tbVGSM);
            this.groupBox38.Controls.Add(this.btnVRead);
            this.groupBox38.Controls.Add(this.chkGsmRSSI);
            this.groupBox38.Controls.Add(this.lblGsmRssi);
            this.groupBox38.Location = new System.Drawing.Point(342, 6);
            this.groupBox38.Name = "groupBox38";
            this.groupBox38.Size = new System.Drawing.Size(300, 130);
            this.groupBox38.TabIndex = 4;
            this.groupBox38.Text = "Напряжения питания";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(8, 22);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(53, 13);
            this.label52.TabIndex = 0;
            this.label52.Text = "Внешнее:";
            // 
            // tbVOuter
            // 
            this.tbVOuter.Location = new System.Drawing.Point(100, 19);
            this.tbVOuter.Name = "tbVOuter";
            this.tbVOuter.ReadOnly = true;
            this.tbVOuter.Size = new System.Drawing.Size(70, 20);
            this.tbVOuter.TabIndex = 1;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(8, 48);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(78, 13);
            this.label53.TabIndex = 2;
            this.label53.Text = "Аккумулятор:";
            // 
            // tbVAccum
            // 
            this.tbVAccum.Location = new System.Drawing.Point(100, 45);
            this.tbVAccum.Name = "tbVAccum";
            this.tbVAccum.ReadOnly = true;
            this.tbVAccum.Size = new System.Drawing.Size(70, 20);
            this.tbVAccum.TabIndex = 3;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(8, 74);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(72, 13);
            this.label54.TabIndex = 4;
            this.label54.Text = "GSM-модуль:";
            // 
            // tbVGSM
            // 
            this.tbVGSM.Location = new System.Drawing.Point(100, 71);
            this.tbVGSM.Name = "tbVGSM";
            this.tbVGSM.ReadOnly = true;
            this.tbVGSM.Size = new System.Drawing.Size(70, 20);
            this.tbVGSM.TabIndex = 5;
            // 
            // btnVRead
            // 
            this.btnVRead.Location = new System.Drawing.Point(200, 17);
            this.btnVRead.Name = "btnVRead";
            this.btnVRead.Size = new System.Drawing.Size(90, 23);
            this.btnVRead.TabIndex = 6;
            this.btnVRead.Text = "Читать";
            this.btnVRead.UseVisualStyleBackColor = true;
            this.btnVRead.Click += new System.EventHandler(this.btnVRead_Click);
            // 
            // chkGsmRSSI
            // 
            this.chkGsmRSSI.AutoSize = true;
            this.chkGsmRSSI.Location = new System.Drawing.Point(8, 102);
            this.chkGsmRSSI.Name = "chkGsmRSSI";
            this.chkGsmRSSI.Size = new System.Drawing.Size(126, 17);
            this.chkGsmRSSI.TabIndex = 7;
            this.chkGsmRSSI.Text = "Опрос уровня GSM";
            this.chkGsmRSSI.UseVisualStyleBackColor = true;
            this.chkGsmRSSI.CheckedChanged += new System.EventHandler(this.chkGsmRSSI_CheckedChanged);
            // 
            // lblGsmRssi
            // 
            this.lblGsmRssi.BackColor = System.Drawing.Color.DimGray;
            this.lblGsmRssi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGsmRssi.ForeColor = System.Drawing.Color.White;
            this.lblGsmRssi.Location = new System.Drawing.Point(200, 100);
            this.lblGsmRssi.Name = "lblGsmRssi";
            this.lblGsmRssi.Size = new System.Drawing.Size(50, 20);
            this.lblGsmRssi.TabIndex = 8;
            this.lblGsmRssi.Text = "0";
            this.lblGsmRssi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label58);
            this.groupBox11.Controls.Add(this.ImulBox);
            this.groupBox11.Controls.Add(this.btnImulRead);
            this.groupBox11.Controls.Add(this.btnImulWrite);
            this.groupBox11.Controls.Add(this.label30);
            this.groupBox11.Controls.Add(this.IresBox);
            this.groupBox11.Controls.Add(this.btnIread);
            this.groupBox11.Location = new System.Drawing.Point(342, 140);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(300, 80);
            this.groupBox11.TabIndex = 5;
            this.groupBox11.Text = "Датчик";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(8, 22);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(66, 13);
            this.label58.TabIndex = 0;
            this.label58.Text = "Множитель:";
            // 
            // ImulBox
            // 
            this.ImulBox.Location = new System.Drawing.Point(90, 19);
            this.ImulBox.Name = "ImulBox";
            this.ImulBox.Size = new System.Drawing.Size(70, 20);
            this.ImulBox.TabIndex = 1;
            this.ImulBox.Text = "1";
            // 
            // btnImulRead
            // 
            this.btnImulRead.Location = new System.Drawing.Point(168, 17);
            this.btnImulRead.Name = "btnImulRead";
            this.btnImulRead.Size = new System.Drawing.Size(60, 23);
            this.btnImulRead.TabIndex = 2;
            this.btnImulRead.Text = "Читать";
            this.btnImulRead.UseVisualStyleBackColor = true;
            this.btnImulRead.Click += new System.EventHandler(this.btnImulRead_Click);
            // 
            // btnImulWrite
            // 
            this.btnImulWrite.Location = new System.Drawing.Point(230, 17);
            this.btnImulWrite.Name = "btnImulWrite";
            this.btnImulWrite.Size = new System.Drawing.Size(64, 23);
            this.btnImulWrite.TabIndex = 3;
            this.btnImulWrite.Text = "Записать";
            this.btnImulWrite.UseVisualStyleBackColor = true;
            this.btnImulWrite.Click += new System.EventHandler(this.btnImulWrite_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 51);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(28, 13);
            this.label30.TabIndex = 4;
            this.label30.Text = "Ток:";
            // 
            // IresBox
            // 
            this.IresBox.Location = new System.Drawing.Point(90, 48);
            this.IresBox.Name = "IresBox";
            this.IresBox.ReadOnly = true;
            this.IresBox.Size = new System.Drawing.Size(70, 20);
            this.IresBox.TabIndex = 5;
            // 
            // btnIread
            // 
            this.btnIread.Location = new System.Drawing.Point(168, 46);
            this.btnIread.Name = "btnIread";
            this.btnIread.Size = new System.Drawing.Size(124, 23);
            this.btnIread.TabIndex = 6;
            this.btnIread.Text = "Читать ток";
            this.btnIread.UseVisualStyleBackColor = true;
            this.btnIread.Click += new System.EventHandler(this.btnIread_Click);
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.btnReset);
            this.groupBox18.Location = new System.Drawing.Point(342, 224);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(300, 55);
            this.groupBox18.TabIndex = 6;
            this.groupBox18.Text = "Перезагрузка";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(8, 20);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(210, 23);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "Перезагрузить концентратор";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // EetIdBox
            // 
            this.EetIdBox.Controls.Add(this.label36);
            this.EetIdBox.Controls.Add(this.IdBox);
            this.EetIdBox.Controls.Add(this.label37);
            this.EetIdBox.Controls.Add(this.tbEdition);
            this.EetIdBox.Controls.Add(this.btnSetID);
            this.EetIdBox.Location = new System.Drawing.Point(648, 6);
            this.EetIdBox.Name = "EetIdBox";
            this.EetIdBox.Size = new System.Drawing.Size(300, 80);
            this.EetIdBox.TabIndex = 7;
            this.EetIdBox.Text = "Номер концентратора";
            this.EetIdBox.Visible = false;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 22);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(41, 13);
            this.label36.TabIndex = 0;
            this.label36.Text = "Номер:";
            // 
            // IdBox
            // 
            this.IdBox.Location = new System.Drawing.Point(90, 19);
            this.IdBox.Name = "IdBox";
            this.IdBox.Size = new System.Drawing.Size(100, 20);
            this.IdBox.TabIndex = 1;
            this.IdBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 48);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(72, 13);
            this.label37.TabIndex = 2;
            this.label37.Text = "Исполнение:";
            // 
            // tbEdition
            // 
            this.tbEdition.Location = new System.Drawing.Point(90, 45);
            this.tbEdition.Name = "tbEdition";
            this.tbEdition.Size = new System.Drawing.Size(60, 20);
            this.tbEdition.TabIndex = 3;
            this.tbEdition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // btnSetID
            // 
            this.btnSetID.Location = new System.Drawing.Point(200, 17);
            this.btnSetID.Name = "btnSetID";
            this.btnSetID.Size = new System.Drawing.Size(90, 23);
            this.btnSetID.TabIndex = 4;
            this.btnSetID.Text = "Записать";
            this.btnSetID.UseVisualStyleBackColor = true;
            this.btnSetID.Click += new System.EventHandler(this.btnSetID_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(648, 90);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(90, 23);
            this.btnNew.TabIndex = 8;
            this.btnNew.Text = "Новый";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Visible = false;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // GroupProtect
            // 
            this.GroupProtect.Controls.Add(this.btnSetProtect);
            this.GroupProtect.Controls.Add(this.btnResetProtect);
            this.GroupProtect.Location = new System.Drawing.Point(648, 120);
            this.GroupProtect.Name = "GroupProtect";
            this.GroupProtect.Size = new System.Drawing.Size(300, 55);
            this.GroupProtect.TabIndex = 9;
            this.GroupProtect.Text = "Защита";
            this.GroupProtect.Visible = false;
            // 
            // btnSetProtect
            // 
            this.btnSetProtect.Location = new System.Drawing.Point(8, 20);
            this.btnSetProtect.Name = "btnSetProtect";
            this.btnSetProtect.Size = new System.Drawing.Size(100, 23);
            this.btnSetProtect.TabIndex = 0;
            this.btnSetProtect.Text = "Установить";
            this.btnSetProtect.UseVisualStyleBackColor = true;
            this.btnSetProtect.Click += new System.EventHandler(this.btnSetProtect_Click);
            // 
            // btnResetProtect
            // 
            this.btnResetProtect.Location = new System.Drawing.Point(115, 20);
            this.btnResetProtect.Name = "btnResetProtect";
            this.btnResetProtect.Size = new System.Drawing.Size(100, 23);
            this.btnResetProtect.TabIndex = 1;
            this.btnResetProtect.Text = "Снять";
            this.btnResetProtect.UseVisualStyleBackColor = true;
            this.btnResetProtect.Click += new System.EventHandler(this.btnResetProtect_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ItfView);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(986, 468);
            this.splitContainer1.SplitterDistance = 620;
            this.splitContainer1.TabIndex = 0;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "№";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Прибор";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Номер";
            this.columnHeader6.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Версия";
            this.columnHeader9.Width = 55;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Производитель";
            this.columnHeader10.Width = 90;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Интерфейс";
            this.columnHeader11.Width = 70;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Адрес";
            this.columnHeader12.Width = 50;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Скорость";
            this.columnHeader13.Width = 65;
            // 
            // ItfView
            // 
            this.ItfView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13});
            this.ItfView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItfView.FullRowSelect = true;
            this.ItfView.GridLines = true;
            this.ItfView.HideSelection = false;
            this.ItfView.Location = new System.Drawing.Point(0, 0);
            this.ItfView.Name = "ItfView";
            this.ItfView.Size = new System.Drawing.Size(620, 468);
            this.ItfView.TabIndex = 0;
            this.ItfView.UseCompatibleStateImageBehavior = false;
            this.ItfView.View = System.Windows.Forms.View.Details;
            this.ItfView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ItfView_MouseDoubleClick);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox13);
            this.splitContainer2.Panel2.Controls.Add(this.btnItfListRead);
            this.splitContainer2.Panel2.Controls.Add(this.btnItfListDelete);
            this.splitContainer2.Panel2.Controls.Add(this.btnItfListClear);
            this.splitContainer2.Panel2.Controls.Add(this.btnAddItfFromFile);
            this.splitContainer2.Panel2.Controls.Add(this.btnSaveItf);
            this.splitContainer2.Panel2.Controls.Add(this.btnPoll);
            this.splitContainer2.Panel2.Controls.Add(this.btnPollAll);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox37);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(362, 468);
            this.splitContainer2.SplitterDistance = 190;
            this.splitContainer2.TabIndex = 0;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.label12);
            this.groupBox13.Controls.Add(this.DevTypeBox);
            this.groupBox13.Controls.Add(this.label13);
            this.groupBox13.Controls.Add(this.DevSerialBox);
            this.groupBox13.Controls.Add(this.label33);
            this.groupBox13.Controls.Add(this.ItfVersBox);
            this.groupBox13.Controls.Add(this.label32);
            this.groupBox13.Controls.Add(this.ItfManBox);
            this.groupBox13.Controls.Add(this.label28);
            this.groupBox13.Controls.Add(this.DevItfBox);
            this.groupBox13.Controls.Add(this.label14);
            this.groupBox13.Controls.Add(this.DevAddrBox);
            this.groupBox13.Controls.Add(this.label29);
            this.groupBox13.Controls.Add(this.DevBaudBox);
            this.groupBox13.Controls.Add(this.btnDevAdd);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox13.Location = new System.Drawing.Point(0, 0);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(362, 190);
            this.groupBox13.TabIndex = 0;
            this.groupBox13.Text = "Новый прибор";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Тип:";
            // 
            // DevTypeBox
            // 
            this.DevTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DevTypeBox.FormattingEnabled = true;
            this.DevTypeBox.Location = new System.Drawing.Point(108, 19);
            this.DevTypeBox.Name = "DevTypeBox";
            this.DevTypeBox.Size = new System.Drawing.Size(245, 21);
            this.DevTypeBox.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 48);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Номер:";
            // 
            // DevSerialBox
            // 
            this.DevSerialBox.Location = new System.Drawing.Point(108, 45);
            this.DevSerialBox.Name = "DevSerialBox";
            this.DevSerialBox.Size = new System.Drawing.Size(100, 20);
            this.DevSerialBox.TabIndex = 3;
            this.DevSerialBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(210, 48);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(47, 13);
            this.label33.TabIndex = 4;
            this.label33.Text = "Версия:";
            // 
            // ItfVersBox
            // 
            this.ItfVersBox.Location = new System.Drawing.Point(270, 45);
            this.ItfVersBox.Name = "ItfVersBox";
            this.ItfVersBox.Size = new System.Drawing.Size(50, 20);
            this.ItfVersBox.TabIndex = 5;
            this.ItfVersBox.Text = "1";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 74);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(90, 13);
            this.label32.TabIndex = 6;
            this.label32.Text = "Производитель:";
            // 
            // ItfManBox
            // 
            this.ItfManBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.ItfManBox.Location = new System.Drawing.Point(108, 71);
            this.ItfManBox.Name = "ItfManBox";
            this.ItfManBox.Size = new System.Drawing.Size(60, 20);
            this.ItfManBox.TabIndex = 7;
            this.ItfManBox.Leave += new System.EventHandler(this.ItfManBox_Leave);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 100);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(66, 13);
            this.label28.TabIndex = 8;
            this.label28.Text = "Интерфейс:";
            // 
            // DevItfBox
            // 
            this.DevItfBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DevItfBox.FormattingEnabled = true;
            this.DevItfBox.Items.AddRange(new object[] {
            "RS485",
            "RS232",
            "CAN"});
            this.DevItfBox.Location = new System.Drawing.Point(108, 97);
            this.DevItfBox.Name = "DevItfBox";
            this.DevItfBox.Size = new System.Drawing.Size(100, 21);
            this.DevItfBox.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(210, 100);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Адрес:";
            // 
            // DevAddrBox
            // 
            this.DevAddrBox.Location = new System.Drawing.Point(270, 97);
            this.DevAddrBox.Name = "DevAddrBox";
            this.DevAddrBox.Size = new System.Drawing.Size(50, 20);
            this.DevAddrBox.TabIndex = 11;
            this.DevAddrBox.Text = "1";
            this.DevAddrBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportBox_KeyDown);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 126);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(59, 13);
            this.label29.TabIndex = 12;
            this.label29.Text = "Скорость:";
            // 
            // DevBaudBox
            // 
            this.DevBaudBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DevBaudBox.FormattingEnabled = true;
            this.DevBaudBox.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.DevBaudBox.Location = new System.Drawing.Point(108, 123);
            this.DevBaudBox.Name = "DevBaudBox";
            this.DevBaudBox.Size = new System.Drawing.Size(100, 21);
            this.DevBaudBox.TabIndex = 13;
            // 
            // btnDevAdd
            // 
            this.btnDevAdd.Location = new System.Drawing.Point(108, 152);
            this.btnDevAdd.Name = "btnDevAdd";
            this.btnDevAdd.Size = new System.Drawing.Size(100, 23);
            this.btnDevAdd.TabIndex = 14;
            this.btnDevAdd.Text = "Добавить";
            this.btnDevAdd.UseVisualStyleBackColor = true;
            this.btnDevAdd.Click += new System.EventHandler(this.btnDevAdd_Click);
            // 
            // btnItfListRead
            // 
            this.btnItfListRead.Location = new System.Drawing.Point(8, 8);
            this.btnItfListRead.Name = "btnItfListRead";
            this.btnItfListRead.Size = new System.Drawing.Size(110, 23);
            this.btnItfListRead.TabIndex = 0;
            this.btnItfListRead.Text = "Читать список";
            this.btnItfListRead.UseVisualStyleBackColor = true;
            this.btnItfListRead.Click += new System.EventHandler(this.btnItfListRead_Click);
            // 
            // btnItfListDelete
            // 
            this.btnItfListDelete.Location = new System.Drawing.Point(124, 8);
            this.btnItfListDelete.Name = "btnItfListDelete";
            this.btnItfListDelete.Size = new System.Drawing.Size(110, 23);
            this.btnItfListDelete.TabIndex = 1;
            this.btnItfListDelete.Text = "Удалить";
            this.btnItfListDelete.UseVisualStyleBackColor = true;
            this.btnItfListDelete.Click += new System.EventHandler(this.btnItfListDelete_Click);
            // 
            // btnItfListClear
            // 
            this.btnItfListClear.Location = new System.Drawing.Point(240, 8);
            this.btnItfListClear.Name = "btnItfListClear";
            this.btnItfListClear.Size = new System.Drawing.Size(110, 23);
            this.btnItfListClear.TabIndex = 2;
            this.btnItfListClear.Text = "Очистить";
            this.btnItfListClear.UseVisualStyleBackColor = true;
            this.btnItfListClear.Click += new System.EventHandler(this.btnItfListClear_Click);
            // 
            // btnAddItfFromFile
            // 
            this.btnAddItfFromFile.Location = new System.Drawing.Point(8, 37);
            this.btnAddItfFromFile.Name = "btnAddItfFromFile";
            this.btnAddItfFromFile.Size = new System.Drawing.Size(110, 23);
            this.btnAddItfFromFile.TabIndex = 3;
            this.btnAddItfFromFile.Text = "Из файла";
            this.btnAddItfFromFile.UseVisualStyleBackColor = true;
            this.btnAddItfFromFile.Click += new System.EventHandler(this.btnAddItfFromFile_Click);
            // 
            // btnSaveItf
            // 
            this.btnSaveItf.Location = new System.Drawing.Point(124, 37);
            this.btnSaveItf.Name = "btnSaveItf";
            this.btnSaveItf.Size = new System.Drawing.Size(110, 23);
            this.btnSaveItf.TabIndex = 4;
            this.btnSaveItf.Text = "Сохранить";
            this.btnSaveItf.UseVisualStyleBackColor = true;
            this.btnSaveItf.Click += new System.EventHandler(this.btnSaveItf_Click);
            // 
            // btnPoll
            // 
            this.btnPoll.Location = new System.Drawing.Point(240, 37);
            this.btnPoll.Name = "btnPoll";
            this.btnPoll.Size = new System.Drawing.Size(110, 23);
            this.btnPoll.TabIndex = 5;
            this.btnPoll.Text = "Опросить";
            this.btnPoll.UseVisualStyleBackColor = true;
            this.btnPoll.Click += new System.EventHandler(this.btnPoll_Click);
            // 
            // btnPollAll
            // 
            this.btnPollAll.Location = new System.Drawing.Point(8, 66);
            this.btnPollAll.Name = "btnPollAll";
            this.btnPollAll.Size = new System.Drawing.Size(110, 23);
            this.btnPollAll.TabIndex = 6;
            this.btnPollAll.Text = "Опросить все";
            this.btnPollAll.UseVisualStyleBackColor = true;
            this.btnPollAll.Click += new System.EventHandler(this.btnPollAll_Click);
            // 
            // groupBox37
            // 
            this.groupBox37.Controls.Add(this.cmbBdr485);
            this.groupBox37.Controls.Add(this.label59);
            this.groupBox37.Controls.Add(this.RSpauseBox);
            this.groupBox37.Controls.Add(this.btnRead485);
            this.groupBox37.Controls.Add(this.btnWrite485);
            this.groupBox37.Location = new System.Drawing.Point(8, 98);
            this.groupBox37.Name = "groupBox37";
            this.groupBox37.Size = new System.Drawing.Size(346, 80);
            this.groupBox37.TabIndex = 7;
            this.groupBox37.Text = "RS-485 концентратора";
            // 
            // cmbBdr485
            // 
            this.cmbBdr485.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBdr485.FormattingEnabled = true;
            this.cmbBdr485.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "1800",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "256000"});
            this.cmbBdr485.Location = new System.Drawing.Point(8, 20);
            this.cmbBdr485.Name = "cmbBdr485";
            this.cmbBdr485.Size = new System.Drawing.Size(90, 21);
            this.cmbBdr485.TabIndex = 0;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(110, 23);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(66, 13);
            this.label59.TabIndex = 1;
            this.label59.Text = "Пауза, мс:";
            // 
            // RSpauseBox
            // 
            this.RSpauseBox.Location = new System.Drawing.Point(180, 20);
            this.RSpauseBox.Name = "RSpauseBox";
            this.RSpauseBox.Size = new System.Drawing.Size(50, 20);
            this.RSpauseBox.TabIndex = 2;
            this.RSpauseBox.Text = "0";
            // 
            // btnRead485
            // 
            this.btnRead485.Location = new System.Drawing.Point(8, 48);
            this.btnRead485.Name = "btnRead485";
            this.btnRead485.Size = new System.Drawing.Size(90, 23);
            this.btnRead485.TabIndex = 3;
            this.btnRead485.Text = "Читать";
            this.btnRead485.UseVisualStyleBackColor = true;
            this.btnRead485.Click += new System.EventHandler(this.btnRead485_Click);
            // 
            // btnWrite485
            // 
            this.btnWrite485.Location = new System.Drawing.Point(104, 48);
            this.btnWrite485.Name = "btnWrite485";
            this.btnWrite485.Size = new System.Drawing.Size(90, 23);
            this.btnWrite485.TabIndex = 4;
            this.btnWrite485.Text = "Записать";
            this.btnWrite485.UseVisualStyleBackColor = true;
            this.btnWrite485.Click += new System.EventHandler(this.btnWrite485_Click);
            // 
            // groupBox35
            // 
            this.groupBox35.Controls.Add(this.label43);
            this.groupBox35.Controls.Add(this.ModemSpeedBox);
            this.groupBox35.Controls.Add(this.label44);
            this.groupBox35.Controls.Add(this.ModemItfBox);
            this.groupBox35.Controls.Add(this.label45);
            this.groupBox35.Controls.Add(this.ModemParityBox);
            this.groupBox35.Controls.Add(this.label46);
            this.groupBox35.Controls.Add(this.ModemOrderBox);
            this.groupBox35.Controls.Add(this.label47);
            this.groupBox35.Controls.Add(this.ModemDatBox);
            this.groupBox35.Controls.Add(this.label48);
            this.groupBox35.Controls.Add(this.ModemStopBox);
            this.groupBox35.Controls.Add(this.btnModemRead);
            this.groupBox35.Controls.Add(this.btnModemWrite);
            this.groupBox35.Controls.Add(this.btnModemExit);
            this.groupBox35.Location = new System.Drawing.Point(6, 6);
            this.groupBox35.Name = "groupBox35";
            this.groupBox35.Size = new System.Drawing.Size(330, 215);
            this.groupBox35.TabIndex = 0;
            this.groupBox35.Text = "Порт модема";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 23);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(59, 13);
            this.label43.TabIndex = 0;
            this.label43.Text = "Скорость:";
            // 
            // ModemSpeedBox
            // 
            this.ModemSpeedBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemSpeedBox.FormattingEnabled = true;
            this.ModemSpeedBox.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "1800",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "256000"});
            this.ModemSpeedBox.Location = new System.Drawing.Point(110, 20);
            this.ModemSpeedBox.Name = "ModemSpeedBox";
            this.ModemSpeedBox.Size = new System.Drawing.Size(120, 21);
            this.ModemSpeedBox.TabIndex = 1;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(8, 49);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(66, 13);
            this.label44.TabIndex = 2;
            this.label44.Text = "Интерфейс:";
            // 
            // ModemItfBox
            // 
            this.ModemItfBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemItfBox.FormattingEnabled = true;
            this.ModemItfBox.Items.AddRange(new object[] {
            "RS-232",
            "RS-485",
            "TTL",
            "Резерв"});
            this.ModemItfBox.Location = new System.Drawing.Point(110, 46);
            this.ModemItfBox.Name = "ModemItfBox";
            this.ModemItfBox.Size = new System.Drawing.Size(120, 21);
            this.ModemItfBox.TabIndex = 3;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(8, 75);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(59, 13);
            this.label45.TabIndex = 4;
            this.label45.Text = "Чётность:";
            // 
            // ModemParityBox
            // 
            this.ModemParityBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemParityBox.FormattingEnabled = true;
            this.ModemParityBox.Items.AddRange(new object[] {
            "Нет",
            "Чет",
            "Нечет",
            "Маркер"});
            this.ModemParityBox.Location = new System.Drawing.Point(110, 72);
            this.ModemParityBox.Name = "ModemParityBox";
            this.ModemParityBox.Size = new System.Drawing.Size(120, 21);
            this.ModemParityBox.TabIndex = 5;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 101);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(78, 13);
            this.label46.TabIndex = 6;
            this.label46.Text = "Порядок бит:";
            // 
            // ModemOrderBox
            // 
            this.ModemOrderBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemOrderBox.FormattingEnabled = true;
            this.ModemOrderBox.Items.AddRange(new object[] {
            "LSB первым",
            "MSB первым"});
            this.ModemOrderBox.Location = new System.Drawing.Point(110, 98);
            this.ModemOrderBox.Name = "ModemOrderBox";
            this.ModemOrderBox.Size = new System.Drawing.Size(120, 21);
            this.ModemOrderBox.TabIndex = 7;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(8, 127);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(78, 13);
            this.label47.TabIndex = 8;
            this.label47.Text = "Биты данных:";
            // 
            // ModemDatBox
            // 
            this.ModemDatBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemDatBox.FormattingEnabled = true;
            this.ModemDatBox.Items.AddRange(new object[] {
            "8",
            "7"});
            this.ModemDatBox.Location = new System.Drawing.Point(110, 124);
            this.ModemDatBox.Name = "ModemDatBox";
            this.ModemDatBox.Size = new System.Drawing.Size(120, 21);
            this.ModemDatBox.TabIndex = 9;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(8, 153);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(66, 13);
            this.label48.TabIndex = 10;
            this.label48.Text = "Стоп-биты:";
            // 
            // ModemStopBox
            // 
            this.ModemStopBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModemStopBox.FormattingEnabled = true;
            this.ModemStopBox.Items.AddRange(new object[] {
            "1",
            "2"});
            this.ModemStopBox.Location = new System.Drawing.Point(110, 150);
            this.ModemStopBox.Name = "ModemStopBox";
            this.ModemStopBox.Size = new System.Drawing.Size(120, 21);
            this.ModemStopBox.TabIndex = 11;
            // 
            // btnModemRead
            // 
            this.btnModemRead.Location = new System.Drawing.Point(8, 180);
            this.btnModemRead.Name = "btnModemRead";
            this.btnModemRead.Size = new System.Drawing.Size(85, 23);
            this.btnModemRead.TabIndex = 12;
            this.btnModemRead.Text = "Читать";
            this.btnModemRead.UseVisualStyleBackColor = true;
            this.btnModemRead.Click += new System.EventHandler(this.btnModemRead_Click);
            // 
            // btnModemWrite
            // 
            this.btnModemWrite.Location = new System.Drawing.Point(98, 180);
            this.btnModemWrite.Name = "btnModemWrite";
            this.btnModemWrite.Size = new System.Drawing.Size(85, 23);
            this.btnModemWrite.TabIndex = 13;
            this.btnModemWrite.Text = "Записать";
            this.btnModemWrite.UseVisualStyleBackColor = true;
            this.btnModemWrite.Click += new System.EventHandler(this.btnModemWrite_Click);
            // 
            // btnModemExit
            // 
            this.btnModemExit.Location = new System.Drawing.Point(240, 18);
            this.btnModemExit.Name = "btnModemExit";
            this.btnModemExit.Size = new System.Drawing.Size(80, 23);
            this.btnModemExit.TabIndex = 14;
            this.btnModemExit.Text = "+++";
            this.btnModemExit.UseVisualStyleBackColor = true;
            this.btnModemExit.Click += new System.EventHandler(this.btnModemExit_Click);
            // 
            // groupBox36
            // 
            this.groupBox36.Controls.Add(this.label49);
            this.groupBox36.Controls.Add(this.WaitDataBox);
            this.groupBox36.Controls.Add(this.label50);
            this.groupBox36.Controls.Add(this.NoDataBox);
            this.groupBox36.Controls.Add(this.label51);
            this.groupBox36.Controls.Add(this.NoConnectBox);
            this.groupBox36.Controls.Add(this.btnWaitRead);
            this.groupBox36.Controls.Add(this.btnWaitWrite);
            this.groupBox36.Location = new System.Drawing.Point(6, 225);
            this.groupBox36.Name = "groupBox36";
            this.groupBox36.Size = new System.Drawing.Size(330, 110);
            this.groupBox36.TabIndex = 1;
            this.groupBox36.Text = "Таймауты модема";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(8, 22);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(103, 13);
            this.label49.TabIndex = 0;
            this.label49.Text = "Ожидание данных:";
            // 
            // WaitDataBox
            // 
            this.WaitDataBox.Location = new System.Drawing.Point(130, 19);
            this.WaitDataBox.Name = "WaitDataBox";
            this.WaitDataBox.Size = new System.Drawing.Size(60, 20);
            this.WaitDataBox.TabIndex = 1;
            this.WaitDataBox.Text = "0";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(8, 48);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(72, 13);
            this.label50.TabIndex = 2;
            this.label50.Text = "Нет данных:";
            // 
            // NoDataBox
            // 
            this.NoDataBox.Location = new System.Drawing.Point(130, 45);
            this.NoDataBox.Name = "NoDataBox";
            this.NoDataBox.Size = new System.Drawing.Size(60, 20);
            this.NoDataBox.TabIndex = 3;
            this.NoDataBox.Text = "0";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(8, 74);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(66, 13);
            this.label51.TabIndex = 4;
            this.label51.Text = "Нет связи:";
            // 
            // NoConnectBox
            // 
            this.NoConnectBox.Location = new System.Drawing.Point(130, 71);
            this.NoConnectBox.Name = "NoConnectBox";
            this.NoConnectBox.Size = new System.Drawing.Size(60, 20);
            this.NoConnectBox.TabIndex = 5;
            this.NoConnectBox.Text = "0";
            // 
            // btnWaitRead
            // 
            this.btnWaitRead.Location = new System.Drawing.Point(230, 17);
            this.btnWaitRead.Name = "btnWaitRead";
            this.btnWaitRead.Size = new System.Drawing.Size(90, 23);
            this.btnWaitRead.TabIndex = 6;
            this.btnWaitRead.Text = "Читать";
            this.btnWaitRead.UseVisualStyleBackColor = true;
            this.btnWaitRead.Click += new System.EventHandler(this.btnWaitRead_Click);
            // 
            // btnWaitWrite
            // 
            this.btnWaitWrite.Location = new System.Drawing.Point(230, 46);
            this.btnWaitWrite.Name = "btnWaitWrite";
            this.btnWaitWrite.Size = new System.Drawing.Size(90, 23);
            this.btnWaitWrite.TabIndex = 7;
            this.btnWaitWrite.Text = "Записать";
            this.btnWaitWrite.UseVisualStyleBackColor = true;
            this.btnWaitWrite.Click += new System.EventHandler(this.btnWaitWrite_Click);
            // 
            // btnDebug
            // 
            this.btnDebug.Location = new System.Drawing.Point(342, 12);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(100, 23);
            this.btnDebug.TabIndex = 2;
            this.btnDebug.Text = "Отладка";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // Chk232
            // 
            this.Chk232.AutoSize = true;
            this.Chk232.Location = new System.Drawing.Point(342, 45);
            this.Chk232.Name = "Chk232";
            this.Chk232.Size = new System.Drawing.Size(61, 17);
            this.Chk232.TabIndex = 3;
            this.Chk232.Text = "RS-232";
            this.Chk232.UseVisualStyleBackColor = true;
            // 
            // ChkEth
            // 
            this.ChkEth.AutoSize = true;
            this.ChkEth.Location = new System.Drawing.Point(342, 68);
            this.ChkEth.Name = "ChkEth";
            this.ChkEth.Size = new System.Drawing.Size(74, 17);
            this.ChkEth.TabIndex = 4;
            this.ChkEth.Text = "Ethernet";
            this.ChkEth.UseVisualStyleBackColor = true;
            // 
            // ComPort
            // 
            this.ComPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.port_DataReceived);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "";
            // 
            // tmrConnection
            // 
            this.tmrConnection.Interval = 10000;
            this.tmrConnection.Tick += new System.EventHandler(this.tmrConnection_Tick);
            // 
            // tmrGsmRssi
            // 
            this.tmrGsmRssi.Interval = 5000;
            this.tmrGsmRssi.Tick += new System.EventHandler(this.tmrGsmRssi_Tick);
            // 
            // Garvevia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 720);
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.statusStrip1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "Garvevia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конфигуратор концентратора";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Garvevia_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Garvevia_KeyDown);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabMain.PerformLayout();
            this.tabList.ResumeLayout(false);
            this.tabList.PerformLayout();
            this.tabServer.ResumeLayout(false);
            this.tabServer.PerformLayout();
            this.tabRadio.ResumeLayout(false);
            this.tabRadio.PerformLayout();
            this.tabTuning.ResumeLayout(false);
            this.tabTuning.PerformLayout();
            this.tabItf.ResumeLayout(false);
            this.tabItf.PerformLayout();
            this.tabTechno.ResumeLayout(false);
            this.tabTechno.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox32.ResumeLayout(false);
            this.groupBox32.PerformLayout();
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox29.ResumeLayout(false);
            this.groupBox29.PerformLayout();
            this.grbBroadcast.ResumeLayout(false);
            this.grbBroadcast.PerformLayout();
            this.grBoxSendToServer.ResumeLayout(false);
            this.grBoxSendToServer.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.grpBoxAdditionalServer.ResumeLayout(false);
            this.grpBoxAdditionalServer.PerformLayout();
            this.groupBox34.ResumeLayout(false);
            this.groupBox34.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox22.ResumeLayout(false);
            this.groupBox22.PerformLayout();
            this.groupBox33.ResumeLayout(false);
            this.groupBox33.PerformLayout();
            this.groupBox39.ResumeLayout(false);
            this.groupBox39.PerformLayout();
            this.groupEth.ResumeLayout(false);
            this.groupEth.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.groupBoxDNS.ResumeLayout(false);
            this.groupBoxDNS.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox28.ResumeLayout(false);
            this.groupBox28.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox30.ResumeLayout(false);
            this.groupBox30.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            this.groupBox27.ResumeLayout(false);
            this.groupBox27.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox38.ResumeLayout(false);
            this.groupBox38.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.EetIdBox.ResumeLayout(false);
            this.EetIdBox.PerformLayout();
            this.GroupProtect.ResumeLayout(false);
            this.GroupProtect.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox37.ResumeLayout(false);
            this.groupBox37.PerformLayout();
            this.groupBox35.ResumeLayout(false);
            this.groupBox35.PerformLayout();
            this.groupBox36.ResumeLayout(false);
            this.groupBox36.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

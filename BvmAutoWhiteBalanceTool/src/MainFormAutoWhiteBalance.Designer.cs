namespace BvmAutoWhiteBalanceTool
{
    using System;

    using System.Windows.Forms;

    public partial class MainFormAutoWhiteBalance : System.Windows.Forms.Form
    {
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormAutoWhiteBalance));
            this.menuStrip_MainForm = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDefaultOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bVMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pVMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lMDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDebugBvm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDebugPvm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDebugLmd = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_NetworkSetup = new System.Windows.Forms.Button();
            this.groupBox_MonitorConnection = new System.Windows.Forms.GroupBox();
            this.button_ProbeCalibrate = new System.Windows.Forms.Button();
            this.label_ProbeStatusMenu = new System.Windows.Forms.Label();
            this.label_Probe = new System.Windows.Forms.Label();
            this.label_ProbeStatus = new System.Windows.Forms.Label();
            this.comboBox_SelectProbe = new System.Windows.Forms.ComboBox();
            this.label_ProbeSetupBar = new System.Windows.Forms.Label();
            this.label_ProbeSetup = new System.Windows.Forms.Label();
            this.textBox_MonitorIpAddress = new System.Windows.Forms.TextBox();
            this.label_MonitorList = new System.Windows.Forms.Label();
            this.label_IpAddress = new System.Windows.Forms.Label();
            this.button_ConnectMonitor = new System.Windows.Forms.Button();
            this.label_MonitorSelectionBar = new System.Windows.Forms.Label();
            this.textBox_MonitorId = new System.Windows.Forms.TextBox();
            this.label_MonitorSelection = new System.Windows.Forms.Label();
            this.button_ShowList = new System.Windows.Forms.Button();
            this.label_MonitorId = new System.Windows.Forms.Label();
            this.button_P2PReconnection = new System.Windows.Forms.Button();
            this.radioButton_Lan = new System.Windows.Forms.RadioButton();
            this.label_ConnectionType = new System.Windows.Forms.Label();
            this.radioButton_PeerToPeer = new System.Windows.Forms.RadioButton();
            this.label_NetworkAdapter = new System.Windows.Forms.Label();
            this.label_Network_Menubar = new System.Windows.Forms.Label();
            this.label_Network_Menu = new System.Windows.Forms.Label();
            this.groupBox_MeasuredData = new System.Windows.Forms.GroupBox();
            this.openlogfolder = new System.Windows.Forms.Button();
            this.label_MeasuredLuminance = new System.Windows.Forms.Label();
            this.Measure_Count_Label = new System.Windows.Forms.Label();
            this.label_ColorTemp = new System.Windows.Forms.Label();
            this.Measure_Counter = new System.Windows.Forms.TextBox();
            this.button_StartMeasuring = new System.Windows.Forms.Button();
            this.textBox_MeasuredDataLumiY = new System.Windows.Forms.TextBox();
            this.textBox_MeasuredDatay = new System.Windows.Forms.TextBox();
            this.textBox_MeasuredDatax = new System.Windows.Forms.TextBox();
            this.label_MeasureDataLumiY = new System.Windows.Forms.Label();
            this.label_MeasureDatay = new System.Windows.Forms.Label();
            this.label_MeasureDatax = new System.Windows.Forms.Label();
            this.groupBox_Target = new System.Windows.Forms.GroupBox();
            this.checkBox_YAdjustment_BVMHXXX10 = new System.Windows.Forms.CheckBox();
            this.checkBox_YAdjustment_PVMXXX00 = new System.Windows.Forms.CheckBox();
            this.checkBox_YAdjustment_BVMHX = new System.Windows.Forms.CheckBox();
            this.checkBox_YAdjustment_PVMX = new System.Windows.Forms.CheckBox();
            this.checkBox_YAdjustment_BVMX = new System.Windows.Forms.CheckBox();
            this.checkBox_YAdjustment_PVMA = new System.Windows.Forms.CheckBox();
            this.comboBox_LmdPvmInputSignal = new System.Windows.Forms.ComboBox();
            this.checkBox_ContrastBrightHold = new System.Windows.Forms.CheckBox();
            this.label_InputSignal = new System.Windows.Forms.Label();
            this.label_HighlightY = new System.Windows.Forms.Label();
            this.checkBox_YAdjustment = new System.Windows.Forms.CheckBox();
            this.button_AutoAdjustStart = new System.Windows.Forms.Button();
            this.label_LowhightY = new System.Windows.Forms.Label();
            this.textBox_TargetLumiLowlight = new System.Windows.Forms.TextBox();
            this.textBox_TargetLumiHighlight = new System.Windows.Forms.TextBox();
            this.label_TargetLowLight = new System.Windows.Forms.Label();
            this.label_TargetHighLight = new System.Windows.Forms.Label();
            this.label_LuminanceBar = new System.Windows.Forms.Label();
            this.label_Luminance = new System.Windows.Forms.Label();
            this.comboBox_ReferenceMonitorDevice = new System.Windows.Forms.ComboBox();
            this.label_ColorTargety = new System.Windows.Forms.Label();
            this.label_ColorTargetx = new System.Windows.Forms.Label();
            this.label_Reference = new System.Windows.Forms.Label();
            this.label_AdjustTarget = new System.Windows.Forms.Label();
            this.label_Equaly = new System.Windows.Forms.Label();
            this.checkBox_AutoOffset = new System.Windows.Forms.CheckBox();
            this.label_Equalx = new System.Windows.Forms.Label();
            this.label_OffsetValue = new System.Windows.Forms.Label();
            this.button_note = new System.Windows.Forms.Button();
            this.textBox_Offsety = new System.Windows.Forms.TextBox();
            this.label_Offset = new System.Windows.Forms.Label();
            this.label_Plusy = new System.Windows.Forms.Label();
            this.label_Plusx = new System.Windows.Forms.Label();
            this.textBox_Offsetx = new System.Windows.Forms.TextBox();
            this.comboBox_DefaultTarget = new System.Windows.Forms.ComboBox();
            this.label_SettoTarget = new System.Windows.Forms.Label();
            this.label_ColorTempBar = new System.Windows.Forms.Label();
            this.label_SetTo = new System.Windows.Forms.Label();
            this.label_Target = new System.Windows.Forms.Label();
            this.label_ConnectedMonitorName = new System.Windows.Forms.Label();
            this.label_ModelName = new System.Windows.Forms.Label();
            this.textBox_Targety = new System.Windows.Forms.TextBox();
            this.label_Targetx = new System.Windows.Forms.Label();
            this.label_Targety = new System.Windows.Forms.Label();
            this.textBox_Targetx = new System.Windows.Forms.TextBox();
            this.label_PresetDCine = new System.Windows.Forms.Label();
            this.label_XyzFormat = new System.Windows.Forms.Label();
            this.groupBox_Information = new System.Windows.Forms.GroupBox();
            this.text_Info_UserPreset = new System.Windows.Forms.Label();
            this.Label_Info_UserPreset = new System.Windows.Forms.Label();
            this.text_Info_ColorTemp = new System.Windows.Forms.Label();
            this.Label_Info_ColorTemp = new System.Windows.Forms.Label();
            this.menuStrip_MainForm.SuspendLayout();
            this.groupBox_MonitorConnection.SuspendLayout();
            this.groupBox_MeasuredData.SuspendLayout();
            this.groupBox_Target.SuspendLayout();
            this.groupBox_Information.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_MainForm
            // 
            this.menuStrip_MainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.maintenanceToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip_MainForm, "menuStrip_MainForm");
            this.menuStrip_MainForm.Name = "menuStrip_MainForm";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // maintenanceToolStripMenuItem
            // 
            this.maintenanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreDefaultOffsetToolStripMenuItem,
            this.debugDataToolStripMenuItem});
            this.maintenanceToolStripMenuItem.Name = "maintenanceToolStripMenuItem";
            resources.ApplyResources(this.maintenanceToolStripMenuItem, "maintenanceToolStripMenuItem");
            this.maintenanceToolStripMenuItem.Click += new System.EventHandler(this.maintenanceToolStripMenuItem_Click);
            // 
            // restoreDefaultOffsetToolStripMenuItem
            // 
            this.restoreDefaultOffsetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.bVMToolStripMenuItem,
            this.pVMToolStripMenuItem,
            this.lMDToolStripMenuItem});
            this.restoreDefaultOffsetToolStripMenuItem.Name = "restoreDefaultOffsetToolStripMenuItem";
            resources.ApplyResources(this.restoreDefaultOffsetToolStripMenuItem, "restoreDefaultOffsetToolStripMenuItem");
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            resources.ApplyResources(this.allToolStripMenuItem, "allToolStripMenuItem");
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // bVMToolStripMenuItem
            // 
            this.bVMToolStripMenuItem.Name = "bVMToolStripMenuItem";
            resources.ApplyResources(this.bVMToolStripMenuItem, "bVMToolStripMenuItem");
            this.bVMToolStripMenuItem.Click += new System.EventHandler(this.bVMToolStripMenuItem_Click);
            // 
            // pVMToolStripMenuItem
            // 
            this.pVMToolStripMenuItem.Name = "pVMToolStripMenuItem";
            resources.ApplyResources(this.pVMToolStripMenuItem, "pVMToolStripMenuItem");
            this.pVMToolStripMenuItem.Click += new System.EventHandler(this.pVMToolStripMenuItem_Click);
            // 
            // lMDToolStripMenuItem
            // 
            this.lMDToolStripMenuItem.Name = "lMDToolStripMenuItem";
            resources.ApplyResources(this.lMDToolStripMenuItem, "lMDToolStripMenuItem");
            this.lMDToolStripMenuItem.Click += new System.EventHandler(this.lMDToolStripMenuItem_Click);
            // 
            // debugDataToolStripMenuItem
            // 
            this.debugDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDebugBvm,
            this.toolStripMenuItemDebugPvm,
            this.toolStripMenuItemDebugLmd});
            this.debugDataToolStripMenuItem.Name = "debugDataToolStripMenuItem";
            resources.ApplyResources(this.debugDataToolStripMenuItem, "debugDataToolStripMenuItem");
            // 
            // toolStripMenuItemDebugBvm
            // 
            this.toolStripMenuItemDebugBvm.Name = "toolStripMenuItemDebugBvm";
            resources.ApplyResources(this.toolStripMenuItemDebugBvm, "toolStripMenuItemDebugBvm");
            this.toolStripMenuItemDebugBvm.Click += new System.EventHandler(this.toolStripMenuItemDebugBvm_Click);
            // 
            // toolStripMenuItemDebugPvm
            // 
            this.toolStripMenuItemDebugPvm.Name = "toolStripMenuItemDebugPvm";
            resources.ApplyResources(this.toolStripMenuItemDebugPvm, "toolStripMenuItemDebugPvm");
            this.toolStripMenuItemDebugPvm.Click += new System.EventHandler(this.toolStripMenuItemDebugPvm_Click);
            // 
            // toolStripMenuItemDebugLmd
            // 
            this.toolStripMenuItemDebugLmd.Name = "toolStripMenuItemDebugLmd";
            resources.ApplyResources(this.toolStripMenuItemDebugLmd, "toolStripMenuItemDebugLmd");
            this.toolStripMenuItemDebugLmd.Click += new System.EventHandler(this.toolStripMenuItemDebugLmd_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.versionToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.japaneseToolStripMenuItem});
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            resources.ApplyResources(this.manualToolStripMenuItem, "manualToolStripMenuItem");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            resources.ApplyResources(this.japaneseToolStripMenuItem, "japaneseToolStripMenuItem");
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
            // 
            // versionToolStripMenuItem
            // 
            this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
            resources.ApplyResources(this.versionToolStripMenuItem, "versionToolStripMenuItem");
            this.versionToolStripMenuItem.Click += new System.EventHandler(this.versionToolStripMenuItem_Click);
            // 
            // button_NetworkSetup
            // 
            resources.ApplyResources(this.button_NetworkSetup, "button_NetworkSetup");
            this.button_NetworkSetup.ForeColor = System.Drawing.Color.Black;
            this.button_NetworkSetup.Name = "button_NetworkSetup";
            this.button_NetworkSetup.UseVisualStyleBackColor = true;
            this.button_NetworkSetup.Click += new System.EventHandler(this.button_NetworkSetup_Click);
            // 
            // groupBox_MonitorConnection
            // 
            this.groupBox_MonitorConnection.Controls.Add(this.button_ProbeCalibrate);
            this.groupBox_MonitorConnection.Controls.Add(this.label_ProbeStatusMenu);
            this.groupBox_MonitorConnection.Controls.Add(this.label_Probe);
            this.groupBox_MonitorConnection.Controls.Add(this.label_ProbeStatus);
            this.groupBox_MonitorConnection.Controls.Add(this.comboBox_SelectProbe);
            this.groupBox_MonitorConnection.Controls.Add(this.label_ProbeSetupBar);
            this.groupBox_MonitorConnection.Controls.Add(this.label_ProbeSetup);
            this.groupBox_MonitorConnection.Controls.Add(this.textBox_MonitorIpAddress);
            this.groupBox_MonitorConnection.Controls.Add(this.label_MonitorList);
            this.groupBox_MonitorConnection.Controls.Add(this.label_IpAddress);
            this.groupBox_MonitorConnection.Controls.Add(this.button_ConnectMonitor);
            this.groupBox_MonitorConnection.Controls.Add(this.label_MonitorSelectionBar);
            this.groupBox_MonitorConnection.Controls.Add(this.textBox_MonitorId);
            this.groupBox_MonitorConnection.Controls.Add(this.label_MonitorSelection);
            this.groupBox_MonitorConnection.Controls.Add(this.button_ShowList);
            this.groupBox_MonitorConnection.Controls.Add(this.label_MonitorId);
            this.groupBox_MonitorConnection.Controls.Add(this.button_P2PReconnection);
            this.groupBox_MonitorConnection.Controls.Add(this.radioButton_Lan);
            this.groupBox_MonitorConnection.Controls.Add(this.label_ConnectionType);
            this.groupBox_MonitorConnection.Controls.Add(this.radioButton_PeerToPeer);
            this.groupBox_MonitorConnection.Controls.Add(this.label_NetworkAdapter);
            this.groupBox_MonitorConnection.Controls.Add(this.label_Network_Menubar);
            this.groupBox_MonitorConnection.Controls.Add(this.label_Network_Menu);
            this.groupBox_MonitorConnection.Controls.Add(this.button_NetworkSetup);
            resources.ApplyResources(this.groupBox_MonitorConnection, "groupBox_MonitorConnection");
            this.groupBox_MonitorConnection.ForeColor = System.Drawing.Color.Black;
            this.groupBox_MonitorConnection.Name = "groupBox_MonitorConnection";
            this.groupBox_MonitorConnection.TabStop = false;
            // 
            // button_ProbeCalibrate
            // 
            resources.ApplyResources(this.button_ProbeCalibrate, "button_ProbeCalibrate");
            this.button_ProbeCalibrate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_ProbeCalibrate.Name = "button_ProbeCalibrate";
            this.button_ProbeCalibrate.UseVisualStyleBackColor = true;
            this.button_ProbeCalibrate.Click += new System.EventHandler(this.button_ProbeCalibrate_Click);
            // 
            // label_ProbeStatusMenu
            // 
            resources.ApplyResources(this.label_ProbeStatusMenu, "label_ProbeStatusMenu");
            this.label_ProbeStatusMenu.ForeColor = System.Drawing.Color.Black;
            this.label_ProbeStatusMenu.Name = "label_ProbeStatusMenu";
            // 
            // label_Probe
            // 
            resources.ApplyResources(this.label_Probe, "label_Probe");
            this.label_Probe.ForeColor = System.Drawing.Color.Black;
            this.label_Probe.Name = "label_Probe";
            // 
            // label_ProbeStatus
            // 
            resources.ApplyResources(this.label_ProbeStatus, "label_ProbeStatus");
            this.label_ProbeStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_ProbeStatus.Name = "label_ProbeStatus";
            // 
            // comboBox_SelectProbe
            // 
            this.comboBox_SelectProbe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_SelectProbe, "comboBox_SelectProbe");
            this.comboBox_SelectProbe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBox_SelectProbe.FormattingEnabled = true;
            this.comboBox_SelectProbe.Items.AddRange(new object[] {
            resources.GetString("comboBox_SelectProbe.Items"),
            resources.GetString("comboBox_SelectProbe.Items1"),
            resources.GetString("comboBox_SelectProbe.Items2"),
            resources.GetString("comboBox_SelectProbe.Items3"),
            resources.GetString("comboBox_SelectProbe.Items4"),
            resources.GetString("comboBox_SelectProbe.Items5"),
            resources.GetString("comboBox_SelectProbe.Items6"),
            resources.GetString("comboBox_SelectProbe.Items7"),
            resources.GetString("comboBox_SelectProbe.Items8"),
            resources.GetString("comboBox_SelectProbe.Items9")});
            this.comboBox_SelectProbe.Name = "comboBox_SelectProbe";
            this.comboBox_SelectProbe.SelectionChangeCommitted += new System.EventHandler(this.comboBox_SelectProbe_SelectionChangeCommitted);
            this.comboBox_SelectProbe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_SelectProbe_KeyDown);
            this.comboBox_SelectProbe.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBox_SelectProbe_MouseClick);
            // 
            // label_ProbeSetupBar
            // 
            this.label_ProbeSetupBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_ProbeSetupBar, "label_ProbeSetupBar");
            this.label_ProbeSetupBar.ForeColor = System.Drawing.Color.Black;
            this.label_ProbeSetupBar.Name = "label_ProbeSetupBar";
            // 
            // label_ProbeSetup
            // 
            resources.ApplyResources(this.label_ProbeSetup, "label_ProbeSetup");
            this.label_ProbeSetup.Name = "label_ProbeSetup";
            // 
            // textBox_MonitorIpAddress
            // 
            resources.ApplyResources(this.textBox_MonitorIpAddress, "textBox_MonitorIpAddress");
            this.textBox_MonitorIpAddress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_MonitorIpAddress.Name = "textBox_MonitorIpAddress";
            this.textBox_MonitorIpAddress.ReadOnly = true;
            this.textBox_MonitorIpAddress.TabStop = false;
            // 
            // label_MonitorList
            // 
            resources.ApplyResources(this.label_MonitorList, "label_MonitorList");
            this.label_MonitorList.ForeColor = System.Drawing.Color.Black;
            this.label_MonitorList.Name = "label_MonitorList";
            // 
            // label_IpAddress
            // 
            resources.ApplyResources(this.label_IpAddress, "label_IpAddress");
            this.label_IpAddress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_IpAddress.Name = "label_IpAddress";
            // 
            // button_ConnectMonitor
            // 
            resources.ApplyResources(this.button_ConnectMonitor, "button_ConnectMonitor");
            this.button_ConnectMonitor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_ConnectMonitor.Name = "button_ConnectMonitor";
            this.button_ConnectMonitor.UseVisualStyleBackColor = true;
            this.button_ConnectMonitor.Click += new System.EventHandler(this.button_ConnectMonitor_Click);
            // 
            // label_MonitorSelectionBar
            // 
            this.label_MonitorSelectionBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_MonitorSelectionBar, "label_MonitorSelectionBar");
            this.label_MonitorSelectionBar.ForeColor = System.Drawing.Color.Black;
            this.label_MonitorSelectionBar.Name = "label_MonitorSelectionBar";
            // 
            // textBox_MonitorId
            // 
            resources.ApplyResources(this.textBox_MonitorId, "textBox_MonitorId");
            this.textBox_MonitorId.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_MonitorId.Name = "textBox_MonitorId";
            this.textBox_MonitorId.TextChanged += new System.EventHandler(this.textBox_MonitorId_TextChanged);
            this.textBox_MonitorId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_MonitorId_KeyDown);
            // 
            // label_MonitorSelection
            // 
            resources.ApplyResources(this.label_MonitorSelection, "label_MonitorSelection");
            this.label_MonitorSelection.Name = "label_MonitorSelection";
            // 
            // button_ShowList
            // 
            resources.ApplyResources(this.button_ShowList, "button_ShowList");
            this.button_ShowList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_ShowList.Name = "button_ShowList";
            this.button_ShowList.UseVisualStyleBackColor = true;
            this.button_ShowList.Click += new System.EventHandler(this.button_ShowList_Click);
            // 
            // label_MonitorId
            // 
            resources.ApplyResources(this.label_MonitorId, "label_MonitorId");
            this.label_MonitorId.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_MonitorId.Name = "label_MonitorId";
            // 
            // button_P2PReconnection
            // 
            resources.ApplyResources(this.button_P2PReconnection, "button_P2PReconnection");
            this.button_P2PReconnection.ForeColor = System.Drawing.Color.Black;
            this.button_P2PReconnection.Name = "button_P2PReconnection";
            this.button_P2PReconnection.UseVisualStyleBackColor = true;
            this.button_P2PReconnection.Click += new System.EventHandler(this.button_P2PReconnection_Click);
            // 
            // radioButton_Lan
            // 
            resources.ApplyResources(this.radioButton_Lan, "radioButton_Lan");
            this.radioButton_Lan.Checked = true;
            this.radioButton_Lan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_Lan.Name = "radioButton_Lan";
            this.radioButton_Lan.TabStop = true;
            this.radioButton_Lan.UseVisualStyleBackColor = true;
            // 
            // label_ConnectionType
            // 
            resources.ApplyResources(this.label_ConnectionType, "label_ConnectionType");
            this.label_ConnectionType.ForeColor = System.Drawing.Color.Black;
            this.label_ConnectionType.Name = "label_ConnectionType";
            // 
            // radioButton_PeerToPeer
            // 
            resources.ApplyResources(this.radioButton_PeerToPeer, "radioButton_PeerToPeer");
            this.radioButton_PeerToPeer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_PeerToPeer.Name = "radioButton_PeerToPeer";
            this.radioButton_PeerToPeer.TabStop = true;
            this.radioButton_PeerToPeer.UseVisualStyleBackColor = true;
            this.radioButton_PeerToPeer.CheckedChanged += new System.EventHandler(this.radioButton_PeerToPeer_CheckedChanged);
            // 
            // label_NetworkAdapter
            // 
            resources.ApplyResources(this.label_NetworkAdapter, "label_NetworkAdapter");
            this.label_NetworkAdapter.ForeColor = System.Drawing.Color.Black;
            this.label_NetworkAdapter.Name = "label_NetworkAdapter";
            // 
            // label_Network_Menubar
            // 
            this.label_Network_Menubar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_Network_Menubar, "label_Network_Menubar");
            this.label_Network_Menubar.ForeColor = System.Drawing.Color.Black;
            this.label_Network_Menubar.Name = "label_Network_Menubar";
            // 
            // label_Network_Menu
            // 
            resources.ApplyResources(this.label_Network_Menu, "label_Network_Menu");
            this.label_Network_Menu.Name = "label_Network_Menu";
            // 
            // groupBox_MeasuredData
            // 
            this.groupBox_MeasuredData.Controls.Add(this.openlogfolder);
            this.groupBox_MeasuredData.Controls.Add(this.label_MeasuredLuminance);
            this.groupBox_MeasuredData.Controls.Add(this.Measure_Count_Label);
            this.groupBox_MeasuredData.Controls.Add(this.label_ColorTemp);
            this.groupBox_MeasuredData.Controls.Add(this.Measure_Counter);
            this.groupBox_MeasuredData.Controls.Add(this.button_StartMeasuring);
            this.groupBox_MeasuredData.Controls.Add(this.textBox_MeasuredDataLumiY);
            this.groupBox_MeasuredData.Controls.Add(this.textBox_MeasuredDatay);
            this.groupBox_MeasuredData.Controls.Add(this.textBox_MeasuredDatax);
            this.groupBox_MeasuredData.Controls.Add(this.label_MeasureDataLumiY);
            this.groupBox_MeasuredData.Controls.Add(this.label_MeasureDatay);
            this.groupBox_MeasuredData.Controls.Add(this.label_MeasureDatax);
            resources.ApplyResources(this.groupBox_MeasuredData, "groupBox_MeasuredData");
            this.groupBox_MeasuredData.ForeColor = System.Drawing.Color.Black;
            this.groupBox_MeasuredData.Name = "groupBox_MeasuredData";
            this.groupBox_MeasuredData.TabStop = false;
            // 
            // openlogfolder
            // 
            resources.ApplyResources(this.openlogfolder, "openlogfolder");
            this.openlogfolder.ForeColor = System.Drawing.Color.Black;
            this.openlogfolder.Name = "openlogfolder";
            this.openlogfolder.UseVisualStyleBackColor = true;
            this.openlogfolder.Click += new System.EventHandler(this.openlogfolder_Click);
            // 
            // label_MeasuredLuminance
            // 
            resources.ApplyResources(this.label_MeasuredLuminance, "label_MeasuredLuminance");
            this.label_MeasuredLuminance.Name = "label_MeasuredLuminance";
            // 
            // Measure_Count_Label
            // 
            resources.ApplyResources(this.Measure_Count_Label, "Measure_Count_Label");
            this.Measure_Count_Label.Name = "Measure_Count_Label";
            // 
            // label_ColorTemp
            // 
            resources.ApplyResources(this.label_ColorTemp, "label_ColorTemp");
            this.label_ColorTemp.ForeColor = System.Drawing.Color.Black;
            this.label_ColorTemp.Name = "label_ColorTemp";
            // 
            // Measure_Counter
            // 
            resources.ApplyResources(this.Measure_Counter, "Measure_Counter");
            this.Measure_Counter.ForeColor = System.Drawing.Color.Black;
            this.Measure_Counter.Name = "Measure_Counter";
            this.Measure_Counter.ReadOnly = true;
            this.Measure_Counter.TabStop = false;
            // 
            // button_StartMeasuring
            // 
            resources.ApplyResources(this.button_StartMeasuring, "button_StartMeasuring");
            this.button_StartMeasuring.ForeColor = System.Drawing.Color.Black;
            this.button_StartMeasuring.Name = "button_StartMeasuring";
            this.button_StartMeasuring.UseVisualStyleBackColor = true;
            this.button_StartMeasuring.Click += new System.EventHandler(this.button_StartMeasuring_Click);
            // 
            // textBox_MeasuredDataLumiY
            // 
            resources.ApplyResources(this.textBox_MeasuredDataLumiY, "textBox_MeasuredDataLumiY");
            this.textBox_MeasuredDataLumiY.ForeColor = System.Drawing.Color.Black;
            this.textBox_MeasuredDataLumiY.Name = "textBox_MeasuredDataLumiY";
            this.textBox_MeasuredDataLumiY.ReadOnly = true;
            this.textBox_MeasuredDataLumiY.TabStop = false;
            // 
            // textBox_MeasuredDatay
            // 
            resources.ApplyResources(this.textBox_MeasuredDatay, "textBox_MeasuredDatay");
            this.textBox_MeasuredDatay.ForeColor = System.Drawing.Color.Black;
            this.textBox_MeasuredDatay.Name = "textBox_MeasuredDatay";
            this.textBox_MeasuredDatay.ReadOnly = true;
            this.textBox_MeasuredDatay.TabStop = false;
            // 
            // textBox_MeasuredDatax
            // 
            resources.ApplyResources(this.textBox_MeasuredDatax, "textBox_MeasuredDatax");
            this.textBox_MeasuredDatax.ForeColor = System.Drawing.Color.Black;
            this.textBox_MeasuredDatax.Name = "textBox_MeasuredDatax";
            this.textBox_MeasuredDatax.ReadOnly = true;
            this.textBox_MeasuredDatax.TabStop = false;
            // 
            // label_MeasureDataLumiY
            // 
            resources.ApplyResources(this.label_MeasureDataLumiY, "label_MeasureDataLumiY");
            this.label_MeasureDataLumiY.ForeColor = System.Drawing.Color.Black;
            this.label_MeasureDataLumiY.Name = "label_MeasureDataLumiY";
            // 
            // label_MeasureDatay
            // 
            resources.ApplyResources(this.label_MeasureDatay, "label_MeasureDatay");
            this.label_MeasureDatay.ForeColor = System.Drawing.Color.Black;
            this.label_MeasureDatay.Name = "label_MeasureDatay";
            // 
            // label_MeasureDatax
            // 
            resources.ApplyResources(this.label_MeasureDatax, "label_MeasureDatax");
            this.label_MeasureDatax.ForeColor = System.Drawing.Color.Black;
            this.label_MeasureDatax.Name = "label_MeasureDatax";
            // 
            // groupBox_Target
            // 
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_BVMHXXX10);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_PVMXXX00);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_BVMHX);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_PVMX);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_BVMX);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment_PVMA);
            this.groupBox_Target.Controls.Add(this.comboBox_LmdPvmInputSignal);
            this.groupBox_Target.Controls.Add(this.checkBox_ContrastBrightHold);
            this.groupBox_Target.Controls.Add(this.label_InputSignal);
            this.groupBox_Target.Controls.Add(this.label_HighlightY);
            this.groupBox_Target.Controls.Add(this.checkBox_YAdjustment);
            this.groupBox_Target.Controls.Add(this.button_AutoAdjustStart);
            this.groupBox_Target.Controls.Add(this.label_LowhightY);
            this.groupBox_Target.Controls.Add(this.textBox_TargetLumiLowlight);
            this.groupBox_Target.Controls.Add(this.textBox_TargetLumiHighlight);
            this.groupBox_Target.Controls.Add(this.label_TargetLowLight);
            this.groupBox_Target.Controls.Add(this.label_TargetHighLight);
            this.groupBox_Target.Controls.Add(this.label_LuminanceBar);
            this.groupBox_Target.Controls.Add(this.label_Luminance);
            this.groupBox_Target.Controls.Add(this.comboBox_ReferenceMonitorDevice);
            this.groupBox_Target.Controls.Add(this.label_ColorTargety);
            this.groupBox_Target.Controls.Add(this.label_ColorTargetx);
            this.groupBox_Target.Controls.Add(this.label_Reference);
            this.groupBox_Target.Controls.Add(this.label_AdjustTarget);
            this.groupBox_Target.Controls.Add(this.label_Equaly);
            this.groupBox_Target.Controls.Add(this.checkBox_AutoOffset);
            this.groupBox_Target.Controls.Add(this.label_Equalx);
            this.groupBox_Target.Controls.Add(this.label_OffsetValue);
            this.groupBox_Target.Controls.Add(this.button_note);
            this.groupBox_Target.Controls.Add(this.textBox_Offsety);
            this.groupBox_Target.Controls.Add(this.label_Offset);
            this.groupBox_Target.Controls.Add(this.label_Plusy);
            this.groupBox_Target.Controls.Add(this.label_Plusx);
            this.groupBox_Target.Controls.Add(this.textBox_Offsetx);
            this.groupBox_Target.Controls.Add(this.comboBox_DefaultTarget);
            this.groupBox_Target.Controls.Add(this.label_SettoTarget);
            this.groupBox_Target.Controls.Add(this.label_ColorTempBar);
            this.groupBox_Target.Controls.Add(this.label_SetTo);
            this.groupBox_Target.Controls.Add(this.label_Target);
            this.groupBox_Target.Controls.Add(this.label_ConnectedMonitorName);
            this.groupBox_Target.Controls.Add(this.label_ModelName);
            this.groupBox_Target.Controls.Add(this.textBox_Targety);
            this.groupBox_Target.Controls.Add(this.label_Targetx);
            this.groupBox_Target.Controls.Add(this.label_Targety);
            this.groupBox_Target.Controls.Add(this.textBox_Targetx);
            resources.ApplyResources(this.groupBox_Target, "groupBox_Target");
            this.groupBox_Target.ForeColor = System.Drawing.Color.Black;
            this.groupBox_Target.Name = "groupBox_Target";
            this.groupBox_Target.TabStop = false;
            // 
            // checkBox_YAdjustment_BVMHXXX10
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_BVMHXXX10, "checkBox_YAdjustment_BVMHXXX10");
            this.checkBox_YAdjustment_BVMHXXX10.Checked = true;
            this.checkBox_YAdjustment_BVMHXXX10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_BVMHXXX10.Name = "checkBox_YAdjustment_BVMHXXX10";
            this.checkBox_YAdjustment_BVMHXXX10.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_BVMHXXX10.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_BVMHXXX10_CheckedChanged);
            // 
            // checkBox_YAdjustment_PVMXXX00
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_PVMXXX00, "checkBox_YAdjustment_PVMXXX00");
            this.checkBox_YAdjustment_PVMXXX00.Checked = true;
            this.checkBox_YAdjustment_PVMXXX00.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_PVMXXX00.Name = "checkBox_YAdjustment_PVMXXX00";
            this.checkBox_YAdjustment_PVMXXX00.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_PVMXXX00.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_PVMXXX00_CheckedChanged);
            // 
            // checkBox_YAdjustment_BVMHX
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_BVMHX, "checkBox_YAdjustment_BVMHX");
            this.checkBox_YAdjustment_BVMHX.Checked = true;
            this.checkBox_YAdjustment_BVMHX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_BVMHX.Name = "checkBox_YAdjustment_BVMHX";
            this.checkBox_YAdjustment_BVMHX.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_BVMHX.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_BVMHX_CheckedChanged);
            // 
            // checkBox_YAdjustment_PVMX
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_PVMX, "checkBox_YAdjustment_PVMX");
            this.checkBox_YAdjustment_PVMX.Checked = true;
            this.checkBox_YAdjustment_PVMX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_PVMX.Name = "checkBox_YAdjustment_PVMX";
            this.checkBox_YAdjustment_PVMX.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_PVMX.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_PVMX_CheckedChanged);
            // 
            // checkBox_YAdjustment_BVMX
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_BVMX, "checkBox_YAdjustment_BVMX");
            this.checkBox_YAdjustment_BVMX.Checked = true;
            this.checkBox_YAdjustment_BVMX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_BVMX.Name = "checkBox_YAdjustment_BVMX";
            this.checkBox_YAdjustment_BVMX.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_BVMX.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_BVMX_CheckedChanged);
            // 
            // checkBox_YAdjustment_PVMA
            // 
            resources.ApplyResources(this.checkBox_YAdjustment_PVMA, "checkBox_YAdjustment_PVMA");
            this.checkBox_YAdjustment_PVMA.Checked = true;
            this.checkBox_YAdjustment_PVMA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_YAdjustment_PVMA.Name = "checkBox_YAdjustment_PVMA";
            this.checkBox_YAdjustment_PVMA.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment_PVMA.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_PVMA_CheckedChanged);
            // 
            // comboBox_LmdPvmInputSignal
            // 
            this.comboBox_LmdPvmInputSignal.Cursor = System.Windows.Forms.Cursors.Default;
            this.comboBox_LmdPvmInputSignal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_LmdPvmInputSignal, "comboBox_LmdPvmInputSignal");
            this.comboBox_LmdPvmInputSignal.ForeColor = System.Drawing.Color.Black;
            this.comboBox_LmdPvmInputSignal.FormattingEnabled = true;
            this.comboBox_LmdPvmInputSignal.Items.AddRange(new object[] {
            resources.GetString("comboBox_LmdPvmInputSignal.Items"),
            resources.GetString("comboBox_LmdPvmInputSignal.Items1"),
            resources.GetString("comboBox_LmdPvmInputSignal.Items2"),
            resources.GetString("comboBox_LmdPvmInputSignal.Items3")});
            this.comboBox_LmdPvmInputSignal.Name = "comboBox_LmdPvmInputSignal";
            this.comboBox_LmdPvmInputSignal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_LmdPvmInputSignal_KeyDown);
            // 
            // checkBox_ContrastBrightHold
            // 
            resources.ApplyResources(this.checkBox_ContrastBrightHold, "checkBox_ContrastBrightHold");
            this.checkBox_ContrastBrightHold.Checked = true;
            this.checkBox_ContrastBrightHold.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ContrastBrightHold.ForeColor = System.Drawing.Color.Black;
            this.checkBox_ContrastBrightHold.Name = "checkBox_ContrastBrightHold";
            this.checkBox_ContrastBrightHold.UseVisualStyleBackColor = true;
            this.checkBox_ContrastBrightHold.CheckedChanged += new System.EventHandler(this.checkBox_ContrastBrightHold_CheckedChanged);
            // 
            // label_InputSignal
            // 
            resources.ApplyResources(this.label_InputSignal, "label_InputSignal");
            this.label_InputSignal.Name = "label_InputSignal";
            // 
            // label_HighlightY
            // 
            resources.ApplyResources(this.label_HighlightY, "label_HighlightY");
            this.label_HighlightY.ForeColor = System.Drawing.Color.Black;
            this.label_HighlightY.Name = "label_HighlightY";
            // 
            // checkBox_YAdjustment
            // 
            resources.ApplyResources(this.checkBox_YAdjustment, "checkBox_YAdjustment");
            this.checkBox_YAdjustment.Name = "checkBox_YAdjustment";
            this.checkBox_YAdjustment.UseVisualStyleBackColor = true;
            this.checkBox_YAdjustment.CheckedChanged += new System.EventHandler(this.checkBox_YAdjustment_CheckedChanged);
            // 
            // button_AutoAdjustStart
            // 
            resources.ApplyResources(this.button_AutoAdjustStart, "button_AutoAdjustStart");
            this.button_AutoAdjustStart.ForeColor = System.Drawing.Color.Black;
            this.button_AutoAdjustStart.Name = "button_AutoAdjustStart";
            this.button_AutoAdjustStart.UseVisualStyleBackColor = true;
            this.button_AutoAdjustStart.Click += new System.EventHandler(this.button_AutoAdjustStart_Click);
            // 
            // label_LowhightY
            // 
            resources.ApplyResources(this.label_LowhightY, "label_LowhightY");
            this.label_LowhightY.ForeColor = System.Drawing.Color.Black;
            this.label_LowhightY.Name = "label_LowhightY";
            // 
            // textBox_TargetLumiLowlight
            // 
            resources.ApplyResources(this.textBox_TargetLumiLowlight, "textBox_TargetLumiLowlight");
            this.textBox_TargetLumiLowlight.ForeColor = System.Drawing.Color.Black;
            this.textBox_TargetLumiLowlight.Name = "textBox_TargetLumiLowlight";
            this.textBox_TargetLumiLowlight.TextChanged += new System.EventHandler(this.textBox_TargetLumiLowlight_TextChanged);
            this.textBox_TargetLumiLowlight.Leave += new System.EventHandler(this.textBox_TargetLumiLowlight_Leave);
            // 
            // textBox_TargetLumiHighlight
            // 
            resources.ApplyResources(this.textBox_TargetLumiHighlight, "textBox_TargetLumiHighlight");
            this.textBox_TargetLumiHighlight.ForeColor = System.Drawing.Color.Black;
            this.textBox_TargetLumiHighlight.Name = "textBox_TargetLumiHighlight";
            this.textBox_TargetLumiHighlight.TextChanged += new System.EventHandler(this.textBox_TargetLumiHighlight_TextChanged);
            this.textBox_TargetLumiHighlight.Leave += new System.EventHandler(this.textBox_TargetLumiHighlight_Leave);
            // 
            // label_TargetLowLight
            // 
            resources.ApplyResources(this.label_TargetLowLight, "label_TargetLowLight");
            this.label_TargetLowLight.ForeColor = System.Drawing.Color.Black;
            this.label_TargetLowLight.Name = "label_TargetLowLight";
            // 
            // label_TargetHighLight
            // 
            resources.ApplyResources(this.label_TargetHighLight, "label_TargetHighLight");
            this.label_TargetHighLight.ForeColor = System.Drawing.Color.Black;
            this.label_TargetHighLight.Name = "label_TargetHighLight";
            // 
            // label_LuminanceBar
            // 
            this.label_LuminanceBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_LuminanceBar, "label_LuminanceBar");
            this.label_LuminanceBar.ForeColor = System.Drawing.Color.Black;
            this.label_LuminanceBar.Name = "label_LuminanceBar";
            // 
            // label_Luminance
            // 
            resources.ApplyResources(this.label_Luminance, "label_Luminance");
            this.label_Luminance.ForeColor = System.Drawing.Color.Black;
            this.label_Luminance.Name = "label_Luminance";
            // 
            // comboBox_ReferenceMonitorDevice
            // 
            this.comboBox_ReferenceMonitorDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_ReferenceMonitorDevice, "comboBox_ReferenceMonitorDevice");
            this.comboBox_ReferenceMonitorDevice.ForeColor = System.Drawing.Color.Black;
            this.comboBox_ReferenceMonitorDevice.FormattingEnabled = true;
            this.comboBox_ReferenceMonitorDevice.Name = "comboBox_ReferenceMonitorDevice";
            this.comboBox_ReferenceMonitorDevice.SelectionChangeCommitted += new System.EventHandler(this.comboBox_ReferenceMonitorDevice_SelectionChangeCommitted);
            this.comboBox_ReferenceMonitorDevice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_ReferenceMonitorDevice_KeyDown);
            // 
            // label_ColorTargety
            // 
            resources.ApplyResources(this.label_ColorTargety, "label_ColorTargety");
            this.label_ColorTargety.ForeColor = System.Drawing.Color.Black;
            this.label_ColorTargety.Name = "label_ColorTargety";
            // 
            // label_ColorTargetx
            // 
            resources.ApplyResources(this.label_ColorTargetx, "label_ColorTargetx");
            this.label_ColorTargetx.ForeColor = System.Drawing.Color.Black;
            this.label_ColorTargetx.Name = "label_ColorTargetx";
            // 
            // label_Reference
            // 
            resources.ApplyResources(this.label_Reference, "label_Reference");
            this.label_Reference.ForeColor = System.Drawing.Color.Black;
            this.label_Reference.Name = "label_Reference";
            // 
            // label_AdjustTarget
            // 
            resources.ApplyResources(this.label_AdjustTarget, "label_AdjustTarget");
            this.label_AdjustTarget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_AdjustTarget.Name = "label_AdjustTarget";
            // 
            // label_Equaly
            // 
            resources.ApplyResources(this.label_Equaly, "label_Equaly");
            this.label_Equaly.ForeColor = System.Drawing.Color.Black;
            this.label_Equaly.Name = "label_Equaly";
            // 
            // checkBox_AutoOffset
            // 
            resources.ApplyResources(this.checkBox_AutoOffset, "checkBox_AutoOffset");
            this.checkBox_AutoOffset.ForeColor = System.Drawing.Color.Black;
            this.checkBox_AutoOffset.Name = "checkBox_AutoOffset";
            this.checkBox_AutoOffset.UseVisualStyleBackColor = true;
            this.checkBox_AutoOffset.CheckedChanged += new System.EventHandler(this.checkBox_AutoOffset_CheckedChanged);
            // 
            // label_Equalx
            // 
            resources.ApplyResources(this.label_Equalx, "label_Equalx");
            this.label_Equalx.ForeColor = System.Drawing.Color.Black;
            this.label_Equalx.Name = "label_Equalx";
            // 
            // label_OffsetValue
            // 
            resources.ApplyResources(this.label_OffsetValue, "label_OffsetValue");
            this.label_OffsetValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_OffsetValue.Name = "label_OffsetValue";
            // 
            // button_note
            // 
            resources.ApplyResources(this.button_note, "button_note");
            this.button_note.ForeColor = System.Drawing.Color.Black;
            this.button_note.Name = "button_note";
            this.button_note.UseVisualStyleBackColor = true;
            this.button_note.Click += new System.EventHandler(this.button_note_Click);
            // 
            // textBox_Offsety
            // 
            resources.ApplyResources(this.textBox_Offsety, "textBox_Offsety");
            this.textBox_Offsety.ForeColor = System.Drawing.Color.Black;
            this.textBox_Offsety.Name = "textBox_Offsety";
            this.textBox_Offsety.TextChanged += new System.EventHandler(this.textBox_Offsety_TextChanged);
            // 
            // label_Offset
            // 
            resources.ApplyResources(this.label_Offset, "label_Offset");
            this.label_Offset.ForeColor = System.Drawing.Color.Black;
            this.label_Offset.Name = "label_Offset";
            // 
            // label_Plusy
            // 
            resources.ApplyResources(this.label_Plusy, "label_Plusy");
            this.label_Plusy.ForeColor = System.Drawing.Color.Black;
            this.label_Plusy.Name = "label_Plusy";
            // 
            // label_Plusx
            // 
            resources.ApplyResources(this.label_Plusx, "label_Plusx");
            this.label_Plusx.ForeColor = System.Drawing.Color.Black;
            this.label_Plusx.Name = "label_Plusx";
            // 
            // textBox_Offsetx
            // 
            resources.ApplyResources(this.textBox_Offsetx, "textBox_Offsetx");
            this.textBox_Offsetx.ForeColor = System.Drawing.Color.Black;
            this.textBox_Offsetx.Name = "textBox_Offsetx";
            this.textBox_Offsetx.TextChanged += new System.EventHandler(this.textBox_Offsetx_TextChanged);
            // 
            // comboBox_DefaultTarget
            // 
            this.comboBox_DefaultTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_DefaultTarget, "comboBox_DefaultTarget");
            this.comboBox_DefaultTarget.ForeColor = System.Drawing.Color.Black;
            this.comboBox_DefaultTarget.FormattingEnabled = true;
            this.comboBox_DefaultTarget.Name = "comboBox_DefaultTarget";
            this.comboBox_DefaultTarget.SelectedIndexChanged += new System.EventHandler(this.comboBox_DefaultTarget_SelectedIndexChanged);
            this.comboBox_DefaultTarget.DropDownClosed += new System.EventHandler(this.comboBox_DefaultTarget_DropDownClosed);
            this.comboBox_DefaultTarget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_DefaultTarget_KeyDown);
            // 
            // label_SettoTarget
            // 
            resources.ApplyResources(this.label_SettoTarget, "label_SettoTarget");
            this.label_SettoTarget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_SettoTarget.Name = "label_SettoTarget";
            // 
            // label_ColorTempBar
            // 
            this.label_ColorTempBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label_ColorTempBar, "label_ColorTempBar");
            this.label_ColorTempBar.ForeColor = System.Drawing.Color.Black;
            this.label_ColorTempBar.Name = "label_ColorTempBar";
            // 
            // label_SetTo
            // 
            resources.ApplyResources(this.label_SetTo, "label_SetTo");
            this.label_SetTo.ForeColor = System.Drawing.Color.Black;
            this.label_SetTo.Name = "label_SetTo";
            // 
            // label_Target
            // 
            resources.ApplyResources(this.label_Target, "label_Target");
            this.label_Target.ForeColor = System.Drawing.Color.Black;
            this.label_Target.Name = "label_Target";
            // 
            // label_ConnectedMonitorName
            // 
            resources.ApplyResources(this.label_ConnectedMonitorName, "label_ConnectedMonitorName");
            this.label_ConnectedMonitorName.ForeColor = System.Drawing.Color.Black;
            this.label_ConnectedMonitorName.Name = "label_ConnectedMonitorName";
            // 
            // label_ModelName
            // 
            resources.ApplyResources(this.label_ModelName, "label_ModelName");
            this.label_ModelName.ForeColor = System.Drawing.Color.Black;
            this.label_ModelName.Name = "label_ModelName";
            // 
            // textBox_Targety
            // 
            resources.ApplyResources(this.textBox_Targety, "textBox_Targety");
            this.textBox_Targety.ForeColor = System.Drawing.Color.Black;
            this.textBox_Targety.Name = "textBox_Targety";
            this.textBox_Targety.TextChanged += new System.EventHandler(this.textBox_Targety_TextChanged);
            this.textBox_Targety.Leave += new System.EventHandler(this.textBox_Targety_Leave);
            // 
            // label_Targetx
            // 
            resources.ApplyResources(this.label_Targetx, "label_Targetx");
            this.label_Targetx.ForeColor = System.Drawing.Color.Black;
            this.label_Targetx.Name = "label_Targetx";
            // 
            // label_Targety
            // 
            resources.ApplyResources(this.label_Targety, "label_Targety");
            this.label_Targety.ForeColor = System.Drawing.Color.Black;
            this.label_Targety.Name = "label_Targety";
            // 
            // textBox_Targetx
            // 
            resources.ApplyResources(this.textBox_Targetx, "textBox_Targetx");
            this.textBox_Targetx.ForeColor = System.Drawing.Color.Black;
            this.textBox_Targetx.Name = "textBox_Targetx";
            this.textBox_Targetx.TextChanged += new System.EventHandler(this.textBox_Targetx_TextChanged);
            this.textBox_Targetx.Leave += new System.EventHandler(this.textBox_Targetx_Leave);
            // 
            // label_PresetDCine
            // 
            resources.ApplyResources(this.label_PresetDCine, "label_PresetDCine");
            this.label_PresetDCine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_PresetDCine.Name = "label_PresetDCine";
            // 
            // label_XyzFormat
            // 
            resources.ApplyResources(this.label_XyzFormat, "label_XyzFormat");
            this.label_XyzFormat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_XyzFormat.Name = "label_XyzFormat";
            // 
            // groupBox_Information
            // 
            this.groupBox_Information.Controls.Add(this.text_Info_UserPreset);
            this.groupBox_Information.Controls.Add(this.Label_Info_UserPreset);
            this.groupBox_Information.Controls.Add(this.text_Info_ColorTemp);
            this.groupBox_Information.Controls.Add(this.Label_Info_ColorTemp);
            this.groupBox_Information.Controls.Add(this.label_XyzFormat);
            this.groupBox_Information.Controls.Add(this.label_PresetDCine);
            resources.ApplyResources(this.groupBox_Information, "groupBox_Information");
            this.groupBox_Information.ForeColor = System.Drawing.Color.Black;
            this.groupBox_Information.Name = "groupBox_Information";
            this.groupBox_Information.TabStop = false;
            // 
            // text_Info_UserPreset
            // 
            resources.ApplyResources(this.text_Info_UserPreset, "text_Info_UserPreset");
            this.text_Info_UserPreset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.text_Info_UserPreset.Name = "text_Info_UserPreset";
            // 
            // Label_Info_UserPreset
            // 
            resources.ApplyResources(this.Label_Info_UserPreset, "Label_Info_UserPreset");
            this.Label_Info_UserPreset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label_Info_UserPreset.Name = "Label_Info_UserPreset";
            // 
            // text_Info_ColorTemp
            // 
            resources.ApplyResources(this.text_Info_ColorTemp, "text_Info_ColorTemp");
            this.text_Info_ColorTemp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.text_Info_ColorTemp.Name = "text_Info_ColorTemp";
            // 
            // Label_Info_ColorTemp
            // 
            resources.ApplyResources(this.Label_Info_ColorTemp, "Label_Info_ColorTemp");
            this.Label_Info_ColorTemp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label_Info_ColorTemp.Name = "Label_Info_ColorTemp";
            // 
            // MainFormAutoWhiteBalance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_Information);
            this.Controls.Add(this.groupBox_Target);
            this.Controls.Add(this.groupBox_MeasuredData);
            this.Controls.Add(this.groupBox_MonitorConnection);
            this.Controls.Add(this.menuStrip_MainForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip_MainForm;
            this.MaximizeBox = false;
            this.Name = "MainFormAutoWhiteBalance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormAutoWhiteBalance_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormAutoWhiteBalance_FormClosed);
            this.Load += new System.EventHandler(this.MainFormAutoWhiteBalance_Load);
            this.menuStrip_MainForm.ResumeLayout(false);
            this.menuStrip_MainForm.PerformLayout();
            this.groupBox_MonitorConnection.ResumeLayout(false);
            this.groupBox_MonitorConnection.PerformLayout();
            this.groupBox_MeasuredData.ResumeLayout(false);
            this.groupBox_MeasuredData.PerformLayout();
            this.groupBox_Target.ResumeLayout(false);
            this.groupBox_Target.PerformLayout();
            this.groupBox_Information.ResumeLayout(false);
            this.groupBox_Information.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

namespace telveLor
{
    partial class telveLor
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cb_NeedProcess = new System.Windows.Forms.CheckBox();
            this.cb_ManualHasThings = new System.Windows.Forms.CheckBox();
            this.SingleStep_Holder_InStep = new System.Windows.Forms.Button();
            this.SingleStep_CV_OutStep = new System.Windows.Forms.Button();
            this.SingleStep_Holder_OutStep = new System.Windows.Forms.Button();
            this.SingleStep_CV_Middle2Step = new System.Windows.Forms.Button();
            this.SingleStep_ScanStep = new System.Windows.Forms.Button();
            this.SingleStep_Holder_InStepStop = new System.Windows.Forms.Button();
            this.SingleStep_CV_OutStepStop = new System.Windows.Forms.Button();
            this.SingleStep_Holder_OutStepStop = new System.Windows.Forms.Button();
            this.SingleStep_CV_Middle2StepStop = new System.Windows.Forms.Button();
            this.SingleStep_ScanStepStop = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.InHolderX_BaseCenter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TraySizeY = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TraySizeX = new System.Windows.Forms.TextBox();
            this.btn_test = new System.Windows.Forms.Button();
            this.lb_InHolder_HasTray_2 = new System.Windows.Forms.Label();
            this.lb_InHolder_HasTray_1 = new System.Windows.Forms.Label();
            this.lb_InHolder_HomePos_Sensor = new System.Windows.Forms.Label();
            this.lb_InHolder_HasTrayPos_Sensor = new System.Windows.Forms.Label();
            this.lb_InHolder_UpPos_Sensor = new System.Windows.Forms.Label();
            this.lb_InHolder_LowPos_Sensor = new System.Windows.Forms.Label();
            this.lb_InHolder_Alarm = new System.Windows.Forms.Label();
            this.lb_InHolderZ_BrakeUnlock = new System.Windows.Forms.Label();
            this.lb_InHolderZ_Power = new System.Windows.Forms.Label();
            this.lb_InHolderZ_Down = new System.Windows.Forms.Label();
            this.lb_InHolderZ_Up = new System.Windows.Forms.Label();
            this.lb_InBuffer_HasTray_2 = new System.Windows.Forms.Label();
            this.lb_InBuffer_HasTray_1 = new System.Windows.Forms.Label();
            this.InHolderX_GetPos = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.Scan_1_InHolderPos = new System.Windows.Forms.TextBox();
            this.Scan_1_ExChangePos = new System.Windows.Forms.TextBox();
            this.Scan_2_ExChangePos = new System.Windows.Forms.TextBox();
            this.Scan_2_InHolderPos = new System.Windows.Forms.TextBox();
            this.BackPP_Z1_InspPos = new System.Windows.Forms.TextBox();
            this.button8 = new System.Windows.Forms.Button();
            this.BackPP_Z1_ReturnPos = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.BackPP_Z1_GetPos = new System.Windows.Forms.TextBox();
            this.button9 = new System.Windows.Forms.Button();
            this.FrontPP_Z1_InspPos = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.FrontPP_Z1_ReturnPos = new System.Windows.Forms.TextBox();
            this.button11 = new System.Windows.Forms.Button();
            this.FrontPP_Z2_ReturnPos = new System.Windows.Forms.TextBox();
            this.button12 = new System.Windows.Forms.Button();
            this.FrontPP_Z2_InspPos = new System.Windows.Forms.TextBox();
            this.button13 = new System.Windows.Forms.Button();
            this.BackPP_Z2_GetPos = new System.Windows.Forms.TextBox();
            this.button14 = new System.Windows.Forms.Button();
            this.BackPP_Z2_InspPos = new System.Windows.Forms.TextBox();
            this.button15 = new System.Windows.Forms.Button();
            this.BackPP_Z2_ReturnPos = new System.Windows.Forms.TextBox();
            this.button16 = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.label43 = new System.Windows.Forms.Label();
            this.Scan_1_InspStartPos = new System.Windows.Forms.TextBox();
            this.button18 = new System.Windows.Forms.Button();
            this.BackCCDZ_InspPos = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.Scan_2_InspStartPos = new System.Windows.Forms.TextBox();
            this.button19 = new System.Windows.Forms.Button();
            this.button20 = new System.Windows.Forms.Button();
            this.FrontCCDZ_InspPos = new System.Windows.Forms.TextBox();
            this.lb_OutCV_Power = new System.Windows.Forms.Label();
            this.lb_OutCV_1_Forward = new System.Windows.Forms.Label();
            this.lb_OutCV_1_Backward = new System.Windows.Forms.Label();
            this.lb_OutCV_2_Backward = new System.Windows.Forms.Label();
            this.lb_OutCV_2_Forward = new System.Windows.Forms.Label();
            this.S2B1 = new System.Windows.Forms.CheckBox();
            this.S2B9 = new System.Windows.Forms.CheckBox();
            this.S2B8 = new System.Windows.Forms.CheckBox();
            this.S2B7 = new System.Windows.Forms.CheckBox();
            this.S2B6 = new System.Windows.Forms.CheckBox();
            this.S2B5 = new System.Windows.Forms.CheckBox();
            this.S2B4 = new System.Windows.Forms.CheckBox();
            this.S2B3 = new System.Windows.Forms.CheckBox();
            this.S2B2 = new System.Windows.Forms.CheckBox();
            this.S1B9 = new System.Windows.Forms.CheckBox();
            this.S1B8 = new System.Windows.Forms.CheckBox();
            this.S1B7 = new System.Windows.Forms.CheckBox();
            this.S1B6 = new System.Windows.Forms.CheckBox();
            this.S1B5 = new System.Windows.Forms.CheckBox();
            this.S1B4 = new System.Windows.Forms.CheckBox();
            this.S1B3 = new System.Windows.Forms.CheckBox();
            this.S1B2 = new System.Windows.Forms.CheckBox();
            this.S1B1 = new System.Windows.Forms.CheckBox();
            this.S2F2 = new System.Windows.Forms.CheckBox();
            this.S2F1 = new System.Windows.Forms.CheckBox();
            this.S1F2 = new System.Windows.Forms.CheckBox();
            this.S1F1 = new System.Windows.Forms.CheckBox();
            this.FrontPP_Z1_GetPos = new System.Windows.Forms.TextBox();
            this.button21 = new System.Windows.Forms.Button();
            this.FrontPP_Z2_GetPos = new System.Windows.Forms.TextBox();
            this.button22 = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.cb_Manual_SingleScanEnable = new System.Windows.Forms.CheckBox();
            this.rb_ManualSingleScan_2 = new System.Windows.Forms.RadioButton();
            this.rb_ManualSingleScan_1 = new System.Windows.Forms.RadioButton();
            this.label70 = new System.Windows.Forms.Label();
            this.InHolderX_Scan_1_ANABasePos = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.Scan_1_ANABasePos = new System.Windows.Forms.TextBox();
            this.label74 = new System.Windows.Forms.Label();
            this.Scan_2_ANABasePos = new System.Windows.Forms.TextBox();
            this.label76 = new System.Windows.Forms.Label();
            this.InHolderX_Scan_2_ANABasePos = new System.Windows.Forms.TextBox();
            this.button23 = new System.Windows.Forms.Button();
            this.GapAxis_Pos = new System.Windows.Forms.TextBox();
            this.label87 = new System.Windows.Forms.Label();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.BackPP_Z1_PutPos = new System.Windows.Forms.TextBox();
            this.button24 = new System.Windows.Forms.Button();
            this.label53 = new System.Windows.Forms.Label();
            this.BackPP_Z2_PutPos = new System.Windows.Forms.TextBox();
            this.button25 = new System.Windows.Forms.Button();
            this.btn_SGCounterReadOnce = new System.Windows.Forms.Button();
            this.cb_channelNo = new System.Windows.Forms.ComboBox();
            this.tb_ShowTriPos = new System.Windows.Forms.TextBox();
            this.btn_GetTriPos = new System.Windows.Forms.Button();
            this.tb_ShowResolution = new System.Windows.Forms.TextBox();
            this.btn_GetResolution = new System.Windows.Forms.Button();
            this.tb_ShowTriDir = new System.Windows.Forms.TextBox();
            this.btn_GetTriDir = new System.Windows.Forms.Button();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.rb_DataScan2SG = new System.Windows.Forms.RadioButton();
            this.rb_DataScan1SG = new System.Windows.Forms.RadioButton();
            this.btn_Scan2SetTriPos = new System.Windows.Forms.Button();
            this.btn_Scan1SetTriPos = new System.Windows.Forms.Button();
            this.tb_Scan2TriggerPos_Front = new System.Windows.Forms.TextBox();
            this.tb_Scan2TriggerPos_Back = new System.Windows.Forms.TextBox();
            this.tb_Scan1TriggerPos_Front = new System.Windows.Forms.TextBox();
            this.tb_Scan1TriggerPos_Back = new System.Windows.Forms.TextBox();
            this.tb_Scan2TargetResolution = new System.Windows.Forms.TextBox();
            this.btn_Scan2SetResolution = new System.Windows.Forms.Button();
            this.tb_Scan1TargetResolution = new System.Windows.Forms.TextBox();
            this.btn_Scan1SetResolution = new System.Windows.Forms.Button();
            this.btn_Scan2SetTriDir = new System.Windows.Forms.Button();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.rb_Scan2DirB = new System.Windows.Forms.RadioButton();
            this.rb_Scan2DirF = new System.Windows.Forms.RadioButton();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.rb_Scan1DirB = new System.Windows.Forms.RadioButton();
            this.rb_Scan1DirF = new System.Windows.Forms.RadioButton();
            this.btn_Scan1SetTriDir = new System.Windows.Forms.Button();
            this.btn_ManualSetSGTriggerPos = new System.Windows.Forms.Button();
            this.tb_Scan2TargerCounter = new System.Windows.Forms.TextBox();
            this.btn_Scan2SetCounter = new System.Windows.Forms.Button();
            this.tb_Scan1TargerCounter = new System.Windows.Forms.TextBox();
            this.btn_Scan1SetCounter = new System.Windows.Forms.Button();
            this.btn_Scan2ClearData = new System.Windows.Forms.Button();
            this.btn_Scan1ClearData = new System.Windows.Forms.Button();
            this.label92 = new System.Windows.Forms.Label();
            this.tb_Scan2SGCounter = new System.Windows.Forms.TextBox();
            this.label93 = new System.Windows.Forms.Label();
            this.tb_Scan1SGCounter = new System.Windows.Forms.TextBox();
            this.label94 = new System.Windows.Forms.Label();
            this.Scan1CCD_FrontTrigger = new System.Windows.Forms.TextBox();
            this.label97 = new System.Windows.Forms.Label();
            this.Scan1CCD_BackTrigger = new System.Windows.Forms.TextBox();
            this.label95 = new System.Windows.Forms.Label();
            this.Scan2CCD_FrontTrigger = new System.Windows.Forms.TextBox();
            this.label98 = new System.Windows.Forms.Label();
            this.Scan2CCD_BackTrigger = new System.Windows.Forms.TextBox();
            this.SingleStep_CV_MiddleStepStop = new System.Windows.Forms.Button();
            this.SingleStep_CV_MiddleStep = new System.Windows.Forms.Button();
            this.label82 = new System.Windows.Forms.Label();
            this.ULCV_2_Spd = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.ULCV_1_Spd = new System.Windows.Forms.TextBox();
            this.tULCV_2_Spd = new System.Windows.Forms.TextBox();
            this.tULCV_1_Spd = new System.Windows.Forms.TextBox();
            this.button29 = new System.Windows.Forms.Button();
            this.button28 = new System.Windows.Forms.Button();
            this.btn_AutoAdjustNozzle = new System.Windows.Forms.Button();
            this.btn_AutoAdjustNozzleStop = new System.Windows.Forms.Button();
            this.BackPP_Z1_GetNozzlePos = new System.Windows.Forms.TextBox();
            this.BackPP_Z2_GetNozzlePos = new System.Windows.Forms.TextBox();
            this.label113 = new System.Windows.Forms.Label();
            this.AutoNozzleUpDist = new System.Windows.Forms.TextBox();
            this.btn_manualthingstoscan1back = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan2back = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan1front = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan2front = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan1backstop = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan2frontstop = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan1frontstop = new System.Windows.Forms.Button();
            this.btn_manualthingstoscan2backstop = new System.Windows.Forms.Button();
            this.button27 = new System.Windows.Forms.Button();
            this.button26 = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.rb_front = new System.Windows.Forms.RadioButton();
            this.rb_back = new System.Windows.Forms.RadioButton();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.rb_Scan1 = new System.Windows.Forms.RadioButton();
            this.rb_Scan2 = new System.Windows.Forms.RadioButton();
            this.btn_manualadjustscan2nozzle = new System.Windows.Forms.Button();
            this.btn_manualadjustscan1nozzle = new System.Windows.Forms.Button();
            this.btn_manualadjustscan1nozzlestop = new System.Windows.Forms.Button();
            this.btn_manualadjustscan2nozzlestop = new System.Windows.Forms.Button();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.label123 = new System.Windows.Forms.Label();
            this.BaseGapAxis = new System.Windows.Forms.TextBox();
            this.label121 = new System.Windows.Forms.Label();
            this.BaseInHolderX = new System.Windows.Forms.TextBox();
            this.label117 = new System.Windows.Forms.Label();
            this.BaseThingsSizeY = new System.Windows.Forms.TextBox();
            this.label119 = new System.Windows.Forms.Label();
            this.BaseThingsSizeX = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.btn_CalculatePos = new System.Windows.Forms.Button();
            this.button32 = new System.Windows.Forms.Button();
            this.button33 = new System.Windows.Forms.Button();
            this.btn_testFuncUnLock = new System.Windows.Forms.Button();
            this.btn_testFuncLock = new System.Windows.Forms.Button();
            this.btn_savebasicproductinfo = new System.Windows.Forms.Button();
            this.btn_ManualANAScanNozzleStop = new System.Windows.Forms.Button();
            this.btn_ManualANAScanNozzle = new System.Windows.Forms.Button();
            this.btn_ManualANATestNozzleStop = new System.Windows.Forms.Button();
            this.btn_ManualANATestNozzle = new System.Windows.Forms.Button();
            this.btn_ManualANAAdjustNozzleStop = new System.Windows.Forms.Button();
            this.btn_ManualANAAdjustNozzle = new System.Windows.Forms.Button();
            this.lb_ManualANAInfo = new System.Windows.Forms.Label();
            this.Scan2CCD_ANABackTrigger = new System.Windows.Forms.TextBox();
            this.label127 = new System.Windows.Forms.Label();
            this.Scan1CCD_ANABackTrigger = new System.Windows.Forms.TextBox();
            this.label126 = new System.Windows.Forms.Label();
            this.ANAAdjustStep_7 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_6 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_5 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_4 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_3 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_2 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustStep_1 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustScan_2 = new System.Windows.Forms.CheckBox();
            this.ANAAdjustScan_1 = new System.Windows.Forms.CheckBox();
            this.tb_ANAAdjustCurNum = new System.Windows.Forms.TextBox();
            this.label129 = new System.Windows.Forms.Label();
            this.tb_ANAAdjustTargetNum = new System.Windows.Forms.TextBox();
            this.cb_ManualAdjustByStep = new System.Windows.Forms.CheckBox();
            this.btn_ManualANANextStep = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox23.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 700);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(992, 674);
            this.tabPage1.Text = "機構";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.InHolderX_BaseCenter);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.InHolderX_GetPos);
            this.panel1.Controls.Add(this.button23);
            this.panel1.Controls.Add(this.GapAxis_Pos);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.Scan_1_InHolderPos);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.Scan_1_ExChangePos);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.Scan_2_InHolderPos);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.Scan_2_ExChangePos);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.BackPP_Z1_GetPos);
            this.panel1.Controls.Add(this.button24);
            this.panel1.Controls.Add(this.BackPP_Z1_PutPos);
            this.panel1.Controls.Add(this.button8);
            this.panel1.Controls.Add(this.BackPP_Z1_InspPos);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.BackPP_Z1_ReturnPos);
            this.panel1.Controls.Add(this.button17);
            this.panel1.Controls.Add(this.BackPP_Z1_GetNozzlePos);
            this.panel1.Controls.Add(this.button14);
            this.panel1.Controls.Add(this.BackPP_Z2_GetPos);
            this.panel1.Controls.Add(this.button25);
            this.panel1.Controls.Add(this.BackPP_Z2_PutPos);
            this.panel1.Controls.Add(this.button15);
            this.panel1.Controls.Add(this.BackPP_Z2_InspPos);
            this.panel1.Controls.Add(this.button16);
            this.panel1.Controls.Add(this.BackPP_Z2_ReturnPos);
            this.panel1.Controls.Add(this.button19);
            this.panel1.Controls.Add(this.BackPP_Z2_GetNozzlePos);
            this.panel1.Controls.Add(this.button21);
            this.panel1.Controls.Add(this.FrontPP_Z1_GetPos);
            this.panel1.Controls.Add(this.button10);
            this.panel1.Controls.Add(this.FrontPP_Z1_InspPos);
            this.panel1.Controls.Add(this.button11);
            this.panel1.Controls.Add(this.FrontPP_Z1_ReturnPos);
            this.panel1.Controls.Add(this.button22);
            this.panel1.Controls.Add(this.FrontPP_Z2_GetPos);
            this.panel1.Controls.Add(this.button13);
            this.panel1.Controls.Add(this.FrontPP_Z2_InspPos);
            this.panel1.Controls.Add(this.button12);
            this.panel1.Controls.Add(this.FrontPP_Z2_ReturnPos);
            this.panel1.Controls.Add(this.button18);
            this.panel1.Controls.Add(this.BackCCDZ_InspPos);
            this.panel1.Controls.Add(this.button20);
            this.panel1.Controls.Add(this.FrontCCDZ_InspPos);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.TraySizeX);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.TraySizeY);
            this.panel1.Controls.Add(this.label43);
            this.panel1.Controls.Add(this.Scan_1_InspStartPos);
            this.panel1.Controls.Add(this.label46);
            this.panel1.Controls.Add(this.Scan_2_InspStartPos);
            this.panel1.Controls.Add(this.label97);
            this.panel1.Controls.Add(this.Scan1CCD_BackTrigger);
            this.panel1.Controls.Add(this.label94);
            this.panel1.Controls.Add(this.Scan1CCD_FrontTrigger);
            this.panel1.Controls.Add(this.label127);
            this.panel1.Controls.Add(this.Scan1CCD_ANABackTrigger);
            this.panel1.Controls.Add(this.label98);
            this.panel1.Controls.Add(this.Scan2CCD_BackTrigger);
            this.panel1.Controls.Add(this.label95);
            this.panel1.Controls.Add(this.Scan2CCD_FrontTrigger);
            this.panel1.Controls.Add(this.label120);
            this.panel1.Controls.Add(this.Scan2CCD_ANABackTrigger);
            this.panel1.Controls.Add(this.label72);
            this.panel1.Controls.Add(this.Scan_1_ANABasePos);
            this.panel1.Controls.Add(this.label74);
            this.panel1.Controls.Add(this.Scan_2_ANABasePos);
            this.panel1.Controls.Add(this.label70);
            this.panel1.Controls.Add(this.InHolderX_Scan_1_ANABasePos);
            this.panel1.Controls.Add(this.label76);
            this.panel1.Controls.Add(this.InHolderX_Scan_2_ANABasePos);
            this.panel1.Controls.Add(this.label113);
            this.panel1.Controls.Add(this.AutoNozzleUpDist);
            this.panel1.Controls.Add(this.label80);
            this.panel1.Controls.Add(this.ULCV_1_Spd);
            this.panel1.Controls.Add(this.label82);
            this.panel1.Controls.Add(this.ULCV_2_Spd);
            this.panel1.Controls.Add(this.groupBox27);
            this.panel1.Controls.Add(this.btn_CalculatePos);
            this.panel1.Controls.Add(this.button32);
            this.panel1.Controls.Add(this.button33);
            this.panel1.Controls.Add(this.SingleStep_Holder_InStep);
            this.panel1.Controls.Add(this.SingleStep_ScanStep);
            this.panel1.Controls.Add(this.SingleStep_CV_MiddleStep);
            this.panel1.Controls.Add(this.SingleStep_CV_Middle2Step);
            this.panel1.Controls.Add(this.SingleStep_Holder_OutStep);
            this.panel1.Controls.Add(this.SingleStep_CV_OutStep);
            this.panel1.Controls.Add(this.SingleStep_Holder_InStepStop);
            this.panel1.Controls.Add(this.SingleStep_ScanStepStop);
            this.panel1.Controls.Add(this.SingleStep_CV_MiddleStepStop);
            this.panel1.Controls.Add(this.SingleStep_CV_Middle2StepStop);
            this.panel1.Controls.Add(this.SingleStep_Holder_OutStepStop);
            this.panel1.Controls.Add(this.SingleStep_CV_OutStepStop);
            this.panel1.Controls.Add(this.cb_NeedProcess);
            this.panel1.Controls.Add(this.cb_ManualHasThings);
            this.panel1.Controls.Add(this.groupBox12);
            this.panel1.Controls.Add(this.btn_manualthingstoscan1back);
            this.panel1.Controls.Add(this.btn_manualthingstoscan2back);
            this.panel1.Controls.Add(this.btn_manualthingstoscan1front);
            this.panel1.Controls.Add(this.btn_manualthingstoscan2front);
            this.panel1.Controls.Add(this.btn_manualadjustscan1nozzle);
            this.panel1.Controls.Add(this.btn_manualadjustscan2nozzle);
            this.panel1.Controls.Add(this.btn_manualthingstoscan1backstop);
            this.panel1.Controls.Add(this.btn_manualthingstoscan2backstop);
            this.panel1.Controls.Add(this.btn_manualthingstoscan1frontstop);
            this.panel1.Controls.Add(this.btn_manualthingstoscan2frontstop);
            this.panel1.Controls.Add(this.btn_manualadjustscan1nozzlestop);
            this.panel1.Controls.Add(this.btn_manualadjustscan2nozzlestop);
            this.panel1.Controls.Add(this.S1B1);
            this.panel1.Controls.Add(this.S1B2);
            this.panel1.Controls.Add(this.S1B3);
            this.panel1.Controls.Add(this.S1B4);
            this.panel1.Controls.Add(this.S1B5);
            this.panel1.Controls.Add(this.S1B6);
            this.panel1.Controls.Add(this.S1B7);
            this.panel1.Controls.Add(this.S1B8);
            this.panel1.Controls.Add(this.S1B9);
            this.panel1.Controls.Add(this.S2B1);
            this.panel1.Controls.Add(this.S2B2);
            this.panel1.Controls.Add(this.S2B3);
            this.panel1.Controls.Add(this.S2B4);
            this.panel1.Controls.Add(this.S2B5);
            this.panel1.Controls.Add(this.S2B6);
            this.panel1.Controls.Add(this.S2B7);
            this.panel1.Controls.Add(this.S2B8);
            this.panel1.Controls.Add(this.S2B9);
            this.panel1.Controls.Add(this.S1F1);
            this.panel1.Controls.Add(this.S1F2);
            this.panel1.Controls.Add(this.S2F1);
            this.panel1.Controls.Add(this.S2F2);
            this.panel1.Controls.Add(this.groupBox19);
            this.panel1.Controls.Add(this.groupBox20);
            this.panel1.Controls.Add(this.button26);
            this.panel1.Controls.Add(this.button27);
            this.panel1.Controls.Add(this.btn_SGCounterReadOnce);
            this.panel1.Controls.Add(this.label93);
            this.panel1.Controls.Add(this.tb_Scan1SGCounter);
            this.panel1.Controls.Add(this.label92);
            this.panel1.Controls.Add(this.tb_Scan2SGCounter);
            this.panel1.Controls.Add(this.btn_ManualSetSGTriggerPos);
            this.panel1.Controls.Add(this.btn_Scan1ClearData);
            this.panel1.Controls.Add(this.btn_Scan1SetCounter);
            this.panel1.Controls.Add(this.tb_Scan1TargerCounter);
            this.panel1.Controls.Add(this.btn_Scan1SetResolution);
            this.panel1.Controls.Add(this.tb_Scan1TargetResolution);
            this.panel1.Controls.Add(this.btn_Scan1SetTriDir);
            this.panel1.Controls.Add(this.btn_Scan2ClearData);
            this.panel1.Controls.Add(this.btn_Scan2SetCounter);
            this.panel1.Controls.Add(this.tb_Scan2TargerCounter);
            this.panel1.Controls.Add(this.btn_Scan2SetResolution);
            this.panel1.Controls.Add(this.tb_Scan2TargetResolution);
            this.panel1.Controls.Add(this.btn_Scan2SetTriDir);
            this.panel1.Controls.Add(this.groupBox25);
            this.panel1.Controls.Add(this.groupBox24);
            this.panel1.Controls.Add(this.groupBox23);
            this.panel1.Controls.Add(this.label53);
            this.panel1.Controls.Add(this.cb_channelNo);
            this.panel1.Controls.Add(this.label51);
            this.panel1.Controls.Add(this.tb_Scan1TriggerPos_Back);
            this.panel1.Controls.Add(this.label89);
            this.panel1.Controls.Add(this.tb_Scan1TriggerPos_Front);
            this.panel1.Controls.Add(this.btn_Scan1SetTriPos);
            this.panel1.Controls.Add(this.label88);
            this.panel1.Controls.Add(this.tb_Scan2TriggerPos_Back);
            this.panel1.Controls.Add(this.label87);
            this.panel1.Controls.Add(this.tb_Scan2TriggerPos_Front);
            this.panel1.Controls.Add(this.btn_Scan2SetTriPos);
            this.panel1.Controls.Add(this.btn_GetTriDir);
            this.panel1.Controls.Add(this.tb_ShowTriDir);
            this.panel1.Controls.Add(this.btn_GetResolution);
            this.panel1.Controls.Add(this.tb_ShowResolution);
            this.panel1.Controls.Add(this.btn_GetTriPos);
            this.panel1.Controls.Add(this.tb_ShowTriPos);
            this.panel1.Controls.Add(this.button28);
            this.panel1.Controls.Add(this.tULCV_1_Spd);
            this.panel1.Controls.Add(this.button29);
            this.panel1.Controls.Add(this.tULCV_2_Spd);
            this.panel1.Controls.Add(this.btn_AutoAdjustNozzle);
            this.panel1.Controls.Add(this.btn_AutoAdjustNozzleStop);
            this.panel1.Controls.Add(this.btn_ManualANAScanNozzle);
            this.panel1.Controls.Add(this.btn_ManualANAScanNozzleStop);
            this.panel1.Controls.Add(this.btn_ManualANATestNozzle);
            this.panel1.Controls.Add(this.btn_ManualANATestNozzleStop);
            this.panel1.Controls.Add(this.btn_ManualANAAdjustNozzle);
            this.panel1.Controls.Add(this.btn_ManualANAAdjustNozzleStop);
            this.panel1.Controls.Add(this.cb_ManualAdjustByStep);
            this.panel1.Controls.Add(this.btn_ManualANANextStep);
            this.panel1.Controls.Add(this.lb_ManualANAInfo);
            this.panel1.Controls.Add(this.ANAAdjustScan_1);
            this.panel1.Controls.Add(this.ANAAdjustScan_2);
            this.panel1.Controls.Add(this.label126);
            this.panel1.Controls.Add(this.tb_ANAAdjustCurNum);
            this.panel1.Controls.Add(this.label129);
            this.panel1.Controls.Add(this.tb_ANAAdjustTargetNum);
            this.panel1.Controls.Add(this.ANAAdjustStep_1);
            this.panel1.Controls.Add(this.ANAAdjustStep_2);
            this.panel1.Controls.Add(this.ANAAdjustStep_3);
            this.panel1.Controls.Add(this.ANAAdjustStep_4);
            this.panel1.Controls.Add(this.ANAAdjustStep_5);
            this.panel1.Controls.Add(this.ANAAdjustStep_6);
            this.panel1.Controls.Add(this.ANAAdjustStep_7);
            this.panel1.Controls.Add(this.btn_testFuncLock);
            this.panel1.Controls.Add(this.btn_testFuncUnLock);
            this.panel1.Controls.Add(this.btn_savebasicproductinfo);
            this.panel1.Controls.Add(this.btn_test);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(992, 674);
            // 
            // button1
            // 
            this.button1.AccessibleDescription = "InHolderX_BaseCenter";
            this.button1.Location = new System.Drawing.Point(10, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(190, 24);
            this.button1.Text = "InHolderX_BaseCenter";
            this.button1.Click += new System.EventHandler(this.button_Click);
            // 
            // InHolderX_BaseCenter
            // 
            this.InHolderX_BaseCenter.Location = new System.Drawing.Point(205, 11);
            this.InHolderX_BaseCenter.Name = "InHolderX_BaseCenter";
            this.InHolderX_BaseCenter.Size = new System.Drawing.Size(100, 22);
            // 
            // button2
            // 
            this.button2.AccessibleDescription = "InHolderX_GetPos";
            this.button2.Location = new System.Drawing.Point(330, 10);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(190, 24);
            this.button2.Text = "InHolderX_GetPos";
            this.button2.Click += new System.EventHandler(this.button_Click);
            // 
            // InHolderX_GetPos
            // 
            this.InHolderX_GetPos.Location = new System.Drawing.Point(525, 11);
            this.InHolderX_GetPos.Name = "InHolderX_GetPos";
            this.InHolderX_GetPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button23
            // 
            this.button23.AccessibleDescription = "GapAxis_Pos";
            this.button23.Location = new System.Drawing.Point(650, 10);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(190, 24);
            this.button23.Text = "GapAxis_Pos";
            this.button23.Click += new System.EventHandler(this.button_Click);
            // 
            // GapAxis_Pos
            // 
            this.GapAxis_Pos.Location = new System.Drawing.Point(845, 11);
            this.GapAxis_Pos.Name = "GapAxis_Pos";
            this.GapAxis_Pos.Size = new System.Drawing.Size(100, 22);
            // 
            // button3
            // 
            this.button3.AccessibleDescription = "Scan_1_InHolderPos";
            this.button3.Location = new System.Drawing.Point(10, 38);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(190, 24);
            this.button3.Text = "Scan_1_InHolderPos";
            this.button3.Click += new System.EventHandler(this.button_Click);
            // 
            // Scan_1_InHolderPos
            // 
            this.Scan_1_InHolderPos.Location = new System.Drawing.Point(205, 39);
            this.Scan_1_InHolderPos.Name = "Scan_1_InHolderPos";
            this.Scan_1_InHolderPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button4
            // 
            this.button4.AccessibleDescription = "Scan_1_ExChangePos";
            this.button4.Location = new System.Drawing.Point(330, 38);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(190, 24);
            this.button4.Text = "Scan_1_ExChangePos";
            this.button4.Click += new System.EventHandler(this.button_Click);
            // 
            // Scan_1_ExChangePos
            // 
            this.Scan_1_ExChangePos.Location = new System.Drawing.Point(525, 39);
            this.Scan_1_ExChangePos.Name = "Scan_1_ExChangePos";
            this.Scan_1_ExChangePos.Size = new System.Drawing.Size(100, 22);
            // 
            // button6
            // 
            this.button6.AccessibleDescription = "Scan_2_InHolderPos";
            this.button6.Location = new System.Drawing.Point(650, 38);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(190, 24);
            this.button6.Text = "Scan_2_InHolderPos";
            this.button6.Click += new System.EventHandler(this.button_Click);
            // 
            // Scan_2_InHolderPos
            // 
            this.Scan_2_InHolderPos.Location = new System.Drawing.Point(845, 39);
            this.Scan_2_InHolderPos.Name = "Scan_2_InHolderPos";
            this.Scan_2_InHolderPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button5
            // 
            this.button5.AccessibleDescription = "Scan_2_ExChangePos";
            this.button5.Location = new System.Drawing.Point(10, 66);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(190, 24);
            this.button5.Text = "Scan_2_ExChangePos";
            this.button5.Click += new System.EventHandler(this.button_Click);
            // 
            // Scan_2_ExChangePos
            // 
            this.Scan_2_ExChangePos.Location = new System.Drawing.Point(205, 67);
            this.Scan_2_ExChangePos.Name = "Scan_2_ExChangePos";
            this.Scan_2_ExChangePos.Size = new System.Drawing.Size(100, 22);
            // 
            // button9
            // 
            this.button9.AccessibleDescription = "BackPP_Z1_GetPos";
            this.button9.Location = new System.Drawing.Point(330, 66);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(190, 24);
            this.button9.Text = "BackPP_Z1_GetPos";
            this.button9.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z1_GetPos
            // 
            this.BackPP_Z1_GetPos.Location = new System.Drawing.Point(525, 67);
            this.BackPP_Z1_GetPos.Name = "BackPP_Z1_GetPos";
            this.BackPP_Z1_GetPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button24
            // 
            this.button24.AccessibleDescription = "BackPP_Z1_PutPos";
            this.button24.Location = new System.Drawing.Point(650, 66);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(190, 24);
            this.button24.Text = "BackPP_Z1_PutPos";
            this.button24.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z1_PutPos
            // 
            this.BackPP_Z1_PutPos.Location = new System.Drawing.Point(845, 67);
            this.BackPP_Z1_PutPos.Name = "BackPP_Z1_PutPos";
            this.BackPP_Z1_PutPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button8
            // 
            this.button8.AccessibleDescription = "BackPP_Z1_InspPos";
            this.button8.Location = new System.Drawing.Point(10, 94);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(190, 24);
            this.button8.Text = "BackPP_Z1_InspPos";
            this.button8.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z1_InspPos
            // 
            this.BackPP_Z1_InspPos.Location = new System.Drawing.Point(205, 95);
            this.BackPP_Z1_InspPos.Name = "BackPP_Z1_InspPos";
            this.BackPP_Z1_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button7
            // 
            this.button7.AccessibleDescription = "BackPP_Z1_ReturnPos";
            this.button7.Location = new System.Drawing.Point(330, 94);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(190, 24);
            this.button7.Text = "BackPP_Z1_ReturnPos";
            this.button7.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z1_ReturnPos
            // 
            this.BackPP_Z1_ReturnPos.Location = new System.Drawing.Point(525, 95);
            this.BackPP_Z1_ReturnPos.Name = "BackPP_Z1_ReturnPos";
            this.BackPP_Z1_ReturnPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button17
            // 
            this.button17.AccessibleDescription = "BackPP_Z1_GetNozzlePos";
            this.button17.Location = new System.Drawing.Point(650, 94);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(190, 24);
            this.button17.Text = "BackPP_Z1_GetNozzlePos";
            this.button17.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z1_GetNozzlePos
            // 
            this.BackPP_Z1_GetNozzlePos.Location = new System.Drawing.Point(845, 95);
            this.BackPP_Z1_GetNozzlePos.Name = "BackPP_Z1_GetNozzlePos";
            this.BackPP_Z1_GetNozzlePos.Size = new System.Drawing.Size(100, 22);
            // 
            // button14
            // 
            this.button14.AccessibleDescription = "BackPP_Z2_GetPos";
            this.button14.Location = new System.Drawing.Point(10, 122);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(190, 24);
            this.button14.Text = "BackPP_Z2_GetPos";
            this.button14.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z2_GetPos
            // 
            this.BackPP_Z2_GetPos.Location = new System.Drawing.Point(205, 123);
            this.BackPP_Z2_GetPos.Name = "BackPP_Z2_GetPos";
            this.BackPP_Z2_GetPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button25
            // 
            this.button25.AccessibleDescription = "BackPP_Z2_PutPos";
            this.button25.Location = new System.Drawing.Point(330, 122);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(190, 24);
            this.button25.Text = "BackPP_Z2_PutPos";
            this.button25.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z2_PutPos
            // 
            this.BackPP_Z2_PutPos.Location = new System.Drawing.Point(525, 123);
            this.BackPP_Z2_PutPos.Name = "BackPP_Z2_PutPos";
            this.BackPP_Z2_PutPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button15
            // 
            this.button15.AccessibleDescription = "BackPP_Z2_InspPos";
            this.button15.Location = new System.Drawing.Point(650, 122);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(190, 24);
            this.button15.Text = "BackPP_Z2_InspPos";
            this.button15.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z2_InspPos
            // 
            this.BackPP_Z2_InspPos.Location = new System.Drawing.Point(845, 123);
            this.BackPP_Z2_InspPos.Name = "BackPP_Z2_InspPos";
            this.BackPP_Z2_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button16
            // 
            this.button16.AccessibleDescription = "BackPP_Z2_ReturnPos";
            this.button16.Location = new System.Drawing.Point(10, 150);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(190, 24);
            this.button16.Text = "BackPP_Z2_ReturnPos";
            this.button16.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z2_ReturnPos
            // 
            this.BackPP_Z2_ReturnPos.Location = new System.Drawing.Point(205, 151);
            this.BackPP_Z2_ReturnPos.Name = "BackPP_Z2_ReturnPos";
            this.BackPP_Z2_ReturnPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button19
            // 
            this.button19.AccessibleDescription = "BackPP_Z2_GetNozzlePos";
            this.button19.Location = new System.Drawing.Point(330, 150);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(190, 24);
            this.button19.Text = "BackPP_Z2_GetNozzlePos";
            this.button19.Click += new System.EventHandler(this.button_Click);
            // 
            // BackPP_Z2_GetNozzlePos
            // 
            this.BackPP_Z2_GetNozzlePos.Location = new System.Drawing.Point(525, 151);
            this.BackPP_Z2_GetNozzlePos.Name = "BackPP_Z2_GetNozzlePos";
            this.BackPP_Z2_GetNozzlePos.Size = new System.Drawing.Size(100, 22);
            // 
            // button21
            // 
            this.button21.AccessibleDescription = "FrontPP_Z1_GetPos";
            this.button21.Location = new System.Drawing.Point(650, 150);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(190, 24);
            this.button21.Text = "FrontPP_Z1_GetPos";
            this.button21.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z1_GetPos
            // 
            this.FrontPP_Z1_GetPos.Location = new System.Drawing.Point(845, 151);
            this.FrontPP_Z1_GetPos.Name = "FrontPP_Z1_GetPos";
            this.FrontPP_Z1_GetPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button10
            // 
            this.button10.AccessibleDescription = "FrontPP_Z1_InspPos";
            this.button10.Location = new System.Drawing.Point(10, 178);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(190, 24);
            this.button10.Text = "FrontPP_Z1_InspPos";
            this.button10.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z1_InspPos
            // 
            this.FrontPP_Z1_InspPos.Location = new System.Drawing.Point(205, 179);
            this.FrontPP_Z1_InspPos.Name = "FrontPP_Z1_InspPos";
            this.FrontPP_Z1_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button11
            // 
            this.button11.AccessibleDescription = "FrontPP_Z1_ReturnPos";
            this.button11.Location = new System.Drawing.Point(330, 178);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(190, 24);
            this.button11.Text = "FrontPP_Z1_ReturnPos";
            this.button11.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z1_ReturnPos
            // 
            this.FrontPP_Z1_ReturnPos.Location = new System.Drawing.Point(525, 179);
            this.FrontPP_Z1_ReturnPos.Name = "FrontPP_Z1_ReturnPos";
            this.FrontPP_Z1_ReturnPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button22
            // 
            this.button22.AccessibleDescription = "FrontPP_Z2_GetPos";
            this.button22.Location = new System.Drawing.Point(650, 178);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(190, 24);
            this.button22.Text = "FrontPP_Z2_GetPos";
            this.button22.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z2_GetPos
            // 
            this.FrontPP_Z2_GetPos.Location = new System.Drawing.Point(845, 179);
            this.FrontPP_Z2_GetPos.Name = "FrontPP_Z2_GetPos";
            this.FrontPP_Z2_GetPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button13
            // 
            this.button13.AccessibleDescription = "FrontPP_Z2_InspPos";
            this.button13.Location = new System.Drawing.Point(10, 206);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(190, 24);
            this.button13.Text = "FrontPP_Z2_InspPos";
            this.button13.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z2_InspPos
            // 
            this.FrontPP_Z2_InspPos.Location = new System.Drawing.Point(205, 207);
            this.FrontPP_Z2_InspPos.Name = "FrontPP_Z2_InspPos";
            this.FrontPP_Z2_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button12
            // 
            this.button12.AccessibleDescription = "FrontPP_Z2_ReturnPos";
            this.button12.Location = new System.Drawing.Point(330, 206);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(190, 24);
            this.button12.Text = "FrontPP_Z2_ReturnPos";
            this.button12.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontPP_Z2_ReturnPos
            // 
            this.FrontPP_Z2_ReturnPos.Location = new System.Drawing.Point(525, 207);
            this.FrontPP_Z2_ReturnPos.Name = "FrontPP_Z2_ReturnPos";
            this.FrontPP_Z2_ReturnPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button18
            // 
            this.button18.AccessibleDescription = "BackCCDZ_InspPos";
            this.button18.Location = new System.Drawing.Point(650, 206);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(190, 24);
            this.button18.Text = "BackCCDZ_InspPos";
            this.button18.Click += new System.EventHandler(this.button_Click);
            // 
            // BackCCDZ_InspPos
            // 
            this.BackCCDZ_InspPos.Location = new System.Drawing.Point(845, 207);
            this.BackCCDZ_InspPos.Name = "BackCCDZ_InspPos";
            this.BackCCDZ_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // button20
            // 
            this.button20.AccessibleDescription = "FrontCCDZ_InspPos";
            this.button20.Location = new System.Drawing.Point(10, 234);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(190, 24);
            this.button20.Text = "FrontCCDZ_InspPos";
            this.button20.Click += new System.EventHandler(this.button_Click);
            // 
            // FrontCCDZ_InspPos
            // 
            this.FrontCCDZ_InspPos.Location = new System.Drawing.Point(205, 235);
            this.FrontCCDZ_InspPos.Name = "FrontCCDZ_InspPos";
            this.FrontCCDZ_InspPos.Size = new System.Drawing.Size(100, 22);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 274);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 12);
            this.label4.Text = "TraySizeX";
            // 
            // TraySizeX
            // 
            this.TraySizeX.Location = new System.Drawing.Point(205, 271);
            this.TraySizeX.Name = "TraySizeX";
            this.TraySizeX.Size = new System.Drawing.Size(100, 22);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(330, 274);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 12);
            this.label5.Text = "TraySizeY";
            // 
            // TraySizeY
            // 
            this.TraySizeY.Location = new System.Drawing.Point(525, 271);
            this.TraySizeY.Name = "TraySizeY";
            this.TraySizeY.Size = new System.Drawing.Size(100, 22);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(650, 274);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(116, 12);
            this.label43.Text = "Scan_1_InspStartPos";
            // 
            // Scan_1_InspStartPos
            // 
            this.Scan_1_InspStartPos.Location = new System.Drawing.Point(845, 271);
            this.Scan_1_InspStartPos.Name = "Scan_1_InspStartPos";
            this.Scan_1_InspStartPos.Size = new System.Drawing.Size(100, 22);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(10, 302);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(116, 12);
            this.label46.Text = "Scan_2_InspStartPos";
            // 
            // Scan_2_InspStartPos
            // 
            this.Scan_2_InspStartPos.Location = new System.Drawing.Point(205, 299);
            this.Scan_2_InspStartPos.Name = "Scan_2_InspStartPos";
            this.Scan_2_InspStartPos.Size = new System.Drawing.Size(100, 22);
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(330, 302);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(122, 12);
            this.label97.Text = "Scan1CCD_BackTrigger";
            // 
            // Scan1CCD_BackTrigger
            // 
            this.Scan1CCD_BackTrigger.Location = new System.Drawing.Point(525, 299);
            this.Scan1CCD_BackTrigger.Name = "Scan1CCD_BackTrigger";
            this.Scan1CCD_BackTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(650, 302);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(128, 12);
            this.label94.Text = "Scan1CCD_FrontTrigger";
            // 
            // Scan1CCD_FrontTrigger
            // 
            this.Scan1CCD_FrontTrigger.Location = new System.Drawing.Point(845, 299);
            this.Scan1CCD_FrontTrigger.Name = "Scan1CCD_FrontTrigger";
            this.Scan1CCD_FrontTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label127
            // 
            this.label127.AutoSize = true;
            this.label127.Location = new System.Drawing.Point(10, 330);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(140, 12);
            this.label127.Text = "Scan1CCD_ANABackTrigger";
            // 
            // Scan1CCD_ANABackTrigger
            // 
            this.Scan1CCD_ANABackTrigger.Location = new System.Drawing.Point(205, 327);
            this.Scan1CCD_ANABackTrigger.Name = "Scan1CCD_ANABackTrigger";
            this.Scan1CCD_ANABackTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(330, 330);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(122, 12);
            this.label98.Text = "Scan2CCD_BackTrigger";
            // 
            // Scan2CCD_BackTrigger
            // 
            this.Scan2CCD_BackTrigger.Location = new System.Drawing.Point(525, 327);
            this.Scan2CCD_BackTrigger.Name = "Scan2CCD_BackTrigger";
            this.Scan2CCD_BackTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(650, 330);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(128, 12);
            this.label95.Text = "Scan2CCD_FrontTrigger";
            // 
            // Scan2CCD_FrontTrigger
            // 
            this.Scan2CCD_FrontTrigger.Location = new System.Drawing.Point(845, 327);
            this.Scan2CCD_FrontTrigger.Name = "Scan2CCD_FrontTrigger";
            this.Scan2CCD_FrontTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(10, 358);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(140, 12);
            this.label120.Text = "Scan2CCD_ANABackTrigger";
            // 
            // Scan2CCD_ANABackTrigger
            // 
            this.Scan2CCD_ANABackTrigger.Location = new System.Drawing.Point(205, 355);
            this.Scan2CCD_ANABackTrigger.Name = "Scan2CCD_ANABackTrigger";
            this.Scan2CCD_ANABackTrigger.Size = new System.Drawing.Size(100, 22);
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(330, 358);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(104, 12);
            this.label72.Text = "Scan_1_ANABasePos";
            // 
            // Scan_1_ANABasePos
            // 
            this.Scan_1_ANABasePos.Location = new System.Drawing.Point(525, 355);
            this.Scan_1_ANABasePos.Name = "Scan_1_ANABasePos";
            this.Scan_1_ANABasePos.Size = new System.Drawing.Size(100, 22);
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(650, 358);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(104, 12);
            this.label74.Text = "Scan_2_ANABasePos";
            // 
            // Scan_2_ANABasePos
            // 
            this.Scan_2_ANABasePos.Location = new System.Drawing.Point(845, 355);
            this.Scan_2_ANABasePos.Name = "Scan_2_ANABasePos";
            this.Scan_2_ANABasePos.Size = new System.Drawing.Size(100, 22);
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(10, 386);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(164, 12);
            this.label70.Text = "InHolderX_Scan_1_ANABasePos";
            // 
            // InHolderX_Scan_1_ANABasePos
            // 
            this.InHolderX_Scan_1_ANABasePos.Location = new System.Drawing.Point(205, 383);
            this.InHolderX_Scan_1_ANABasePos.Name = "InHolderX_Scan_1_ANABasePos";
            this.InHolderX_Scan_1_ANABasePos.Size = new System.Drawing.Size(100, 22);
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(330, 386);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(164, 12);
            this.label76.Text = "InHolderX_Scan_2_ANABasePos";
            // 
            // InHolderX_Scan_2_ANABasePos
            // 
            this.InHolderX_Scan_2_ANABasePos.Location = new System.Drawing.Point(525, 383);
            this.InHolderX_Scan_2_ANABasePos.Name = "InHolderX_Scan_2_ANABasePos";
            this.InHolderX_Scan_2_ANABasePos.Size = new System.Drawing.Size(100, 22);
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(650, 386);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(98, 12);
            this.label113.Text = "AutoNozzleUpDist";
            // 
            // AutoNozzleUpDist
            // 
            this.AutoNozzleUpDist.Location = new System.Drawing.Point(845, 383);
            this.AutoNozzleUpDist.Name = "AutoNozzleUpDist";
            this.AutoNozzleUpDist.Size = new System.Drawing.Size(100, 22);
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(10, 414);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(62, 12);
            this.label80.Text = "ULCV_1_Spd";
            // 
            // ULCV_1_Spd
            // 
            this.ULCV_1_Spd.Location = new System.Drawing.Point(205, 411);
            this.ULCV_1_Spd.Name = "ULCV_1_Spd";
            this.ULCV_1_Spd.Size = new System.Drawing.Size(100, 22);
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(330, 414);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(62, 12);
            this.label82.Text = "ULCV_2_Spd";
            // 
            // ULCV_2_Spd
            // 
            this.ULCV_2_Spd.Location = new System.Drawing.Point(525, 411);
            this.ULCV_2_Spd.Name = "ULCV_2_Spd";
            this.ULCV_2_Spd.Size = new System.Drawing.Size(100, 22);
            // 
            // groupBox27
            // 
            this.groupBox27.Controls.Add(this.label119);
            this.groupBox27.Controls.Add(this.BaseThingsSizeX);
            this.groupBox27.Controls.Add(this.label117);
            this.groupBox27.Controls.Add(this.BaseThingsSizeY);
            this.groupBox27.Controls.Add(this.label121);
            this.groupBox27.Controls.Add(this.BaseInHolderX);
            this.groupBox27.Controls.Add(this.label123);
            this.groupBox27.Controls.Add(this.BaseGapAxis);
            this.groupBox27.Location = new System.Drawing.Point(10, 450);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(630, 85);
            this.groupBox27.Text = "基準值 (計算後鎖定，計算鈕按右鍵兩次解鎖)";
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(10, 26);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(92, 12);
            this.label119.Text = "BaseThingsSizeX";
            // 
            // BaseThingsSizeX
            // 
            this.BaseThingsSizeX.Location = new System.Drawing.Point(165, 23);
            this.BaseThingsSizeX.Name = "BaseThingsSizeX";
            this.BaseThingsSizeX.Size = new System.Drawing.Size(100, 22);
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(320, 26);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(92, 12);
            this.label117.Text = "BaseThingsSizeY";
            // 
            // BaseThingsSizeY
            // 
            this.BaseThingsSizeY.Location = new System.Drawing.Point(475, 23);
            this.BaseThingsSizeY.Name = "BaseThingsSizeY";
            this.BaseThingsSizeY.Size = new System.Drawing.Size(100, 22);
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(10, 56);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(80, 12);
            this.label121.Text = "BaseInHolderX";
            // 
            // BaseInHolderX
            // 
            this.BaseInHolderX.Location = new System.Drawing.Point(165, 53);
            this.BaseInHolderX.Name = "BaseInHolderX";
            this.BaseInHolderX.Size = new System.Drawing.Size(100, 22);
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Location = new System.Drawing.Point(320, 56);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(68, 12);
            this.label123.Text = "BaseGapAxis";
            // 
            // BaseGapAxis
            // 
            this.BaseGapAxis.Location = new System.Drawing.Point(475, 53);
            this.BaseGapAxis.Name = "BaseGapAxis";
            this.BaseGapAxis.Size = new System.Drawing.Size(100, 22);
            // 
            // btn_CalculatePos
            // 
            this.btn_CalculatePos.Location = new System.Drawing.Point(650, 455);
            this.btn_CalculatePos.Name = "btn_CalculatePos";
            this.btn_CalculatePos.Size = new System.Drawing.Size(200, 24);
            this.btn_CalculatePos.Text = "計算進料位置 (GAP)";
            this.btn_CalculatePos.Click += new System.EventHandler(this.btn_CalculatePos_Click);
            this.btn_CalculatePos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_CalculatePos_MouseUp);
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(650, 483);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(200, 24);
            this.button32.Text = "Scan#1 背檢Z1回檢測位";
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(650, 511);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(200, 24);
            this.button33.Text = "Scan#2 背檢Z2回檢測位";
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // SingleStep_Holder_InStep
            // 
            this.SingleStep_Holder_InStep.Location = new System.Drawing.Point(10, 555);
            this.SingleStep_Holder_InStep.Name = "SingleStep_Holder_InStep";
            this.SingleStep_Holder_InStep.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_Holder_InStep.Text = "進料Holder 單步";
            this.SingleStep_Holder_InStep.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_ScanStep
            // 
            this.SingleStep_ScanStep.Location = new System.Drawing.Point(170, 555);
            this.SingleStep_ScanStep.Name = "SingleStep_ScanStep";
            this.SingleStep_ScanStep.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_ScanStep.Text = "Scan 單步";
            this.SingleStep_ScanStep.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_CV_MiddleStep
            // 
            this.SingleStep_CV_MiddleStep.Location = new System.Drawing.Point(330, 555);
            this.SingleStep_CV_MiddleStep.Name = "SingleStep_CV_MiddleStep";
            this.SingleStep_CV_MiddleStep.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_MiddleStep.Text = "中轉CV 單步";
            this.SingleStep_CV_MiddleStep.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_CV_Middle2Step
            // 
            this.SingleStep_CV_Middle2Step.Location = new System.Drawing.Point(490, 555);
            this.SingleStep_CV_Middle2Step.Name = "SingleStep_CV_Middle2Step";
            this.SingleStep_CV_Middle2Step.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_Middle2Step.Text = "中轉CV2 單步";
            this.SingleStep_CV_Middle2Step.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_Holder_OutStep
            // 
            this.SingleStep_Holder_OutStep.Location = new System.Drawing.Point(650, 555);
            this.SingleStep_Holder_OutStep.Name = "SingleStep_Holder_OutStep";
            this.SingleStep_Holder_OutStep.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_Holder_OutStep.Text = "出料Holder 單步";
            this.SingleStep_Holder_OutStep.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_CV_OutStep
            // 
            this.SingleStep_CV_OutStep.Location = new System.Drawing.Point(810, 555);
            this.SingleStep_CV_OutStep.Name = "SingleStep_CV_OutStep";
            this.SingleStep_CV_OutStep.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_OutStep.Text = "出料CV 單步";
            this.SingleStep_CV_OutStep.Click += new System.EventHandler(this.SingleStep_Click);
            // 
            // SingleStep_Holder_InStepStop
            // 
            this.SingleStep_Holder_InStepStop.Location = new System.Drawing.Point(10, 585);
            this.SingleStep_Holder_InStepStop.Name = "SingleStep_Holder_InStepStop";
            this.SingleStep_Holder_InStepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_Holder_InStepStop.Text = "進料Holder 停止";
            this.SingleStep_Holder_InStepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // SingleStep_ScanStepStop
            // 
            this.SingleStep_ScanStepStop.Location = new System.Drawing.Point(170, 585);
            this.SingleStep_ScanStepStop.Name = "SingleStep_ScanStepStop";
            this.SingleStep_ScanStepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_ScanStepStop.Text = "Scan 停止";
            this.SingleStep_ScanStepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // SingleStep_CV_MiddleStepStop
            // 
            this.SingleStep_CV_MiddleStepStop.Location = new System.Drawing.Point(330, 585);
            this.SingleStep_CV_MiddleStepStop.Name = "SingleStep_CV_MiddleStepStop";
            this.SingleStep_CV_MiddleStepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_MiddleStepStop.Text = "中轉CV 停止";
            this.SingleStep_CV_MiddleStepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // SingleStep_CV_Middle2StepStop
            // 
            this.SingleStep_CV_Middle2StepStop.Location = new System.Drawing.Point(490, 585);
            this.SingleStep_CV_Middle2StepStop.Name = "SingleStep_CV_Middle2StepStop";
            this.SingleStep_CV_Middle2StepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_Middle2StepStop.Text = "中轉CV2 停止";
            this.SingleStep_CV_Middle2StepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // SingleStep_Holder_OutStepStop
            // 
            this.SingleStep_Holder_OutStepStop.Location = new System.Drawing.Point(650, 585);
            this.SingleStep_Holder_OutStepStop.Name = "SingleStep_Holder_OutStepStop";
            this.SingleStep_Holder_OutStepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_Holder_OutStepStop.Text = "出料Holder 停止";
            this.SingleStep_Holder_OutStepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // SingleStep_CV_OutStepStop
            // 
            this.SingleStep_CV_OutStepStop.Location = new System.Drawing.Point(810, 585);
            this.SingleStep_CV_OutStepStop.Name = "SingleStep_CV_OutStepStop";
            this.SingleStep_CV_OutStepStop.Size = new System.Drawing.Size(150, 24);
            this.SingleStep_CV_OutStepStop.Text = "出料CV 停止";
            this.SingleStep_CV_OutStepStop.Click += new System.EventHandler(this.SingleStepStop_Click);
            // 
            // cb_NeedProcess
            // 
            this.cb_NeedProcess.AutoSize = true;
            this.cb_NeedProcess.Location = new System.Drawing.Point(10, 625);
            this.cb_NeedProcess.Name = "cb_NeedProcess";
            this.cb_NeedProcess.Size = new System.Drawing.Size(68, 16);
            this.cb_NeedProcess.Text = "需要檢測";
            // 
            // cb_ManualHasThings
            // 
            this.cb_ManualHasThings.AutoSize = true;
            this.cb_ManualHasThings.Location = new System.Drawing.Point(170, 625);
            this.cb_ManualHasThings.Name = "cb_ManualHasThings";
            this.cb_ManualHasThings.Size = new System.Drawing.Size(68, 16);
            this.cb_ManualHasThings.Text = "手動有料";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.cb_Manual_SingleScanEnable);
            this.groupBox12.Controls.Add(this.rb_ManualSingleScan_1);
            this.groupBox12.Controls.Add(this.rb_ManualSingleScan_2);
            this.groupBox12.Location = new System.Drawing.Point(330, 613);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(400, 45);
            this.groupBox12.Text = "手動單Scan";
            // 
            // cb_Manual_SingleScanEnable
            // 
            this.cb_Manual_SingleScanEnable.AutoSize = true;
            this.cb_Manual_SingleScanEnable.Location = new System.Drawing.Point(10, 18);
            this.cb_Manual_SingleScanEnable.Name = "cb_Manual_SingleScanEnable";
            this.cb_Manual_SingleScanEnable.Size = new System.Drawing.Size(80, 16);
            this.cb_Manual_SingleScanEnable.Text = "單Scan檢測";
            this.cb_Manual_SingleScanEnable.CheckedChanged += new System.EventHandler(this.cb_Manual_SingleScanEnable_CheckedChanged);
            // 
            // rb_ManualSingleScan_1
            // 
            this.rb_ManualSingleScan_1.AutoSize = true;
            this.rb_ManualSingleScan_1.Checked = true;
            this.rb_ManualSingleScan_1.Location = new System.Drawing.Point(170, 18);
            this.rb_ManualSingleScan_1.Name = "rb_ManualSingleScan_1";
            this.rb_ManualSingleScan_1.Size = new System.Drawing.Size(56, 16);
            this.rb_ManualSingleScan_1.Text = "Scan#1";
            // 
            // rb_ManualSingleScan_2
            // 
            this.rb_ManualSingleScan_2.AutoSize = true;
            this.rb_ManualSingleScan_2.Location = new System.Drawing.Point(260, 18);
            this.rb_ManualSingleScan_2.Name = "rb_ManualSingleScan_2";
            this.rb_ManualSingleScan_2.Size = new System.Drawing.Size(56, 16);
            this.rb_ManualSingleScan_2.Text = "Scan#2";
            // 
            // btn_manualthingstoscan1back
            // 
            this.btn_manualthingstoscan1back.Location = new System.Drawing.Point(10, 670);
            this.btn_manualthingstoscan1back.Name = "btn_manualthingstoscan1back";
            this.btn_manualthingstoscan1back.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan1back.Text = "物料到Scan#1背檢";
            this.btn_manualthingstoscan1back.Click += new System.EventHandler(this.btn_manualthingstoscan1back_Click);
            // 
            // btn_manualthingstoscan2back
            // 
            this.btn_manualthingstoscan2back.Location = new System.Drawing.Point(170, 670);
            this.btn_manualthingstoscan2back.Name = "btn_manualthingstoscan2back";
            this.btn_manualthingstoscan2back.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan2back.Text = "物料到Scan#2背檢";
            this.btn_manualthingstoscan2back.Click += new System.EventHandler(this.btn_manualthingstoscan2back_Click);
            // 
            // btn_manualthingstoscan1front
            // 
            this.btn_manualthingstoscan1front.Location = new System.Drawing.Point(330, 670);
            this.btn_manualthingstoscan1front.Name = "btn_manualthingstoscan1front";
            this.btn_manualthingstoscan1front.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan1front.Text = "物料到Scan#1正檢";
            this.btn_manualthingstoscan1front.Click += new System.EventHandler(this.btn_manualthingstoscan1front_Click);
            // 
            // btn_manualthingstoscan2front
            // 
            this.btn_manualthingstoscan2front.Location = new System.Drawing.Point(490, 670);
            this.btn_manualthingstoscan2front.Name = "btn_manualthingstoscan2front";
            this.btn_manualthingstoscan2front.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan2front.Text = "物料到Scan#2正檢";
            this.btn_manualthingstoscan2front.Click += new System.EventHandler(this.btn_manualthingstoscan2front_Click);
            // 
            // btn_manualadjustscan1nozzle
            // 
            this.btn_manualadjustscan1nozzle.Location = new System.Drawing.Point(650, 670);
            this.btn_manualadjustscan1nozzle.Name = "btn_manualadjustscan1nozzle";
            this.btn_manualadjustscan1nozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_manualadjustscan1nozzle.Text = "Scan#1手動吸嘴調整";
            this.btn_manualadjustscan1nozzle.Click += new System.EventHandler(this.btn_manualadjustscan1nozzle_Click);
            // 
            // btn_manualadjustscan2nozzle
            // 
            this.btn_manualadjustscan2nozzle.Location = new System.Drawing.Point(810, 670);
            this.btn_manualadjustscan2nozzle.Name = "btn_manualadjustscan2nozzle";
            this.btn_manualadjustscan2nozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_manualadjustscan2nozzle.Text = "Scan#2手動吸嘴調整";
            this.btn_manualadjustscan2nozzle.Click += new System.EventHandler(this.btn_manualadjustscan2nozzle_Click);
            // 
            // btn_manualthingstoscan1backstop
            // 
            this.btn_manualthingstoscan1backstop.Location = new System.Drawing.Point(10, 700);
            this.btn_manualthingstoscan1backstop.Name = "btn_manualthingstoscan1backstop";
            this.btn_manualthingstoscan1backstop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan1backstop.Text = "物料到Scan#1背檢 停止";
            this.btn_manualthingstoscan1backstop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // btn_manualthingstoscan2backstop
            // 
            this.btn_manualthingstoscan2backstop.Location = new System.Drawing.Point(170, 700);
            this.btn_manualthingstoscan2backstop.Name = "btn_manualthingstoscan2backstop";
            this.btn_manualthingstoscan2backstop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan2backstop.Text = "物料到Scan#2背檢 停止";
            this.btn_manualthingstoscan2backstop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // btn_manualthingstoscan1frontstop
            // 
            this.btn_manualthingstoscan1frontstop.Location = new System.Drawing.Point(330, 700);
            this.btn_manualthingstoscan1frontstop.Name = "btn_manualthingstoscan1frontstop";
            this.btn_manualthingstoscan1frontstop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan1frontstop.Text = "物料到Scan#1正檢 停止";
            this.btn_manualthingstoscan1frontstop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // btn_manualthingstoscan2frontstop
            // 
            this.btn_manualthingstoscan2frontstop.Location = new System.Drawing.Point(490, 700);
            this.btn_manualthingstoscan2frontstop.Name = "btn_manualthingstoscan2frontstop";
            this.btn_manualthingstoscan2frontstop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualthingstoscan2frontstop.Text = "物料到Scan#2正檢 停止";
            this.btn_manualthingstoscan2frontstop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // btn_manualadjustscan1nozzlestop
            // 
            this.btn_manualadjustscan1nozzlestop.Location = new System.Drawing.Point(650, 700);
            this.btn_manualadjustscan1nozzlestop.Name = "btn_manualadjustscan1nozzlestop";
            this.btn_manualadjustscan1nozzlestop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualadjustscan1nozzlestop.Text = "Scan#1手動吸嘴調整 停止";
            this.btn_manualadjustscan1nozzlestop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // btn_manualadjustscan2nozzlestop
            // 
            this.btn_manualadjustscan2nozzlestop.Location = new System.Drawing.Point(810, 700);
            this.btn_manualadjustscan2nozzlestop.Name = "btn_manualadjustscan2nozzlestop";
            this.btn_manualadjustscan2nozzlestop.Size = new System.Drawing.Size(150, 24);
            this.btn_manualadjustscan2nozzlestop.Text = "Scan#2手動吸嘴調整 停止";
            this.btn_manualadjustscan2nozzlestop.Click += new System.EventHandler(this.ManualMoveThingsFlowStop_Click);
            // 
            // S1B1
            // 
            this.S1B1.AccessibleDescription = "Scan-1-Back-Nozzle-1-Vacuum_On";
            this.S1B1.AutoSize = true;
            this.S1B1.Location = new System.Drawing.Point(10, 735);
            this.S1B1.Name = "S1B1";
            this.S1B1.Size = new System.Drawing.Size(74, 16);
            this.S1B1.Text = "S1背吸嘴1";
            this.S1B1.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B2
            // 
            this.S1B2.AccessibleDescription = "Scan-1-Back-Nozzle-2-Vacuum_On";
            this.S1B2.AutoSize = true;
            this.S1B2.Location = new System.Drawing.Point(115, 735);
            this.S1B2.Name = "S1B2";
            this.S1B2.Size = new System.Drawing.Size(74, 16);
            this.S1B2.Text = "S1背吸嘴2";
            this.S1B2.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B3
            // 
            this.S1B3.AccessibleDescription = "Scan-1-Back-Nozzle-3-Vacuum_On";
            this.S1B3.AutoSize = true;
            this.S1B3.Location = new System.Drawing.Point(220, 735);
            this.S1B3.Name = "S1B3";
            this.S1B3.Size = new System.Drawing.Size(74, 16);
            this.S1B3.Text = "S1背吸嘴3";
            this.S1B3.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B4
            // 
            this.S1B4.AccessibleDescription = "Scan-1-Back-Nozzle-4-Vacuum_On";
            this.S1B4.AutoSize = true;
            this.S1B4.Location = new System.Drawing.Point(325, 735);
            this.S1B4.Name = "S1B4";
            this.S1B4.Size = new System.Drawing.Size(74, 16);
            this.S1B4.Text = "S1背吸嘴4";
            this.S1B4.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B5
            // 
            this.S1B5.AccessibleDescription = "Scan-1-Back-Nozzle-5-Vacuum_On";
            this.S1B5.AutoSize = true;
            this.S1B5.Location = new System.Drawing.Point(430, 735);
            this.S1B5.Name = "S1B5";
            this.S1B5.Size = new System.Drawing.Size(74, 16);
            this.S1B5.Text = "S1背吸嘴5";
            this.S1B5.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B6
            // 
            this.S1B6.AccessibleDescription = "Scan-1-Back-Nozzle-6-Vacuum_On";
            this.S1B6.AutoSize = true;
            this.S1B6.Location = new System.Drawing.Point(535, 735);
            this.S1B6.Name = "S1B6";
            this.S1B6.Size = new System.Drawing.Size(74, 16);
            this.S1B6.Text = "S1背吸嘴6";
            this.S1B6.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B7
            // 
            this.S1B7.AccessibleDescription = "Scan-1-Back-Nozzle-7-Vacuum_On";
            this.S1B7.AutoSize = true;
            this.S1B7.Location = new System.Drawing.Point(640, 735);
            this.S1B7.Name = "S1B7";
            this.S1B7.Size = new System.Drawing.Size(74, 16);
            this.S1B7.Text = "S1背吸嘴7";
            this.S1B7.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B8
            // 
            this.S1B8.AccessibleDescription = "Scan-1-Back-Nozzle-8-Vacuum_On";
            this.S1B8.AutoSize = true;
            this.S1B8.Location = new System.Drawing.Point(745, 735);
            this.S1B8.Name = "S1B8";
            this.S1B8.Size = new System.Drawing.Size(74, 16);
            this.S1B8.Text = "S1背吸嘴8";
            this.S1B8.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1B9
            // 
            this.S1B9.AccessibleDescription = "Scan-1-Back-Nozzle-9-Vacuum_On";
            this.S1B9.AutoSize = true;
            this.S1B9.Location = new System.Drawing.Point(850, 735);
            this.S1B9.Name = "S1B9";
            this.S1B9.Size = new System.Drawing.Size(74, 16);
            this.S1B9.Text = "S1背吸嘴9";
            this.S1B9.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B1
            // 
            this.S2B1.AccessibleDescription = "Scan-2-Back-Nozzle-1-Vacuum_On";
            this.S2B1.AutoSize = true;
            this.S2B1.Location = new System.Drawing.Point(10, 761);
            this.S2B1.Name = "S2B1";
            this.S2B1.Size = new System.Drawing.Size(74, 16);
            this.S2B1.Text = "S2背吸嘴1";
            this.S2B1.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B2
            // 
            this.S2B2.AccessibleDescription = "Scan-2-Back-Nozzle-2-Vacuum_On";
            this.S2B2.AutoSize = true;
            this.S2B2.Location = new System.Drawing.Point(115, 761);
            this.S2B2.Name = "S2B2";
            this.S2B2.Size = new System.Drawing.Size(74, 16);
            this.S2B2.Text = "S2背吸嘴2";
            this.S2B2.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B3
            // 
            this.S2B3.AccessibleDescription = "Scan-2-Back-Nozzle-3-Vacuum_On";
            this.S2B3.AutoSize = true;
            this.S2B3.Location = new System.Drawing.Point(220, 761);
            this.S2B3.Name = "S2B3";
            this.S2B3.Size = new System.Drawing.Size(74, 16);
            this.S2B3.Text = "S2背吸嘴3";
            this.S2B3.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B4
            // 
            this.S2B4.AccessibleDescription = "Scan-2-Back-Nozzle-4-Vacuum_On";
            this.S2B4.AutoSize = true;
            this.S2B4.Location = new System.Drawing.Point(325, 761);
            this.S2B4.Name = "S2B4";
            this.S2B4.Size = new System.Drawing.Size(74, 16);
            this.S2B4.Text = "S2背吸嘴4";
            this.S2B4.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B5
            // 
            this.S2B5.AccessibleDescription = "Scan-2-Back-Nozzle-5-Vacuum_On";
            this.S2B5.AutoSize = true;
            this.S2B5.Location = new System.Drawing.Point(430, 761);
            this.S2B5.Name = "S2B5";
            this.S2B5.Size = new System.Drawing.Size(74, 16);
            this.S2B5.Text = "S2背吸嘴5";
            this.S2B5.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B6
            // 
            this.S2B6.AccessibleDescription = "Scan-2-Back-Nozzle-6-Vacuum_On";
            this.S2B6.AutoSize = true;
            this.S2B6.Location = new System.Drawing.Point(535, 761);
            this.S2B6.Name = "S2B6";
            this.S2B6.Size = new System.Drawing.Size(74, 16);
            this.S2B6.Text = "S2背吸嘴6";
            this.S2B6.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B7
            // 
            this.S2B7.AccessibleDescription = "Scan-2-Back-Nozzle-7-Vacuum_On";
            this.S2B7.AutoSize = true;
            this.S2B7.Location = new System.Drawing.Point(640, 761);
            this.S2B7.Name = "S2B7";
            this.S2B7.Size = new System.Drawing.Size(74, 16);
            this.S2B7.Text = "S2背吸嘴7";
            this.S2B7.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B8
            // 
            this.S2B8.AccessibleDescription = "Scan-2-Back-Nozzle-8-Vacuum_On";
            this.S2B8.AutoSize = true;
            this.S2B8.Location = new System.Drawing.Point(745, 761);
            this.S2B8.Name = "S2B8";
            this.S2B8.Size = new System.Drawing.Size(74, 16);
            this.S2B8.Text = "S2背吸嘴8";
            this.S2B8.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2B9
            // 
            this.S2B9.AccessibleDescription = "Scan-2-Back-Nozzle-9-Vacuum_On";
            this.S2B9.AutoSize = true;
            this.S2B9.Location = new System.Drawing.Point(850, 761);
            this.S2B9.Name = "S2B9";
            this.S2B9.Size = new System.Drawing.Size(74, 16);
            this.S2B9.Text = "S2背吸嘴9";
            this.S2B9.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1F1
            // 
            this.S1F1.AccessibleDescription = "Scan-1-Front-1-Vacuum_On";
            this.S1F1.AutoSize = true;
            this.S1F1.Location = new System.Drawing.Point(10, 787);
            this.S1F1.Name = "S1F1";
            this.S1F1.Size = new System.Drawing.Size(74, 16);
            this.S1F1.Text = "S1正吸嘴1";
            this.S1F1.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S1F2
            // 
            this.S1F2.AccessibleDescription = "Scan-1-Front-2-Vacuum_On";
            this.S1F2.AutoSize = true;
            this.S1F2.Location = new System.Drawing.Point(115, 787);
            this.S1F2.Name = "S1F2";
            this.S1F2.Size = new System.Drawing.Size(74, 16);
            this.S1F2.Text = "S1正吸嘴2";
            this.S1F2.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2F1
            // 
            this.S2F1.AccessibleDescription = "Scan-2-Front-1-Vacuum_On";
            this.S2F1.AutoSize = true;
            this.S2F1.Location = new System.Drawing.Point(220, 787);
            this.S2F1.Name = "S2F1";
            this.S2F1.Size = new System.Drawing.Size(74, 16);
            this.S2F1.Text = "S2正吸嘴1";
            this.S2F1.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // S2F2
            // 
            this.S2F2.AccessibleDescription = "Scan-2-Front-2-Vacuum_On";
            this.S2F2.AutoSize = true;
            this.S2F2.Location = new System.Drawing.Point(325, 787);
            this.S2F2.Name = "S2F2";
            this.S2F2.Size = new System.Drawing.Size(74, 16);
            this.S2F2.Text = "S2正吸嘴2";
            this.S2F2.CheckedChanged += new System.EventHandler(this.VaccumEnable_CheckedChanged);
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.rb_Scan1);
            this.groupBox19.Controls.Add(this.rb_Scan2);
            this.groupBox19.Location = new System.Drawing.Point(430, 781);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(170, 45);
            this.groupBox19.Text = "Scan";
            // 
            // rb_Scan1
            // 
            this.rb_Scan1.AutoSize = true;
            this.rb_Scan1.Checked = true;
            this.rb_Scan1.Location = new System.Drawing.Point(10, 18);
            this.rb_Scan1.Name = "rb_Scan1";
            this.rb_Scan1.Size = new System.Drawing.Size(56, 16);
            this.rb_Scan1.Text = "Scan#1";
            // 
            // rb_Scan2
            // 
            this.rb_Scan2.AutoSize = true;
            this.rb_Scan2.Location = new System.Drawing.Point(90, 18);
            this.rb_Scan2.Name = "rb_Scan2";
            this.rb_Scan2.Size = new System.Drawing.Size(56, 16);
            this.rb_Scan2.Text = "Scan#2";
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.rb_back);
            this.groupBox20.Controls.Add(this.rb_front);
            this.groupBox20.Location = new System.Drawing.Point(610, 781);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(150, 45);
            this.groupBox20.Text = "吸嘴";
            // 
            // rb_back
            // 
            this.rb_back.AutoSize = true;
            this.rb_back.Checked = true;
            this.rb_back.Location = new System.Drawing.Point(10, 18);
            this.rb_back.Name = "rb_back";
            this.rb_back.Size = new System.Drawing.Size(44, 16);
            this.rb_back.Text = "背檢";
            // 
            // rb_front
            // 
            this.rb_front.AutoSize = true;
            this.rb_front.Location = new System.Drawing.Point(80, 18);
            this.rb_front.Name = "rb_front";
            this.rb_front.Size = new System.Drawing.Size(44, 16);
            this.rb_front.Text = "正檢";
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(770, 793);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(95, 24);
            this.button26.Text = "真空開";
            this.button26.Click += new System.EventHandler(this.button26_Click);
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(870, 793);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(95, 24);
            this.button27.Text = "真空關";
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // btn_SGCounterReadOnce
            // 
            this.btn_SGCounterReadOnce.Location = new System.Drawing.Point(10, 840);
            this.btn_SGCounterReadOnce.Name = "btn_SGCounterReadOnce";
            this.btn_SGCounterReadOnce.Size = new System.Drawing.Size(150, 24);
            this.btn_SGCounterReadOnce.Text = "讀取SG計數一次";
            this.btn_SGCounterReadOnce.Click += new System.EventHandler(this.btn_SGCounterReadOnce_Click);
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(170, 844);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(74, 12);
            this.label93.Text = "Scan1 SG計數";
            // 
            // tb_Scan1SGCounter
            // 
            this.tb_Scan1SGCounter.Location = new System.Drawing.Point(330, 841);
            this.tb_Scan1SGCounter.Name = "tb_Scan1SGCounter";
            this.tb_Scan1SGCounter.Size = new System.Drawing.Size(150, 22);
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(490, 844);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(74, 12);
            this.label92.Text = "Scan2 SG計數";
            // 
            // tb_Scan2SGCounter
            // 
            this.tb_Scan2SGCounter.Location = new System.Drawing.Point(650, 841);
            this.tb_Scan2SGCounter.Name = "tb_Scan2SGCounter";
            this.tb_Scan2SGCounter.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_ManualSetSGTriggerPos
            // 
            this.btn_ManualSetSGTriggerPos.Location = new System.Drawing.Point(810, 840);
            this.btn_ManualSetSGTriggerPos.Name = "btn_ManualSetSGTriggerPos";
            this.btn_ManualSetSGTriggerPos.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualSetSGTriggerPos.Text = "寫入全部SG設定";
            this.btn_ManualSetSGTriggerPos.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // btn_Scan1ClearData
            // 
            this.btn_Scan1ClearData.Location = new System.Drawing.Point(10, 870);
            this.btn_Scan1ClearData.Name = "btn_Scan1ClearData";
            this.btn_Scan1ClearData.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan1ClearData.Text = "Scan1 SG清除";
            this.btn_Scan1ClearData.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // btn_Scan1SetCounter
            // 
            this.btn_Scan1SetCounter.Location = new System.Drawing.Point(170, 870);
            this.btn_Scan1SetCounter.Name = "btn_Scan1SetCounter";
            this.btn_Scan1SetCounter.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan1SetCounter.Text = "Scan1設定計數";
            this.btn_Scan1SetCounter.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_Scan1TargerCounter
            // 
            this.tb_Scan1TargerCounter.Location = new System.Drawing.Point(330, 871);
            this.tb_Scan1TargerCounter.Name = "tb_Scan1TargerCounter";
            this.tb_Scan1TargerCounter.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan1SetResolution
            // 
            this.btn_Scan1SetResolution.Location = new System.Drawing.Point(490, 870);
            this.btn_Scan1SetResolution.Name = "btn_Scan1SetResolution";
            this.btn_Scan1SetResolution.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan1SetResolution.Text = "Scan1設定解析度";
            this.btn_Scan1SetResolution.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_Scan1TargetResolution
            // 
            this.tb_Scan1TargetResolution.Location = new System.Drawing.Point(650, 871);
            this.tb_Scan1TargetResolution.Name = "tb_Scan1TargetResolution";
            this.tb_Scan1TargetResolution.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan1SetTriDir
            // 
            this.btn_Scan1SetTriDir.Location = new System.Drawing.Point(810, 870);
            this.btn_Scan1SetTriDir.Name = "btn_Scan1SetTriDir";
            this.btn_Scan1SetTriDir.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan1SetTriDir.Text = "Scan1設定方向";
            this.btn_Scan1SetTriDir.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // btn_Scan2ClearData
            // 
            this.btn_Scan2ClearData.Location = new System.Drawing.Point(10, 900);
            this.btn_Scan2ClearData.Name = "btn_Scan2ClearData";
            this.btn_Scan2ClearData.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan2ClearData.Text = "Scan2 SG清除";
            this.btn_Scan2ClearData.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // btn_Scan2SetCounter
            // 
            this.btn_Scan2SetCounter.Location = new System.Drawing.Point(170, 900);
            this.btn_Scan2SetCounter.Name = "btn_Scan2SetCounter";
            this.btn_Scan2SetCounter.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan2SetCounter.Text = "Scan2設定計數";
            this.btn_Scan2SetCounter.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_Scan2TargerCounter
            // 
            this.tb_Scan2TargerCounter.Location = new System.Drawing.Point(330, 901);
            this.tb_Scan2TargerCounter.Name = "tb_Scan2TargerCounter";
            this.tb_Scan2TargerCounter.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan2SetResolution
            // 
            this.btn_Scan2SetResolution.Location = new System.Drawing.Point(490, 900);
            this.btn_Scan2SetResolution.Name = "btn_Scan2SetResolution";
            this.btn_Scan2SetResolution.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan2SetResolution.Text = "Scan2設定解析度";
            this.btn_Scan2SetResolution.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_Scan2TargetResolution
            // 
            this.tb_Scan2TargetResolution.Location = new System.Drawing.Point(650, 901);
            this.tb_Scan2TargetResolution.Name = "tb_Scan2TargetResolution";
            this.tb_Scan2TargetResolution.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan2SetTriDir
            // 
            this.btn_Scan2SetTriDir.Location = new System.Drawing.Point(810, 900);
            this.btn_Scan2SetTriDir.Name = "btn_Scan2SetTriDir";
            this.btn_Scan2SetTriDir.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan2SetTriDir.Text = "Scan2設定方向";
            this.btn_Scan2SetTriDir.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.rb_Scan1DirF);
            this.groupBox25.Controls.Add(this.rb_Scan1DirB);
            this.groupBox25.Location = new System.Drawing.Point(10, 930);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(150, 45);
            this.groupBox25.Text = "Scan1方向";
            // 
            // rb_Scan1DirF
            // 
            this.rb_Scan1DirF.AutoSize = true;
            this.rb_Scan1DirF.Checked = true;
            this.rb_Scan1DirF.Location = new System.Drawing.Point(10, 18);
            this.rb_Scan1DirF.Name = "rb_Scan1DirF";
            this.rb_Scan1DirF.Size = new System.Drawing.Size(26, 16);
            this.rb_Scan1DirF.Text = "F";
            // 
            // rb_Scan1DirB
            // 
            this.rb_Scan1DirB.AutoSize = true;
            this.rb_Scan1DirB.Location = new System.Drawing.Point(75, 18);
            this.rb_Scan1DirB.Name = "rb_Scan1DirB";
            this.rb_Scan1DirB.Size = new System.Drawing.Size(26, 16);
            this.rb_Scan1DirB.Text = "B";
            // 
            // groupBox24
            // 
            this.groupBox24.Controls.Add(this.rb_Scan2DirF);
            this.groupBox24.Controls.Add(this.rb_Scan2DirB);
            this.groupBox24.Location = new System.Drawing.Point(170, 930);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(150, 45);
            this.groupBox24.Text = "Scan2方向";
            // 
            // rb_Scan2DirF
            // 
            this.rb_Scan2DirF.AutoSize = true;
            this.rb_Scan2DirF.Checked = true;
            this.rb_Scan2DirF.Location = new System.Drawing.Point(10, 18);
            this.rb_Scan2DirF.Name = "rb_Scan2DirF";
            this.rb_Scan2DirF.Size = new System.Drawing.Size(26, 16);
            this.rb_Scan2DirF.Text = "F";
            // 
            // rb_Scan2DirB
            // 
            this.rb_Scan2DirB.AutoSize = true;
            this.rb_Scan2DirB.Location = new System.Drawing.Point(75, 18);
            this.rb_Scan2DirB.Name = "rb_Scan2DirB";
            this.rb_Scan2DirB.Size = new System.Drawing.Size(26, 16);
            this.rb_Scan2DirB.Text = "B";
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.rb_DataScan1SG);
            this.groupBox23.Controls.Add(this.rb_DataScan2SG);
            this.groupBox23.Location = new System.Drawing.Point(330, 930);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(150, 45);
            this.groupBox23.Text = "讀取對象";
            // 
            // rb_DataScan1SG
            // 
            this.rb_DataScan1SG.AutoSize = true;
            this.rb_DataScan1SG.Checked = true;
            this.rb_DataScan1SG.Location = new System.Drawing.Point(10, 18);
            this.rb_DataScan1SG.Name = "rb_DataScan1SG";
            this.rb_DataScan1SG.Size = new System.Drawing.Size(50, 16);
            this.rb_DataScan1SG.Text = "Scan1";
            // 
            // rb_DataScan2SG
            // 
            this.rb_DataScan2SG.AutoSize = true;
            this.rb_DataScan2SG.Location = new System.Drawing.Point(75, 18);
            this.rb_DataScan2SG.Name = "rb_DataScan2SG";
            this.rb_DataScan2SG.Size = new System.Drawing.Size(50, 16);
            this.rb_DataScan2SG.Text = "Scan2";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(490, 948);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(50, 12);
            this.label53.Text = "觸發通道";
            // 
            // cb_channelNo
            // 
            this.cb_channelNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_channelNo.FormattingEnabled = true;
            this.cb_channelNo.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.cb_channelNo.Location = new System.Drawing.Point(650, 945);
            this.cb_channelNo.Name = "cb_channelNo";
            this.cb_channelNo.Size = new System.Drawing.Size(150, 20);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(10, 989);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(104, 12);
            this.label51.Text = "Scan1背檢觸發位置";
            // 
            // tb_Scan1TriggerPos_Back
            // 
            this.tb_Scan1TriggerPos_Back.Location = new System.Drawing.Point(170, 986);
            this.tb_Scan1TriggerPos_Back.Name = "tb_Scan1TriggerPos_Back";
            this.tb_Scan1TriggerPos_Back.Size = new System.Drawing.Size(150, 22);
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(330, 989);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(104, 12);
            this.label89.Text = "Scan1正檢觸發位置";
            // 
            // tb_Scan1TriggerPos_Front
            // 
            this.tb_Scan1TriggerPos_Front.Location = new System.Drawing.Point(490, 986);
            this.tb_Scan1TriggerPos_Front.Name = "tb_Scan1TriggerPos_Front";
            this.tb_Scan1TriggerPos_Front.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan1SetTriPos
            // 
            this.btn_Scan1SetTriPos.Location = new System.Drawing.Point(650, 985);
            this.btn_Scan1SetTriPos.Name = "btn_Scan1SetTriPos";
            this.btn_Scan1SetTriPos.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan1SetTriPos.Text = "Scan1設定觸發位置";
            this.btn_Scan1SetTriPos.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(10, 1019);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(104, 12);
            this.label88.Text = "Scan2背檢觸發位置";
            // 
            // tb_Scan2TriggerPos_Back
            // 
            this.tb_Scan2TriggerPos_Back.Location = new System.Drawing.Point(170, 1016);
            this.tb_Scan2TriggerPos_Back.Name = "tb_Scan2TriggerPos_Back";
            this.tb_Scan2TriggerPos_Back.Size = new System.Drawing.Size(150, 22);
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(330, 1019);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(104, 12);
            this.label87.Text = "Scan2正檢觸發位置";
            // 
            // tb_Scan2TriggerPos_Front
            // 
            this.tb_Scan2TriggerPos_Front.Location = new System.Drawing.Point(490, 1016);
            this.tb_Scan2TriggerPos_Front.Name = "tb_Scan2TriggerPos_Front";
            this.tb_Scan2TriggerPos_Front.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_Scan2SetTriPos
            // 
            this.btn_Scan2SetTriPos.Location = new System.Drawing.Point(650, 1015);
            this.btn_Scan2SetTriPos.Name = "btn_Scan2SetTriPos";
            this.btn_Scan2SetTriPos.Size = new System.Drawing.Size(150, 24);
            this.btn_Scan2SetTriPos.Text = "Scan2設定觸發位置";
            this.btn_Scan2SetTriPos.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // btn_GetTriDir
            // 
            this.btn_GetTriDir.Location = new System.Drawing.Point(10, 1045);
            this.btn_GetTriDir.Name = "btn_GetTriDir";
            this.btn_GetTriDir.Size = new System.Drawing.Size(150, 24);
            this.btn_GetTriDir.Text = "讀取方向";
            this.btn_GetTriDir.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_ShowTriDir
            // 
            this.tb_ShowTriDir.Location = new System.Drawing.Point(170, 1046);
            this.tb_ShowTriDir.Name = "tb_ShowTriDir";
            this.tb_ShowTriDir.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_GetResolution
            // 
            this.btn_GetResolution.Location = new System.Drawing.Point(330, 1045);
            this.btn_GetResolution.Name = "btn_GetResolution";
            this.btn_GetResolution.Size = new System.Drawing.Size(150, 24);
            this.btn_GetResolution.Text = "讀取解析度";
            this.btn_GetResolution.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_ShowResolution
            // 
            this.tb_ShowResolution.Location = new System.Drawing.Point(490, 1046);
            this.tb_ShowResolution.Name = "tb_ShowResolution";
            this.tb_ShowResolution.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_GetTriPos
            // 
            this.btn_GetTriPos.Location = new System.Drawing.Point(650, 1045);
            this.btn_GetTriPos.Name = "btn_GetTriPos";
            this.btn_GetTriPos.Size = new System.Drawing.Size(150, 24);
            this.btn_GetTriPos.Text = "讀取觸發位置";
            this.btn_GetTriPos.Click += new System.EventHandler(this.SingleSGFunction);
            // 
            // tb_ShowTriPos
            // 
            this.tb_ShowTriPos.Location = new System.Drawing.Point(810, 1046);
            this.tb_ShowTriPos.Name = "tb_ShowTriPos";
            this.tb_ShowTriPos.Size = new System.Drawing.Size(150, 22);
            // 
            // button28
            // 
            this.button28.AccessibleDescription = "ULCV_1";
            this.button28.Location = new System.Drawing.Point(10, 1085);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(150, 24);
            this.button28.Text = "ULCV_1 設定速度";
            this.button28.Click += new System.EventHandler(this.SingleULCVSpd);
            // 
            // tULCV_1_Spd
            // 
            this.tULCV_1_Spd.Location = new System.Drawing.Point(170, 1086);
            this.tULCV_1_Spd.Name = "tULCV_1_Spd";
            this.tULCV_1_Spd.Size = new System.Drawing.Size(150, 22);
            // 
            // button29
            // 
            this.button29.AccessibleDescription = "ULCV_2";
            this.button29.Location = new System.Drawing.Point(330, 1085);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(150, 24);
            this.button29.Text = "ULCV_2 設定速度";
            this.button29.Click += new System.EventHandler(this.SingleULCVSpd);
            // 
            // tULCV_2_Spd
            // 
            this.tULCV_2_Spd.Location = new System.Drawing.Point(490, 1086);
            this.tULCV_2_Spd.Name = "tULCV_2_Spd";
            this.tULCV_2_Spd.Size = new System.Drawing.Size(150, 22);
            // 
            // btn_AutoAdjustNozzle
            // 
            this.btn_AutoAdjustNozzle.Location = new System.Drawing.Point(10, 1125);
            this.btn_AutoAdjustNozzle.Name = "btn_AutoAdjustNozzle";
            this.btn_AutoAdjustNozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_AutoAdjustNozzle.Text = "自動吸嘴調整";
            this.btn_AutoAdjustNozzle.Click += new System.EventHandler(this.btn_AutoAdjustNozzle_Click);
            // 
            // btn_AutoAdjustNozzleStop
            // 
            this.btn_AutoAdjustNozzleStop.Location = new System.Drawing.Point(170, 1125);
            this.btn_AutoAdjustNozzleStop.Name = "btn_AutoAdjustNozzleStop";
            this.btn_AutoAdjustNozzleStop.Size = new System.Drawing.Size(150, 24);
            this.btn_AutoAdjustNozzleStop.Text = "自動吸嘴調整停止";
            this.btn_AutoAdjustNozzleStop.Click += new System.EventHandler(this.btn_AutoAdjustNozzleStop_Click);
            // 
            // btn_ManualANAScanNozzle
            // 
            this.btn_ManualANAScanNozzle.Location = new System.Drawing.Point(330, 1125);
            this.btn_ManualANAScanNozzle.Name = "btn_ManualANAScanNozzle";
            this.btn_ManualANAScanNozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANAScanNozzle.Text = "吸嘴掃描";
            this.btn_ManualANAScanNozzle.Click += new System.EventHandler(this.btn_ManualANANozzle_Click);
            // 
            // btn_ManualANAScanNozzleStop
            // 
            this.btn_ManualANAScanNozzleStop.Location = new System.Drawing.Point(490, 1125);
            this.btn_ManualANAScanNozzleStop.Name = "btn_ManualANAScanNozzleStop";
            this.btn_ManualANAScanNozzleStop.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANAScanNozzleStop.Text = "吸嘴掃描停止";
            this.btn_ManualANAScanNozzleStop.Click += new System.EventHandler(this.btn_ManualANANozzleStop_Click);
            // 
            // btn_ManualANATestNozzle
            // 
            this.btn_ManualANATestNozzle.Location = new System.Drawing.Point(650, 1125);
            this.btn_ManualANATestNozzle.Name = "btn_ManualANATestNozzle";
            this.btn_ManualANATestNozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANATestNozzle.Text = "吸嘴測試";
            this.btn_ManualANATestNozzle.Click += new System.EventHandler(this.btn_ManualANANozzle_Click);
            // 
            // btn_ManualANATestNozzleStop
            // 
            this.btn_ManualANATestNozzleStop.Location = new System.Drawing.Point(810, 1125);
            this.btn_ManualANATestNozzleStop.Name = "btn_ManualANATestNozzleStop";
            this.btn_ManualANATestNozzleStop.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANATestNozzleStop.Text = "吸嘴測試停止";
            this.btn_ManualANATestNozzleStop.Click += new System.EventHandler(this.btn_ManualANANozzleStop_Click);
            // 
            // btn_ManualANAAdjustNozzle
            // 
            this.btn_ManualANAAdjustNozzle.Location = new System.Drawing.Point(10, 1155);
            this.btn_ManualANAAdjustNozzle.Name = "btn_ManualANAAdjustNozzle";
            this.btn_ManualANAAdjustNozzle.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANAAdjustNozzle.Text = "吸嘴調整";
            this.btn_ManualANAAdjustNozzle.Click += new System.EventHandler(this.btn_ManualANANozzle_Click);
            // 
            // btn_ManualANAAdjustNozzleStop
            // 
            this.btn_ManualANAAdjustNozzleStop.Location = new System.Drawing.Point(170, 1155);
            this.btn_ManualANAAdjustNozzleStop.Name = "btn_ManualANAAdjustNozzleStop";
            this.btn_ManualANAAdjustNozzleStop.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANAAdjustNozzleStop.Text = "吸嘴調整停止";
            this.btn_ManualANAAdjustNozzleStop.Click += new System.EventHandler(this.btn_ManualANANozzleStop_Click);
            // 
            // cb_ManualAdjustByStep
            // 
            this.cb_ManualAdjustByStep.AutoSize = true;
            this.cb_ManualAdjustByStep.Location = new System.Drawing.Point(330, 1159);
            this.cb_ManualAdjustByStep.Name = "cb_ManualAdjustByStep";
            this.cb_ManualAdjustByStep.Size = new System.Drawing.Size(68, 16);
            this.cb_ManualAdjustByStep.Text = "逐步執行";
            this.cb_ManualAdjustByStep.CheckedChanged += new System.EventHandler(this.cb_ManualAdjustByStep_CheckedChanged);
            // 
            // btn_ManualANANextStep
            // 
            this.btn_ManualANANextStep.Enabled = false;
            this.btn_ManualANANextStep.Location = new System.Drawing.Point(490, 1155);
            this.btn_ManualANANextStep.Name = "btn_ManualANANextStep";
            this.btn_ManualANANextStep.Size = new System.Drawing.Size(150, 24);
            this.btn_ManualANANextStep.Text = "下一步";
            this.btn_ManualANANextStep.Click += new System.EventHandler(this.btn_ManualANANextStep_Click);
            // 
            // lb_ManualANAInfo
            // 
            this.lb_ManualANAInfo.AutoSize = true;
            this.lb_ManualANAInfo.Location = new System.Drawing.Point(10, 1189);
            this.lb_ManualANAInfo.Name = "lb_ManualANAInfo";
            this.lb_ManualANAInfo.Size = new System.Drawing.Size(86, 12);
            this.lb_ManualANAInfo.Text = "自動吸嘴流程：";
            // 
            // ANAAdjustScan_1
            // 
            this.ANAAdjustScan_1.AutoSize = true;
            this.ANAAdjustScan_1.Location = new System.Drawing.Point(10, 1215);
            this.ANAAdjustScan_1.Name = "ANAAdjustScan_1";
            this.ANAAdjustScan_1.Size = new System.Drawing.Size(80, 16);
            this.ANAAdjustScan_1.Text = "調整Scan#1";
            // 
            // ANAAdjustScan_2
            // 
            this.ANAAdjustScan_2.AutoSize = true;
            this.ANAAdjustScan_2.Location = new System.Drawing.Point(170, 1215);
            this.ANAAdjustScan_2.Name = "ANAAdjustScan_2";
            this.ANAAdjustScan_2.Size = new System.Drawing.Size(80, 16);
            this.ANAAdjustScan_2.Text = "調整Scan#2";
            // 
            // label126
            // 
            this.label126.AutoSize = true;
            this.label126.Location = new System.Drawing.Point(330, 1215);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(62, 12);
            this.label126.Text = "已調整數量";
            // 
            // tb_ANAAdjustCurNum
            // 
            this.tb_ANAAdjustCurNum.Location = new System.Drawing.Point(490, 1212);
            this.tb_ANAAdjustCurNum.Name = "tb_ANAAdjustCurNum";
            this.tb_ANAAdjustCurNum.Size = new System.Drawing.Size(150, 22);
            // 
            // label129
            // 
            this.label129.AutoSize = true;
            this.label129.Location = new System.Drawing.Point(650, 1215);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(50, 12);
            this.label129.Text = "目標數量";
            // 
            // tb_ANAAdjustTargetNum
            // 
            this.tb_ANAAdjustTargetNum.Location = new System.Drawing.Point(810, 1212);
            this.tb_ANAAdjustTargetNum.Name = "tb_ANAAdjustTargetNum";
            this.tb_ANAAdjustTargetNum.Size = new System.Drawing.Size(150, 22);
            // 
            // ANAAdjustStep_1
            // 
            this.ANAAdjustStep_1.AutoSize = true;
            this.ANAAdjustStep_1.Location = new System.Drawing.Point(10, 1245);
            this.ANAAdjustStep_1.Name = "ANAAdjustStep_1";
            this.ANAAdjustStep_1.Size = new System.Drawing.Size(104, 16);
            this.ANAAdjustStep_1.Text = "1 移到吸嘴位置";
            // 
            // ANAAdjustStep_2
            // 
            this.ANAAdjustStep_2.AutoSize = true;
            this.ANAAdjustStep_2.Location = new System.Drawing.Point(170, 1245);
            this.ANAAdjustStep_2.Name = "ANAAdjustStep_2";
            this.ANAAdjustStep_2.Size = new System.Drawing.Size(92, 16);
            this.ANAAdjustStep_2.Text = "2 背檢PP下降";
            // 
            // ANAAdjustStep_3
            // 
            this.ANAAdjustStep_3.AutoSize = true;
            this.ANAAdjustStep_3.Location = new System.Drawing.Point(330, 1245);
            this.ANAAdjustStep_3.Name = "ANAAdjustStep_3";
            this.ANAAdjustStep_3.Size = new System.Drawing.Size(80, 16);
            this.ANAAdjustStep_3.Text = "3 夾持吸嘴";
            // 
            // ANAAdjustStep_4
            // 
            this.ANAAdjustStep_4.AutoSize = true;
            this.ANAAdjustStep_4.Location = new System.Drawing.Point(490, 1245);
            this.ANAAdjustStep_4.Name = "ANAAdjustStep_4";
            this.ANAAdjustStep_4.Size = new System.Drawing.Size(116, 16);
            this.ANAAdjustStep_4.Text = "4 移到新吸嘴位置";
            // 
            // ANAAdjustStep_5
            // 
            this.ANAAdjustStep_5.AutoSize = true;
            this.ANAAdjustStep_5.Location = new System.Drawing.Point(650, 1245);
            this.ANAAdjustStep_5.Name = "ANAAdjustStep_5";
            this.ANAAdjustStep_5.Size = new System.Drawing.Size(128, 16);
            this.ANAAdjustStep_5.Text = "5 載台移回調整高度";
            // 
            // ANAAdjustStep_6
            // 
            this.ANAAdjustStep_6.AutoSize = true;
            this.ANAAdjustStep_6.Location = new System.Drawing.Point(810, 1245);
            this.ANAAdjustStep_6.Name = "ANAAdjustStep_6";
            this.ANAAdjustStep_6.Size = new System.Drawing.Size(104, 16);
            this.ANAAdjustStep_6.Text = "6 夾爪放開下降";
            // 
            // ANAAdjustStep_7
            // 
            this.ANAAdjustStep_7.AutoSize = true;
            this.ANAAdjustStep_7.Location = new System.Drawing.Point(10, 1271);
            this.ANAAdjustStep_7.Name = "ANAAdjustStep_7";
            this.ANAAdjustStep_7.Size = new System.Drawing.Size(116, 16);
            this.ANAAdjustStep_7.Text = "7 載台移回檢測位";
            // 
            // btn_testFuncLock
            // 
            this.btn_testFuncLock.Location = new System.Drawing.Point(10, 1300);
            this.btn_testFuncLock.Name = "btn_testFuncLock";
            this.btn_testFuncLock.Size = new System.Drawing.Size(150, 24);
            this.btn_testFuncLock.Text = "功能鎖定 (Lock)";
            this.btn_testFuncLock.Click += new System.EventHandler(this.btn_testFuncLock_Click);
            // 
            // btn_testFuncUnLock
            // 
            this.btn_testFuncUnLock.Location = new System.Drawing.Point(170, 1300);
            this.btn_testFuncUnLock.Name = "btn_testFuncUnLock";
            this.btn_testFuncUnLock.Size = new System.Drawing.Size(150, 24);
            this.btn_testFuncUnLock.Text = "功能解鎖 (UnLock)";
            this.btn_testFuncUnLock.Click += new System.EventHandler(this.btn_testFuncUnLock_Click);
            // 
            // btn_savebasicproductinfo
            // 
            this.btn_savebasicproductinfo.Location = new System.Drawing.Point(330, 1300);
            this.btn_savebasicproductinfo.Name = "btn_savebasicproductinfo";
            this.btn_savebasicproductinfo.Size = new System.Drawing.Size(150, 24);
            this.btn_savebasicproductinfo.Text = "儲存基本產品資訊";
            this.btn_savebasicproductinfo.Click += new System.EventHandler(this.btn_savebasicproductinfo_Click);
            // 
            // btn_test
            // 
            this.btn_test.Location = new System.Drawing.Point(490, 1300);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(150, 24);
            this.btn_test.Text = "測試";
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(992, 674);
            this.tabPage2.Text = "IO";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.lb_InHolder_HasTray_1);
            this.panel2.Controls.Add(this.lb_InHolder_HasTray_2);
            this.panel2.Controls.Add(this.lb_InHolder_HasTrayPos_Sensor);
            this.panel2.Controls.Add(this.lb_InHolder_HomePos_Sensor);
            this.panel2.Controls.Add(this.lb_InHolder_UpPos_Sensor);
            this.panel2.Controls.Add(this.lb_InHolder_LowPos_Sensor);
            this.panel2.Controls.Add(this.lb_InHolder_Alarm);
            this.panel2.Controls.Add(this.lb_InBuffer_HasTray_1);
            this.panel2.Controls.Add(this.lb_InBuffer_HasTray_2);
            this.panel2.Controls.Add(this.lb_InHolderZ_Up);
            this.panel2.Controls.Add(this.lb_InHolderZ_Down);
            this.panel2.Controls.Add(this.lb_InHolderZ_Power);
            this.panel2.Controls.Add(this.lb_InHolderZ_BrakeUnlock);
            this.panel2.Controls.Add(this.lb_OutCV_Power);
            this.panel2.Controls.Add(this.lb_OutCV_1_Forward);
            this.panel2.Controls.Add(this.lb_OutCV_1_Backward);
            this.panel2.Controls.Add(this.lb_OutCV_2_Forward);
            this.panel2.Controls.Add(this.lb_OutCV_2_Backward);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(992, 674);
            // 
            // lb_InHolder_HasTray_1
            // 
            this.lb_InHolder_HasTray_1.AccessibleDescription = "InHolder-HasTray-1";
            this.lb_InHolder_HasTray_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_HasTray_1.Location = new System.Drawing.Point(10, 10);
            this.lb_InHolder_HasTray_1.Name = "lb_InHolder_HasTray_1";
            this.lb_InHolder_HasTray_1.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_HasTray_1.Text = "InHolder-HasTray-1";
            this.lb_InHolder_HasTray_1.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_HasTray_2
            // 
            this.lb_InHolder_HasTray_2.AccessibleDescription = "InHolder-HasTray-2";
            this.lb_InHolder_HasTray_2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_HasTray_2.Location = new System.Drawing.Point(250, 10);
            this.lb_InHolder_HasTray_2.Name = "lb_InHolder_HasTray_2";
            this.lb_InHolder_HasTray_2.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_HasTray_2.Text = "InHolder-HasTray-2";
            this.lb_InHolder_HasTray_2.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_HasTrayPos_Sensor
            // 
            this.lb_InHolder_HasTrayPos_Sensor.AccessibleDescription = "InHolder-HasTrayPos-Sensor";
            this.lb_InHolder_HasTrayPos_Sensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_HasTrayPos_Sensor.Location = new System.Drawing.Point(490, 10);
            this.lb_InHolder_HasTrayPos_Sensor.Name = "lb_InHolder_HasTrayPos_Sensor";
            this.lb_InHolder_HasTrayPos_Sensor.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_HasTrayPos_Sensor.Text = "InHolder-HasTrayPos-Sensor";
            this.lb_InHolder_HasTrayPos_Sensor.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_HomePos_Sensor
            // 
            this.lb_InHolder_HomePos_Sensor.AccessibleDescription = "InHolder-HomePos-Sensor";
            this.lb_InHolder_HomePos_Sensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_HomePos_Sensor.Location = new System.Drawing.Point(10, 40);
            this.lb_InHolder_HomePos_Sensor.Name = "lb_InHolder_HomePos_Sensor";
            this.lb_InHolder_HomePos_Sensor.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_HomePos_Sensor.Text = "InHolder-HomePos-Sensor";
            this.lb_InHolder_HomePos_Sensor.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_UpPos_Sensor
            // 
            this.lb_InHolder_UpPos_Sensor.AccessibleDescription = "InHolder-UpPos-Sensor";
            this.lb_InHolder_UpPos_Sensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_UpPos_Sensor.Location = new System.Drawing.Point(250, 40);
            this.lb_InHolder_UpPos_Sensor.Name = "lb_InHolder_UpPos_Sensor";
            this.lb_InHolder_UpPos_Sensor.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_UpPos_Sensor.Text = "InHolder-UpPos-Sensor";
            this.lb_InHolder_UpPos_Sensor.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_LowPos_Sensor
            // 
            this.lb_InHolder_LowPos_Sensor.AccessibleDescription = "InHolder-LowPos-Sensor";
            this.lb_InHolder_LowPos_Sensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_LowPos_Sensor.Location = new System.Drawing.Point(490, 40);
            this.lb_InHolder_LowPos_Sensor.Name = "lb_InHolder_LowPos_Sensor";
            this.lb_InHolder_LowPos_Sensor.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_LowPos_Sensor.Text = "InHolder-LowPos-Sensor";
            this.lb_InHolder_LowPos_Sensor.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolder_Alarm
            // 
            this.lb_InHolder_Alarm.AccessibleDescription = "InHolder-Alarm";
            this.lb_InHolder_Alarm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolder_Alarm.Location = new System.Drawing.Point(10, 70);
            this.lb_InHolder_Alarm.Name = "lb_InHolder_Alarm";
            this.lb_InHolder_Alarm.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolder_Alarm.Text = "InHolder-Alarm";
            this.lb_InHolder_Alarm.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InBuffer_HasTray_1
            // 
            this.lb_InBuffer_HasTray_1.AccessibleDescription = "InBuffer-HasTray-1";
            this.lb_InBuffer_HasTray_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InBuffer_HasTray_1.Location = new System.Drawing.Point(250, 70);
            this.lb_InBuffer_HasTray_1.Name = "lb_InBuffer_HasTray_1";
            this.lb_InBuffer_HasTray_1.Size = new System.Drawing.Size(230, 24);
            this.lb_InBuffer_HasTray_1.Text = "InBuffer-HasTray-1";
            this.lb_InBuffer_HasTray_1.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InBuffer_HasTray_2
            // 
            this.lb_InBuffer_HasTray_2.AccessibleDescription = "InBuffer-HasTray-2";
            this.lb_InBuffer_HasTray_2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InBuffer_HasTray_2.Location = new System.Drawing.Point(490, 70);
            this.lb_InBuffer_HasTray_2.Name = "lb_InBuffer_HasTray_2";
            this.lb_InBuffer_HasTray_2.Size = new System.Drawing.Size(230, 24);
            this.lb_InBuffer_HasTray_2.Text = "InBuffer-HasTray-2";
            this.lb_InBuffer_HasTray_2.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolderZ_Up
            // 
            this.lb_InHolderZ_Up.AccessibleDescription = "InHolderZ-Up";
            this.lb_InHolderZ_Up.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolderZ_Up.Location = new System.Drawing.Point(10, 100);
            this.lb_InHolderZ_Up.Name = "lb_InHolderZ_Up";
            this.lb_InHolderZ_Up.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolderZ_Up.Text = "InHolderZ-Up";
            this.lb_InHolderZ_Up.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolderZ_Down
            // 
            this.lb_InHolderZ_Down.AccessibleDescription = "InHolderZ-Down";
            this.lb_InHolderZ_Down.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolderZ_Down.Location = new System.Drawing.Point(250, 100);
            this.lb_InHolderZ_Down.Name = "lb_InHolderZ_Down";
            this.lb_InHolderZ_Down.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolderZ_Down.Text = "InHolderZ-Down";
            this.lb_InHolderZ_Down.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolderZ_Power
            // 
            this.lb_InHolderZ_Power.AccessibleDescription = "InHolderZ-Power";
            this.lb_InHolderZ_Power.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolderZ_Power.Location = new System.Drawing.Point(490, 100);
            this.lb_InHolderZ_Power.Name = "lb_InHolderZ_Power";
            this.lb_InHolderZ_Power.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolderZ_Power.Text = "InHolderZ-Power";
            this.lb_InHolderZ_Power.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_InHolderZ_BrakeUnlock
            // 
            this.lb_InHolderZ_BrakeUnlock.AccessibleDescription = "InHolderZ-BrakeUnlock";
            this.lb_InHolderZ_BrakeUnlock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InHolderZ_BrakeUnlock.Location = new System.Drawing.Point(10, 130);
            this.lb_InHolderZ_BrakeUnlock.Name = "lb_InHolderZ_BrakeUnlock";
            this.lb_InHolderZ_BrakeUnlock.Size = new System.Drawing.Size(230, 24);
            this.lb_InHolderZ_BrakeUnlock.Text = "InHolderZ-BrakeUnlock";
            this.lb_InHolderZ_BrakeUnlock.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_OutCV_Power
            // 
            this.lb_OutCV_Power.AccessibleDescription = "OutCV-Power";
            this.lb_OutCV_Power.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_OutCV_Power.Location = new System.Drawing.Point(250, 130);
            this.lb_OutCV_Power.Name = "lb_OutCV_Power";
            this.lb_OutCV_Power.Size = new System.Drawing.Size(230, 24);
            this.lb_OutCV_Power.Text = "OutCV-Power";
            this.lb_OutCV_Power.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_OutCV_1_Forward
            // 
            this.lb_OutCV_1_Forward.AccessibleDescription = "OutCV-1-Forward";
            this.lb_OutCV_1_Forward.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_OutCV_1_Forward.Location = new System.Drawing.Point(490, 130);
            this.lb_OutCV_1_Forward.Name = "lb_OutCV_1_Forward";
            this.lb_OutCV_1_Forward.Size = new System.Drawing.Size(230, 24);
            this.lb_OutCV_1_Forward.Text = "OutCV-1-Forward";
            this.lb_OutCV_1_Forward.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_OutCV_1_Backward
            // 
            this.lb_OutCV_1_Backward.AccessibleDescription = "OutCV-1-Backward";
            this.lb_OutCV_1_Backward.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_OutCV_1_Backward.Location = new System.Drawing.Point(10, 160);
            this.lb_OutCV_1_Backward.Name = "lb_OutCV_1_Backward";
            this.lb_OutCV_1_Backward.Size = new System.Drawing.Size(230, 24);
            this.lb_OutCV_1_Backward.Text = "OutCV-1-Backward";
            this.lb_OutCV_1_Backward.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_OutCV_2_Forward
            // 
            this.lb_OutCV_2_Forward.AccessibleDescription = "OutCV-2-Forward";
            this.lb_OutCV_2_Forward.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_OutCV_2_Forward.Location = new System.Drawing.Point(250, 160);
            this.lb_OutCV_2_Forward.Name = "lb_OutCV_2_Forward";
            this.lb_OutCV_2_Forward.Size = new System.Drawing.Size(230, 24);
            this.lb_OutCV_2_Forward.Text = "OutCV-2-Forward";
            this.lb_OutCV_2_Forward.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // lb_OutCV_2_Backward
            // 
            this.lb_OutCV_2_Backward.AccessibleDescription = "OutCV-2-Backward";
            this.lb_OutCV_2_Backward.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_OutCV_2_Backward.Location = new System.Drawing.Point(490, 160);
            this.lb_OutCV_2_Backward.Name = "lb_OutCV_2_Backward";
            this.lb_OutCV_2_Backward.Size = new System.Drawing.Size(230, 24);
            this.lb_OutCV_2_Backward.Text = "OutCV-2-Backward";
            this.lb_OutCV_2_Backward.Click += new System.EventHandler(this.labelIO_Click);
            // 
            // telveLor
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tabControl1);
            this.Name = "telveLor";
            this.Text = "telveLor";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox27.ResumeLayout(false);
            this.groupBox27.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            this.groupBox23.ResumeLayout(false);
            this.groupBox23.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

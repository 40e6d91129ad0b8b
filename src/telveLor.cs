/*
 * Declares the fields of the main machine form. Most are Windows Forms controls for two tab pages:
 * position text boxes, sensor and output labels, and start/stop buttons for single steps, manual
 * moves, trigger settings and nozzle adjustment. The rest is run state: the hardware object, a
 * nine-element AutoRunData array, a jagged Station array whose outer length is
 * btCnst.SData.HS_CH_CNT with inner arrays null until assigned, handoff flags between stations,
 * counters, and Thread, event and lock objects. Apart from Dispose, the code here only fixes
 * names, types and starting values: bool fields start false, int fields start 0, and object fields
 * without an initializer start null. Dispose releases the component container first and then the
 * form itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CPC;
using zMachine;

namespace telveLor
{
    /// <summary>
    /// 机台主界面窗体类
    /// </summary>
    public partial class telveLor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for non-control components. Dispose tests it for null before disposing it, so
        /// the form has to tolerate this field never being assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A tab control with two TabPage fields, followed by two panels. Like every control field
        /// here, each is null until it is constructed and added to the form, so no code may touch
        /// these fields before that happens.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Two check boxes. Checked is a plain true/false value, and CheckState adds Indeterminate
        /// only when ThreeState is enabled.
        /// </summary>
        private System.Windows.Forms.CheckBox cb_NeedProcess;
        private System.Windows.Forms.CheckBox cb_ManualHasThings;
        /// <summary>
        /// Five single-step start buttons: Holder_InStep, CV_OutStep, Holder_OutStep,
        /// CV_Middle2Step and ScanStep. Each has a Stop counterpart declared just below in the same
        /// order. A sixth pair, for CV_MiddleStep, is declared further down.
        /// </summary>
        private System.Windows.Forms.Button SingleStep_Holder_InStep;
        private System.Windows.Forms.Button SingleStep_CV_OutStep;
        private System.Windows.Forms.Button SingleStep_Holder_OutStep;
        private System.Windows.Forms.Button SingleStep_CV_Middle2Step;
        private System.Windows.Forms.Button SingleStep_ScanStep;
        /// <summary>
        /// Stop buttons matching the five start buttons above, one for one and in the same order.
        /// </summary>
        private System.Windows.Forms.Button SingleStep_Holder_InStepStop;
        private System.Windows.Forms.Button SingleStep_CV_OutStepStop;
        private System.Windows.Forms.Button SingleStep_Holder_OutStepStop;
        private System.Windows.Forms.Button SingleStep_CV_Middle2StepStop;
        private System.Windows.Forms.Button SingleStep_ScanStepStop;
        /// <summary>
        /// button1 here, and button2 through button33 below, have names that carry no meaning. What
        /// each one does depends only on the handler attached to its Click event.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// A TextBox holds its value as a string in Text, so any numeric use of this position needs
        /// parsing, and parsing fails on empty or non-numeric text. The same holds for every
        /// position, size, speed and trigger text box declared in this class.
        /// </summary>
        private System.Windows.Forms.TextBox InHolderX_BaseCenter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// TraySizeY here and TraySizeX below are two text boxes, each with its own labels.
        /// </summary>
        private System.Windows.Forms.TextBox TraySizeY;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TraySizeX;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// A single button named btn_test.
        /// </summary>
        private System.Windows.Forms.Button btn_test;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Seven labels named after in-holder signals: HasTray_2, HasTray_1, HomePos_Sensor,
        /// HasTrayPos_Sensor, UpPos_Sensor, LowPos_Sensor and Alarm. A Label shows only text and
        /// colour, so these reflect a signal only when code writes to them. Writes from a worker
        /// thread such as the run or counter threads must go through Invoke or BeginInvoke.
        /// </summary>
        private System.Windows.Forms.Label lb_InHolder_HasTray_2;
        private System.Windows.Forms.Label lb_InHolder_HasTray_1;
        private System.Windows.Forms.Label lb_InHolder_HomePos_Sensor;
        private System.Windows.Forms.Label lb_InHolder_HasTrayPos_Sensor;
        private System.Windows.Forms.Label lb_InHolder_UpPos_Sensor;
        private System.Windows.Forms.Label lb_InHolder_LowPos_Sensor;
        private System.Windows.Forms.Label lb_InHolder_Alarm;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Four labels for the InHolderZ outputs: BrakeUnlock, Power, Down and Up.
        /// </summary>
        private System.Windows.Forms.Label lb_InHolderZ_BrakeUnlock;
        private System.Windows.Forms.Label lb_InHolderZ_Power;
        private System.Windows.Forms.Label lb_InHolderZ_Down;
        private System.Windows.Forms.Label lb_InHolderZ_Up;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Two labels for the in-buffer tray signals, numbered 2 and 1 like the in-holder pair
        /// above.
        /// </summary>
        private System.Windows.Forms.Label lb_InBuffer_HasTray_2;
        private System.Windows.Forms.Label lb_InBuffer_HasTray_1;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// InHolderX_GetPos is a second InHolderX position box, next to InHolderX_BaseCenter.
        /// </summary>
        private System.Windows.Forms.TextBox InHolderX_GetPos;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Four scan positions, two for each scan number: Scan_1_InHolderPos, Scan_1_ExChangePos,
        /// Scan_2_ExChangePos and Scan_2_InHolderPos.
        /// </summary>
        private System.Windows.Forms.TextBox Scan_1_InHolderPos;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox Scan_1_ExChangePos;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox Scan_2_ExChangePos;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox Scan_2_InHolderPos;
        private System.Windows.Forms.Label label22;
        /// <summary>
        /// BackPP position boxes for Z1 and Z2 each cover InspPos, ReturnPos, GetPos, PutPos and
        /// GetNozzlePos, ten boxes in all. FrontPP Z1 and Z2 have only InspPos, ReturnPos and
        /// GetPos, six in all, with no PutPos or GetNozzlePos.
        /// </summary>
        private System.Windows.Forms.TextBox BackPP_Z1_InspPos;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox BackPP_Z1_ReturnPos;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox BackPP_Z1_GetPos;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// First of the FrontPP boxes. They are declared out of axis order: Z1 InspPos, Z1
        /// ReturnPos, Z2 ReturnPos, Z2 InspPos, with the two GetPos boxes further down.
        /// </summary>
        private System.Windows.Forms.TextBox FrontPP_Z1_InspPos;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox FrontPP_Z1_ReturnPos;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox FrontPP_Z2_ReturnPos;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox FrontPP_Z2_InspPos;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox BackPP_Z2_GetPos;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox BackPP_Z2_InspPos;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox BackPP_Z2_ReturnPos;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Label label43;
        /// <summary>
        /// Scan_1_InspStartPos. Scan_2_InspStartPos follows below. The two CCD Z inspection
        /// positions, BackCCDZ_InspPos and FrontCCDZ_InspPos, sit between and after them.
        /// </summary>
        private System.Windows.Forms.TextBox Scan_1_InspStartPos;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox BackCCDZ_InspPos;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox Scan_2_InspStartPos;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox FrontCCDZ_InspPos;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.GroupBox groupBox8;
        /// <summary>
        /// Five labels for out-conveyor outputs: Power, 1_Forward, 1_Backward, 2_Backward and
        /// 2_Forward.
        /// </summary>
        private System.Windows.Forms.Label lb_OutCV_Power;
        private System.Windows.Forms.Label lb_OutCV_1_Forward;
        private System.Windows.Forms.Label lb_OutCV_1_Backward;
        private System.Windows.Forms.Label lb_OutCV_2_Backward;
        private System.Windows.Forms.Label lb_OutCV_2_Forward;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.GroupBox groupBox11;
        /// <summary>
        /// gb_Scan_2_Back_Nozzle is the only group box here with a descriptive name. The check
        /// boxes that follow are declared without regard to their numbering.
        /// </summary>
        private System.Windows.Forms.GroupBox gb_Scan_2_Back_Nozzle;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.GroupBox groupBox14;
        /// <summary>
        /// Twenty-two check boxes: nine S2B, nine S1B, two S2F and two S1F. Each is an independent
        /// true/false value; none excludes another.
        /// </summary>
        private System.Windows.Forms.CheckBox S2B1;
        private System.Windows.Forms.CheckBox S2B9;
        private System.Windows.Forms.CheckBox S2B8;
        private System.Windows.Forms.CheckBox S2B7;
        private System.Windows.Forms.CheckBox S2B6;
        private System.Windows.Forms.CheckBox S2B5;
        private System.Windows.Forms.CheckBox S2B4;
        private System.Windows.Forms.CheckBox S2B3;
        private System.Windows.Forms.CheckBox S2B2;
        private System.Windows.Forms.CheckBox S1B9;
        private System.Windows.Forms.CheckBox S1B8;
        private System.Windows.Forms.CheckBox S1B7;
        private System.Windows.Forms.CheckBox S1B6;
        private System.Windows.Forms.CheckBox S1B5;
        private System.Windows.Forms.CheckBox S1B4;
        private System.Windows.Forms.CheckBox S1B3;
        private System.Windows.Forms.CheckBox S1B2;
        private System.Windows.Forms.CheckBox S1B1;
        private System.Windows.Forms.CheckBox S2F2;
        private System.Windows.Forms.CheckBox S2F1;
        private System.Windows.Forms.CheckBox S1F2;
        private System.Windows.Forms.CheckBox S1F1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox FrontPP_Z1_GetPos;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox FrontPP_Z2_GetPos;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.GroupBox groupBox12;
        /// <summary>
        /// cb_Manual_SingleScanEnable with two radio buttons. Radio buttons that share a parent
        /// container clear each other automatically, so when both sit in the same container at most
        /// one of rb_ManualSingleScan_1 and rb_ManualSingleScan_2 is checked.
        /// </summary>
        private System.Windows.Forms.CheckBox cb_Manual_SingleScanEnable;
        private System.Windows.Forms.RadioButton rb_ManualSingleScan_2;
        private System.Windows.Forms.RadioButton rb_ManualSingleScan_1;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label70;
        /// <summary>
        /// Four ANABasePos boxes: InHolderX_Scan_1_ANABasePos, Scan_1_ANABasePos, Scan_2_ANABasePos
        /// and InHolderX_Scan_2_ANABasePos. Each scan number has one InHolderX value and one scan
        /// value.
        /// </summary>
        private System.Windows.Forms.TextBox InHolderX_Scan_1_ANABasePos;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox Scan_1_ANABasePos;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox Scan_2_ANABasePos;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.TextBox InHolderX_Scan_2_ANABasePos;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Label label78;
        /// <summary>
        /// GapAxis_Pos holds one gap-axis position. BaseGapAxis, declared further down, is a
        /// separate box.
        /// </summary>
        private System.Windows.Forms.TextBox GapAxis_Pos;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox BackPP_Z1_PutPos;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox BackPP_Z2_PutPos;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.GroupBox groupBox21;
        /// <summary>
        /// btn_SGCounterReadOnce stands beside Th_GetSGCounterValue and the SG counter fields
        /// further down.
        /// </summary>
        private System.Windows.Forms.Button btn_SGCounterReadOnce;
        private System.Windows.Forms.GroupBox groupBox22;
        /// <summary>
        /// cb_channelNo reports SelectedIndex -1 while nothing is selected. Three get buttons
        /// follow, each paired with a display box: TriPos, Resolution and TriDir.
        /// </summary>
        private System.Windows.Forms.ComboBox cb_channelNo;
        private System.Windows.Forms.TextBox tb_ShowTriPos;
        private System.Windows.Forms.Button btn_GetTriPos;
        private System.Windows.Forms.TextBox tb_ShowResolution;
        private System.Windows.Forms.Button btn_GetResolution;
        private System.Windows.Forms.TextBox tb_ShowTriDir;
        private System.Windows.Forms.Button btn_GetTriDir;
        private System.Windows.Forms.GroupBox groupBox23;
        /// <summary>
        /// A pair of radio buttons for Scan2 and Scan1 SG data. Like the other radio pairs, they
        /// exclude each other only within a shared container.
        /// </summary>
        private System.Windows.Forms.RadioButton rb_DataScan2SG;
        private System.Windows.Forms.RadioButton rb_DataScan1SG;
        /// <summary>
        /// Set buttons for Scan2 and Scan1 trigger positions, followed by four text boxes. Each
        /// scan has a Front box and a Back box.
        /// </summary>
        private System.Windows.Forms.Button btn_Scan2SetTriPos;
        private System.Windows.Forms.Button btn_Scan1SetTriPos;
        private System.Windows.Forms.TextBox tb_Scan2TriggerPos_Front;
        private System.Windows.Forms.TextBox tb_Scan2TriggerPos_Back;
        private System.Windows.Forms.TextBox tb_Scan1TriggerPos_Front;
        private System.Windows.Forms.TextBox tb_Scan1TriggerPos_Back;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label90;
        /// <summary>
        /// Target resolution boxes and their set buttons, one pair per scan.
        /// </summary>
        private System.Windows.Forms.TextBox tb_Scan2TargetResolution;
        private System.Windows.Forms.Button btn_Scan2SetResolution;
        private System.Windows.Forms.TextBox tb_Scan1TargetResolution;
        private System.Windows.Forms.Button btn_Scan1SetResolution;
        /// <summary>
        /// btn_Scan2SetTriDir followed by a group box holding rb_Scan2DirB and rb_Scan2DirF. The
        /// Scan1 group and button below repeat the same layout.
        /// </summary>
        private System.Windows.Forms.Button btn_Scan2SetTriDir;
        private System.Windows.Forms.GroupBox groupBox24;
        private System.Windows.Forms.RadioButton rb_Scan2DirB;
        private System.Windows.Forms.RadioButton rb_Scan2DirF;
        private System.Windows.Forms.GroupBox groupBox25;
        private System.Windows.Forms.RadioButton rb_Scan1DirB;
        private System.Windows.Forms.RadioButton rb_Scan1DirF;
        private System.Windows.Forms.Button btn_Scan1SetTriDir;
        /// <summary>
        /// btn_ManualSetSGTriggerPos is separate from the per-scan trigger set buttons above.
        /// </summary>
        private System.Windows.Forms.Button btn_ManualSetSGTriggerPos;
        /// <summary>
        /// tb_Scan2TargerCounter and tb_Scan1TargerCounter, spelled as they stand, each with a set
        /// button.
        /// </summary>
        private System.Windows.Forms.TextBox tb_Scan2TargerCounter;
        private System.Windows.Forms.Button btn_Scan2SetCounter;
        private System.Windows.Forms.TextBox tb_Scan1TargerCounter;
        private System.Windows.Forms.Button btn_Scan1SetCounter;
        /// <summary>
        /// One clear-data button per scan.
        /// </summary>
        private System.Windows.Forms.Button btn_Scan2ClearData;
        private System.Windows.Forms.Button btn_Scan1ClearData;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.Label label92;
        /// <summary>
        /// tb_Scan2SGCounter and tb_Scan1SGCounter are text boxes, so a counter value written into
        /// them is shown as text and must be converted to a string first.
        /// </summary>
        private System.Windows.Forms.TextBox tb_Scan2SGCounter;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.TextBox tb_Scan1SGCounter;
        private System.Windows.Forms.Label label94;
        /// <summary>
        /// Scan1CCD_FrontTrigger and Scan1CCD_BackTrigger, with Scan2CCD_FrontTrigger and
        /// Scan2CCD_BackTrigger below. That makes four CCD trigger boxes, two per scan.
        /// </summary>
        private System.Windows.Forms.TextBox Scan1CCD_FrontTrigger;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.TextBox Scan1CCD_BackTrigger;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.TextBox Scan2CCD_FrontTrigger;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.TextBox Scan2CCD_BackTrigger;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label100;
        /// <summary>
        /// A stop/start pair for CV_MiddleStep, declared stop first. It joins the five single-step
        /// pairs above.
        /// </summary>
        private System.Windows.Forms.Button SingleStep_CV_MiddleStepStop;
        private System.Windows.Forms.Button SingleStep_CV_MiddleStep;
        private System.Windows.Forms.GroupBox groupBox26;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.Label label82;
        /// <summary>
        /// ULCV_2_Spd and ULCV_1_Spd. Below, in groupBox16, are tULCV_2_Spd and tULCV_1_Spd, which
        /// differ only by the leading t. The two sets are distinct fields, and a value in one does
        /// not appear in the other.
        /// </summary>
        private System.Windows.Forms.TextBox ULCV_2_Spd;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.TextBox ULCV_1_Spd;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.TextBox tULCV_2_Spd;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.TextBox tULCV_1_Spd;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label108;
        /// <summary>
        /// A start/stop pair for automatic nozzle adjustment. It sits alongside
        /// Th_AutoNozzleAdjustment, evt_AutoNozzleAdjustment and bAutoNozzleAdjustmentStop further
        /// down.
        /// </summary>
        private System.Windows.Forms.Button btn_AutoAdjustNozzle;
        private System.Windows.Forms.Button btn_AutoAdjustNozzleStop;
        private System.Windows.Forms.Label label112;
        /// <summary>
        /// BackPP_Z1_GetNozzlePos. Its Z2 counterpart follows. No FrontPP GetNozzlePos box is
        /// declared.
        /// </summary>
        private System.Windows.Forms.TextBox BackPP_Z1_GetNozzlePos;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.TextBox BackPP_Z2_GetNozzlePos;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Label label113;
        /// <summary>
        /// AutoNozzleUpDist is a single distance value, not split per scan or per Z axis.
        /// </summary>
        private System.Windows.Forms.TextBox AutoNozzleUpDist;
        private System.Windows.Forms.Label label116;
        /// <summary>
        /// Eight manual move buttons: start and stop for scan1 back, scan2 back, scan1 front and
        /// scan2 front. The same four names appear later as bool/lock pairs such as
        /// bThingsToScan1BackStageRun.
        /// </summary>
        private System.Windows.Forms.Button btn_manualthingstoscan1back;
        private System.Windows.Forms.Button btn_manualthingstoscan2back;
        private System.Windows.Forms.Button btn_manualthingstoscan1front;
        private System.Windows.Forms.Button btn_manualthingstoscan2front;
        private System.Windows.Forms.Button btn_manualthingstoscan1backstop;
        private System.Windows.Forms.Button btn_manualthingstoscan2frontstop;
        private System.Windows.Forms.Button btn_manualthingstoscan1frontstop;
        private System.Windows.Forms.Button btn_manualthingstoscan2backstop;
        private System.Windows.Forms.GroupBox groupBox18;
        /// <summary>
        /// button27 and button26, with rb_front/rb_back in groupBox20 and rb_Scan1/rb_Scan2 in
        /// groupBox19. These give two independent two-way choices.
        /// </summary>
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.RadioButton rb_front;
        private System.Windows.Forms.RadioButton rb_back;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.RadioButton rb_Scan1;
        private System.Windows.Forms.RadioButton rb_Scan2;
        /// <summary>
        /// Start and stop buttons for manual nozzle adjustment on scan1 and scan2. Each name
        /// matches a bManualAdjustNozzleScan bool/lock pair declared further down.
        /// </summary>
        private System.Windows.Forms.Button btn_manualadjustscan2nozzle;
        private System.Windows.Forms.Button btn_manualadjustscan1nozzle;
        private System.Windows.Forms.Button btn_manualadjustscan1nozzlestop;
        private System.Windows.Forms.Button btn_manualadjustscan2nozzlestop;
        private System.Windows.Forms.GroupBox groupBox27;
        private System.Windows.Forms.Label label123;
        /// <summary>
        /// Four Base boxes: BaseGapAxis, BaseInHolderX, BaseThingsSizeY and BaseThingsSizeX. They
        /// are followed by btn_CalculatePos in the same region of declarations.
        /// </summary>
        private System.Windows.Forms.TextBox BaseGapAxis;
        private System.Windows.Forms.Label label124;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.TextBox BaseInHolderX;
        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.TextBox BaseThingsSizeY;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.TextBox BaseThingsSizeX;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Button btn_CalculatePos;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.Button button33;
        private System.Windows.Forms.GroupBox groupBox28;
        /// <summary>
        /// btn_testFuncUnLock and btn_testFuncLock form a lock/unlock pair of buttons.
        /// </summary>
        private System.Windows.Forms.Button btn_testFuncUnLock;
        private System.Windows.Forms.Button btn_testFuncLock;
        /// <summary>
        /// btn_savebasicproductinfo is the only save button declared here.
        /// </summary>
        private System.Windows.Forms.Button btn_savebasicproductinfo;
        private System.Windows.Forms.GroupBox groupBox29;
        /// <summary>
        /// Three ManualANA start/stop pairs, Scan, Test and Adjust, declared stop first.
        /// lb_ManualANAInfo is a label, so it only shows text that is written to it.
        /// </summary>
        private System.Windows.Forms.Button btn_ManualANAScanNozzleStop;
        private System.Windows.Forms.Button btn_ManualANAScanNozzle;
        private System.Windows.Forms.Button btn_ManualANATestNozzleStop;
        private System.Windows.Forms.Button btn_ManualANATestNozzle;
        private System.Windows.Forms.Button btn_ManualANAAdjustNozzleStop;
        private System.Windows.Forms.Button btn_ManualANAAdjustNozzle;
        private System.Windows.Forms.Label lb_ManualANAInfo;
        /// <summary>
        /// Scan2CCD_ANABackTrigger and Scan1CCD_ANABackTrigger. There are back trigger boxes for
        /// ANA but no front ones.
        /// </summary>
        private System.Windows.Forms.TextBox Scan2CCD_ANABackTrigger;
        private System.Windows.Forms.Label label127;
        private System.Windows.Forms.TextBox Scan1CCD_ANABackTrigger;
        private System.Windows.Forms.Label label125;
        private System.Windows.Forms.Label label126;
        private System.Windows.Forms.GroupBox groupBox30;
        /// <summary>
        /// Seven step check boxes, ANAAdjustStep_7 down to ANAAdjustStep_1, and two scan check
        /// boxes. Being check boxes, any combination can be checked at once.
        /// </summary>
        private System.Windows.Forms.CheckBox ANAAdjustStep_7;
        private System.Windows.Forms.CheckBox ANAAdjustStep_6;
        private System.Windows.Forms.CheckBox ANAAdjustStep_5;
        private System.Windows.Forms.CheckBox ANAAdjustStep_4;
        private System.Windows.Forms.CheckBox ANAAdjustStep_3;
        private System.Windows.Forms.CheckBox ANAAdjustStep_2;
        private System.Windows.Forms.CheckBox ANAAdjustStep_1;
        private System.Windows.Forms.CheckBox ANAAdjustScan_2;
        private System.Windows.Forms.CheckBox ANAAdjustScan_1;
        /// <summary>
        /// tb_ANAAdjustCurNum and tb_ANAAdjustTargetNum hold the current and target counts as text.
        /// nAlreadyAdjustCount further down is a separate int field.
        /// </summary>
        private System.Windows.Forms.TextBox tb_ANAAdjustCurNum;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.TextBox tb_ANAAdjustTargetNum;
        private System.Windows.Forms.Label label128;
        /// <summary>
        /// cb_ManualAdjustByStep and btn_ManualANANextStep sit next to the int nANASingleStep and
        /// the bool bANAManualAdjustByStep, which starts false.
        /// </summary>
        private System.Windows.Forms.CheckBox cb_ManualAdjustByStep;
        private System.Windows.Forms.Button btn_ManualANANextStep;
        //实例化机台基本信息对象
        List<HomeItem> mHomeOrder = new List<HomeItem>();

        /// <summary>
        /// 硬件类的实例化对象
        /// </summary>
        zMachine.zMachine mMac = null;
        /// <summary>
        /// 自动运行模式的 数据对象
        /// </summary>
        private AutoRunData[] mAutoRun = new AutoRunData[9]; //config
        /// <summary>
        /// 自动运行模式的标志量对象
        /// </summary>
        private AutoFlag mAutoFlag = new AutoFlag();

        /// <summary>
        /// 生产运行时的 工作线程 对象
        /// </summary>
        private Thread Th_AutoRun = null;
        /// <summary>
        /// 生产运行工作线程的 停止标志量
        /// </summary>
        bool bAutoRunFlowStop; //自动流程停止flag
        /// <summary>
        /// 生产运行工作线程的 线程锁
        /// </summary>
        private object Lock_AutoRunStatus = new object(); //自动流程停止flag lock对象

        /// <summary>
        /// Each of these lock objects is created with its own new object(), like Lock_AutoRunStatus
        /// above. A lock on any of them therefore never fails for null, and code holding one of
        /// them does not block code holding another.
        /// </summary>
        private object Lock_EMGStatus = new object();//自动流程急停 flag lock对象
        private object Lock_SuspendStatus = new object();//自动流程暂停 flag lock对象
        /// <summary>
        /// Lock_EnterSequence and Lock_Finish are two separate instances, so holding one does not
        /// exclude a thread that holds the other.
        /// </summary>
        private object Lock_EnterSequence = new object();//自动流程暂停 flag lock对象
        private object Lock_Finish = new object();//自动流程暂停 flag lock对象
        /// <summary>
        /// Lock_ManualStart is also its own instance, initialized here.
        /// </summary>
        private object Lock_ManualStart = new object();//机手动开始按钮 flag lock对象

        /// <summary>
        /// 蓝料测试的标志量
        /// </summary>
        int nNoTrayRunCount;

        /// <summary>
        /// 扫描流程号？
        /// </summary>
        int nScanProcessNumber = 1; //Scan Process NO    test prepare

        /// <summary>
        /// 入花篮Y轴完成取料动作标志量
        /// </summary>
        bool bInHolderGetDone;         //Middle CV  Stop
    
        /// <summary>
        /// 中1CV完成放料标志量
        /// </summary>
        bool bMiddleCVPutDone;     //Middle CV 正在扫描以后，    中段CV1 放料禁止  
  
        /// <summary>
        /// 入花篮方向已经准备好，可以下获取料的指示
        /// </summary>
        bool bInHolderReadyForGet; //有料，有空位   
        /// <summary>
        /// 中1CV方向已经准备好，可以下获取料的指示
        /// </summary>
        bool bMiddleCVReadyForGet;//无料，中段CV1有料
        /// <summary>
        /// 中2CV方向已经准备好，可以下获取料的指示
        /// </summary>
        bool bMiddleCV2ReadyForGet;//无料，中段CV2有料

        /// <summary>
        /// 出花篮方向已经准备好，可以下放料的指示
        /// </summary>
        bool bOutHolderReadyForPut;//无料，花蓝工件1有空位

        /// <summary>
        /// 无料标志量，中2CV准备下获取指令之前使用
        /// </summary>
        bool bNoThingsMiddleFlag;//预备无料条件判断

        /// <summary>
        /// 出花篮CV1方向已经准备好，可以下获取料的指示
        /// </summary>
        bool bOutCVReadyForGet;  //备用的时候，可以下达取料命令

        /// <summary>
        /// 开始检测的时间
        /// </summary>
        DateTime tScanStart;
        /// <summary>
        /// 结束检测的时间
        /// </summary>
        DateTime tScanEnd;
        /// <summary>
        /// 检测时的耗时
        /// </summary>
        TimeSpan ts;

        /// <summary>
        /// 中2CV挡板是否准备好，可以下放料指令的标志量
        /// </summary>
        bool bMiddle2CVBaffleBackDone;

        /// <summary>
        /// 自动流程启动的时候，是否启动光幕监控
        /// </summary>
        bool bStartCheckLightCurtainSensor;
        /// <summary>
        /// 入花篮下方有感测器检测有料时，Z需要下探3次  cnt
        /// </summary>
        int nCheckInholderLowPosCount;

        /// <summary>
        /// 目前CV1有问题的料的个数
        /// </summary>
        int nCurContNGCount;
        /// <summary>
        /// 目前CV2有问题的料的个数
        /// </summary>
        int nCurContNFCount;

        #region 判断生产未完成情况下的第一次急停事件。
        /// <summary>
        /// 记录是否是生产未完成后的第一次急停事件
        /// </summary>
        bool bFirstSuspend;
        #endregion

        #region  错误侦错用
        /// <summary>
        /// Seven bool fields with no initializer. As C# fields they start false, so each reads
        /// false until it is first assigned.
        /// </summary>
        bool bRDOStatus_InHolderUp;//解决运动卡时出现的错误
        bool bRDOStatus_InHolderDown;
        bool bRDOStatus_OutHolderUp;
        bool bRDOStatus_OutHolderDown;
        bool bRDOStatus_OutCV1F;
        bool bRDOStatus_OutCV2F;
        bool bRDOStatus_OutCV3F;
        #endregion

        #region EMO再次运转时的异常处理
        /// <summary>
        /// bFirstEMO starts false, like bFirstSuspend above, until it is assigned.
        /// </summary>
        bool bFirstEMO;
        #endregion

        #region 流程关门
        //在实际生产时，有时会出现生产到快完成的阶段，中间的CV的工件异常跑走了，所以需要一个关门的机制
        //当UI点击Stop生产按键的时候，开始生产准备关闭动作，当产品传递到出花蓝准备送走时，再停止生产
        bool bUIInspectStop;
        #endregion

        #region 只有在配方切换的时候，才让产量清零
        /// <summary>
        /// 入口机台产量统计计数器
        /// </summary>
        int nInSystemCount;
        /// <summary>
        /// 出口机台产量统计计数器
        /// </summary>
        int nOutSystemCount;
        #endregion

        /// <summary>
        /// 工件信息对象的二维数组
        /// </summary>
        WorkpieceObject[][] Station = new WorkpieceObject[btCnst.SData.HS_CH_CNT][];

        #region 加入主流程控制线程
        /// <summary>
        /// 主控制流程线程对象
        /// </summary>
        private Thread Th_MainControlFlow;
        /// <summary>
        /// 主控制流程线程的 停止标志量
        /// </summary>
        bool bMainControlFlowStop;
        /// <summary>
        /// 主控制流程线程的 线程锁
        /// </summary>
        private object Lock_MCFStatus;
        /// <summary>
        /// 主控制流程的 线程对象实体
        /// </summary>
        MCFObject oMCFObject = new MCFObject();
        #endregion
        
        #region 增加自动调整喷胶头逻辑
        /// <summary>
        /// 自动调整喷胶头的进程
        /// </summary>
        private Thread Th_AutoNozzleAdjustment;
        /// <summary>
        /// 自动调整喷胶头进程的 停止标志量
        /// </summary>
        bool bAutoNozzleAdjustmentStop;
        /// <summary>
        /// 自动调整喷胶头进程的 进程事件对象
        /// </summary>
        private ManualResetEvent evt_AutoNozzleAdjustment;
        /// <summary>
        /// 自动调整喷胶头进程的 线程锁
        /// </summary>
        private object Lock_AutoNozzleAdjustment;
        /// <summary>
        /// 自动调整喷胶头进程的 进程启动标志量
        /// </summary>
        bool bAutoNozzleAdjustmentStart;
        /// <summary>
        /// 保存校正信息的记录表对象
        /// </summary>
        List<List<Point[]>> oAutoNozzleAdjustmentInfo = new List<List<Point[]>>();
        /// <summary>
        /// 已经校正喷胶量的次数
        /// </summary>
        int nAlreadyAdjustCount;
        /// <summary>
        /// 自动校准时 用来记录是从哪一个扫描位对喷胶做的自动校正
        /// </summary>
        int nScanNo;
        /// <summary>
        /// 自动校正的时候，是否只进行1个产品
        /// </summary>
        bool bANASingle;
        /// <summary>
        /// 记录自动校准 单次执行的时候是第几步
        /// </summary>
        int nANASingleStep;
        /// <summary>
        /// 用来判断是 人工按照步骤来做校准时 是否已经执行了第一步
        /// </summary>
        bool bANAManualAdjustByStep = false;
        #endregion

        #region 增加自动生产模式下的 线程块
        /// <summary>
        /// 自动生产流程下多线程的线程锁，主要用来做弱流程的控制
        /// </summary>
        private bool bBlock = false;
        /// <summary>
        /// 自动生产流程下进程的线程锁
        /// </summary>
        private object Lock_ANABlock = new object();
        #endregion

        #region 获取SG的计数器实时值的 线程
        /// <summary>
        /// 获取SG计数器数值的线程
        /// </summary>
        private Thread Th_GetSGCounterValue;
        /// <summary>
        /// 获取SG计数器数值线程的 停止标志量
        /// </summary>
        bool bGetSGCounterValueStop;
        /// <summary>
        /// 获取SG计数器前段位置的 值
        /// </summary>
        int nFrontSGCounterValue;
        /// <summary>
        /// 获取SG计数器后端位置的 值
        /// </summary>
        int nBackSGCounterValue;
        /// <summary>
        /// 用来锁定SG计数器值的 线程锁
        /// </summary>
        object Lock_SGCounter;
        /// <summary>
        /// 用来记录前段检测位CCD是否完成检测的进程事件
        /// </summary>
        AutoResetEvent evt_FrontSGCounterRead;
        /// <summary>
        /// 用来记录后端检测位CCD是否完成检测的进程事件
        /// </summary>
        AutoResetEvent evt_BackSGCounterRead;
        /// <summary>
        /// 用来判断是否需要更新后端的SG计数器数值
        /// </summary>
        bool bBackEnable;
        /// <summary>
        /// 用来判断是否需要更新前端的SG计数器数值
        /// </summary>
        bool bFrontEnable;
        #endregion

        /// <summary>
        /// 三角法测试参数计算对象
        /// </summary>
        TTCalculator TTObject = new TTCalculator();

        #region 自动检测平面度的线程
        /// <summary>
        /// 自动检测平面度的线程
        /// </summary>
        private Thread Th_TestRun;
        /// <summary>
        /// 自动检测平面度线程的 停止标志量
        /// </summary>
        bool bTestRunStop;

        /// <summary>
        /// Six bool/lock pairs follow. Each bool starts false. Each lock object, like
        /// Lock_MCFStatus, Lock_AutoNozzleAdjustment and Lock_SGCounter above, has no initializer
        /// and stays null until assigned, and a lock statement on null throws
        /// ArgumentNullException. Every one of them must therefore be assigned before its first
        /// lock.
        /// </summary>
        bool bThingsToScan1BackStageRun;
        object Lock_ThingsToScan1BackStageRun;

        /// <summary>
        /// Scan2 back pair: bThingsToScan2BackStageRun starts false, and its lock object is null
        /// until assigned.
        /// </summary>
        bool bThingsToScan2BackStageRun;
        object Lock_ThingsToScan2BackStageRun;

        /// <summary>
        /// Scan1 front pair, with the same starting values: false and null.
        /// </summary>
        bool bThingsToScan1FrontStageRun;
        object Lock_ThingsToScan1FrontStageRun;

        /// <summary>
        /// Scan2 front pair, with the same starting values: false and null.
        /// </summary>
        bool bThingsToScan2FrontStageRun;
        object Lock_ThingsToScan2FrontStageRun;

        /// <summary>
        /// Manual nozzle adjustment pair for scan1: bManualAdjustNozzleScan1Run starts false, and
        /// its lock object is null until assigned.
        /// </summary>
        bool bManualAdjustNozzleScan1Run;
        object Lock_ManualAdjustNozzleScan1Run;

        /// <summary>
        /// Manual nozzle adjustment pair for scan2, with the same starting values: false and null.
        /// </summary>
        bool bManualAdjustNozzleScan2Run;
        object Lock_ManualAdjustNozzleScan2Run;
        #endregion

        #region 由于有时出现无料下放料的动作，所以需要增加下放料前判断的逻辑 
        /// <summary>
        /// 代理委托变量
        /// </summary>
        DelegateShowMsg m_DelegateShowMsg;
        #endregion

        #region 增加用鼠标模拟机手物料放错时的逻辑，加速维修工作
        /// <summary>
        /// nMouseClickCount starts at 0. With C#'s default unchecked arithmetic, increments past
        /// int.MaxValue wrap to negative values without throwing.
        /// </summary>
        int nMouseClickCount;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only when disposing is true, that is on an explicit Dispose
            // rather than from a finalizer, and only when the container exists. On the finalizer
            // path, managed objects are left alone.
            if (disposing && (components != null))
            {
                // Disposing the container disposes each component that was added to it.
                components.Dispose();
            }
            // Always runs, whatever the branch above did. Form disposal releases the window handle
            // and disposes the child controls in the Controls collection.
            base.Dispose(disposing);
        }
        #endregion
    }
}

// Stand-in for the outside machine framework (zMachine) and the machine's hardware; not the real
// framework. It holds only the members that telveLor calls, each doing its plain work on in-memory
// state: IO tables, axis coordinates, settings read from telveLor.ini, kept alarms and logs, kept
// sent flags and strings, tables that answer for the host and the vision PC, and the SG card's
// registers. Homing belongs to the host: whoever plays the host sets bHomeStatus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CPC;

namespace zMachine
{
    public class zMachine
    {
        #region Machine state
        public bool bAutoRun, bHomeStatus, bSuspend, bEMGStatue, bFinish, bOffline, bEnterSequence, bResetTime, bHasThings, bProcess;
        public DateTime StartTime, EndTime;
        #endregion

        #region Tables
        /// <summary>Settings by key: mechanism values, UI switches and numbers, setups and texts.</summary>
        public Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>The basic settings, as read from the file.</summary>
        Dictionary<string, string> Basic;
        public Dictionary<string, bool> Inputs = new Dictionary<string, bool>();
        public Dictionary<string, bool> Outputs = new Dictionary<string, bool>();
        public Dictionary<string, double> Coordinates = new Dictionary<string, double>();
        public Dictionary<string, ServoStatus> Servo = new Dictionary<string, ServoStatus>();
        public List<string> Alarms = new List<string>();
        public List<string> Logs = new List<string>();
        /// <summary>Flags sent, as "id,value", and strings sent, as "id:text".</summary>
        public List<string> SentFlags = new List<string>();
        public List<string> SentStrings = new List<string>();
        /// <summary>Flags the other side has raised, as "id,value".</summary>
        public HashSet<string> Flags = new HashSet<string>();
        /// <summary>GetInt answers, keyed "a,b".</summary>
        public Dictionary<string, int> Ints = new Dictionary<string, int>();
        public Dictionary<int, int> InspectResults = new Dictionary<int, int>();
        public int nSimResult;
        /// <summary>Objects the host's UI hands over; of several of one type, each is handed once but the last.</summary>
        public List<object> UIObjects = new List<object>();
        public List<HomeItem> HomeOrder = new List<HomeItem>();
        public Dictionary<string, object> HomeCheck = new Dictionary<string, object>();
        public Dictionary<string, List<string>> MoveCheck = new Dictionary<string, List<string>>();
        public Dictionary<string, bool> Lights = new Dictionary<string, bool>();
        public Dictionary<string, double> AdamValues = new Dictionary<string, double>();
        /// <summary>SG card registers per SG: counter, direction, resolution, start positions per channel.</summary>
        public int[] SGCounter = new int[2], SGDirection = new int[2], SGResolution = new int[2];
        public int[,] SGStartPosition = new int[2, 32];
        int[,] nSGLatch = new int[2, 4];
        int[] nLastLoggedStep = new int[0];
        /// <summary>Guards the tables; whoever sets inputs or servo bits from outside takes it too.</summary>
        public readonly object SyncRoot = new object();
        /// <summary>Raised after an axis moves or an output is written, for whoever plays the plant.</summary>
        public event Action Changed;
        #endregion

        public zMachine()
        {
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "telveLor.ini");
            foreach (string sLine in File.ReadAllLines(sFile))
            {
                int n = sLine.IndexOf('=');
                if (n > 0 && !sLine.StartsWith("#"))
                {
                    Settings[sLine.Substring(0, n).Trim()] = sLine.Substring(n + 1).Trim();
                }
            }
            Basic = new Dictionary<string, string>(Settings);
        }

        #region Settings
        string Setting(string sKey)
        {
            lock (SyncRoot)
            {
                string s;
                return Settings.TryGetValue(sKey, out s) ? s : "0";
            }
        }
        public double GetMechanism(string sKey) { return double.Parse(Setting(sKey), CultureInfo.InvariantCulture); }
        public double GetMechanismBasic(string sKey) { return double.Parse(Basic[sKey], CultureInfo.InvariantCulture); }
        public void SetMechanism(string sKey, double fValue)
        {
            lock (SyncRoot) { Settings[sKey] = fValue.ToString(CultureInfo.InvariantCulture); }
        }
        public bool GetUIBool(string sKey) { string s = Setting(sKey); return s == "1" || s.ToLower() == "true"; }
        public int GetUIInt(string sKey) { return int.Parse(Setting(sKey)); }
        public string GetString(string sKey) { return Setting(sKey); }
        public int GetTimeSetup(string sKey) { return GetUIInt(sKey); }
        public int GetCountSetup(string sKey) { return GetUIInt(sKey); }
        public double GetDistSetup(string sKey) { return GetMechanism(sKey); }
        public bool GetCheckSetup(string sKey) { return GetUIBool(sKey); }

        /// <summary>Shows each setting in the panel's TextBox of the same Name and takes edits back.</summary>
        public void LoadMechanism(Panel panel, ref AutoFlag flag)
        {
            Bind(panel);
        }
        void Bind(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is TextBox && Settings.ContainsKey(c.Name))
                {
                    TextBox tb = (TextBox)c;
                    tb.Text = Setting(tb.Name);
                    tb.TextChanged += (s, e) =>
                    {
                        double f;
                        if (double.TryParse(tb.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) SetMechanism(tb.Name, f);
                    };
                }
                Bind(c);
            }
        }

        /// <summary>Shows IO state on the panel's labels whose AccessibleDescription is an IO name.</summary>
        public void LoadSingle(Panel panel)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += (s, e) =>
            {
                foreach (Control c in panel.Controls)
                {
                    if (c is Label && !string.IsNullOrEmpty(c.AccessibleDescription))
                    {
                        c.BackColor = GetOutIO(c.AccessibleDescription) || GetInIO(c.AccessibleDescription) ? System.Drawing.Color.Lime : System.Drawing.SystemColors.Control;
                    }
                }
            };
            panel.Disposed += (s, e) => timer.Dispose();
            timer.Start();
        }
        #endregion

        #region IO and axes
        /// <summary>An input it holds; else a taught position "&lt;Axis&gt;_&lt;Pos&gt;" answers whether its axis stands there (within 2).</summary>
        public bool GetInIO(string sName)
        {
            lock (SyncRoot)
            {
                bool b;
                if (Inputs.TryGetValue(sName, out b)) return b;
                int n = sName.LastIndexOf('_');
                double f;
                return n > 0 && Settings.ContainsKey(sName) && Coordinates.TryGetValue(sName.Substring(0, n), out f) && Math.Abs(f - GetMechanism(sName)) < 2;
            }
        }
        public bool GetOutIO(string sName) { lock (SyncRoot) { bool b; return Outputs.TryGetValue(sName, out b) && b; } }
        public void SetIOStatus(string sName, bool bOn, bool bCheck = false)
        {
            lock (SyncRoot) { Outputs[sName] = bOn; }
            if (Changed != null) Changed();
        }

        public double GetMotionCoordiance(string sAxis) { lock (SyncRoot) { double f; Coordinates.TryGetValue(sAxis, out f); return f; } }
        public void GetServoStatus(string sAxis, ref ServoStatus status)
        {
            ServoStatus s;
            lock (SyncRoot) { Servo.TryGetValue(sAxis, out s); }
            status.ORG = s.ORG;
            status.ELP = s.ELP;
        }
        void MoveTo(string sAxis, double fTarget)
        {
            lock (SyncRoot) { Coordinates[sAxis] = fTarget; }
            if (Changed != null) Changed();
        }
        /// <summary>A position name is the setting "&lt;Axis&gt;_&lt;Pos&gt;": it moves that axis to its taught value.</summary>
        void MoveToPosition(string sPos) { MoveTo(sPos.Substring(0, sPos.LastIndexOf('_')), GetMechanism(sPos)); }
        public void AxisStop(string sAxis) { SaveAutoLog("AxisStop " + sAxis); }
        public void AllAxisStop() { SaveAutoLog("AllAxisStop"); }

        public void labelIO_Click(object sender, EventArgs e)
        {
            string sName = ((Control)sender).AccessibleDescription;
            SetIOStatus(sName, !GetOutIO(sName));
        }
        public void button_Click(object sender, EventArgs e) { MoveToPosition(((Control)sender).AccessibleDescription); }
        #endregion

        #region Step helpers: true while busy or done; on completion add next to iStep, or set it when bAbs
        bool Done(ref AutoRunData a, int nNext, bool bAbs)
        {
            a.bWait = false;
            a.iStep = bAbs ? nNext : a.iStep + nNext;
            return true;
        }
        public bool SubAutoMotion(ref AutoRunData a, string sPos, int nNext, bool bAbs = false)
        {
            return SubAutoMultiMotion(ref a, new List<string> { sPos }, nNext, bAbs);
        }
        public bool SubAuto2Motion(ref AutoRunData a, string sPos1, string sPos2, int nNext, bool bAbs = false)
        {
            return SubAutoMultiMotion(ref a, new List<string> { sPos1, sPos2 }, nNext, bAbs);
        }
        public bool SubAuto3Motion(ref AutoRunData a, string sPos1, string sPos2, string sPos3, int nNext, bool bAbs = false)
        {
            return SubAutoMultiMotion(ref a, new List<string> { sPos1, sPos2, sPos3 }, nNext, bAbs);
        }
        public bool SubAutoMultiMotion(ref AutoRunData a, List<string> positions, int nNext, bool bAbs = false)
        {
            foreach (string sPos in positions) MoveToPosition(sPos);
            return Done(ref a, nNext, bAbs);
        }
        public bool SubAutoPosMotion(ref AutoRunData a, string sAxis, double fTarget, bool bAbsolute, bool bCheck, float fTolerance, int nNext, bool bAbs = false)
        {
            MoveTo(sAxis, fTarget);
            return Done(ref a, nNext, bAbs);
        }
        public bool SubAuto2PosMotion(ref AutoRunData a, string sAxis1, string sAxis2, double fTarget1, double fTarget2, int nNext, bool bAbs = false)
        {
            MoveTo(sAxis1, fTarget1);
            MoveTo(sAxis2, fTarget2);
            return Done(ref a, nNext, bAbs);
        }
        /// <summary>The axis travels 1 a call toward the sign of dist; completes once the input reads on.</summary>
        public bool SubAutoPosIOMotion(ref AutoRunData a, string sAxis, string sInput, double fDist, bool bCheck, int nNext)
        {
            if (GetInIO(sInput)) return Done(ref a, nNext, false);
            MoveTo(sAxis, GetMotionCoordiance(sAxis) + Math.Sign(fDist));
            return true;
        }
        public bool SubAutoIO(ref AutoRunData a, string sOut, bool bOn, bool bCheck, int nNext, bool bAbs = false)
        {
            SetIOStatus(sOut, bOn);
            return Done(ref a, nNext, bAbs);
        }
        public bool SubAuto2IO(ref AutoRunData a, string sOut1, bool bOn1, string sOut2, bool bOn2, bool bCheck, int nNext, bool bAbs = false)
        {
            SetIOStatus(sOut1, bOn1);
            return SubAutoIO(ref a, sOut2, bOn2, bCheck, nNext, bAbs);
        }
        public bool SubAuto4IO(ref AutoRunData a, string sOut1, bool bOn1, string sOut2, bool bOn2, string sOut3, bool bOn3, string sOut4, bool bOn4, bool bCheck, int nNext, bool bAbs)
        {
            SetIOStatus(sOut1, bOn1);
            SetIOStatus(sOut2, bOn2);
            return SubAuto2IO(ref a, sOut3, bOn3, sOut4, bOn4, bCheck, nNext, bAbs);
        }
        /// <summary>Completes once ms have passed since the first call.</summary>
        public bool SubAutoWait(ref AutoRunData a, long ms, int nNext = 10, bool bAbs = false)
        {
            if (!a.bWait)
            {
                a.bWait = true;
                a.dTime = Environment.TickCount;
            }
            return Environment.TickCount - a.dTime >= ms ? Done(ref a, nNext, bAbs) : true;
        }
        public void ResetWaitTime(ref AutoRunData[] a)
        {
            for (int i = 0; i < a.Length; i++) a[i].dTime = Environment.TickCount;
        }
        public void WaitTime(int ms, bool bDoEvents = false)
        {
            Thread.Sleep(ms);
        }
        #endregion

        #region Run control
        public void SingleRun() { bEnterSequence = true; }
        public bool CheckFinish(ref AutoRunData[] a)
        {
            if (!bFinish) return false;
            foreach (AutoRunData d in a) if (!d.bStop) return false;
            return true;
        }
        public void NotifyFinish() { SaveAutoLog("NotifyFinish"); }
        public void CheckInputIO() { }
        public void ClearCheckInputIO() { }
        public void SetHomeOrder(List<HomeItem> order) { HomeOrder = new List<HomeItem>(order); }
        public void ClearHomeCheck() { HomeCheck.Clear(); }
        /// <summary>Keeps, per axis, the sensors or the servo status that homing must end on.</summary>
        public void SetHomeCheck(string sAxis, List<string> io, ServoStatus status = default(ServoStatus))
        {
            HomeCheck[sAxis] = io != null ? (object)io : status;
        }
        public void SetMoveCheck(string sAxis, List<string> io) { MoveCheck[sAxis] = io; }
        #endregion

        #region Alarms and logs
        void Keep(List<string> list, string s)
        {
            lock (SyncRoot) { list.Add(s); }
            Console.WriteLine(s);
        }
        public void ShowAlarm(string sMsg, MESSAGETYPE type = MESSAGETYPE.ERROR, bool b1 = false, bool b2 = false) { Keep(Alarms, type + ": " + sMsg); }
        /// <summary>Negative codes are no error.</summary>
        public void ShowAlarmbyError(int nRet, int nErrorType)
        {
            if (nRet >= 0) ShowAlarm("Error " + nRet + " (type " + nErrorType + ")");
        }
        public void ShowAlarmbyError(int nRet, AutoRunData a)
        {
            if (nRet >= 0) ShowAlarm(a.sLog + " step " + a.iStep + " error " + nRet);
        }
        public void SaveAutoLog(string s) { Keep(Logs, s); }
        public void SaveAutoMessageLog(ref AutoRunData a) { SaveAutoLog(a.sLog + ": " + a.sMessage); }
        /// <summary>Logs each flow's step when it changes.</summary>
        public void AutoLog(ref AutoRunData[] a)
        {
            if (nLastLoggedStep.Length != a.Length) nLastLoggedStep = new int[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i].iStep != nLastLoggedStep[i]) SaveAutoLog(a[i].sLog + " Step = " + a[i].iStep);
                nLastLoggedStep[i] = a[i].iStep;
            }
        }
        #endregion

        #region The other side of the wire: host UI and vision PC
        public void SendFlag(int nId, int nValue) { Keep(SentFlags, nId + "," + nValue); }
        public void SendString(int nId, string s) { Keep(SentStrings, nId + ":" + s); }
        public void CheckFlag(int nId, int nValue, ref bool bResult) { lock (SyncRoot) { bResult = Flags.Contains(nId + "," + nValue); } }
        public void GetInt(int a, int b, ref int nValue)
        {
            lock (SyncRoot) { Ints.TryGetValue(a + "," + b, out nValue); }
        }
        /// <summary>done is whether the vision PC has a result for the id; the result is left as it is otherwise.</summary>
        public void InspectDone(int nId, ref bool bDone, ref int nResult)
        {
            int n;
            lock (SyncRoot) { bDone = InspectResults.TryGetValue(nId, out n); }
            if (bDone) nResult = n;
        }
        public int GetSimResult() { return nSimResult; }
        /// <summary>Fills the object in place from the host's object of its type; a recipe's nStep goes the other way.</summary>
        public void GetObjectFromUI(ref object o)
        {
            Type t = o.GetType();
            object src;
            lock (SyncRoot)
            {
                src = UIObjects.Find(x => x.GetType() == t);
                if (src == null) return;
                if (UIObjects.FindAll(x => x.GetType() == t).Count > 1) UIObjects.Remove(src);
                if (o is MCFObject) ((MCFObject)src).nStep = ((MCFObject)o).nStep;
            }
            if (o is IList)
            {
                ((IList)o).Clear();
                foreach (object x in (IList)src) ((IList)o).Add(x);
            }
            else
            {
                foreach (FieldInfo f in t.GetFields()) f.SetValue(o, f.GetValue(src));
            }
        }
        #endregion

        #region Devices: lights, ADAM-4520, SG trigger card
        public void LightPowerOn(int nPort, int nChannel, bool bOn) { lock (SyncRoot) { Lights[nPort + "," + nChannel] = bOn; } }
        public void Adam4520SetValue(int nPort, int nId, int nChannel, double fValue) { lock (SyncRoot) { AdamValues[nPort + "," + nId + "," + nChannel] = fValue; } }
        public void Set_SG_ClearData(int nSG)
        {
            SGCounter[nSG] = 0;
            for (int i = 0; i < 32; i++) SGStartPosition[nSG, i] = 0;
        }
        public void Set_SG_Counter(int nSG, int nValue) { SGCounter[nSG] = nValue; }
        public void Set_SG_TriggerDir(int nSG, int nDir) { SGDirection[nSG] = nDir; }
        public void Set_SG_Resolution(int nSG, int nValue) { SGResolution[nSG] = nValue; }
        public void Set_SG_StartPosition(int nSG, int nChannel, int nCount) { SGStartPosition[nSG, nChannel] = nCount; }
        public void Get_SG_Counter(int nSG) { nSGLatch[nSG, 0] = SGCounter[nSG]; }
        public void Get_SG_TriggerDir(int nSG) { nSGLatch[nSG, 1] = SGDirection[nSG]; }
        public void Get_SG_Resolution(int nSG) { nSGLatch[nSG, 2] = SGResolution[nSG]; }
        public void Get_SG_StartPosition(int nSG, int nChannel) { nSGLatch[nSG, 3] = SGStartPosition[nSG, nChannel]; }
        public int SG_CounterValue(int nSG) { return nSGLatch[nSG, 0]; }
        public int SG_DirectionValue(int nSG) { return nSGLatch[nSG, 1]; }
        public int SG_ResolutionValue(int nSG) { return nSGLatch[nSG, 2]; }
        public int SG_TriggerPosValue(int nSG) { return nSGLatch[nSG, 3]; }
        #endregion
    }
}

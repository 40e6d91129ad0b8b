using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace telveLor.Tests
{
    /// <summary>Builds the form as Program does, on the stand-in machine, and plays the user and the host.</summary>
    public sealed class Rig : IDisposable
    {
        public readonly zMachine.zMachine Mac = new zMachine.zMachine();
        public readonly telveLor Form = new telveLor();

        public Rig()
        {
            IntPtr h = Form.Handle;
            Form.Init(Mac);
        }

        public T Find<T>(string sName) where T : Control
        {
            return (T)Form.Controls.Find(sName, true)[0];
        }

        /// <summary>Clicks the control as the user does: its Click event with its handlers.</summary>
        public void Click(string sName)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(sName), new object[] { EventArgs.Empty });
        }

        /// <summary>Whether a kept alarm, log or sent line contains the text.</summary>
        public bool Has(System.Collections.Generic.List<string> list, string sText)
        {
            lock (Mac.SyncRoot) { return list.Exists(s => s.Contains(sText)); }
        }

        public int IndexOf(System.Collections.Generic.List<string> list, string s)
        {
            lock (Mac.SyncRoot) { return list.IndexOf(s); }
        }

        public object Field(string sName)
        {
            return typeof(telveLor).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Pumps the UI thread until the condition holds or the time limit passes.</summary>
        public bool WaitFor(Func<bool> condition, int ms = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(2);
            }
            return true;
        }

        /// <summary>Acts while the flow threads are held inside a pass, at Lock_EnterSequence.</summary>
        public void InsidePass(Action act)
        {
            lock (Field("Lock_EnterSequence"))
            {
                Thread.Sleep(100);
                act();
            }
        }

        public void Input(string sName, bool bOn)
        {
            lock (Mac.SyncRoot) { Mac.Inputs[sName] = bOn; }
        }

        /// <summary>
        /// Homed start pose, and the plant from then on: Scan_1 at the holder (ORG), Scan_2 at the
        /// exchange (ELP), the Z1 pair at inspection, the Z2 pair at return. The PP Z sensors follow
        /// the axes, and each back nozzle's vacuum check is on while its output is false (sucking).
        /// </summary>
        public void Park()
        {
            lock (Mac.SyncRoot)
            {
                Mac.Coordinates["Scan_1"] = Mac.GetMechanism("Scan_1_InHolderPos");
                Mac.Coordinates["Scan_2"] = Mac.GetMechanism("Scan_2_ExChangePos");
                foreach (string sZ in new[] { "BackPP_Z1", "FrontPP_Z1" }) Mac.Coordinates[sZ] = Mac.GetMechanism(sZ + "_InspPos");
                foreach (string sZ in new[] { "BackPP_Z2", "FrontPP_Z2" }) Mac.Coordinates[sZ] = Mac.GetMechanism(sZ + "_ReturnPos");
                Mac.bHomeStatus = true;
            }
            Mac.Changed += Follow;
            Follow();
        }

        /// <summary>Puts an axis where the plant has it, and lets the sensors follow.</summary>
        public void Place(string sAxis, double fPos)
        {
            lock (Mac.SyncRoot) { Mac.Coordinates[sAxis] = fPos; }
            Follow();
        }

        void Follow()
        {
            lock (Mac.SyncRoot)
            {
                foreach (string sZ in new[] { "BackPP_Z1", "BackPP_Z2", "FrontPP_Z1", "FrontPP_Z2" })
                {
                    foreach (string sPos in new[] { "InspPos", "ReturnPos", "GetPos" })
                    {
                        bool bAt = Math.Abs(Mac.GetMotionCoordiance(sZ) - Mac.GetMechanism(sZ + "_" + sPos)) < 2;
                        Mac.Inputs[sZ.Replace('_', '-') + "-" + sPos + "Sensor"] = bAt;
                    }
                }
                foreach (string sScan in new[] { "Scan_1", "Scan_2" })
                {
                    double f = Mac.GetMotionCoordiance(sScan);
                    Mac.Servo[sScan] = new CPC.ServoStatus { ORG = f == Mac.GetMechanism(sScan + "_InHolderPos"), ELP = f == Mac.GetMechanism(sScan + "_ExChangePos") };
                }
                for (int n = 1; n <= 2; n++)
                {
                    for (int m = 1; m <= 9; m++)
                    {
                        Mac.Inputs["Scan-" + n + "-Back-Nozzle-" + m + "-VacuumCheck"] = !Mac.GetOutIO("Scan-" + n + "-Back-Nozzle-" + m + "-Vacuum_On");
                    }
                }
            }
        }

        public void Dispose()
        {
            // The recipe thread has no stop path of its own; its flag is set so it does not outlive the test.
            typeof(telveLor).GetField("bMainControlFlowStop", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, true);
            Thread t = new Thread(Form.CleanUp);
            t.Start();
            WaitFor(() => !t.IsAlive);
            Form.Dispose();
        }
    }
}

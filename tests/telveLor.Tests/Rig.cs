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

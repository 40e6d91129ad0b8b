/*
 * Creates one machine object, passes it to the main form through Init before the message loop
 * starts, and calls CleanUp once the form closes.
 */
using System;
using System.Windows.Forms;

namespace telveLor
{
    /// <summary>
    /// 程式進入點：建立機台物件與主畫面，Init 後執行，關閉時 CleanUp。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            zMachine.zMachine mac = new zMachine.zMachine();
            telveLor form = new telveLor();
            form.Init(mac);
            Application.Run(form);
            // Reached only after Application.Run returns, which happens when the main form closes.
            form.CleanUp();
        }
    }
}

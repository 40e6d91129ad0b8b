// Stand-in for the outside machine framework's CPC types (not the real framework): only the
// types and members that telveLor calls, shaped as its call sites require.
using System.Collections.Generic;

namespace CPC
{
    /// <summary>One step machine's state, as the framework's step helpers and the flows share it.</summary>
    public struct AutoRunData
    {
        public int iStep, iNext, iError, iErrorType, iBackStep, iCount, iLog;
        public long dTime;
        public bool bWait, bSetStop, bStop, bStopLog, bReady, bGoaway, bHasA, bHasB, bGo, bDelay, bSingle;
        public string sLog, sMessage;
    }

    /// <summary>An axis' status bits. ELN (negative limit) is kept in ZMEL.</summary>
    public struct ServoStatus
    {
        public bool INPOS, ORG, ELP, IRQ, EMG, SVO, DIR, ZPEL, ZMEL;
        public bool ELN { get { return ZMEL; } set { ZMEL = value; } }
    }

    /// <summary>One homing stage: the axes with their positions, and the IO to check.</summary>
    public struct HomeItem
    {
        public SortedList<string, string> AxisList;
        public List<HomeIO> IOList;
    }

    public class HomeIO
    {
    }

    public class AutoFlag
    {
        public List<string> sName = new List<string>();
        public List<bool> bValue = new List<bool>();
    }

    /// <summary>The recipe request that the host's UI hands over through GetObjectFromUI.</summary>
    public class MCFObject
    {
        public bool bCreate, bLoad, bThingsHasPutIn, bStartAutoRun;
        public string sTrayName;
        public int nStep;
        public double fTraySizeX, fTraySizeY;

        public void Reset()
        {
            bCreate = bLoad = bThingsHasPutIn = bStartAutoRun = false;
            sTrayName = "";
            nStep = 0;
            fTraySizeX = fTraySizeY = 0;
        }
    }

    public enum MESSAGETYPE { ERROR, ERROR_RESTART, WARNING, WARING, Warning, HappenError, CriticalMsg, Abnormal, OK_ONLY }

    public enum FLAGS
    {
        C_OutHolder_Refill_Tray = 100, P_OutHolder_Refill_Tray, C_SendCAMFileName, P_CAMFileNameRespond, P_CAMFileExist,
        C_AutoNozzleAdjustment_Up, C_AutoRunStart, C_StopWaitTrayState, C_SendCAMModeFinish, C_AutoRunInspectStart
    }

    public static class FLAGCONSTDATA
    {
        public const int FORCECMD = 1;
    }

    public enum RunStep { mStep_idle = 0 }

    public static class btCnst
    {
        public static class SData
        {
            public const int HS_CH_CNT = 6;
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 実行中はコンピュータをスリープさせない
    /// </summary>
    static class PowerManage
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void DisableSuspend_OFF()
        {
            SetState(ES_SYSTEM_REQUIRED | ES_CONTINUOUS);
        }

        public static void EnableSuspend()
        {
            SetState(ES_CONTINUOUS);
        }

        private static void SetState(uint flags)
        {
            try
            {
                SetThreadExecutionState(flags);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                //Windows以外では何もしない
            }
        }
    }
}

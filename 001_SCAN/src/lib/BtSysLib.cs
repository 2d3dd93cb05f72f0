using Bt.LibDef;

namespace SCAN.lib
{
    /// <summary>
    /// Thin wrappers over the device buzzer and vibrator.
    /// </summary>
    class BtSysLib
    {
        /// <summary>
        /// On and off times are both set to period, repeated count times. Tone and volume are
        /// fixed.
        /// </summary>
        public static void buzzerOn(uint period, uint count)
        {
            BT_BUZZER_PARAM buzzerPm = new BT_BUZZER_PARAM();
            buzzerPm.dwOn = period;
            buzzerPm.dwOff = period;
            buzzerPm.dwCount = count;
            buzzerPm.bTone = 2;
            buzzerPm.bVolume = 3;
            Bt.SysLib.Device.btBuzzer(1, buzzerPm);
        }
        
        public static void vibrateOn(uint period, uint count)
        {
            BT_VIBRATOR_PARAM vibPm = new BT_VIBRATOR_PARAM();
            vibPm.dwOn = period;
            vibPm.dwOff = period;
            vibPm.dwCount = count;
            Bt.SysLib.Device.btVibrator(1, vibPm);
        }
    }
}

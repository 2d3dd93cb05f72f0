/*
 * These helpers drive the device buzzer and vibrator through the Bt.SysLib device API.
 */
using System;

using Bt.LibDef;
using Bt.SysLib;

namespace SCAN.lib
{
    class BtSysLib
    {
        /// <summary>
        /// The period is used for both the on time and the off time, so period 100 with count 3
        /// gives three equal on/off cycles. Tone and volume are fixed.
        /// </summary>
        public static void buzzerOn(UInt32 period, UInt32 count)
        {
            BT_BUZZER_PARAM param = new BT_BUZZER_PARAM
            {
                dwOn = period,
                dwOff = period,
                dwCount = count,
                bTone = 2,
                bVolume = 3,
            };

            Bt.SysLib.Device.btBuzzer(1, param);
        }

        /// <summary>
        /// This works like buzzerOn, with the same period for on and off, but has no tone or
        /// volume.
        /// </summary>
        public static void vibrateOn(UInt32 period, UInt32 count)
        {
            BT_VIBRATOR_PARAM param = new BT_VIBRATOR_PARAM
            {
                dwOn = period,
                dwOff = period,
                dwCount = count
            };

            Bt.SysLib.Device.btVibrator(1, param);
        }
    }
}

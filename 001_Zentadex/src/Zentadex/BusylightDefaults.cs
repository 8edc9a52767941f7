/*
 * Computes the default light levels for each presence state and the seven steps of the
 * busy-in-call pulse, all scaled by one brightness of Low, Normal or High, while the volume
 * default stays 75 at every brightness.
 */
namespace Zentadex
{
    /// <summary>Stored as its number in DefaultBrightness.</summary>
    internal enum BusylightBrigthness
    {
        /// <summary>
        /// Low gives 50 percent and High 200 percent in the BusylightDefaults constructor; every
        /// other value, Normal included, gives 100 percent.
        /// </summary>
        Low = 0,
        Normal = 1,
        High = 2
    }

    /// <summary>
    /// The colours, pulse steps and volume used where no setting is stored. Normal holds the base
    /// values; Low halves the light values and High doubles them.
    /// </summary>
    internal class BusylightDefaults
    {
        internal int default_busy_red, default_free_green, default_away_red, default_away_green;
        /// <summary>
        /// default_dnd_green, default_dnd_blue and default_meeting_blue are never assigned, so they
        /// stay 0 at every brightness.
        /// </summary>
        internal int default_dnd_red, default_dnd_green, default_dnd_blue;
        internal int default_meeting_red, default_meeting_green, default_meeting_blue;
        internal int default_busyincall_red, default_ringing_blue, default_missedConversationAlert_blue, default_IMAlert_blue;
        internal int default_busyincall_step1, default_busyincall_step2, default_busyincall_step3, default_busyincall_step4;
        internal int default_busyincall_step5, default_busyincall_step6, default_busyincall_step7;
        internal int default_volume = 75;

        internal BusylightDefaults(BusylightBrigthness brightness)
        {
            // Any value other than Low or High falls to 100, including a number cast from an
            // unknown stored setting.
            int percent = brightness == BusylightBrigthness.Low ? 50 : brightness == BusylightBrigthness.High ? 200 : 100;
            // Integer arithmetic capped at 255: at Low, 98 gives 49 and 74 gives 37; at High, 100
            // gives 200, so these base values never reach the cap.
            System.Func<int, int> scale = value => System.Math.Min(255, value * percent / 100);
            default_busy_red = scale(100);
            default_free_green = scale(100);
            default_away_red = scale(98);
            default_away_green = scale(74);
            default_dnd_red = scale(100);
            default_meeting_red = scale(98);
            default_meeting_green = scale(74);
            default_busyincall_red = scale(100);
            default_ringing_blue = scale(100);
            default_missedConversationAlert_blue = scale(100);
            default_IMAlert_blue = scale(100);
            // The steps fall from 100 to 40 and rise back to 100; at Low they are 50, 40, 30, 20,
            // 30, 40, 50.
            default_busyincall_step1 = scale(100);
            default_busyincall_step2 = scale(80);
            default_busyincall_step3 = scale(60);
            default_busyincall_step4 = scale(40);
            default_busyincall_step5 = scale(60);
            default_busyincall_step6 = scale(80);
            default_busyincall_step7 = scale(100);
        }
    }
}

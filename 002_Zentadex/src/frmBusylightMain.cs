/*
 * Keeps an attached status light in step with presence reports from a ZoomClient and lets the user
 * change light settings from a tray menu while the form itself stays hidden. Presence flows from
 * zc.OnPresenceReceived into Zc_OnPresenceReceived, which under presenceLock maps each
 * PresenceFor3rd value to a BusyLight call and arms or stops a one-shot timer that replays the
 * pre-ring presence when ringing lasts too long. Each menu setting is a Registry value: a Set…
 * method writes it, and a Set…Checked method reads it back with its lock flag to set the Checked
 * and Enabled state of the matching items. Most writes end in SynchronizeLight, which clears the
 * light's internal presence and asks zc for the current status. SynchronizeLight and SetMenus
 * marshal themselves onto the UI thread with Invoke, while BusyLightChanged and power-resume
 * events post a resync through the captured synchronization context; zc exists only after the
 * form's Shown event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using com.zentadex.ZoomClient;
using System.Diagnostics;
using static com.zentadex.ZoomClient.ZoomClient;

namespace Zentadex
{
    /// <summary>
    /// The window stays hidden and minimized, and the user works through niMain's context menu,
    /// whose items are shown, checked and enabled from registry values and from what busyLight
    /// reports about the attached hardware.
    /// </summary>
    public class frmBusylightMain : Form
    {
        /// <summary>
        /// Created in the constructor with this form as owner; its BusyLightChanged event drives
        /// SetMenus and a posted resync, and every menu setting ends in calls on it.
        /// </summary>
        private BusyLight busyLight;
        static private frmBusylightMain me;
        /// <summary>
        /// Captured at the end of the constructor on the constructing thread; Post on it queues
        /// SynchronizeLight to run later on that context instead of inside the event that asked for
        /// it.
        /// </summary>
        static private System.Threading.SynchronizationContext syncContext;


        #region Methods related to menusetup
        /// <summary>
        /// Rebuilds the tray menu for the hardware busyLight currently reports: the fade-out and
        /// sensitivity submenus follow KuandoBoxExists, the sound, colour and reset entries follow
        /// BusyLightExists, and each submenu's checks are refreshed from the registry. Called from
        /// the constructor and from BusyLightChanged, which may arrive off the UI thread.
        /// </summary>
        private void SetMenus()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run this same method, which then takes the
                // else branch because InvokeRequired is false there.
                this.Invoke(new MethodInvoker(() => SetMenus()));
            }
            else
            {
                Logger.WriteLine("SetMenus called");
                if (busyLight.KuandoBoxExists)
                {
                    tsmiFadeoutTime.Visible = true;
                    tsmiVoiceSensitivity.Visible = true;
                    // These two also push the stored fade-out time and sensitivity into busyLight,
                    // so the device settings are reapplied on each menu rebuild.
                    SetFadeOutChecked();
                    SetSensivityChecked();
                }
                else
                {
                    tsmiFadeoutTime.Visible = false;
                    tsmiVoiceSensitivity.Visible = false;
                }
                if (busyLight.BusyLightExists)
                {
                    // Top-level items are looked up by the Name strings set in
                    // InitializeComponent; renaming an item there without changing these keys
                    // makes the lookup find no item.
                    cmsMenu.Items["tsmiColours"].Visible = true;
                    cmsMenu.Items["tsmiResetLight"].Visible = true;
                    cmsMenu.Items["tsmiProperties"].Visible = false;
                    cmsMenu.Items["tsmiProperties"].Enabled = false;
                    // The sound submenu is shown only when the light supports sound as well as
                    // being present.
                    if (busyLight.IsSoundSupported)
                    {
                        cmsMenu.Items["tsmiSound"].Visible = true;
                    }
                    else
                    {
                        cmsMenu.Items["tsmiSound"].Visible = false;
                    }
                    cmsMenu.Items["tsmiNotifications"].Visible = false;
                    // Each call below reads its own registry values, so the checks match the
                    // stored settings whenever the menu is rebuilt.
                    SetDoNotDisturbColorChecked();
                    SetBusyOnCallColorChecked();
                    SetSoundChecked();
                    SetVolumeChecked();
                    SetIMChecked();
                    SetIMVolumeChecked();
                    SetMCNChecked();
                    SetBrightnessChecked();
                    SetMuteOnAwayChecked();
                    SetDurationChecked();
                }
                else
                {
                    cmsMenu.Items["tsmiSound"].Visible = false;
                    cmsMenu.Items["tsmiColours"].Visible = false;
                    cmsMenu.Items["tsmiResetLight"].Visible = false;
                    cmsMenu.Items["tsmiNotifications"].Visible = false;
                }
                if (busyLight.BusyLightExists || busyLight.KuandoBoxExists)
                {
                    cmsMenu.Items["tsmiProperties"].Visible = false;
                    cmsMenu.Items["tsmiProperties"].Enabled = false;
                }
                else
                {
                    cmsMenu.Items["tsmiProperties"].Visible = false;
                    cmsMenu.Items["tsmiProperties"].Enabled = false;
                }

            }
        }



        private void tsmiExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsmiProperties_Click(object sender, EventArgs e)
        {
            StartPropertiesWindow();
        }

        /// <summary>
        /// Left clicks open the context menu by invoking NotifyIcon's non-public ShowContextMenu
        /// through reflection; right clicks reach the menu through niMain.ContextMenuStrip without
        /// this handler.
        /// </summary>
        private void niMain_Click(object sender, EventArgs e)
        {
            // When the args are not MouseEventArgs the cast yields null, the comparison is false
            // and no menu is opened.
            if ((e as MouseEventArgs)?.Button == MouseButtons.Left) // Mono delivers plain EventArgs
            {
                var mi = typeof(NotifyIcon)
                   .GetMethod("ShowContextMenu",
                   System.Reflection.BindingFlags.Instance |
                   System.Reflection.BindingFlags.NonPublic);
                mi.Invoke(niMain, null);
            }




        }

        /// <summary>
        /// Hides the status window rather than closing it, so the form and its tray icon stay
        /// alive; tsmiExit is the item that closes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }


        /// <summary>
        /// Each ringtone item stores its MeetingAlert clip with playSound true, then refreshes the
        /// checks so only the chosen item stays checked.
        /// </summary>
        private void tsmiOpenOffice_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert1, true);
            SetSoundChecked();
        }

        private void tsmiQuiet_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert2, true);
            SetSoundChecked();
        }

        private void tsmiFunky_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert3, true);
            SetSoundChecked();
        }


        private void tsmiFairytale_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert4, true);
            SetSoundChecked();
        }

        private void tsmiKuandoTrain_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert5, true);
            SetSoundChecked();
        }

        private void tsmiTelephoneNordic_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert6, true);
            SetSoundChecked();
        }

        private void tsmiTelephoneOriginal_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert7, true);
            SetSoundChecked();
        }

        private void tsmiTelephonePickMeUp_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.MeetingAlert8, true);
            SetSoundChecked();
        }


        /// <summary>
        /// Two registry flags select one of three items: IMAlert 0 checks Off; IMAlert 1 with
        /// IMAlertWithSound 1 checks Flash and Sound; IMAlert 1 with IMAlertWithSound 0 checks
        /// Flash. With neither value stored, the defaults 1 and 0 give Flash. Only the IMAlert lock
        /// flag decides whether the items are enabled.
        /// </summary>
        private void SetIMChecked()
        {
            bool IM_Locked = false;
            bool IMAlert = Registry.GetDwordValue("IMAlert", 1, out IM_Locked) == 1;
            bool IMSound_Locked = false;
            bool IMAlertWithSound = Registry.GetDwordValue("IMAlertWithSound", 0, out IMSound_Locked) == 1;
            if (IMAlert)
            {
                tsmiIMFlashAndSound.Checked = IMAlertWithSound;
                tsmiIMFlash.Checked = !IMAlertWithSound;
                tsmiIMOff.Checked = false;
            }
            else
            {
                tsmiIMFlashAndSound.Checked = false;
                tsmiIMFlash.Checked = false;
                tsmiIMOff.Checked = true;
            }
            tsmiIMFlashAndSound.Enabled = !IM_Locked;
            tsmiIMFlash.Enabled = !IM_Locked;
            tsmiIMOff.Enabled = !IM_Locked;
        }

        /// <summary>
        /// Stores 1 or 0 and refreshes the On/Off checks; no resync follows, so the light is not
        /// updated here.
        /// </summary>
        private void SetMissedCallNotification(Boolean activated)
        {
            Registry.SetDwordValue("MissedCallNotification", activated ? 1 : 0);
            this.SetMCNChecked();
        }


        /// <summary>
        /// Defaults to 1, so with no stored value the On item is checked.
        /// </summary>
        private void SetMCNChecked()
        {
            bool MCN_Locked = false;
            bool MissedCallNotification = Registry.GetDwordValue("MissedCallNotification", 1, out MCN_Locked) == 1;
            tsmiNotificationOn.Checked = MissedCallNotification;
            tsmiNotificationOff.Checked = !MissedCallNotification;
            tsmiNotificationOn.Enabled = !MCN_Locked;
            tsmiNotificationOff.Enabled = !MCN_Locked;
        }

        /// <summary>
        /// Stored values 0, 1 and 2 check Min, Med and Max; any other value checks none but is
        /// still passed to busyLight.KuandoboxSensivity, so this method is where the stored
        /// sensitivity reaches the device object.
        /// </summary>
        private void SetSensivityChecked()
        {
            bool Sensivity_locked = false;
            int IntSensivity = Registry.GetDwordValue("KuandoboxSensivity", 0, out Sensivity_locked);
            tsmiMinSensivity.Checked = (IntSensivity == 0);
            tsmiMedSensivity.Checked = (IntSensivity == 1);
            tsmiMaxSensivity.Checked = (IntSensivity == 2);
            tsmiMinSensivity.Enabled = !Sensivity_locked;
            tsmiMedSensivity.Enabled = !Sensivity_locked;
            tsmiMaxSensivity.Enabled = !Sensivity_locked;
            busyLight.KuandoboxSensivity = IntSensivity;
        }

        /// <summary>
        /// Writes the value and re-reads it through SetSensivityChecked, which both moves the
        /// checks and applies it to busyLight.
        /// </summary>
        private void SetSensivity(int sensivity)
        {
            Registry.SetDwordValue("KuandoboxSensivity", sensivity);
            SetSensivityChecked();
        }




        /// <summary>
        /// The stored value is matched against the 4, 10 and 20 written by tsmi4sec, tsmi10sec and
        /// tsmi20sec, default 4; any other value checks nothing and is still handed to
        /// busyLight.KuandoboxFadeouttime.
        /// </summary>
        private void SetFadeOutChecked()
        {
            bool FadeOut_locked = false;
            int IntFadeout = Registry.GetDwordValue("KuandoboxFadeoutTime", 4, out FadeOut_locked);
            tsmi4sec.Checked = (IntFadeout == 4);
            tsmi10sec.Checked = (IntFadeout == 10);
            tsmi20sec.Checked = (IntFadeout == 20);
            tsmi4sec.Enabled = !FadeOut_locked;
            tsmi10sec.Enabled = !FadeOut_locked;
            tsmi20sec.Enabled = !FadeOut_locked;
            busyLight.KuandoboxFadeouttime = IntFadeout;
        }

        private void SetfadeOut(int fadeouttime)
        {
            Registry.SetDwordValue("KuandoboxFadeoutTime", fadeouttime);
            SetFadeOutChecked();
        }

        /// <summary>
        /// The stored int, default 1, is cast straight to BusylightSoundClip; an enum cast does not
        /// check range, so a value matching none of the eight MeetingAlert members leaves every
        /// ringtone unchecked.
        /// </summary>
        private void SetSoundChecked()
        {
            bool sound_locked = false;
            int IntSoundClip = Registry.GetDwordValue("SoundClip", defaultvalue: 1, islocked: out sound_locked);
            Busylight.BusylightSoundClip SoundClip = (Busylight.BusylightSoundClip)IntSoundClip;

            tsmiOpenOffice.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert1);
            tsmiQuiet.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert2);
            tsmiFunky.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert3);
            tsmiFairytale.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert4);
            tsmiKuandoTrain.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert5);
            tsmiTelephoneNordic.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert6);
            tsmiTelephoneOriginal.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert7);
            tsmiTelephonePickMeUp.Checked = (SoundClip == Busylight.BusylightSoundClip.MeetingAlert8);

            tsmiOpenOffice.Enabled = !sound_locked;
            tsmiQuiet.Enabled = !sound_locked;
            tsmiFunky.Enabled = !sound_locked;
            tsmiFairytale.Enabled = !sound_locked;
            tsmiKuandoTrain.Enabled = !sound_locked;
            tsmiTelephoneNordic.Enabled = !sound_locked;
            tsmiTelephoneOriginal.Enabled = !sound_locked;
            tsmiTelephonePickMeUp.Enabled = !sound_locked;
        }

        /// <summary>
        /// The stored DefaultBrightness is read only for its lock flag; the checked item comes from
        /// busyLight.selectedBrightness, so the menu shows busyLight's value rather than the raw
        /// registry value.
        /// </summary>
        private void SetBrightnessChecked()
        {
            bool brightness_locked = false;
            Registry.GetDwordValue("DefaultBrightness", defaultvalue: -1, islocked: out brightness_locked);
            tsmiBrightnessHigh.Checked = busyLight.selectedBrightness == BusylightBrigthness.High;
            tsmiBrightnessNormal.Checked = busyLight.selectedBrightness == BusylightBrigthness.Normal;
            tsmiBrightnessLow.Checked = busyLight.selectedBrightness == BusylightBrigthness.Low;
            tsmiBrightnessHigh.Enabled = !brightness_locked;
            tsmiBrightnessNormal.Enabled = !brightness_locked;
            tsmiBrightnessLow.Enabled = !brightness_locked;
        }

        /// <summary>
        /// The value is written before busyLight.SetBrightness is called, and the menu is refreshed
        /// only after that call because the checks are read from busyLight.selectedBrightness;
        /// SynchronizeLight then redraws the current presence.
        /// </summary>
        private void Setbrightness(BusylightBrigthness brightness)
        {
            Registry.SetDwordValue("DefaultBrightness", (int)brightness);
            busyLight.SetBrightness();
            this.SetBrightnessChecked();
            this.SynchronizeLight();
        }


        /// <summary>
        /// The five items match exact stored values 100, 75, 50, 25 and 0; with nothing stored the
        /// default comes from busyLight.defaultvalues.default_volume, and a stored value such as 60
        /// checks none.
        /// </summary>
        private void SetVolumeChecked()
        {
            bool volume_locked = false;
            int IntVolume = Registry.GetDwordValue("Volume", defaultvalue: busyLight.defaultvalues.default_volume, islocked: out volume_locked);
            tsmiVol100.Checked = (IntVolume == 100);
            tsmiVol075.Checked = (IntVolume == 75);
            tsmiVol050.Checked = (IntVolume == 50);
            tsmiVol025.Checked = (IntVolume == 25);
            tsmiVol000.Checked = (IntVolume == 0);
            tsmiVol100.Enabled = !volume_locked;
            tsmiVol075.Enabled = !volume_locked;
            tsmiVol050.Enabled = !volume_locked;
            tsmiVol025.Enabled = !volume_locked;
            tsmiVol000.Enabled = !volume_locked;
        }

        private void SetIMVolumeChecked()
        {
        }


        /// <summary>
        /// Writes the volume, passes playSound to busyLight.SetSoundCheck, clears the internal
        /// presence and resyncs with the telephony flag set; the click handlers refresh the checks
        /// afterwards.
        /// </summary>
        private void SetVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("Volume", volume);
            busyLight.SetSoundCheck(playSound);
            busyLight.ResetInternalPresence();
            SynchronizeLight(true);
        }

        /// <summary>
        /// Signals a new IM on busyLight, then blocks the calling thread, which is the UI thread
        /// when reached from a menu click, for 2000 ms before resynchronizing the light to the
        /// current presence.
        /// </summary>
        private void SetIMVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("IMVolume", volume);
            busyLight.NewIM();
            Thread.Sleep(2000);
            this.SynchronizeLight();
        }


        #endregion

        /// <summary>
        /// Each volume item stores its level with playSound true, then re-reads the registry to
        /// move the checkmark.
        /// </summary>
        private void tsmiVol100_Click(object sender, EventArgs e)
        {
            SetVolume(100, true);
            SetVolumeChecked();
        }

        private void tsmiVol075_Click(object sender, EventArgs e)
        {
            SetVolume(75, true);
            SetVolumeChecked();
        }

        private void tsmiVol050_Click(object sender, EventArgs e)
        {
            SetVolume(50, true);
            SetVolumeChecked();
        }

        private void tsmiVol025_Click(object sender, EventArgs e)
        {
            SetVolume(25, true);
            SetVolumeChecked();
        }

        private void tsmiVol000_Click(object sender, EventArgs e)
        {
            SetVolume(0, true);
            SetVolumeChecked();
        }


        /// <summary>
        /// IM volume items write "IMVolume" and run the IM signal through SetIMVolume, each click
        /// holding the UI thread for its two-second pause.
        /// </summary>
        private void tsmiIMVol100_Click(object sender, EventArgs e)
        {
            SetIMVolume(100, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol075_Click(object sender, EventArgs e)
        {
            SetIMVolume(75, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol050_Click(object sender, EventArgs e)
        {
            SetIMVolume(50, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol025_Click(object sender, EventArgs e)
        {
            SetIMVolume(25, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol000_Click(object sender, EventArgs e)
        {
            SetIMVolume(0, true);
            SetIMVolumeChecked();
        }

        /// <summary>
        /// Stored as the literal strings "Pulse" or "Red"; SetBusyOnCallColorChecked treats any
        /// value other than "Pulse" as Red.
        /// </summary>
        private void SetBusyInCallColor(String busyInCallColor)
        {
            Registry.SetStringValue("BusyInACallColor", busyInCallColor);
        }


        /// <summary>
        /// Default "Pulse"; string Equals is case-sensitive, so a stored "pulse" checks the Red
        /// item.
        /// </summary>
        private void SetBusyOnCallColorChecked()
        {
            bool busyOnCallColor_locked;
            string busyOnCallColor = Registry.GetStringValue("BusyInACallColor", "Pulse", out busyOnCallColor_locked);
            if (busyOnCallColor.Equals("Pulse"))
            {
                tsmiBiCPulse.Checked = true;
                tsmiBICRed.Checked = false;
            }
            else
            {
                tsmiBiCPulse.Checked = false;
                tsmiBICRed.Checked = true;
            }
            tsmiBiCPulse.Enabled = !busyOnCallColor_locked;
            tsmiBICRed.Enabled = !busyOnCallColor_locked;
        }

        /// <summary>
        /// CheckOnClick on these items toggles Checked before the handler runs, so clicking the
        /// already checked item would uncheck it; setting both items explicitly keeps exactly one
        /// checked before the light is resynced.
        /// </summary>
        private void tsmiBiCPulse_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Pulse");
            tsmiBiCPulse.Checked = true;
            tsmiBICRed.Checked = false;
            SynchronizeLight();
        }

        private void tsmiBICRed_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Red");
            tsmiBiCPulse.Checked = false;
            tsmiBICRed.Checked = true;
            SynchronizeLight();
        }

        /// <summary>
        /// true deletes the three colour values so readers fall back to their defaults; false
        /// writes a red-only colour whose red level is busyLight.defaultvalues.default_busy_red,
        /// with 0 for blue and green.
        /// </summary>
        private void SetDoNotDisturbColor(Boolean defaultvalues)
        {
            if (defaultvalues)
            {
                Registry.DeleteValue("DoNotDisturb", "Red");
                Registry.DeleteValue("DoNotDisturb", "Blue");
                Registry.DeleteValue("DoNotDisturb", "Green");
            }
            else
            {
                Registry.SetDwordValue("DoNotDisturb", "Red", busyLight.defaultvalues.default_busy_red);
                Registry.SetDwordValue("DoNotDisturb", "Blue", 0);
                Registry.SetDwordValue("DoNotDisturb", "Green", 0);
            }
        }

        /// <summary>
        /// Purple is checked only when none of the three values exists, so each reads as the
        /// default -1. After SetDoNotDisturbColor(false), green reads 0, which is not below 0, so
        /// Red is checked. Any one locked value disables both items.
        /// </summary>
        private void SetDoNotDisturbColorChecked()
        {
            bool islocked1;
            bool islocked2;
            bool islocked3;

            int red = Registry.GetDwordValue("DoNotDisturb", "Red", defaultvalue: -1, islocked: out islocked1);
            int green = Registry.GetDwordValue("DoNotDisturb", "Green", defaultvalue: -1, islocked: out islocked2);
            int blue = Registry.GetDwordValue("DoNotDisturb", "Blue", defaultvalue: -1, islocked: out islocked3);

            if (red < 0 && green < 0 && blue < 0)
            {
                tsmiDnDPurple.Checked = true;
                tsmiDnDRed.Checked = false;
            }
            else
            {
                tsmiDnDPurple.Checked = false;
                tsmiDnDRed.Checked = true;
            }

            if (islocked1 || islocked2 || islocked3)
            {
                tsmiDnDPurple.Enabled = false;
                tsmiDnDRed.Enabled = false;
            }
            else
            {
                tsmiDnDPurple.Enabled = true;
                tsmiDnDRed.Enabled = true;
            }
        }

        /// <summary>
        /// Same CheckOnClick handling as the busy-in-call items: both checks are set explicitly
        /// after the click.
        /// </summary>
        private void tsmiDnDPurple_Click(object sender, EventArgs e)
        {
            SetDoNotDisturbColor(true);
            tsmiDnDRed.Checked = false;
            tsmiDnDPurple.Checked = true;
            SynchronizeLight();

        }

        private void tsmiDnDRed_Click(object sender, EventArgs e)
        {
            SetDoNotDisturbColor(false);
            tsmiDnDRed.Checked = true;
            tsmiDnDPurple.Checked = false;
            SynchronizeLight();
        }

        /// <summary>
        /// SetIMAlert already refreshes the checks; this second call re-reads the same values.
        /// </summary>
        private void tsmiIMFlashAndSound_Click(object sender, EventArgs e)
        {
            SetIMAlert(true, true);
            SetIMChecked();
        }

        private void tsmiIMFlash_Click(object sender, EventArgs e)
        {
            SetIMAlert(true, false);
            SetIMChecked();
        }

        private void tsmiIMOff_Click(object sender, EventArgs e)
        {
            SetIMAlert(false, false);
            SetIMChecked();
        }

        /// <summary>
        /// Resets the device and then resyncs so the light shows the current presence again.
        /// </summary>
        private void tsmiResetLight_Click(object sender, EventArgs e)
        {
            busyLight.ResetDevice();
            SynchronizeLight();
        }

        /// <summary>
        /// ShowDialog blocks this handler until the About box is closed.
        /// </summary>
        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            frmAboutBox about = new frmAboutBox(busyLight.busylight);
            about.ShowDialog();
        }

        /// <summary>
        /// Each fade-out item stores its number and re-reads it, which also applies it to
        /// busyLight.
        /// </summary>
        private void tsmi4sec_Click(object sender, EventArgs e)
        {
            SetfadeOut(4);
        }

        private void tsmi10sec_Click(object sender, EventArgs e)
        {
            SetfadeOut(10);
        }

        private void tsmi20sec_Click(object sender, EventArgs e)
        {
            SetfadeOut(20);
        }

        /// <summary>
        /// Sensitivity levels are 0, 1 and 2, matched in SetSensivityChecked.
        /// </summary>
        private void tsmiMinSensivity_Click(object sender, EventArgs e)
        {
            SetSensivity(0);
        }

        private void tsmiMedSensivity_Click(object sender, EventArgs e)
        {
            SetSensivity(1);
        }

        private void tsmiMaxSensivity_Click(object sender, EventArgs e)
        {
            SetSensivity(2);
        }

        /// <summary>
        /// Notification items only write the flag; the light is not resynced.
        /// </summary>
        private void tsmiNotificationOn_Click(object sender, EventArgs e)
        {
            SetMissedCallNotification(true);
        }

        private void tsmiNotificationOff_Click(object sender, EventArgs e)
        {
            SetMissedCallNotification(false);
        }

        /// <summary>
        /// Brightness items go through Setbrightness, which writes the enum's int value, applies it
        /// and resyncs.
        /// </summary>
        private void tsmiBrightnessHigh_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.High);
        }

        private void tsmiBrightnessNormal_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.Normal);
        }

        private void tsmiBrightnessLow_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.Low);
        }

        /// <summary>
        /// tsmiMuteOnAway has no CheckOnClick, so Checked still shows the old state here: checked
        /// writes 0, unchecked writes 1, and the re-read then flips the checkmark.
        /// </summary>
        private void tsmiMuteOnAway_Click(object sender, EventArgs e)
        {
            if (this.tsmiMuteOnAway.Checked)
            {
                Registry.SetDwordValue("MuteOnAway", 0);
            }
            else
            {
                Registry.SetDwordValue("MuteOnAway", 1);
            }
            this.SetMuteOnAwayChecked();
        }

        /// <summary>
        /// Any stored value above 0 counts as on; the default 0 is off.
        /// </summary>
        private void SetMuteOnAwayChecked()
        {
            bool locked;
            int value = Registry.GetDwordValue("MuteOnAway", 0, out locked);
            tsmiMuteOnAway.Checked = (value > 0);
            tsmiMuteOnAway.Enabled = (!locked);
        }

        /// <summary>
        /// The stored number is a step count, not the number in the item's name: 8, 4, 3 and 2
        /// check tsmiDuration64, tsmiDuration32, tsmiDuration24 and tsmiDuration16, and 0, the
        /// default, checks Unlimited.
        /// </summary>
        private void SetDurationChecked()
        {
            bool duration_locked;
            int value = Registry.GetDwordValue("MaxRingingAlertLength", 0, out duration_locked);
            tsmiDurationUnlimited.Checked = (value == 0);
            tsmiDuration64.Checked = (value == 8);
            tsmiDuration32.Checked = (value == 4);
            tsmiDuration24.Checked = (value == 3);
            tsmiDuration16.Checked = (value == 2);
            tsmiDurationUnlimited.Enabled = (!duration_locked);
            tsmiDuration64.Enabled = (!duration_locked);
            tsmiDuration32.Enabled = (!duration_locked);
            tsmiDuration24.Enabled = (!duration_locked);
            tsmiDuration16.Enabled = (!duration_locked);
        }

        /// <summary>
        /// Writes and re-reads only; no resync follows.
        /// </summary>
        private void SetDuration(int steps)
        {
            Registry.SetDwordValue("MaxRingingAlertLength", steps);
            this.SetDurationChecked();
        }

        private void tsmiDurationUnlimited_Click(object sender, EventArgs e)
        {
            SetDuration(0);
        }

        private void tsmiDuration64_Click(object sender, EventArgs e)
        {
            SetDuration(8);
        }

        private void tsmiDuration32_Click(object sender, EventArgs e)
        {
            SetDuration(4);
        }

        private void tsmiDuration24_Click(object sender, EventArgs e)
        {
            SetDuration(3);
        }

        private void tsmiDuration16_Click(object sender, EventArgs e)
        {
            SetDuration(2);
        }


        /// <summary>
        /// Resync that is not tied to a telephony event.
        /// </summary>
        private void SynchronizeLight()
        {
            SynchronizeLight(false);
        }


        /// <summary>
        /// Marshals to the UI thread, then clears busyLight's internal presence and asks zc for the
        /// current presence status. zc is assigned in frmBusylightMain_Shown, so this expects the
        /// form to have been shown.
        /// </summary>
        private void SynchronizeLight(Boolean telephonyevent)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => SynchronizeLight(telephonyevent)));
            }
            else
            {
                busyLight.ResetInternalPresence();
                zc.GetPresenceStatus();
            }
        }



        /// <summary>
        /// Last presence handled by Zc_OnPresenceReceived, starting at Unknown; each new report is
        /// compared with it to detect when ringing starts and stops.
        /// </summary>
        private PresenceFor3rd oldpresence = PresenceFor3rd.PresenceFor3rd_Unknown;
        /// <summary>
        /// One-shot timer armed when ringing starts; null whenever no ringing limit is pending.
        /// </summary>
        private System.Threading.Timer ringingTimer = null;
        /// <summary>
        /// Held while a presence report is handled, as reports come from the client and from the
        /// ringing timer's thread.
        /// </summary>
        private readonly object presenceLock = new object();
        /// <summary>
        /// TmrResyncZoom is a WinForms timer, so this runs on the UI thread every 5000 ms as set in
        /// InitializeComponent.
        /// </summary>
        private void TmrResyncZoom_Tick(object sender, EventArgs e)
        {
            // Resyncs only if no presence has been set during the interval.
            if (!busyLight.InternalPresenceSet())
                this.SynchronizeLight();
        }

        /// <summary>
        /// Maps each presence to one busyLight call. Example: Online, then IncomingCall arms the
        /// ringing timer with Online; a second IncomingCall does not re-arm it; when Online or the
        /// timer's replay of Online arrives, StopRinging runs because the old presence was
        /// IncomingCall, busyLight.Free is called, the timer is stopped and oldpresence becomes
        /// Online.
        /// </summary>
        private void Zc_OnPresenceReceived(PresenceFor3rd obj)
        {
            lock (presenceLock)
            {
                // Ringing is stopped on the transition out of IncomingCall, before the new state
                // is shown.
                if (oldpresence == PresenceFor3rd.PresenceFor3rd_IncomingCall && obj != PresenceFor3rd.PresenceFor3rd_IncomingCall)
                {
                    busyLight.StopRinging();
                }
                switch (obj)
                {
                    case PresenceFor3rd.PresenceFor3rd_Online:
                        busyLight.Free();
                        break;
                    case PresenceFor3rd.PresenceFor3rd_Away:
                        busyLight.Away();
                        break;
                    case PresenceFor3rd.PresenceFor3rd_IncomingCall:
                        busyLight.Ringing();
                        break;
                    case PresenceFor3rd.PresenceFor3rd_DND:
                        busyLight.doNotDisturb();
                        break;
                    case PresenceFor3rd.PresenceFor3rd_InMeeting:
                        busyLight.In_A_Meeting();
                        break;
                    // Offline and Unknown both switch the light off; a PresenceFor3rd value with
                    // no case leaves the light unchanged but still updates oldpresence.
                    case PresenceFor3rd.PresenceFor3rd_Offline:
                        busyLight.Off();
                        break;
                    case PresenceFor3rd.PresenceFor3rd_Unknown:
                        busyLight.Off();
                        break;
                }
                // Handling the ringing limit feature: armed when the ringing starts, so a repeated
                // IncomingCall keeps the pre-ring presence to restore.
                if(obj == PresenceFor3rd.PresenceFor3rd_IncomingCall)
                {
                    if (oldpresence != PresenceFor3rd.PresenceFor3rd_IncomingCall)
                        LimitRinging(oldpresence);
                }
                else
                    StopRingingTimer();
                // Updated last, so the checks above compare against the previous report.
                oldpresence = obj;
            }
        }

        /// <summary>
        /// Reads "ringingtimeout" in seconds, default 20, so the timer fires once after 20000 ms;
        /// Timeout.Infinite as period keeps it from repeating. The callback replays the pre-ring
        /// presence on a thread-pool thread through Zc_OnPresenceReceived, taking presenceLock like
        /// a client report. The parameter hides the field of the same name, so the lambda captures
        /// the value passed in.
        /// </summary>
        private void LimitRinging(PresenceFor3rd oldpresence)
        {
            int ringingtimeout = Registry.GetDwordValue("ringingtimeout", 20);
            Debug.WriteLine("ZoomClient: Ringing time limiter started. Due time: " + ringingtimeout + " seconds");
            ringingTimer = new System.Threading.Timer(obj => { Zc_OnPresenceReceived(oldpresence); }, null, ringingtimeout * 1000, Timeout.Infinite);
        }
        /// <summary>
        /// Change with Infinite for both due time and period stops the timer from firing; clearing
        /// the field lets the next ring arm a new timer.
        /// </summary>
        private void StopRingingTimer()
        {
            if (ringingTimer != null)
            {
                Debug.WriteLine("ZoomClient: Ringing time limiter stopped.");
                ringingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                ringingTimer = null;
            }
        }

        /// <summary>
        /// Created in frmBusylightMain_Shown; null before that.
        /// </summary>
        private ZoomClient zc = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls are created first, busyLight is subscribed before SetMenus builds the first
        /// menu, system event handlers are attached next, and the synchronization context is
        /// captured last.
        /// </summary>
        public frmBusylightMain()
        {
            InitializeComponent();
            me = this;
            Logger.WriteLine("Busylight for Zoom Release " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + ": Initialization started.");
            Logger.WriteLine("Busylight: Running on " + Registry.WindowsVersion());
            // Keeps dgStatus to the five designer columns, which bind by DataPropertyName.
            this.dgStatus.AutoGenerateColumns = false;
            this.busyLight = new BusyLight(this);
            this.busyLight.BusyLightChanged += busyLight_BusyLightChanged;
            SetMenus();
            Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            syncContext = System.ComponentModel.AsyncOperationManager.SynchronizationContext;
        }

        /// <summary>
        /// SetMenus marshals itself, and the resync is posted so it runs later through syncContext
        /// rather than inside the call that raised the event.
        /// </summary>
        void busyLight_BusyLightChanged(object sender, EventArgs e)
        {
            SetMenus();
            Logger.WriteLine("BusyLightChanged: synchronizing Busylight");
            syncContext.Post(new SendOrPostCallback(x => this.SynchronizeLight()), null);
        }

        /// <summary>
        /// SystemEvents can raise this on another thread, so the handler re-enters itself through
        /// Invoke. Suspend switches the light off, Resume posts a resync, and other modes are only
        /// logged.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => SystemEvents_PowerModeChanged(sender, e)));
            }
            else
            {
                Logger.WriteLine("SystemEvents_PowerModeChanged called. New mode: " + e.Mode.ToString());
                if (e.Mode == Microsoft.Win32.PowerModes.Suspend)
                {
                    busyLight.Off();
                }
                else if (e.Mode == Microsoft.Win32.PowerModes.Resume)
                {
                    syncContext.Post(new SendOrPostCallback(x => this.SynchronizeLight()), null);
                }
            }
        }

        private void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            Logger.WriteLine("SystemEvents_SessionSwitch called.");
        }

        /// <summary>
        /// With WindowState Minimized and ShowInTaskbar false from the designer, hiding here leaves
        /// only the tray icon.
        /// </summary>
        private void frmBusylightMain_Load(object sender, EventArgs e)
        {
            this.Hide();
            Logger.WriteLine("frmBusylightMain_Load ended.");
        }

        /// <summary>
        /// The handler is attached before ConnectToZoom, so reports raised once the connection is
        /// up reach Zc_OnPresenceReceived.
        /// </summary>
        private void frmBusylightMain_Shown(object sender, EventArgs e)
        {
            Logger.WriteLine("frmBusylightMain_Shown started.");
            zc = new ZoomClient();
            zc.OnPresenceReceived += Zc_OnPresenceReceived;
            zc.ConnectToZoom();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// The light is switched off before zc.Terminate is called.
        /// </summary>
        private void frmBusylightMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            busyLight.Off();
            zc.Terminate();
            niMain.Dispose(); // Mono's NotifyIcon(components) is not in components, so the designer's Dispose misses it
        }

        #region Methods for actions that can be configured
        private void StartPropertiesWindow()
        {


        }



        /// <summary>
        /// Stores the clip, passes playSound to busyLight.SetSoundCheck, clears the internal
        /// presence and resyncs with the telephony flag set; the caller refreshes the checks.
        /// </summary>
        private void SetSound(Busylight.BusylightSoundClip sound, Boolean playSound)
        {
            Registry.SetDwordValue("SoundClip", (int)sound);
            busyLight.SetSoundCheck(playSound);
            busyLight.ResetInternalPresence();
            SynchronizeLight(true);
        }


        /// <summary>
        /// Both flags are written on every call, so choosing Off also clears IMAlertWithSound.
        /// </summary>
        private void SetIMAlert(Boolean activated, Boolean playSound)
        {
            Registry.SetDwordValue("IMAlert", activated ? 1 : 0);
            Registry.SetDwordValue("IMAlertWithSound", playSound ? 1 : 0);
            SetIMChecked();
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which owns TmrResyncZoom and cmsMenu, before the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer code

        /// <summary>
        /// Text and layout come from resources through ApplyResources, each menu item's Name is the
        /// key SetMenus looks up, and TmrResyncZoom starts enabled with a 5000 ms interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBusylightMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.niMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSound = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAVRingtones = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenOffice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQuiet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFunky = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFairytale = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKuandoTrain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTelephoneNordic = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTelephoneOriginal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTelephonePickMeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAVvolume = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVol100 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVol075 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVol050 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVol025 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVol000 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMuteOnAway = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiColours = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBusyInACall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBiCPulse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBICRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoNotDisturb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDnDPurple = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDnDRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightness = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessHigh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessLow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotifications = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMissedCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotificationOn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotificationOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMAlert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMFlashAndSound = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMaxCallDuration = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDurationUnlimited = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDuration64 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDuration32 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDuration24 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDuration16 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFadeoutTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi4sec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi10sec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi20sec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVoiceSensitivity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMinSensivity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMedSensivity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMaxSensivity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetLight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.dgStatus = new System.Windows.Forms.DataGridView();
            this.dgvcbcSip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcbcName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcbcStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcbcTimestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcbcRinging = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.TmrResyncZoom = new System.Windows.Forms.Timer(this.components);
            this.cmsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // niMain
            // 
            this.niMain.ContextMenuStrip = this.cmsMenu;
            resources.ApplyResources(this.niMain, "niMain");
            this.niMain.Click += new System.EventHandler(this.niMain_Click);
            // 
            // cmsMenu
            // 
            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSound,
            this.tsmiColours,
            this.tsmiNotifications,
            this.tsmiFadeoutTime,
            this.tsmiVoiceSensitivity,
            this.tsmiProperties,
            this.tsmiAbout,
            this.tsmiResetLight,
            this.tsmiExit});
            this.cmsMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsMenu, "cmsMenu");
            // 
            // tsmiSound
            // 
            this.tsmiSound.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAVRingtones,
            this.tsmiAVvolume,
            this.tsmiMuteOnAway});
            resources.ApplyResources(this.tsmiSound, "tsmiSound");
            this.tsmiSound.Name = "tsmiSound";
            // 
            // tsmiAVRingtones
            // 
            this.tsmiAVRingtones.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenOffice,
            this.tsmiQuiet,
            this.tsmiFunky,
            this.tsmiFairytale,
            this.tsmiKuandoTrain,
            this.tsmiTelephoneNordic,
            this.tsmiTelephoneOriginal,
            this.tsmiTelephonePickMeUp});
            this.tsmiAVRingtones.Name = "tsmiAVRingtones";
            resources.ApplyResources(this.tsmiAVRingtones, "tsmiAVRingtones");
            // 
            // tsmiOpenOffice
            // 
            this.tsmiOpenOffice.Name = "tsmiOpenOffice";
            resources.ApplyResources(this.tsmiOpenOffice, "tsmiOpenOffice");
            this.tsmiOpenOffice.Click += new System.EventHandler(this.tsmiOpenOffice_Click);
            // 
            // tsmiQuiet
            // 
            this.tsmiQuiet.Name = "tsmiQuiet";
            resources.ApplyResources(this.tsmiQuiet, "tsmiQuiet");
            this.tsmiQuiet.Click += new System.EventHandler(this.tsmiQuiet_Click);
            // 
            // tsmiFunky
            // 
            this.tsmiFunky.Name = "tsmiFunky";
            resources.ApplyResources(this.tsmiFunky, "tsmiFunky");
            this.tsmiFunky.Click += new System.EventHandler(this.tsmiFunky_Click);
            // 
            // tsmiFairytale
            // 
            this.tsmiFairytale.Name = "tsmiFairytale";
            resources.ApplyResources(this.tsmiFairytale, "tsmiFairytale");
            this.tsmiFairytale.Click += new System.EventHandler(this.tsmiFairytale_Click);
            // 
            // tsmiKuandoTrain
            // 
            this.tsmiKuandoTrain.Name = "tsmiKuandoTrain";
            resources.ApplyResources(this.tsmiKuandoTrain, "tsmiKuandoTrain");
            this.tsmiKuandoTrain.Click += new System.EventHandler(this.tsmiKuandoTrain_Click);
            // 
            // tsmiTelephoneNordic
            // 
            this.tsmiTelephoneNordic.Name = "tsmiTelephoneNordic";
            resources.ApplyResources(this.tsmiTelephoneNordic, "tsmiTelephoneNordic");
            this.tsmiTelephoneNordic.Click += new System.EventHandler(this.tsmiTelephoneNordic_Click);
            // 
            // tsmiTelephoneOriginal
            // 
            this.tsmiTelephoneOriginal.Name = "tsmiTelephoneOriginal";
            resources.ApplyResources(this.tsmiTelephoneOriginal, "tsmiTelephoneOriginal");
            this.tsmiTelephoneOriginal.Click += new System.EventHandler(this.tsmiTelephoneOriginal_Click);
            // 
            // tsmiTelephonePickMeUp
            // 
            this.tsmiTelephonePickMeUp.Name = "tsmiTelephonePickMeUp";
            resources.ApplyResources(this.tsmiTelephonePickMeUp, "tsmiTelephonePickMeUp");
            this.tsmiTelephonePickMeUp.Click += new System.EventHandler(this.tsmiTelephonePickMeUp_Click);
            // 
            // tsmiAVvolume
            // 
            this.tsmiAVvolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiVol100,
            this.tsmiVol075,
            this.tsmiVol050,
            this.tsmiVol025,
            this.tsmiVol000});
            this.tsmiAVvolume.Name = "tsmiAVvolume";
            resources.ApplyResources(this.tsmiAVvolume, "tsmiAVvolume");
            // 
            // tsmiVol100
            // 
            this.tsmiVol100.Name = "tsmiVol100";
            resources.ApplyResources(this.tsmiVol100, "tsmiVol100");
            this.tsmiVol100.Click += new System.EventHandler(this.tsmiVol100_Click);
            // 
            // tsmiVol075
            // 
            this.tsmiVol075.Name = "tsmiVol075";
            resources.ApplyResources(this.tsmiVol075, "tsmiVol075");
            this.tsmiVol075.Click += new System.EventHandler(this.tsmiVol075_Click);
            // 
            // tsmiVol050
            // 
            this.tsmiVol050.Name = "tsmiVol050";
            resources.ApplyResources(this.tsmiVol050, "tsmiVol050");
            this.tsmiVol050.Click += new System.EventHandler(this.tsmiVol050_Click);
            // 
            // tsmiVol025
            // 
            this.tsmiVol025.Name = "tsmiVol025";
            resources.ApplyResources(this.tsmiVol025, "tsmiVol025");
            this.tsmiVol025.Click += new System.EventHandler(this.tsmiVol025_Click);
            // 
            // tsmiVol000
            // 
            this.tsmiVol000.Name = "tsmiVol000";
            resources.ApplyResources(this.tsmiVol000, "tsmiVol000");
            this.tsmiVol000.Click += new System.EventHandler(this.tsmiVol000_Click);
            // 
            // tsmiMuteOnAway
            // 
            this.tsmiMuteOnAway.Name = "tsmiMuteOnAway";
            resources.ApplyResources(this.tsmiMuteOnAway, "tsmiMuteOnAway");
            this.tsmiMuteOnAway.Click += new System.EventHandler(this.tsmiMuteOnAway_Click);
            // 
            // tsmiColours
            // 
            this.tsmiColours.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBusyInACall,
            this.tsmiDoNotDisturb,
            this.tsmiBrightness});
            this.tsmiColours.Name = "tsmiColours";
            resources.ApplyResources(this.tsmiColours, "tsmiColours");
            // 
            // tsmiBusyInACall
            // 
            this.tsmiBusyInACall.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBiCPulse,
            this.tsmiBICRed});
            this.tsmiBusyInACall.Name = "tsmiBusyInACall";
            resources.ApplyResources(this.tsmiBusyInACall, "tsmiBusyInACall");
            // 
            // tsmiBiCPulse
            // 
            this.tsmiBiCPulse.CheckOnClick = true;
            this.tsmiBiCPulse.Name = "tsmiBiCPulse";
            resources.ApplyResources(this.tsmiBiCPulse, "tsmiBiCPulse");
            this.tsmiBiCPulse.Click += new System.EventHandler(this.tsmiBiCPulse_Click);
            // 
            // tsmiBICRed
            // 
            this.tsmiBICRed.CheckOnClick = true;
            this.tsmiBICRed.Name = "tsmiBICRed";
            resources.ApplyResources(this.tsmiBICRed, "tsmiBICRed");
            this.tsmiBICRed.Click += new System.EventHandler(this.tsmiBICRed_Click);
            // 
            // tsmiDoNotDisturb
            // 
            this.tsmiDoNotDisturb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDnDPurple,
            this.tsmiDnDRed});
            this.tsmiDoNotDisturb.Name = "tsmiDoNotDisturb";
            resources.ApplyResources(this.tsmiDoNotDisturb, "tsmiDoNotDisturb");
            // 
            // tsmiDnDPurple
            // 
            this.tsmiDnDPurple.CheckOnClick = true;
            this.tsmiDnDPurple.Name = "tsmiDnDPurple";
            resources.ApplyResources(this.tsmiDnDPurple, "tsmiDnDPurple");
            this.tsmiDnDPurple.Click += new System.EventHandler(this.tsmiDnDPurple_Click);
            // 
            // tsmiDnDRed
            // 
            this.tsmiDnDRed.CheckOnClick = true;
            this.tsmiDnDRed.Name = "tsmiDnDRed";
            resources.ApplyResources(this.tsmiDnDRed, "tsmiDnDRed");
            this.tsmiDnDRed.Click += new System.EventHandler(this.tsmiDnDRed_Click);
            // 
            // tsmiBrightness
            // 
            this.tsmiBrightness.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBrightnessHigh,
            this.tsmiBrightnessNormal,
            this.tsmiBrightnessLow});
            this.tsmiBrightness.Name = "tsmiBrightness";
            resources.ApplyResources(this.tsmiBrightness, "tsmiBrightness");
            // 
            // tsmiBrightnessHigh
            // 
            this.tsmiBrightnessHigh.Name = "tsmiBrightnessHigh";
            resources.ApplyResources(this.tsmiBrightnessHigh, "tsmiBrightnessHigh");
            this.tsmiBrightnessHigh.Click += new System.EventHandler(this.tsmiBrightnessHigh_Click);
            // 
            // tsmiBrightnessNormal
            // 
            this.tsmiBrightnessNormal.Name = "tsmiBrightnessNormal";
            resources.ApplyResources(this.tsmiBrightnessNormal, "tsmiBrightnessNormal");
            this.tsmiBrightnessNormal.Click += new System.EventHandler(this.tsmiBrightnessNormal_Click);
            // 
            // tsmiBrightnessLow
            // 
            this.tsmiBrightnessLow.Name = "tsmiBrightnessLow";
            resources.ApplyResources(this.tsmiBrightnessLow, "tsmiBrightnessLow");
            this.tsmiBrightnessLow.Click += new System.EventHandler(this.tsmiBrightnessLow_Click);
            // 
            // tsmiNotifications
            // 
            this.tsmiNotifications.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMissedCall,
            this.tsmiIMAlert,
            this.tsmiMaxCallDuration});
            this.tsmiNotifications.Name = "tsmiNotifications";
            resources.ApplyResources(this.tsmiNotifications, "tsmiNotifications");
            // 
            // tsmiMissedCall
            // 
            this.tsmiMissedCall.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNotificationOn,
            this.tsmiNotificationOff});
            this.tsmiMissedCall.Name = "tsmiMissedCall";
            resources.ApplyResources(this.tsmiMissedCall, "tsmiMissedCall");
            // 
            // tsmiNotificationOn
            // 
            this.tsmiNotificationOn.Name = "tsmiNotificationOn";
            resources.ApplyResources(this.tsmiNotificationOn, "tsmiNotificationOn");
            this.tsmiNotificationOn.Click += new System.EventHandler(this.tsmiNotificationOn_Click);
            // 
            // tsmiNotificationOff
            // 
            this.tsmiNotificationOff.Name = "tsmiNotificationOff";
            resources.ApplyResources(this.tsmiNotificationOff, "tsmiNotificationOff");
            this.tsmiNotificationOff.Click += new System.EventHandler(this.tsmiNotificationOff_Click);
            // 
            // tsmiIMAlert
            // 
            this.tsmiIMAlert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIMFlash,
            this.tsmiIMFlashAndSound,
            this.tsmiIMOff});
            this.tsmiIMAlert.Name = "tsmiIMAlert";
            resources.ApplyResources(this.tsmiIMAlert, "tsmiIMAlert");
            // 
            // tsmiIMFlash
            // 
            this.tsmiIMFlash.Name = "tsmiIMFlash";
            resources.ApplyResources(this.tsmiIMFlash, "tsmiIMFlash");
            this.tsmiIMFlash.Click += new System.EventHandler(this.tsmiIMFlash_Click);
            // 
            // tsmiIMFlashAndSound
            // 
            this.tsmiIMFlashAndSound.Name = "tsmiIMFlashAndSound";
            resources.ApplyResources(this.tsmiIMFlashAndSound, "tsmiIMFlashAndSound");
            this.tsmiIMFlashAndSound.Click += new System.EventHandler(this.tsmiIMFlashAndSound_Click);
            // 
            // tsmiIMOff
            // 
            this.tsmiIMOff.Name = "tsmiIMOff";
            resources.ApplyResources(this.tsmiIMOff, "tsmiIMOff");
            this.tsmiIMOff.Click += new System.EventHandler(this.tsmiIMOff_Click);
            // 
            // tsmiMaxCallDuration
            // 
            this.tsmiMaxCallDuration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDurationUnlimited,
            this.tsmiDuration64,
            this.tsmiDuration32,
            this.tsmiDuration24,
            this.tsmiDuration16});
            this.tsmiMaxCallDuration.Name = "tsmiMaxCallDuration";
            resources.ApplyResources(this.tsmiMaxCallDuration, "tsmiMaxCallDuration");
            // 
            // tsmiDurationUnlimited
            // 
            this.tsmiDurationUnlimited.Name = "tsmiDurationUnlimited";
            resources.ApplyResources(this.tsmiDurationUnlimited, "tsmiDurationUnlimited");
            this.tsmiDurationUnlimited.Click += new System.EventHandler(this.tsmiDurationUnlimited_Click);
            // 
            // tsmiDuration64
            // 
            this.tsmiDuration64.Name = "tsmiDuration64";
            resources.ApplyResources(this.tsmiDuration64, "tsmiDuration64");
            this.tsmiDuration64.Click += new System.EventHandler(this.tsmiDuration64_Click);
            // 
            // tsmiDuration32
            // 
            this.tsmiDuration32.Name = "tsmiDuration32";
            resources.ApplyResources(this.tsmiDuration32, "tsmiDuration32");
            this.tsmiDuration32.Click += new System.EventHandler(this.tsmiDuration32_Click);
            // 
            // tsmiDuration24
            // 
            this.tsmiDuration24.Name = "tsmiDuration24";
            resources.ApplyResources(this.tsmiDuration24, "tsmiDuration24");
            this.tsmiDuration24.Click += new System.EventHandler(this.tsmiDuration24_Click);
            // 
            // tsmiDuration16
            // 
            this.tsmiDuration16.Name = "tsmiDuration16";
            resources.ApplyResources(this.tsmiDuration16, "tsmiDuration16");
            this.tsmiDuration16.Click += new System.EventHandler(this.tsmiDuration16_Click);
            // 
            // tsmiFadeoutTime
            // 
            this.tsmiFadeoutTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi4sec,
            this.tsmi10sec,
            this.tsmi20sec});
            this.tsmiFadeoutTime.Name = "tsmiFadeoutTime";
            resources.ApplyResources(this.tsmiFadeoutTime, "tsmiFadeoutTime");
            // 
            // tsmi4sec
            // 
            this.tsmi4sec.Name = "tsmi4sec";
            resources.ApplyResources(this.tsmi4sec, "tsmi4sec");
            this.tsmi4sec.Click += new System.EventHandler(this.tsmi4sec_Click);
            // 
            // tsmi10sec
            // 
            this.tsmi10sec.Name = "tsmi10sec";
            resources.ApplyResources(this.tsmi10sec, "tsmi10sec");
            this.tsmi10sec.Click += new System.EventHandler(this.tsmi10sec_Click);
            // 
            // tsmi20sec
            // 
            this.tsmi20sec.Name = "tsmi20sec";
            resources.ApplyResources(this.tsmi20sec, "tsmi20sec");
            this.tsmi20sec.Click += new System.EventHandler(this.tsmi20sec_Click);
            // 
            // tsmiVoiceSensitivity
            // 
            this.tsmiVoiceSensitivity.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMinSensivity,
            this.tsmiMedSensivity,
            this.tsmiMaxSensivity});
            this.tsmiVoiceSensitivity.Name = "tsmiVoiceSensitivity";
            resources.ApplyResources(this.tsmiVoiceSensitivity, "tsmiVoiceSensitivity");
            // 
            // tsmiMinSensivity
            // 
            this.tsmiMinSensivity.Name = "tsmiMinSensivity";
            resources.ApplyResources(this.tsmiMinSensivity, "tsmiMinSensivity");
            this.tsmiMinSensivity.Click += new System.EventHandler(this.tsmiMinSensivity_Click);
            // 
            // tsmiMedSensivity
            // 
            this.tsmiMedSensivity.Name = "tsmiMedSensivity";
            resources.ApplyResources(this.tsmiMedSensivity, "tsmiMedSensivity");
            this.tsmiMedSensivity.Click += new System.EventHandler(this.tsmiMedSensivity_Click);
            // 
            // tsmiMaxSensivity
            // 
            this.tsmiMaxSensivity.Name = "tsmiMaxSensivity";
            resources.ApplyResources(this.tsmiMaxSensivity, "tsmiMaxSensivity");
            this.tsmiMaxSensivity.Click += new System.EventHandler(this.tsmiMaxSensivity_Click);
            // 
            // tsmiProperties
            // 
            this.tsmiProperties.Name = "tsmiProperties";
            resources.ApplyResources(this.tsmiProperties, "tsmiProperties");
            this.tsmiProperties.Click += new System.EventHandler(this.tsmiProperties_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiResetLight
            // 
            this.tsmiResetLight.Name = "tsmiResetLight";
            resources.ApplyResources(this.tsmiResetLight, "tsmiResetLight");
            this.tsmiResetLight.Click += new System.EventHandler(this.tsmiResetLight_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // dgStatus
            // 
            this.dgStatus.AllowUserToAddRows = false;
            this.dgStatus.AllowUserToDeleteRows = false;
            this.dgStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgStatus.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcbcSip,
            this.dgvcbcName,
            this.dgvcbcStatus,
            this.dgvcbcTimestamp,
            this.dgvcbcRinging});
            resources.ApplyResources(this.dgStatus, "dgStatus");
            this.dgStatus.Name = "dgStatus";
            this.dgStatus.ReadOnly = true;
            this.dgStatus.RowHeadersVisible = false;
            // 
            // dgvcbcSip
            // 
            this.dgvcbcSip.DataPropertyName = "sip";
            resources.ApplyResources(this.dgvcbcSip, "dgvcbcSip");
            this.dgvcbcSip.Name = "dgvcbcSip";
            this.dgvcbcSip.ReadOnly = true;
            // 
            // dgvcbcName
            // 
            this.dgvcbcName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcbcName.DataPropertyName = "name";
            resources.ApplyResources(this.dgvcbcName, "dgvcbcName");
            this.dgvcbcName.Name = "dgvcbcName";
            this.dgvcbcName.ReadOnly = true;
            // 
            // dgvcbcStatus
            // 
            this.dgvcbcStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcbcStatus.DataPropertyName = "status";
            resources.ApplyResources(this.dgvcbcStatus, "dgvcbcStatus");
            this.dgvcbcStatus.Name = "dgvcbcStatus";
            this.dgvcbcStatus.ReadOnly = true;
            // 
            // dgvcbcTimestamp
            // 
            this.dgvcbcTimestamp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcbcTimestamp.DataPropertyName = "timestamp";
            dataGridViewCellStyle1.Format = "HH:mm:ss.ff";
            dataGridViewCellStyle1.NullValue = null;
            this.dgvcbcTimestamp.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvcbcTimestamp, "dgvcbcTimestamp");
            this.dgvcbcTimestamp.Name = "dgvcbcTimestamp";
            this.dgvcbcTimestamp.ReadOnly = true;
            // 
            // dgvcbcRinging
            // 
            this.dgvcbcRinging.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvcbcRinging.DataPropertyName = "ringing";
            this.dgvcbcRinging.FalseValue = "false";
            resources.ApplyResources(this.dgvcbcRinging, "dgvcbcRinging");
            this.dgvcbcRinging.Name = "dgvcbcRinging";
            this.dgvcbcRinging.ReadOnly = true;
            this.dgvcbcRinging.TrueValue = "true";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // TmrResyncZoom
            // 
            this.TmrResyncZoom.Enabled = true;
            this.TmrResyncZoom.Interval = 5000;
            this.TmrResyncZoom.Tick += new System.EventHandler(this.TmrResyncZoom_Tick);
            // 
            // frmBusylightMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.dgStatus);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBusylightMain";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBusylightMain_FormClosing);
            this.Load += new System.EventHandler(this.frmBusylightMain_Load);
            this.Shown += new System.EventHandler(this.frmBusylightMain_Shown);
            this.cmsMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// cmsMenu is its ContextMenuStrip, and left clicks go through niMain_Click.
        /// </summary>
        private System.Windows.Forms.NotifyIcon niMain;
        /// <summary>
        /// Read-only grid with no row headers; its columns bind by DataPropertyName to sip, name,
        /// status, timestamp and ringing.
        /// </summary>
        private System.Windows.Forms.DataGridView dgStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcbcSip;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcbcName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcbcStatus;
        /// <summary>
        /// Shows times in the HH:mm:ss.ff format.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcbcTimestamp;
        /// <summary>
        /// Treats the strings "true" and "false" as checked and unchecked.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvcbcRinging;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// SetMenus shows and hides its top-level items by Name.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsMenu;
        /// <summary>
        /// SetMenus sets this item hidden and disabled in every branch; its click handler calls
        /// StartPropertiesWindow.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiProperties;
        private System.Windows.Forms.ToolStripMenuItem tsmiColours;
        private System.Windows.Forms.ToolStripMenuItem tsmiBusyInACall;
        /// <summary>
        /// CheckOnClick is set on this item and on tsmiBICRed, tsmiDnDPurple and tsmiDnDRed; their
        /// handlers set both checks explicitly.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiBiCPulse;
        private System.Windows.Forms.ToolStripMenuItem tsmiBICRed;
        private System.Windows.Forms.ToolStripMenuItem tsmiDoNotDisturb;
        private System.Windows.Forms.ToolStripMenuItem tsmiDnDPurple;
        private System.Windows.Forms.ToolStripMenuItem tsmiDnDRed;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetLight;
        private System.Windows.Forms.ToolStripMenuItem tsmiAVRingtones;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenOffice;
        private System.Windows.Forms.ToolStripMenuItem tsmiQuiet;
        private System.Windows.Forms.ToolStripMenuItem tsmiFunky;
        private System.Windows.Forms.ToolStripMenuItem tsmiFairytale;
        private System.Windows.Forms.ToolStripMenuItem tsmiKuandoTrain;
        private System.Windows.Forms.ToolStripMenuItem tsmiTelephoneNordic;
        private System.Windows.Forms.ToolStripMenuItem tsmiTelephoneOriginal;
        private System.Windows.Forms.ToolStripMenuItem tsmiTelephonePickMeUp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAVvolume;
        private System.Windows.Forms.ToolStripMenuItem tsmiVol100;
        private System.Windows.Forms.ToolStripMenuItem tsmiVol075;
        private System.Windows.Forms.ToolStripMenuItem tsmiVol050;
        private System.Windows.Forms.ToolStripMenuItem tsmiVol025;
        private System.Windows.Forms.ToolStripMenuItem tsmiVol000;
        private System.Windows.Forms.ToolStripMenuItem tsmiSound;
        private System.Windows.Forms.ToolStripMenuItem tsmiFadeoutTime;
        private System.Windows.Forms.ToolStripMenuItem tsmi4sec;
        private System.Windows.Forms.ToolStripMenuItem tsmi10sec;
        private System.Windows.Forms.ToolStripMenuItem tsmi20sec;
        private System.Windows.Forms.ToolStripMenuItem tsmiVoiceSensitivity;
        private System.Windows.Forms.ToolStripMenuItem tsmiMinSensivity;
        private System.Windows.Forms.ToolStripMenuItem tsmiMedSensivity;
        private System.Windows.Forms.ToolStripMenuItem tsmiMaxSensivity;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotifications;
        private System.Windows.Forms.ToolStripMenuItem tsmiMissedCall;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotificationOn;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotificationOff;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMAlert;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMFlash;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMFlashAndSound;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMOff;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightness;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessHigh;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessNormal;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessLow;
        private System.Windows.Forms.ToolStripMenuItem tsmiMuteOnAway;
        private System.Windows.Forms.ToolStripMenuItem tsmiMaxCallDuration;
        private System.Windows.Forms.ToolStripMenuItem tsmiDurationUnlimited;
        /// <summary>
        /// Stores 8 through SetDuration; SetDurationChecked maps the stored steps back to these
        /// items.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiDuration64;
        private System.Windows.Forms.ToolStripMenuItem tsmiDuration32;
        private System.Windows.Forms.ToolStripMenuItem tsmiDuration24;
        private System.Windows.Forms.ToolStripMenuItem tsmiDuration16;
        /// <summary>
        /// WinForms timer, enabled at start, ticking every 5000 ms on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer TmrResyncZoom;
    }
}

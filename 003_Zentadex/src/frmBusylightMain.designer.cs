namespace Zentadex
{
    partial class frmBusylightMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBusylightMain));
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
            this.tsmiColours = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBusyInACall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBiCPulse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBiCRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBiCYellow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMeeting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMeetingPulse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMeetingSolid = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDoNotDisturb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDnDPurple = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDnDRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightness = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessHigh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBrightnessLow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotifications = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMAlert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMFlashAndSound = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIMOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMissedCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotificationOn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotificationOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlertCallQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotificationHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetLight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnConfigDetails = new System.Windows.Forms.Button();
            this.cmsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // niMain
            // 
            resources.ApplyResources(this.niMain, "niMain");
            this.niMain.ContextMenuStrip = this.cmsMenu;
            this.niMain.Click += new System.EventHandler(this.niMain_Click);
            // 
            // cmsMenu
            // 
            resources.ApplyResources(this.cmsMenu, "cmsMenu");
            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSound,
            this.tsmiColours,
            this.tsmiNotifications,
            this.tsmiAbout,
            this.tsmiResetLight,
            this.tsmiExit});
            this.cmsMenu.Name = "contextMenuStrip1";
            // 
            // tsmiSound
            // 
            resources.ApplyResources(this.tsmiSound, "tsmiSound");
            this.tsmiSound.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAVRingtones,
            this.tsmiAVvolume});
            this.tsmiSound.Name = "tsmiSound";
            // 
            // tsmiAVRingtones
            // 
            resources.ApplyResources(this.tsmiAVRingtones, "tsmiAVRingtones");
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
            // 
            // tsmiOpenOffice
            // 
            resources.ApplyResources(this.tsmiOpenOffice, "tsmiOpenOffice");
            this.tsmiOpenOffice.Name = "tsmiOpenOffice";
            this.tsmiOpenOffice.Click += new System.EventHandler(this.tsmiOpenOffice_Click);
            // 
            // tsmiQuiet
            // 
            resources.ApplyResources(this.tsmiQuiet, "tsmiQuiet");
            this.tsmiQuiet.Name = "tsmiQuiet";
            this.tsmiQuiet.Click += new System.EventHandler(this.tsmiQuiet_Click);
            // 
            // tsmiFunky
            // 
            resources.ApplyResources(this.tsmiFunky, "tsmiFunky");
            this.tsmiFunky.Name = "tsmiFunky";
            this.tsmiFunky.Click += new System.EventHandler(this.tsmiFunky_Click);
            // 
            // tsmiFairytale
            // 
            resources.ApplyResources(this.tsmiFairytale, "tsmiFairytale");
            this.tsmiFairytale.Name = "tsmiFairytale";
            this.tsmiFairytale.Click += new System.EventHandler(this.tsmiFairytale_Click);
            // 
            // tsmiKuandoTrain
            // 
            resources.ApplyResources(this.tsmiKuandoTrain, "tsmiKuandoTrain");
            this.tsmiKuandoTrain.Name = "tsmiKuandoTrain";
            this.tsmiKuandoTrain.Click += new System.EventHandler(this.tsmiKuandoTrain_Click);
            // 
            // tsmiTelephoneNordic
            // 
            resources.ApplyResources(this.tsmiTelephoneNordic, "tsmiTelephoneNordic");
            this.tsmiTelephoneNordic.Name = "tsmiTelephoneNordic";
            this.tsmiTelephoneNordic.Click += new System.EventHandler(this.tsmiTelephoneNordic_Click);
            // 
            // tsmiTelephoneOriginal
            // 
            resources.ApplyResources(this.tsmiTelephoneOriginal, "tsmiTelephoneOriginal");
            this.tsmiTelephoneOriginal.Name = "tsmiTelephoneOriginal";
            this.tsmiTelephoneOriginal.Click += new System.EventHandler(this.tsmiTelephoneOriginal_Click);
            // 
            // tsmiTelephonePickMeUp
            // 
            resources.ApplyResources(this.tsmiTelephonePickMeUp, "tsmiTelephonePickMeUp");
            this.tsmiTelephonePickMeUp.Name = "tsmiTelephonePickMeUp";
            this.tsmiTelephonePickMeUp.Click += new System.EventHandler(this.tsmiTelephonePickMeUp_Click);
            // 
            // tsmiAVvolume
            // 
            resources.ApplyResources(this.tsmiAVvolume, "tsmiAVvolume");
            this.tsmiAVvolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiVol100,
            this.tsmiVol075,
            this.tsmiVol050,
            this.tsmiVol025,
            this.tsmiVol000});
            this.tsmiAVvolume.Name = "tsmiAVvolume";
            // 
            // tsmiVol100
            // 
            resources.ApplyResources(this.tsmiVol100, "tsmiVol100");
            this.tsmiVol100.Name = "tsmiVol100";
            this.tsmiVol100.Click += new System.EventHandler(this.tsmiVol100_Click);
            // 
            // tsmiVol075
            // 
            resources.ApplyResources(this.tsmiVol075, "tsmiVol075");
            this.tsmiVol075.Name = "tsmiVol075";
            this.tsmiVol075.Click += new System.EventHandler(this.tsmiVol075_Click);
            // 
            // tsmiVol050
            // 
            resources.ApplyResources(this.tsmiVol050, "tsmiVol050");
            this.tsmiVol050.Name = "tsmiVol050";
            this.tsmiVol050.Click += new System.EventHandler(this.tsmiVol050_Click);
            // 
            // tsmiVol025
            // 
            resources.ApplyResources(this.tsmiVol025, "tsmiVol025");
            this.tsmiVol025.Name = "tsmiVol025";
            this.tsmiVol025.Click += new System.EventHandler(this.tsmiVol025_Click);
            // 
            // tsmiVol000
            // 
            resources.ApplyResources(this.tsmiVol000, "tsmiVol000");
            this.tsmiVol000.Name = "tsmiVol000";
            this.tsmiVol000.Click += new System.EventHandler(this.tsmiVol000_Click);
            // 
            // tsmiColours
            // 
            resources.ApplyResources(this.tsmiColours, "tsmiColours");
            this.tsmiColours.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBusyInACall,
            this.tsmiMeeting,
            this.tsmiDoNotDisturb,
            this.tsmiBrightness});
            this.tsmiColours.Name = "tsmiColours";
            // 
            // tsmiBusyInACall
            // 
            resources.ApplyResources(this.tsmiBusyInACall, "tsmiBusyInACall");
            this.tsmiBusyInACall.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBiCPulse,
            this.tsmiBiCRed,
            this.tsmiBiCYellow});
            this.tsmiBusyInACall.Name = "tsmiBusyInACall";
            // 
            // tsmiBiCPulse
            // 
            resources.ApplyResources(this.tsmiBiCPulse, "tsmiBiCPulse");
            this.tsmiBiCPulse.CheckOnClick = true;
            this.tsmiBiCPulse.Name = "tsmiBiCPulse";
            this.tsmiBiCPulse.Click += new System.EventHandler(this.tsmiBiCPulse_Click);
            // 
            // tsmiBiCRed
            // 
            resources.ApplyResources(this.tsmiBiCRed, "tsmiBiCRed");
            this.tsmiBiCRed.CheckOnClick = true;
            this.tsmiBiCRed.Name = "tsmiBiCRed";
            this.tsmiBiCRed.Click += new System.EventHandler(this.tsmiBiCRed_Click);
            // 
            // tsmiBiCYellow
            // 
            resources.ApplyResources(this.tsmiBiCYellow, "tsmiBiCYellow");
            this.tsmiBiCYellow.Name = "tsmiBiCYellow";
            this.tsmiBiCYellow.Click += new System.EventHandler(this.tsmiBiCYellow_Click);
            // 
            // tsmiMeeting
            // 
            resources.ApplyResources(this.tsmiMeeting, "tsmiMeeting");
            this.tsmiMeeting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMeetingPulse,
            this.tsmiMeetingSolid});
            this.tsmiMeeting.Name = "tsmiMeeting";
            // 
            // tsmiMeetingPulse
            // 
            resources.ApplyResources(this.tsmiMeetingPulse, "tsmiMeetingPulse");
            this.tsmiMeetingPulse.Name = "tsmiMeetingPulse";
            this.tsmiMeetingPulse.Click += new System.EventHandler(this.tsmiMeetingPulse_Click);
            // 
            // tsmiMeetingSolid
            // 
            resources.ApplyResources(this.tsmiMeetingSolid, "tsmiMeetingSolid");
            this.tsmiMeetingSolid.Name = "tsmiMeetingSolid";
            this.tsmiMeetingSolid.Click += new System.EventHandler(this.tsmiMeetingSolid_Click);
            // 
            // tsmiDoNotDisturb
            // 
            resources.ApplyResources(this.tsmiDoNotDisturb, "tsmiDoNotDisturb");
            this.tsmiDoNotDisturb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDnDPurple,
            this.tsmiDnDRed});
            this.tsmiDoNotDisturb.Name = "tsmiDoNotDisturb";
            // 
            // tsmiDnDPurple
            // 
            resources.ApplyResources(this.tsmiDnDPurple, "tsmiDnDPurple");
            this.tsmiDnDPurple.CheckOnClick = true;
            this.tsmiDnDPurple.Name = "tsmiDnDPurple";
            this.tsmiDnDPurple.Click += new System.EventHandler(this.tsmiDnDPurple_Click);
            // 
            // tsmiDnDRed
            // 
            resources.ApplyResources(this.tsmiDnDRed, "tsmiDnDRed");
            this.tsmiDnDRed.CheckOnClick = true;
            this.tsmiDnDRed.Name = "tsmiDnDRed";
            this.tsmiDnDRed.Click += new System.EventHandler(this.tsmiDnDRed_Click);
            // 
            // tsmiBrightness
            // 
            resources.ApplyResources(this.tsmiBrightness, "tsmiBrightness");
            this.tsmiBrightness.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBrightnessHigh,
            this.tsmiBrightnessNormal,
            this.tsmiBrightnessLow});
            this.tsmiBrightness.Name = "tsmiBrightness";
            // 
            // tsmiBrightnessHigh
            // 
            resources.ApplyResources(this.tsmiBrightnessHigh, "tsmiBrightnessHigh");
            this.tsmiBrightnessHigh.Name = "tsmiBrightnessHigh";
            this.tsmiBrightnessHigh.Click += new System.EventHandler(this.tsmiBrightnessHigh_Click);
            // 
            // tsmiBrightnessNormal
            // 
            resources.ApplyResources(this.tsmiBrightnessNormal, "tsmiBrightnessNormal");
            this.tsmiBrightnessNormal.Name = "tsmiBrightnessNormal";
            this.tsmiBrightnessNormal.Click += new System.EventHandler(this.tsmiBrightnessNormal_Click);
            // 
            // tsmiBrightnessLow
            // 
            resources.ApplyResources(this.tsmiBrightnessLow, "tsmiBrightnessLow");
            this.tsmiBrightnessLow.Name = "tsmiBrightnessLow";
            this.tsmiBrightnessLow.Click += new System.EventHandler(this.tsmiBrightnessLow_Click);
            // 
            // tsmiNotifications
            // 
            resources.ApplyResources(this.tsmiNotifications, "tsmiNotifications");
            this.tsmiNotifications.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIMAlert,
            this.tsmiMissedCall,
            this.tsmiAlertCallQueue,
            this.tsmiNotificationHelp});
            this.tsmiNotifications.Name = "tsmiNotifications";
            // 
            // tsmiIMAlert
            // 
            resources.ApplyResources(this.tsmiIMAlert, "tsmiIMAlert");
            this.tsmiIMAlert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIMFlash,
            this.tsmiIMFlashAndSound,
            this.tsmiIMOff});
            this.tsmiIMAlert.Name = "tsmiIMAlert";
            // 
            // tsmiIMFlash
            // 
            resources.ApplyResources(this.tsmiIMFlash, "tsmiIMFlash");
            this.tsmiIMFlash.Name = "tsmiIMFlash";
            this.tsmiIMFlash.Click += new System.EventHandler(this.tsmiIMFlash_Click);
            // 
            // tsmiIMFlashAndSound
            // 
            resources.ApplyResources(this.tsmiIMFlashAndSound, "tsmiIMFlashAndSound");
            this.tsmiIMFlashAndSound.Name = "tsmiIMFlashAndSound";
            this.tsmiIMFlashAndSound.Click += new System.EventHandler(this.tsmiIMFlashAndSound_Click);
            // 
            // tsmiIMOff
            // 
            resources.ApplyResources(this.tsmiIMOff, "tsmiIMOff");
            this.tsmiIMOff.Name = "tsmiIMOff";
            this.tsmiIMOff.Click += new System.EventHandler(this.tsmiIMOff_Click);
            // 
            // tsmiMissedCall
            // 
            resources.ApplyResources(this.tsmiMissedCall, "tsmiMissedCall");
            this.tsmiMissedCall.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNotificationOn,
            this.tsmiNotificationOff});
            this.tsmiMissedCall.Name = "tsmiMissedCall";
            // 
            // tsmiNotificationOn
            // 
            resources.ApplyResources(this.tsmiNotificationOn, "tsmiNotificationOn");
            this.tsmiNotificationOn.Name = "tsmiNotificationOn";
            this.tsmiNotificationOn.Click += new System.EventHandler(this.tsmiNotificationOn_Click);
            // 
            // tsmiNotificationOff
            // 
            resources.ApplyResources(this.tsmiNotificationOff, "tsmiNotificationOff");
            this.tsmiNotificationOff.Name = "tsmiNotificationOff";
            this.tsmiNotificationOff.Click += new System.EventHandler(this.tsmiNotificationOff_Click);
            // 
            // tsmiAlertCallQueue
            // 
            resources.ApplyResources(this.tsmiAlertCallQueue, "tsmiAlertCallQueue");
            this.tsmiAlertCallQueue.Name = "tsmiAlertCallQueue";
            this.tsmiAlertCallQueue.Click += new System.EventHandler(this.tsmiAlertCallQueue_Click);
            // 
            // tsmiNotificationHelp
            // 
            resources.ApplyResources(this.tsmiNotificationHelp, "tsmiNotificationHelp");
            this.tsmiNotificationHelp.Name = "tsmiNotificationHelp";
            this.tsmiNotificationHelp.Click += new System.EventHandler(this.tsmiNotificationHelp_Click);
            // 
            // tsmiAbout
            // 
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiResetLight
            // 
            resources.ApplyResources(this.tsmiResetLight, "tsmiResetLight");
            this.tsmiResetLight.Name = "tsmiResetLight";
            this.tsmiResetLight.Click += new System.EventHandler(this.tsmiResetLight_Click);
            // 
            // tsmiExit
            // 
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnConfigDetails
            // 
            resources.ApplyResources(this.btnConfigDetails, "btnConfigDetails");
            this.btnConfigDetails.Name = "btnConfigDetails";
            this.btnConfigDetails.UseVisualStyleBackColor = true;
            this.btnConfigDetails.Click += new System.EventHandler(this.btnConfigDetails_Click);
            // 
            // frmBusylightMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnConfigDetails);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBusylightMain";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBusylightMain_FormClosing);
            this.Load += new System.EventHandler(this.frmBusylightMain_Load);
            this.cmsMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon niMain;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ContextMenuStrip cmsMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiColours;
        private System.Windows.Forms.ToolStripMenuItem tsmiBusyInACall;
        private System.Windows.Forms.ToolStripMenuItem tsmiBiCPulse;
        private System.Windows.Forms.ToolStripMenuItem tsmiBiCRed;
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
        private System.Windows.Forms.ToolStripMenuItem tsmiMeeting;
        private System.Windows.Forms.ToolStripMenuItem tsmiMeetingPulse;
        private System.Windows.Forms.ToolStripMenuItem tsmiMeetingSolid;
        private System.Windows.Forms.ToolStripMenuItem tsmiBiCYellow;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotifications;
        private System.Windows.Forms.ToolStripMenuItem tsmiMissedCall;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotificationOn;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotificationOff;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightness;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessHigh;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessNormal;
        private System.Windows.Forms.ToolStripMenuItem tsmiBrightnessLow;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMAlert;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMFlash;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMFlashAndSound;
        private System.Windows.Forms.ToolStripMenuItem tsmiIMOff;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotificationHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAlertCallQueue;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnConfigDetails;
    }
}

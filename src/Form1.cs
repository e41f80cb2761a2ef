/*
 * Shows flashcards of Chinese study items read from an Access database, with three labels that
 * each show a row's pinyin, character or English text as the Options tab maps them. Form1_Load
 * fills the lesson list, and the run and navigation handlers query the checked lessons into
 * dsCharacters, with iDSIndex as the row cursor they all share. In automatic mode a one-shot timer
 * and the audio Ending event move the run from row to row, while manual mode moves only on button
 * clicks and plays sound through audio2. An iDSIndex of -1 marks that no automatic run is active.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Threading;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Configuration;
using System.Resources;
using System.Timers;

namespace ChineseStudy
{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built in Form1_Load from the RootPath setting, so it is empty until the form has loaded.
		/// </summary>
		string sConString = "";
		/// <summary>
		/// Null until Study, First or a switch to Manual runs the lesson query; handlers that count
		/// or index its rows read it as it is.
		/// </summary>
		DataSet dsCharacters;
		/// <summary>
		/// Slot 0 holds the pinyin, slot 1 the character text and slot 2 the English of the row
		/// being shown.
		/// </summary>
		string[] sLabels;
		/// <summary>
		/// For each label (pinyin, characters, English in that order), the sLabels slot it shows;
		/// for example, choosing English for Window 1 sets iLabels[0] to 2, so lblPinYin shows the
		/// English text.
		/// </summary>
		int[] iLabels;
		/// <summary>
		/// Player for automatic mode; its Ending event restarts the timer, so each gap between
		/// cards begins when a clip finishes.
		/// </summary>
		Audio audio = new Audio(System.Configuration.ConfigurationSettings.AppSettings["RootPath"] + @"\audio\7_2_zao.mp3");
		/// <summary>
		/// Player for manual mode, used by RotateTheCharacters and kept at the same volume by the
		/// slider.
		/// </summary>
		Audio audio2 = new Audio(System.Configuration.ConfigurationSettings.AppSettings["RootPath"] + @"audio\7_2_zao.mp3");
		/// <summary>
		/// In automatic mode this points to the next row to show once a row is on screen; in manual
		/// mode it is the row being shown.
		/// </summary>
		int iDSIndex = -1;
		/// <summary>
		/// Name of the column read for the character text; cboCharacters switches it between the
		/// two column names.
		/// </summary>
		string sCharacterType = "CharacterT";
		/// <summary>
		/// While true, a timer tick shows nothing; Pause sets it and Resume clears it.
		/// </summary>
		bool bPause = false;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miClose;
		private System.Windows.Forms.Button btnStudy;
		private System.Windows.Forms.Label lblPinYin;
		private System.Windows.Forms.Label lblEnglish;
		private System.Windows.Forms.Label lblCharacters;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MenuItem miAbout;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.TabPage tbMain;
		private System.Windows.Forms.TabPage tbOptions;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox ckHidePinYin;
		private System.Windows.Forms.CheckBox ckHideCharacters;
		private System.Windows.Forms.CheckBox ckHideEnglish;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox ckPlaySound;
		private System.Windows.Forms.ComboBox cboFreq;
		private System.Windows.Forms.Button btnWin2;
		private System.Windows.Forms.Button btnWin3;
		private System.Windows.Forms.Button btnWin1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button btnColor1;
		private System.Windows.Forms.Button btnColor2;
		private System.Windows.Forms.Button btnColor3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button btnBackground;
		private System.Windows.Forms.TabControl tbMain1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox cboWin2;
		private System.Windows.Forms.ComboBox cboWin1;
		private System.Windows.Forms.ComboBox cboWin3;
		private System.Windows.Forms.TabPage tbLessons;
		private System.Windows.Forms.CheckedListBox lbLessons;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnPause;
		private System.Windows.Forms.Label lblVol;
		private System.Windows.Forms.TrackBar tbVol;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox ckLoop;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cboMode;
		private System.Windows.Forms.Button btnLast;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnFirst;
		private System.Windows.Forms.Button btnPlay;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cboCharacters;
		private System.Windows.Forms.Button btnResume;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The 2000 ms set here is replaced when Form1_Load picks a cboFreq item, and AutoReset is
		/// turned off there, so every gap needs its own Start.
		/// </summary>
		private System.Timers.Timer tmr = new System.Timers.Timer(2000);

		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer's component container when disposing is true, then hands on to the
		/// base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miFile = new System.Windows.Forms.MenuItem();
            this.miClose = new System.Windows.Forms.MenuItem();
            this.miHelp = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.btnStudy = new System.Windows.Forms.Button();
            this.lblPinYin = new System.Windows.Forms.Label();
            this.lblEnglish = new System.Windows.Forms.Label();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbMain1 = new System.Windows.Forms.TabControl();
            this.tbMain = new System.Windows.Forms.TabPage();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnResume = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.ckHideEnglish = new System.Windows.Forms.CheckBox();
            this.ckHideCharacters = new System.Windows.Forms.CheckBox();
            this.ckHidePinYin = new System.Windows.Forms.CheckBox();
            this.tbLessons = new System.Windows.Forms.TabPage();
            this.lbLessons = new System.Windows.Forms.CheckedListBox();
            this.tbOptions = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cboWin3 = new System.Windows.Forms.ComboBox();
            this.cboWin1 = new System.Windows.Forms.ComboBox();
            this.cboWin2 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnBackground = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnColor3 = new System.Windows.Forms.Button();
            this.btnColor2 = new System.Windows.Forms.Button();
            this.btnColor1 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnWin1 = new System.Windows.Forms.Button();
            this.btnWin3 = new System.Windows.Forms.Button();
            this.btnWin2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboMode = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ckLoop = new System.Windows.Forms.CheckBox();
            this.lblVol = new System.Windows.Forms.Label();
            this.tbVol = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.cboFreq = new System.Windows.Forms.ComboBox();
            this.ckPlaySound = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.cboCharacters = new System.Windows.Forms.ComboBox();
            this.tbMain1.SuspendLayout();
            this.tbMain.SuspendLayout();
            this.tbLessons.SuspendLayout();
            this.tbOptions.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbVol)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFile,
            this.miHelp});
            // 
            // miFile
            // 
            this.miFile.Index = 0;
            this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miClose});
            this.miFile.Text = "File";
            // 
            // miClose
            // 
            this.miClose.Index = 0;
            this.miClose.Text = "&Close";
            this.miClose.Click += new System.EventHandler(this.miClose_Click);
            // 
            // miHelp
            // 
            this.miHelp.Index = 1;
            this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAbout});
            this.miHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.miHelp.Text = "Help";
            // 
            // miAbout
            // 
            this.miAbout.Index = 0;
            this.miAbout.Text = "&About";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // btnStudy
            // 
            this.btnStudy.BackColor = System.Drawing.SystemColors.Control;
            this.btnStudy.Location = new System.Drawing.Point(16, 24);
            this.btnStudy.Name = "btnStudy";
            this.btnStudy.Size = new System.Drawing.Size(56, 24);
            this.btnStudy.TabIndex = 1;
            this.btnStudy.Text = "Study";
            this.btnStudy.Click += new System.EventHandler(this.btnStudy_Click);
            // 
            // lblPinYin
            // 
            this.lblPinYin.Font = new System.Drawing.Font("Times New Roman", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPinYin.Location = new System.Drawing.Point(8, 72);
            this.lblPinYin.Name = "lblPinYin";
            this.lblPinYin.Size = new System.Drawing.Size(200, 400);
            this.lblPinYin.TabIndex = 10;
            this.lblPinYin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEnglish
            // 
            this.lblEnglish.Font = new System.Drawing.Font("Times New Roman", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEnglish.Location = new System.Drawing.Point(544, 64);
            this.lblEnglish.Name = "lblEnglish";
            this.lblEnglish.Size = new System.Drawing.Size(184, 408);
            this.lblEnglish.TabIndex = 11;
            this.lblEnglish.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCharacters
            // 
            this.lblCharacters.Font = new System.Drawing.Font("SimSun", 72F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.lblCharacters.ForeColor = System.Drawing.Color.Black;
            this.lblCharacters.Location = new System.Drawing.Point(208, 64);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new System.Drawing.Size(328, 408);
            this.lblCharacters.TabIndex = 12;
            this.lblCharacters.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 32);
            this.label3.TabIndex = 19;
            this.label3.Text = "Loop Frequency:";
            // 
            // tbMain1
            // 
            this.tbMain1.Controls.Add(this.tbMain);
            this.tbMain1.Controls.Add(this.tbLessons);
            this.tbMain1.Controls.Add(this.tbOptions);
            this.tbMain1.Location = new System.Drawing.Point(32, 24);
            this.tbMain1.Name = "tbMain1";
            this.tbMain1.SelectedIndex = 0;
            this.tbMain1.Size = new System.Drawing.Size(736, 504);
            this.tbMain1.TabIndex = 0;
            // 
            // tbMain
            // 
            this.tbMain.BackColor = System.Drawing.SystemColors.Control;
            this.tbMain.Controls.Add(this.btnPlay);
            this.tbMain.Controls.Add(this.btnFirst);
            this.tbMain.Controls.Add(this.btnNext);
            this.tbMain.Controls.Add(this.btnPrevious);
            this.tbMain.Controls.Add(this.btnLast);
            this.tbMain.Controls.Add(this.btnResume);
            this.tbMain.Controls.Add(this.btnPause);
            this.tbMain.Controls.Add(this.btnStop);
            this.tbMain.Controls.Add(this.ckHideEnglish);
            this.tbMain.Controls.Add(this.ckHideCharacters);
            this.tbMain.Controls.Add(this.ckHidePinYin);
            this.tbMain.Controls.Add(this.lblEnglish);
            this.tbMain.Controls.Add(this.lblCharacters);
            this.tbMain.Controls.Add(this.lblPinYin);
            this.tbMain.Controls.Add(this.btnStudy);
            this.tbMain.Location = new System.Drawing.Point(4, 22);
            this.tbMain.Name = "tbMain";
            this.tbMain.Size = new System.Drawing.Size(728, 478);
            this.tbMain.TabIndex = 0;
            this.tbMain.Text = "Main";
            // 
            // btnPlay
            // 
            this.btnPlay.BackColor = System.Drawing.SystemColors.Control;
            this.btnPlay.Location = new System.Drawing.Point(144, 24);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(56, 23);
            this.btnPlay.TabIndex = 7;
            this.btnPlay.Text = "Repeat";
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.BackColor = System.Drawing.SystemColors.Control;
            this.btnFirst.Location = new System.Drawing.Point(8, 24);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(56, 23);
            this.btnFirst.TabIndex = 5;
            this.btnFirst.Text = "First";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(208, 24);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(56, 23);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackColor = System.Drawing.SystemColors.Control;
            this.btnPrevious.Location = new System.Drawing.Point(72, 24);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(56, 23);
            this.btnPrevious.TabIndex = 6;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnLast
            // 
            this.btnLast.BackColor = System.Drawing.SystemColors.Control;
            this.btnLast.Location = new System.Drawing.Point(280, 24);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(56, 23);
            this.btnLast.TabIndex = 9;
            this.btnLast.Text = "Last";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnResume
            // 
            this.btnResume.BackColor = System.Drawing.SystemColors.Control;
            this.btnResume.Location = new System.Drawing.Point(224, 24);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new System.Drawing.Size(56, 23);
            this.btnResume.TabIndex = 4;
            this.btnResume.Text = "Resume";
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.SystemColors.Control;
            this.btnPause.Location = new System.Drawing.Point(152, 24);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(56, 23);
            this.btnPause.TabIndex = 3;
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.SystemColors.Control;
            this.btnStop.Location = new System.Drawing.Point(80, 24);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(56, 23);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // ckHideEnglish
            // 
            this.ckHideEnglish.Location = new System.Drawing.Point(608, 64);
            this.ckHideEnglish.Name = "ckHideEnglish";
            this.ckHideEnglish.Size = new System.Drawing.Size(64, 24);
            this.ckHideEnglish.TabIndex = 12;
            this.ckHideEnglish.Text = "Hide";
            this.ckHideEnglish.CheckedChanged += new System.EventHandler(this.ckHideEnglish_CheckedChanged);
            // 
            // ckHideCharacters
            // 
            this.ckHideCharacters.Location = new System.Drawing.Point(344, 56);
            this.ckHideCharacters.Name = "ckHideCharacters";
            this.ckHideCharacters.Size = new System.Drawing.Size(56, 24);
            this.ckHideCharacters.TabIndex = 11;
            this.ckHideCharacters.Text = "Hide";
            this.ckHideCharacters.CheckedChanged += new System.EventHandler(this.ckHideCharacters_CheckedChanged);
            // 
            // ckHidePinYin
            // 
            this.ckHidePinYin.Location = new System.Drawing.Point(96, 64);
            this.ckHidePinYin.Name = "ckHidePinYin";
            this.ckHidePinYin.Size = new System.Drawing.Size(56, 16);
            this.ckHidePinYin.TabIndex = 10;
            this.ckHidePinYin.Text = "Hide";
            this.ckHidePinYin.CheckedChanged += new System.EventHandler(this.ckHidePinYin_CheckedChanged);
            // 
            // tbLessons
            // 
            this.tbLessons.Controls.Add(this.lbLessons);
            this.tbLessons.Location = new System.Drawing.Point(4, 22);
            this.tbLessons.Name = "tbLessons";
            this.tbLessons.Size = new System.Drawing.Size(728, 478);
            this.tbLessons.TabIndex = 2;
            this.tbLessons.Text = "Lessons";
            // 
            // lbLessons
            // 
            this.lbLessons.CheckOnClick = true;
            this.lbLessons.HorizontalScrollbar = true;
            this.lbLessons.Location = new System.Drawing.Point(48, 64);
            this.lbLessons.Name = "lbLessons";
            this.lbLessons.Size = new System.Drawing.Size(160, 319);
            this.lbLessons.TabIndex = 0;
            // 
            // tbOptions
            // 
            this.tbOptions.BackColor = System.Drawing.SystemColors.Control;
            this.tbOptions.Controls.Add(this.groupBox3);
            this.tbOptions.Controls.Add(this.groupBox2);
            this.tbOptions.Controls.Add(this.groupBox1);
            this.tbOptions.DockPadding.All = 20;
            this.tbOptions.Location = new System.Drawing.Point(4, 22);
            this.tbOptions.Name = "tbOptions";
            this.tbOptions.Size = new System.Drawing.Size(728, 478);
            this.tbOptions.TabIndex = 1;
            this.tbOptions.Text = "Options";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.cboWin3);
            this.groupBox3.Controls.Add(this.cboWin1);
            this.groupBox3.Controls.Add(this.cboWin2);
            this.groupBox3.Location = new System.Drawing.Point(224, 192);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(304, 112);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Windows";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(208, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 23);
            this.label12.TabIndex = 2;
            this.label12.Text = "Window 3";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(116, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 23);
            this.label11.TabIndex = 1;
            this.label11.Text = "Window 2";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(24, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 0;
            this.label10.Text = "Window 1";
            // 
            // cboWin3
            // 
            this.cboWin3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWin3.Items.AddRange(new object[] {
            "PinYin",
            "Characters",
            "English"});
            this.cboWin3.Location = new System.Drawing.Point(208, 56);
            this.cboWin3.Name = "cboWin3";
            this.cboWin3.Size = new System.Drawing.Size(80, 21);
            this.cboWin3.TabIndex = 2;
            this.cboWin3.SelectedIndexChanged += new System.EventHandler(this.cboWin3_SelectedIndexChanged);
            // 
            // cboWin1
            // 
            this.cboWin1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWin1.Items.AddRange(new object[] {
            "PinYin",
            "Characters",
            "English"});
            this.cboWin1.Location = new System.Drawing.Point(16, 56);
            this.cboWin1.Name = "cboWin1";
            this.cboWin1.Size = new System.Drawing.Size(80, 21);
            this.cboWin1.TabIndex = 0;
            this.cboWin1.SelectedIndexChanged += new System.EventHandler(this.cboWin1_SelectedIndexChanged);
            // 
            // cboWin2
            // 
            this.cboWin2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWin2.Items.AddRange(new object[] {
            "PinYin",
            "Characters",
            "English"});
            this.cboWin2.Location = new System.Drawing.Point(112, 56);
            this.cboWin2.Name = "cboWin2";
            this.cboWin2.Size = new System.Drawing.Size(80, 21);
            this.cboWin2.TabIndex = 1;
            this.cboWin2.SelectedIndexChanged += new System.EventHandler(this.cboWin2_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnBackground);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.btnColor3);
            this.groupBox2.Controls.Add(this.btnColor2);
            this.groupBox2.Controls.Add(this.btnColor1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.btnWin1);
            this.groupBox2.Controls.Add(this.btnWin3);
            this.groupBox2.Controls.Add(this.btnWin2);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox2.Location = new System.Drawing.Point(224, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(432, 152);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Appearance";
            // 
            // btnBackground
            // 
            this.btnBackground.Location = new System.Drawing.Point(96, 80);
            this.btnBackground.Name = "btnBackground";
            this.btnBackground.Size = new System.Drawing.Size(80, 23);
            this.btnBackground.TabIndex = 6;
            this.btnBackground.Text = "Background";
            this.btnBackground.Click += new System.EventHandler(this.btnBackground_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 32);
            this.label9.TabIndex = 8;
            this.label9.Text = "Background color:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 7;
            this.label8.Text = "Change color:";
            // 
            // btnColor3
            // 
            this.btnColor3.Location = new System.Drawing.Point(256, 48);
            this.btnColor3.Name = "btnColor3";
            this.btnColor3.Size = new System.Drawing.Size(64, 23);
            this.btnColor3.TabIndex = 5;
            this.btnColor3.Text = "Window 3";
            this.btnColor3.Click += new System.EventHandler(this.btnColor3_Click);
            // 
            // btnColor2
            // 
            this.btnColor2.Location = new System.Drawing.Point(176, 48);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(64, 23);
            this.btnColor2.TabIndex = 4;
            this.btnColor2.Text = "Window 2";
            this.btnColor2.Click += new System.EventHandler(this.btnColor2_Click);
            // 
            // btnColor1
            // 
            this.btnColor1.Location = new System.Drawing.Point(96, 48);
            this.btnColor1.Name = "btnColor1";
            this.btnColor1.Size = new System.Drawing.Size(64, 24);
            this.btnColor1.TabIndex = 3;
            this.btnColor1.Text = "Window 1";
            this.btnColor1.Click += new System.EventHandler(this.btnColor1_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 16);
            this.label7.TabIndex = 3;
            this.label7.Text = "Change font:";
            // 
            // btnWin1
            // 
            this.btnWin1.Location = new System.Drawing.Point(96, 16);
            this.btnWin1.Name = "btnWin1";
            this.btnWin1.Size = new System.Drawing.Size(64, 24);
            this.btnWin1.TabIndex = 0;
            this.btnWin1.Text = "Window 1";
            this.btnWin1.Click += new System.EventHandler(this.btnWin1_Click);
            // 
            // btnWin3
            // 
            this.btnWin3.Location = new System.Drawing.Point(256, 16);
            this.btnWin3.Name = "btnWin3";
            this.btnWin3.Size = new System.Drawing.Size(64, 24);
            this.btnWin3.TabIndex = 2;
            this.btnWin3.Text = "Window 3";
            this.btnWin3.Click += new System.EventHandler(this.btnWin3_Click);
            // 
            // btnWin2
            // 
            this.btnWin2.Location = new System.Drawing.Point(176, 16);
            this.btnWin2.Name = "btnWin2";
            this.btnWin2.Size = new System.Drawing.Size(64, 24);
            this.btnWin2.TabIndex = 1;
            this.btnWin2.Text = "Window 2";
            this.btnWin2.Click += new System.EventHandler(this.btnWin2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboCharacters);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cboMode);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.ckLoop);
            this.groupBox1.Controls.Add(this.lblVol);
            this.groupBox1.Controls.Add(this.tbVol);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cboFreq);
            this.groupBox1.Controls.Add(this.ckPlaySound);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 240);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // cboMode
            // 
            this.cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMode.Items.AddRange(new object[] {
            "Automatic",
            "Manual"});
            this.cboMode.Location = new System.Drawing.Point(72, 48);
            this.cboMode.Name = "cboMode";
            this.cboMode.Size = new System.Drawing.Size(80, 21);
            this.cboMode.TabIndex = 28;
            this.cboMode.SelectedIndexChanged += new System.EventHandler(this.cboMode_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.TabIndex = 27;
            this.label5.Text = "Mode:";
            // 
            // ckLoop
            // 
            this.ckLoop.Location = new System.Drawing.Point(80, 80);
            this.ckLoop.Name = "ckLoop";
            this.ckLoop.Size = new System.Drawing.Size(24, 16);
            this.ckLoop.TabIndex = 0;
            // 
            // lblVol
            // 
            this.lblVol.Location = new System.Drawing.Point(80, 200);
            this.lblVol.Name = "lblVol";
            this.lblVol.Size = new System.Drawing.Size(56, 16);
            this.lblVol.TabIndex = 26;
            this.lblVol.Text = "Min   Max";
            // 
            // tbVol
            // 
            this.tbVol.Location = new System.Drawing.Point(80, 168);
            this.tbVol.Maximum = 0;
            this.tbVol.Minimum = -5000;
            this.tbVol.Name = "tbVol";
            this.tbVol.Size = new System.Drawing.Size(64, 45);
            this.tbVol.SmallChange = 100;
            this.tbVol.TabIndex = 3;
            this.tbVol.TickFrequency = 100;
            this.tbVol.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbVol.Scroll += new System.EventHandler(this.tbVol_Scroll);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "Loop lesson:";
            // 
            // cboFreq
            // 
            this.cboFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFreq.Items.AddRange(new object[] {
            "0",
            ".1",
            ".25",
            ".5",
            ".75",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cboFreq.Location = new System.Drawing.Point(80, 136);
            this.cboFreq.Name = "cboFreq";
            this.cboFreq.Size = new System.Drawing.Size(40, 21);
            this.cboFreq.TabIndex = 2;
            this.cboFreq.SelectedIndexChanged += new System.EventHandler(this.cboFreq_SelectedIndexChanged);
            // 
            // ckPlaySound
            // 
            this.ckPlaySound.Checked = true;
            this.ckPlaySound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckPlaySound.Location = new System.Drawing.Point(80, 104);
            this.ckPlaySound.Name = "ckPlaySound";
            this.ckPlaySound.Size = new System.Drawing.Size(24, 24);
            this.ckPlaySound.TabIndex = 1;
            this.ckPlaySound.CheckedChanged += new System.EventHandler(this.ckPlaySound_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Play sound:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 24);
            this.label1.TabIndex = 25;
            this.label1.Text = "Volume:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 29;
            this.label6.Text = "Characters:";
            // 
            // cboCharacters
            // 
            this.cboCharacters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCharacters.Items.AddRange(new object[] {
            "Traditional",
            "Simplified"});
            this.cboCharacters.Location = new System.Drawing.Point(72, 16);
            this.cboCharacters.Name = "cboCharacters";
            this.cboCharacters.Size = new System.Drawing.Size(80, 21);
            this.cboCharacters.TabIndex = 30;
            this.cboCharacters.SelectedIndexChanged += new System.EventHandler(this.cboCharacters_SelectedIndexChanged);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(800, 553);
            this.Controls.Add(this.tbMain1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Chinese Study Helper";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tbMain1.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            this.tbLessons.ResumeLayout(false);
            this.tbOptions.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbVol)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment; Application.Run returns when the form
		/// closes.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// The order here matters: sLabels and iLabels must exist before any combo index is set,
		/// because setting SelectedIndex raises the change handlers that write into iLabels and the
		/// timer.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// These stay disabled until Study starts a run.
			btnPause.Enabled = false;
			btnResume.Enabled = false;
			btnStop.Enabled = false;
			sLabels = new string[3];
				
			// Each label starts by showing its own field; the cboWin handlers overwrite these
			// entries.
			iLabels = new int[] {0, 1, 2};

			this.cboWin1.SelectedIndex = 0;
			this.cboWin2.SelectedIndex = 1;
			this.cboWin3.SelectedIndex = 2;
			// Index 0 runs cboMode_SelectedIndexChanged for Automatic, which shows the run
			// buttons, hides the manual ones and sets iDSIndex to -1.
			this.cboMode.SelectedIndex = 0;

					
			tmr.Elapsed +=new ElapsedEventHandler(tmr_Elapsed);
			tmr.AutoReset = false;
			// Ticks run on the window's thread, in turn with the buttons' handlers.
			tmr.SynchronizingObject = this;

			// attach handler for Ending event
			audio.Ending += new EventHandler(audio_Ending);

			// Item 6 is "2", so cboFreq_SelectedIndexChanged sets the timer interval to 2000 ms.
			cboFreq.SelectedIndex = 6;
			this.cboCharacters.SelectedIndex = 0;

			 // RootPath is joined directly to Data\Chinese.mdb to form the Jet OLE DB source.
			 sConString = "PROVIDER=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Configuration.ConfigurationSettings.AppSettings["RootPath"] + "Data\\Chinese.mdb";
			// load lessons
			DataSet ds = SqlHelper.ExecuteDataset(sConString,System.Data.CommandType.Text,"SELECT  DISTINCT Lessons.Lesson, Lessons.LessonID FROM Characters INNER JOIN Lessons on Characters.LessonID = Lessons.LessonID ORDER BY Lessons.LessonID");

			// The DISTINCT join lists only lessons that have at least one character, in LessonID
			// order; these names are what the later queries match against.
			for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				DataRow dr = ds.Tables[0].Rows[i];
				this.lbLessons.Items.Add(dr["Lesson"].ToString());
			}
		}


		/// <summary>
		/// Shows row iDSIndex without sound and, during a run, starts the timer and moves the
		/// cursor on, so the next tick shows the following row. With zero rows nothing is shown and
		/// the timer is not started.
		/// </summary>
		public void RotateThroughCharactersNoSound()
		{
			if (dsCharacters.Tables[0].Rows.Count > 0)
			{
				DataRow drNext = dsCharacters.Tables[0].Rows[iDSIndex];
			
				StudySet s = new StudySet();
				s.Character = drNext[sCharacterType].ToString();
				s.PinYin = drNext["PinYin"].ToString();
				s.English = drNext["English"].ToString();
			
				sLabels[0] = s.PinYin;			
				sLabels[1] = s.Character;			
				sLabels[2] = s.English;
			
				// Each label takes the slot that iLabels chooses, so with Window 1 set to English,
				// lblPinYin shows sLabels[2].
				this.lblPinYin.Text = sLabels[iLabels[0]];
				this.lblCharacters.Text = sLabels[iLabels[1]];
				this.lblEnglish.Text = sLabels[iLabels[2]];
				if (iDSIndex != -1)
				{
					tmr.Start();
					iDSIndex++;
				}
			}
		}

		/// <summary>
		/// Shows row iDSIndex like RotateThroughCharactersNoSound, but instead of starting the
		/// timer it opens the row's clip, and audio_Ending starts the timer when the clip is over.
		/// Only when opening fails is the timer started here, so the run still moves on.
		/// </summary>
		public void RotateThroughCharacters()
		{
			if (dsCharacters.Tables[0].Rows.Count > 0)
			{
				DataRow drNext = dsCharacters.Tables[0].Rows[iDSIndex];
			
				StudySet s = new StudySet();
				s.Character = drNext[sCharacterType].ToString();
				s.PinYin = drNext["PinYin"].ToString();
				s.English = drNext["English"].ToString();
				s.SoundLocation = drNext["SoundLocation"].ToString();
			
				sLabels[0] = s.PinYin;			
				sLabels[1] = s.Character;			
				sLabels[2] = s.English;
			
				this.lblPinYin.Text = sLabels[iLabels[0]];
				this.lblCharacters.Text = sLabels[iLabels[1]];
				this.lblEnglish.Text = sLabels[iLabels[2]];

				if (iDSIndex != -1)
				{
					try
					{
						// The clip path is RootPath, then \audio\, then the row's SoundLocation
						// value.
						string sFile = System.Configuration.ConfigurationSettings.AppSettings["RootPath"] + "\\audio\\" + s.SoundLocation;

						// The second argument makes the clip start playing as soon as it opens.
						audio.Open(sFile,true);
						
						// tbVol runs from -5000 to 0, the scale Audio.Volume uses, where 0 is full
						// volume. It is read at each open; moving it sets the playing clip too.
						audio.Volume = tbVol.Value;

						// This is reached only if Open succeeds. If it throws, the card is shown
						// without sound and the timer moves the run on.
						iDSIndex++;

					}
					catch(Exception)
					{
						iDSIndex++;
						tmr.Start();
					}
				}
			}
		}

		/// <summary>
		/// Starts the one-shot timer, so the cboFreq gap is counted from the end of the sound
		/// rather than from when the card appeared.
		/// </summary>
		private void audio_Ending(object sender, EventArgs e)
		{
			tmr.Start();
		}

		/// <summary>
		/// Runs one step of an automatic run. With 10 rows, after the last row is shown iDSIndex is
		/// 10; without Loop, Stop sets it to -1 and the block below does nothing, while with Loop
		/// btnStudy_Click queries again and starts from row 0.
		/// </summary>
		private void tmr_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (!ckLoop.Checked && iDSIndex == dsCharacters.Tables[0].Rows.Count)
				this.btnStop_Click(null, EventArgs.Empty);
			
			
			// Nothing happens once a run is stopped or while it is paused.
			if (iDSIndex != -1 && !bPause)
			{
				if (iDSIndex < dsCharacters.Tables[0].Rows.Count)
				{
					if (ckPlaySound.Checked)
						RotateThroughCharacters();
					else
						RotateThroughCharactersNoSound();
				}
				else
					if (ckLoop.Checked)
					this.btnStudy_Click(null, null);
			}
		}

		/// <summary>
		/// Any exception from pausing the audio is ignored, so the timer is still stopped and the
		/// flag still set.
		/// </summary>
		private void btnPause_Click(object sender, System.EventArgs e)
		{
			btnPause.Enabled = false;
			btnResume.Enabled = true;
			try
			{
				audio.Pause();
			}
			catch(Exception)
			{}
			// A pending tick is cancelled, so Resume has to show the next card itself.
			tmr.Stop();
			bPause = true;

		}

		/// <summary>
		/// If a clip was paused partway, playing it again lets its Ending event restart the timer.
		/// Otherwise the pause fell during a gap, so the next row, which iDSIndex already points
		/// to, is shown here. Past the last row with Loop unchecked, nothing is shown and the timer
		/// stays stopped.
		/// </summary>
		private void btnResume_Click(object sender, System.EventArgs e)
		{
			btnPause.Enabled = true;
			btnResume.Enabled = false;

			bPause = false;
			if (audio.Paused)
			{
				audio.Play();
			}
			else
			{
			
				if (iDSIndex != -1)
				{

					if (iDSIndex < dsCharacters.Tables[0].Rows.Count)
					{

						if (ckPlaySound.Checked)
							RotateThroughCharacters();
						else
							RotateThroughCharactersNoSound();
					}
					else if (ckLoop.Checked)
						this.btnStudy_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Ends an automatic run; tmr_Elapsed and cboMode_SelectedIndexChanged also call it with a
		/// null sender. Exceptions from stopping the audio are ignored, so the labels are cleared
		/// in every case.
		/// </summary>
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			btnStudy.Enabled = true;
			this.btnPause.Enabled = false;
			this.btnResume.Enabled = false;
			this.btnStop.Enabled = false;
			// A value of -1 makes a later Resume do nothing; a pending tick is cancelled.
			iDSIndex = -1;
			tmr.Stop();

			try
			{
				audio.Stop();
			}
			catch(Exception)
			{}

			this.lblCharacters.Text = "";
			this.lblEnglish.Text = "";
			this.lblPinYin.Text = "";

			
		}

		/// <summary>
		/// Starts an automatic run from row 0 of the checked lessons; tmr_Elapsed calls it with
		/// null arguments to loop.
		/// </summary>
		private void btnStudy_Click(object sender, System.EventArgs e)
		{
			btnStudy.Enabled = false;
			this.btnResume.Enabled = false;
			this.btnStop.Enabled = true;
			this.btnPause.Enabled = true;

			iDSIndex = 0;
			
			String sQuery = "SELECT * FROM Characters INNER JOIN Lessons on Characters.LessonID = Lessons.LessonID ";
			string LessonQuery = "";
			ArrayList alParams = new ArrayList();
			// Each checked lesson adds an OR clause with a positional ? marker. OLE DB binds the
			// markers in order, so alParams must follow the same order: two checked lessons give "
			// Lesson = ? OR Lesson = ?" bound to Lesson0 and Lesson1.
			for (int i = 0; i < lbLessons.CheckedItems.Count; i++)
			{
				string sLesson = this.lbLessons.CheckedItems[i].ToString();
				if (LessonQuery != "")
					LessonQuery += " OR Lesson = ?";
				else
					LessonQuery = " Lesson = ?";
				alParams.Add(new OleDbParameter("Lesson" + i, sLesson));
			}
			// With no lesson checked there is no WHERE clause, so every character is loaded.
			if (LessonQuery != "")
				sQuery = sQuery + " WHERE " + LessonQuery;
			sQuery += " ORDER BY Characters.LessonID, Characters.Order";

			// ToArray with the element type returns a typed array, which the OleDbParameter[] cast
			// needs.
			dsCharacters = SqlHelper.ExecuteDataset(sConString, System.Data.CommandType.Text, sQuery, (OleDbParameter[])alParams.ToArray(typeof(OleDbParameter)));

			// Only the first row is shown here; the timer or audio_Ending carries the run on from
			// there.
			if (ckPlaySound.Checked)
				RotateThroughCharacters();
			else
				RotateThroughCharactersNoSound();


		}	

		/// <summary>
		/// Both players are set, since automatic mode plays through audio and manual mode through
		/// audio2.
		/// </summary>
		private void tbVol_Scroll(object sender, System.EventArgs e)
		{
			audio.Volume = tbVol.Value;

			audio2.Volume = tbVol.Value;

		}

		/// <summary>
		/// Loads the checked lessons with the same query as Study and shows row 0 without starting
		/// the timer.
		/// </summary>
		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			// Reload dataset
			iDSIndex = 0;
			
			String sQuery = "SELECT * FROM Characters INNER JOIN Lessons on Characters.LessonID = Lessons.LessonID ";
			string LessonQuery = "";
			ArrayList alParams = new ArrayList();
			for (int i = 0; i < lbLessons.CheckedItems.Count; i++)
			{
				string sLesson = this.lbLessons.CheckedItems[i].ToString();
				if (LessonQuery != "")
					LessonQuery += " OR Lesson = ?";
				else
					LessonQuery = " Lesson = ?";
				alParams.Add(new OleDbParameter("Lesson" + i, sLesson));
			}
			if (LessonQuery != "")
				sQuery = sQuery + " WHERE " + LessonQuery;
			sQuery += " ORDER BY Characters.LessonID, Characters.Order";

			dsCharacters = SqlHelper.ExecuteDataset(sConString, System.Data.CommandType.Text, sQuery, (OleDbParameter[])alParams.ToArray(typeof(OleDbParameter)));
			RotateTheCharacters();
		}

		/// <summary>
		/// At the last row the cursor wraps to 0 only when Loop is checked; otherwise it stays and
		/// the same row is shown and played again. With 5 rows, index 4 goes to 0 with Loop.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if (iDSIndex != dsCharacters.Tables[0].Rows.Count - 1)
				iDSIndex++;
			else
				if (ckLoop.Checked)
					iDSIndex = 0;
			RotateTheCharacters();
		}

		/// <summary>
		/// At row 0 the cursor wraps to the last row only when Loop is checked; otherwise row 0 is
		/// shown again.
		/// </summary>
		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			if (iDSIndex != 0)
				iDSIndex--;
			else
				if (ckLoop.Checked)
					iDSIndex = dsCharacters.Tables[0].Rows.Count - 1;
			RotateTheCharacters();
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			iDSIndex = dsCharacters.Tables[0].Rows.Count - 1;
			RotateTheCharacters();
		}

		/// <summary>
		/// In manual mode the Repeat button is shown only while sound is on; in automatic mode
		/// cboMode_SelectedIndexChanged sets its visibility.
		/// </summary>
		private void ckPlaySound_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cboMode.SelectedIndex == 1)
				btnPlay.Visible = ckPlaySound.Checked;
		}

		/// <summary>
		/// Shows the current row again and replays its clip, since RotateTheCharacters leaves the
		/// cursor where it is.
		/// </summary>
		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			RotateTheCharacters();
		}

		/// <summary>
		/// Shows row iDSIndex for manual mode without moving the cursor or touching the timer. Its
		/// clip plays through audio2 when sound is on, and a failed open is ignored, so the card
		/// still shows without sound.
		/// </summary>
		public void RotateTheCharacters()
		{

			DataRow drNext = dsCharacters.Tables[0].Rows[iDSIndex];
			

			StudySet s = new StudySet();
			s.Character = drNext[sCharacterType].ToString();
			s.PinYin = drNext["PinYin"].ToString();
			s.English = drNext["English"].ToString();
			s.SoundLocation = drNext["SoundLocation"].ToString();
			
			sLabels[0] = s.PinYin;			
			sLabels[1] = s.Character;			
			sLabels[2] = s.English;
			
			this.lblPinYin.Text = sLabels[iLabels[0]];
			this.lblCharacters.Text = sLabels[iLabels[1]];
			this.lblEnglish.Text = sLabels[iLabels[2]];

			if (ckPlaySound.Checked)
			{
				try
				{
					string sFile = System.Configuration.ConfigurationSettings.AppSettings["RootPath"] + "\\audio\\" + s.SoundLocation;
					audio2.Open(sFile,true);
					audio2.Volume = tbVol.Value;
				}
				catch(Exception)
				{
					
				}
			}
		}

		/// <summary>
		/// This flips visibility instead of copying Checked; the two stay in step because the label
		/// starts visible and each check change flips it once.
		/// </summary>
		private void ckHidePinYin_CheckedChanged(object sender, System.EventArgs e)
		{
			this.lblPinYin.Visible = !this.lblPinYin.Visible;
		}

		private void ckHideCharacters_CheckedChanged(object sender, System.EventArgs e)
		{
			this.lblCharacters.Visible = !this.lblCharacters.Visible;
		}

		private void ckHideEnglish_CheckedChanged(object sender, System.EventArgs e)
		{
			this.lblEnglish.Visible = !this.lblEnglish.Visible;
		}		



		/// <summary>
		/// The item is a number of seconds, parsed with the invariant culture so ".25" reads as a
		/// quarter on any locale. ".25" gives 250 ms; "0" gives 1 ms because a System.Timers.Timer
		/// interval must be greater than zero.
		/// </summary>
		private void cboFreq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dblLength = Convert.ToDouble(this.cboFreq.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture);
			double dblTicks;

			if (dblLength == 0)
			{
				dblTicks = 1;
			}
			else
			{
				dblTicks = (dblLength * 1000);
			}
			tmr.Interval = dblTicks;
			
		}

		/// <summary>
		/// The dialog opens on the label's current font, and a new font is applied only on OK;
		/// btnWin2 and btnWin3 do the same for lblCharacters and lblEnglish.
		/// </summary>
		private void btnWin1_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = lblPinYin.Font;
			DialogResult dr = fontDialog1.ShowDialog();

			if (dr == DialogResult.OK)
				lblPinYin.Font = fontDialog1.Font;
		}

		private void btnWin2_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = lblCharacters.Font;
			DialogResult dr = fontDialog1.ShowDialog();

			if (dr == DialogResult.OK)
				lblCharacters.Font = fontDialog1.Font;
		}

		private void btnWin3_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = lblEnglish.Font;
			DialogResult dr = fontDialog1.ShowDialog();

			if (dr == DialogResult.OK)
				lblEnglish.Font = fontDialog1.Font;
		}

		/// <summary>
		/// The dialog opens on the label's current text color, and a new color is applied only on
		/// OK; btnColor2 and btnColor3 do the same for the other two labels.
		/// </summary>
		private void btnColor1_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = lblPinYin.ForeColor;
			DialogResult dr = colorDialog1.ShowDialog();

			if (dr == DialogResult.OK)
			{
				lblPinYin.ForeColor = colorDialog1.Color;
			}
		}

		private void btnColor2_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = lblCharacters.ForeColor;
			DialogResult dr = colorDialog1.ShowDialog();

			if (dr == DialogResult.OK)
			{
				lblCharacters.ForeColor = colorDialog1.Color;
			}
		}

		private void btnColor3_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = lblEnglish.ForeColor;
			DialogResult dr = colorDialog1.ShowDialog();

			if (dr == DialogResult.OK)
			{
				lblEnglish.ForeColor = colorDialog1.Color;
			}
		}

		/// <summary>
		/// Colors only the Main tab page and the form itself; the Lessons and Options pages keep
		/// their own color.
		/// </summary>
		private void btnBackground_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = tbMain.BackColor;
			DialogResult dr = colorDialog1.ShowDialog();

			if (dr == DialogResult.OK)
			{
				tbMain.BackColor = colorDialog1.Color;
				this.BackColor = colorDialog1.Color;
			}
		}

		/// <summary>
		/// Maps the chosen field to an sLabels slot for lblPinYin; the labels are not redrawn here,
		/// so the change appears with the next row shown.
		/// </summary>
		private void cboWin1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String sSelection = cboWin1.SelectedItem.ToString();
			switch (sSelection)
			{
				case "PinYin":
					iLabels[0] = 0;
					break;
				case "Characters":
					iLabels[0] = 1;
					break;
				case "English":
					iLabels[0] = 2;
					break;
			}
		}

		private void cboWin2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String sSelection = cboWin2.SelectedItem.ToString();
			switch (sSelection)
			{
				case "PinYin":
					iLabels[1] = 0;
					break;
				case "Characters":
					iLabels[1] = 1;
					break;
				case "English":
					iLabels[1] = 2;
					break;
			}
		
		}

		private void cboWin3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String sSelection = cboWin3.SelectedItem.ToString();
			switch (sSelection)
			{
				case "PinYin":
					iLabels[2] = 0;
					break;
				case "Characters":
					iLabels[2] = 1;
					break;
				case "English":
					iLabels[2] = 2;
					break;
			}
		
		}

		/// <summary>
		/// Index 0 picks the CharacterT column, any other index CharacterS; the change appears with
		/// the next row shown.
		/// </summary>
		private void cboCharacters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.cboCharacters.SelectedIndex == 0)
				this.sCharacterType = "CharacterT";
			else
				this.sCharacterType = "CharacterS";
		

		}

		/// <summary>
		/// The call below first applies the Repeat button rule for the newly chosen mode.
		/// </summary>
		private void cboMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ckPlaySound_CheckedChanged(null, EventArgs.Empty);
			// Automatic clears the labels and sets the cursor to -1 so that Study starts afresh.
			if (this.cboMode.SelectedIndex == 0)
			{
				this.btnStudy.Visible = true;
				this.btnPause.Visible = true;
				this.btnResume.Visible = true;
				this.btnStop.Visible = true;
				this.btnFirst.Visible = false;
				this.btnNext.Visible = false;
				this.btnPrevious.Visible = false;
				this.btnLast.Visible = false;
				this.btnPlay.Visible = false;
				this.lblCharacters.Text = "";
				this.lblEnglish.Text = "";
				this.lblPinYin.Text = "";

				this.iDSIndex = -1;
			}
			else
			{
				// Manual ends any automatic run, then loads the checked lessons with the cursor at
				// row 0; nothing is shown until a navigation button is pressed.
				this.btnStudy.Visible = false;
				this.btnPause.Visible = false;
				this.btnResume.Visible = false;
				this.btnStop.Visible = false;
				this.btnFirst.Visible = true;
				this.btnNext.Visible = true;
				this.btnPrevious.Visible = true;
				this.btnLast.Visible = true;
				this.btnPlay.Visible = true;
				btnStop_Click(null, EventArgs.Empty);
				this.iDSIndex = -1;

				tmr.Stop();
				this.iDSIndex = 0;
			
				String sQuery = "SELECT * FROM Characters INNER JOIN Lessons on Characters.LessonID = Lessons.LessonID ";
				string LessonQuery = "";
				ArrayList alParams = new ArrayList();
				for (int i = 0; i < lbLessons.CheckedItems.Count; i++)
				{
					string sLesson = this.lbLessons.CheckedItems[i].ToString();
					if (LessonQuery != "")
						LessonQuery += " OR Lesson = ?";
					else
						LessonQuery = " Lesson = ?";
					alParams.Add(new OleDbParameter("Lesson" + i, sLesson));
				}
				if (LessonQuery != "")
					sQuery = sQuery + " WHERE " + LessonQuery;
				sQuery += " ORDER BY Characters.LessonID, Characters.Order";

				dsCharacters = SqlHelper.ExecuteDataset(sConString, System.Data.CommandType.Text, sQuery, (OleDbParameter[])alParams.ToArray(typeof(OleDbParameter)));
			}
		}

		private void miAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Version 1.51 © Sample Author", "Chinese Study Helper");
		}		

		private void miClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}

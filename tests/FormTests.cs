/*
 * Tests drive a Form1 window end to end by clicking its buttons, setting its combo boxes and check
 * boxes, and reading back its labels, all found by control name. The constructor opens the form
 * and records every text that lblPinYin takes into shown, so a test can check the whole sequence
 * of cards a run displayed, including the final "" when the labels clear. Click, Idle and Until
 * pump the message loop with Application.DoEvents so that queued form events get handled. Tests
 * run one at a time because each one changes the process-wide current directory, and one also
 * changes the thread's culture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChineseStudy.Tests
{
	/// <summary>
	/// Drives the real Form1 through its own controls, found by name, with the database that
	/// stubs/start-db.sh loads from Data/Chinese.sql.
	/// </summary>
	public class FormTests : IDisposable
	{
		readonly Form1 form;
		/// <summary>
		/// Locked on every use because the TextChanged handler may run on another thread.
		/// </summary>
		readonly List<string> shown = new List<string>();
		/// <summary>
		/// Set if any change to lblPinYin comes from a thread other than the label's own; one test
		/// asserts that it stays false.
		/// </summary>
		bool shownOffTheWindowsThread;

		public FormTests()
		{
			// RootPath (".\") is the folder the program runs from: the repository's root.
			Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
			form = new Form1();
			form.Show();
			Application.DoEvents();
			// Subscribed only after Show and DoEvents, so texts set while the form loads are not
			// recorded.
			Get<Label>("lblPinYin").TextChanged += delegate(object sender, EventArgs e)
			{
				lock (shown)
					shown.Add(((Label)sender).Text);
				shownOffTheWindowsThread |= ((Label)sender).InvokeRequired;
			};
		}

		public void Dispose()
		{
			// A test that closes the window leaves it disposed, so btnStop is clicked only on a
			// live form.
			if (!form.IsDisposed)
				Click("btnStop");
			form.Dispose();
		}

		T Get<T>(string name) where T : Control
		{
			// Searches nested containers too and takes the first match; an unknown name throws
			// IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		void Click(string name)
		{
			Get<Button>(name).PerformClick();
			Application.DoEvents();
		}

		string Text(string name)
		{
			return Get<Label>(name).Text;
		}

		void Choose(string comboName, string item)
		{
			ComboBox cbo = Get<ComboBox>(comboName);
			// An item that is not in the list gives -1, which clears the selection; setting
			// SelectedIndex raises SelectedIndexChanged, so the form's handler runs at once.
			cbo.SelectedIndex = cbo.Items.IndexOf(item);
		}

		void CheckLessons(params string[] lessons)
		{
			CheckedListBox lb = Get<CheckedListBox>("lbLessons");
			foreach (string lesson in lessons)
				lb.SetItemChecked(lb.Items.IndexOf(lesson), true);
		}

		string[] Shown()
		{
			lock (shown)
				return shown.ToArray();
		}

		static void Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(15);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			// Checks done once more, so a condition met just at the deadline still passes.
			Assert.True(done(), "timed out");
		}

		static void Idle(int milliseconds)
		{
			Thread.Sleep(milliseconds);
			Application.DoEvents();
		}

		/// <summary>Starts a run and pauses it at once: the first card stays while paused.</summary>
		void StudyAndPause()
		{
			lock (shown)
				shown.Clear();
			Click("btnStudy");
			Click("btnPause");
			// 600 ms is longer than a 300 ms clip in stubs/Audio.cs and the 250 ms timer interval,
			// so a pause that failed to hold would let a second card appear.
			Idle(600);
			Assert.Equal(new[] { "yī" }, Shown());
		}

		/// <summary>Studies until the run has ended by itself and Study is enabled again.</summary>
		string[] StudyToEnd()
		{
			Click("btnStudy");
			Until(() => Get<Button>("btnStudy").Enabled);
			return Shown();
		}

		[Fact]
		public void Start_ListsTheLessonsThatHaveCardsInLessonIdOrder()
		{
			Assert.Equal("Chinese Study Helper", form.Text);
			Assert.Equal(new object[] { "Greetings", "Numbers", "Teacher's words" }, System.Linq.Enumerable.Cast<object>(Get<CheckedListBox>("lbLessons").Items));
		}

		[Fact]
		public void Study_ShowsOnlyTheCheckedLessonsLessonByLessonAndByOrder()
		{
			Choose("cboFreq", "0");
			CheckLessons("Teacher's words", "Greetings");
			// Greetings comes first even though it was checked second, so cards follow the list's
			// lesson order rather than the order of checking.
			Assert.Equal(new[] { "nǐ hǎo", "zài jiàn", "lǎo shī", "xiè xie", "" }, StudyToEnd());
		}

		[Fact]
		public void AutomaticStudyWithSound_MovesOnWhenEachClipEnds_ThenStopsOrLoops()
		{
			Choose("cboFreq", "0");
			CheckLessons("Greetings");
			Assert.Equal(new[] { "nǐ hǎo", "zài jiàn", "" }, StudyToEnd());
			Assert.False(Get<Button>("btnStop").Enabled);

			Get<CheckBox>("ckLoop").Checked = true;
			lock (shown)
				shown.Clear();
			Click("btnStudy");
			// With loop on, the run never ends, so only the first three cards are compared;
			// Dispose stops the run.
			Until(() => Shown().Length >= 3);
			Assert.Equal(new[] { "nǐ hǎo", "zài jiàn", "nǐ hǎo" }, new List<string>(Shown()).GetRange(0, 3));
		}

		[Fact]
		public void AutomaticStudyWithoutSound_MovesOnByTheTimer_AllLessonsWhenNoneChecked()
		{
			Choose("cboFreq", "0");
			Get<CheckBox>("ckPlaySound").Checked = false;
			Assert.Equal(new[] { "nǐ hǎo", "zài jiàn", "yī", "èr", "sān", "lǎo shī", "xiè xie", "" }, StudyToEnd());
			Assert.False(shownOffTheWindowsThread);
		}

		[Fact]
		public void PauseHoldsTheRun_ResumeGoesOn_StopClears()
		{
			CheckLessons("Numbers");
			// With sound the paused clip holds the run, and goes on when resumed.
			Choose("cboFreq", "0");
			StudyAndPause();
			Click("btnResume");
			// After Resume, the clip plays out its remaining time, and its end moves the run to
			// the next card.
			Until(() => Text("lblPinYin") == "èr");
			Click("btnStop");

			// Without sound a tick that comes while paused is dropped, and Resume shows the next card.
			Choose("cboFreq", ".25");
			Get<CheckBox>("ckPlaySound").Checked = false;
			StudyAndPause();
			Click("btnResume");
			// The card changes at once, without waiting for another tick.
			Assert.Equal("èr", Text("lblPinYin"));

			Click("btnStop");
			Assert.True(Get<Button>("btnStudy").Enabled);
			// Waiting after Stop shows that no late tick or clip end fills the labels again.
			Idle(600);
			Assert.Equal("", Text("lblPinYin"));
			Assert.Equal("", Text("lblCharacters"));
			Assert.Equal("", Text("lblEnglish"));
		}

		[Fact]
		public void ManualStudy_StepsThroughTheCards_WrappingOnlyWithLoop()
		{
			CheckLessons("Numbers");
			Choose("cboMode", "Manual");
			Assert.False(Get<Button>("btnStudy").Visible);
			Assert.True(Get<Button>("btnPlay").Visible);

			Click("btnFirst");
			Assert.Equal("yī", Text("lblPinYin"));
			Click("btnPrevious");
			// Without loop, Previous on the first card and Next on the last card both stay put.
			Assert.Equal("yī", Text("lblPinYin"));
			Click("btnNext");
			Assert.Equal("èr", Text("lblPinYin"));
			Click("btnPlay");
			Assert.Equal("èr", Text("lblPinYin"));
			Click("btnLast");
			Assert.Equal("sān", Text("lblPinYin"));
			Click("btnNext");
			Assert.Equal("sān", Text("lblPinYin"));

			Get<CheckBox>("ckLoop").Checked = true;
			Click("btnNext");
			Assert.Equal("yī", Text("lblPinYin"));
			Click("btnPrevious");
			Assert.Equal("sān", Text("lblPinYin"));
		}

		[Fact]
		public void Windows_ShowTheChosenFieldsAndCharacters_AndHideBoxesHideThem()
		{
			CheckLessons("Teacher's words");
			Choose("cboMode", "Manual");
			Choose("cboWin1", "English");
			Choose("cboWin3", "PinYin");
			Choose("cboCharacters", "Simplified");
			Click("btnFirst");
			// The labels are fixed slots: cboWin1 put English into lblPinYin and cboWin3 put
			// PinYin into lblEnglish.
			Assert.Equal("teacher", Text("lblPinYin"));
			Assert.Equal("老师", Text("lblCharacters"));
			Assert.Equal("lǎo shī", Text("lblEnglish"));
			Choose("cboCharacters", "Traditional");
			Click("btnNext");
			Assert.Equal("謝謝", Text("lblCharacters"));

			foreach (string[] pair in new[] { new[] { "ckHidePinYin", "lblPinYin" }, new[] { "ckHideCharacters", "lblCharacters" }, new[] { "ckHideEnglish", "lblEnglish" } })
			{
				Get<CheckBox>(pair[0]).Checked = true;
				Assert.False(Get<Label>(pair[1]).Visible);
				Get<CheckBox>(pair[0]).Checked = false;
				Assert.True(Get<Label>(pair[1]).Visible);
			}
		}

		[Fact]
		public void LoopFrequencySetsTheTimeBetweenCards_VolumeSetsThePlayers()
		{
			Choose("cboFreq", "1");
			Get<CheckBox>("ckPlaySound").Checked = false;
			Click("btnStudy");
			Idle(500);
			// With a 1 s interval, only the first card is up after 500 ms.
			Assert.Equal(new[] { "nǐ hǎo" }, Shown());
			Until(() => Shown().Length == 2);

			// The user's move of the slider raises its Scroll event.
			TrackBar tbVol = Get<TrackBar>("tbVol");
			tbVol.Value = -1200;
			// Setting Value in code raises ValueChanged but not Scroll, so the protected OnScroll
			// is called by reflection to reach the form's handler.
			typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tbVol, new object[] { EventArgs.Empty });
			foreach (string player in new[] { "audio", "audio2" })
				Assert.Equal(-1200, ((Audio)typeof(Form1).GetField(player, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Volume);

			// The choices are written with a point, whatever the user's decimal separator.
			System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// de-DE writes decimals with a comma; the finally block restores the culture for later
			// tests.
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Choose("cboFreq", ".25");
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			// The 0.25 s choice becomes a 250 ms timer Interval.
			Assert.Equal(250.0, ((System.Timers.Timer)typeof(Form1).GetField("tmr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Interval);
		}

		[Fact]
		public void FileClose_ClosesTheWindow()
		{
			form.Menu.MenuItems[0].MenuItems[0].PerformClick();
			Application.DoEvents();
			// A form opened with Show is disposed when it closes, so IsDisposed shows that the
			// window closed.
			Assert.True(form.IsDisposed);
		}
	}
}

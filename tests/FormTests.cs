using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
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
		readonly List<string> shown = new List<string>();

		public FormTests()
		{
			// RootPath (".\") is the folder the program runs from: the repository's root.
			Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
			form = new Form1();
			form.Show();
			Application.DoEvents();
			Get<Label>("lblPinYin").TextChanged += delegate(object sender, EventArgs e)
			{
				lock (shown)
					shown.Add(((Label)sender).Text);
			};
		}

		public void Dispose()
		{
			if (!form.IsDisposed)
				Click("btnStop");
			form.Dispose();
		}

		T Get<T>(string name) where T : Control
		{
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
			Assert.True(done(), "timed out");
		}

		/// <summary>Studies until the run has ended by itself and Study is enabled again.</summary>
		string[] StudyToEnd()
		{
			Click("button2");
			Until(() => Get<Button>("button2").Enabled);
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
			Assert.Equal(new[] { "nǐ hǎo", "zài jiàn", "lǎo shī", "xiè xie", "" }, StudyToEnd());
		}
	}
}

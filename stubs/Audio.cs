// Stand-in for the sound device: Managed DirectX's Audio, which is Windows-only, with only the
// members that Form1 calls. It plays nothing. Opening a file that does not exist throws, as the
// device does; otherwise a clip "plays" for a short fixed time and then raises Ending. Pause holds
// it, Play goes on from where it was held, Stop ends it without Ending.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio
	{
		private const int ClipLength = 300;

		private readonly object sync = new object();
		private Timer clip;
		private int remaining;
		private DateTime started;
		private bool playing;
		private bool paused;

		public event EventHandler Ending;

		public int Volume { get; set; }

		public bool Paused
		{
			get { lock (sync) return paused; }
		}

		public Audio(string fileName)
		{
			Open(fileName, false);
		}

		public void Open(string fileName, bool autoRun)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("The sound file could not be opened.", fileName);
			Stop();
			if (autoRun)
				Play();
		}

		public void Play()
		{
			lock (sync)
			{
				if (playing)
					return;
				if (!paused)
					remaining = ClipLength;
				paused = false;
				playing = true;
				started = DateTime.UtcNow;
				Timer ending = null;
				ending = new Timer(delegate { Ended(ending); }, null, remaining, Timeout.Infinite);
				clip = ending;
			}
		}

		public void Pause()
		{
			lock (sync)
			{
				if (!playing)
					return;
				Halt();
				remaining = Math.Max(0, remaining - (int)(DateTime.UtcNow - started).TotalMilliseconds);
				paused = true;
			}
		}

		public void Stop()
		{
			lock (sync)
			{
				Halt();
				paused = false;
			}
		}

		private void Halt()
		{
			if (clip != null)
				clip.Dispose();
			clip = null;
			playing = false;
		}

		private void Ended(Timer ending)
		{
			lock (sync)
			{
				// A clip that was paused, stopped or replaced in the meantime does not end.
				if (clip != ending)
					return;
				Halt();
			}
			EventHandler handler = Ending;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}

/*
 * Exercises the hssNET wrapper under xUnit against sound data built in memory: a silent PCM WAV
 * and a MOD of empty patterns, either of which can be truncated. Each is fed to load through a
 * temporary file or through an unmanaged buffer. xUnit creates a new instance for each test, so
 * every test gets a freshly opened Speaker and new Sound and Music objects, which Dispose releases
 * afterwards. The assertions check result codes, channel numbering, and timings that follow from
 * the generated data.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace hssNET.Tests
{
	// Each test opens a speaker with music channels 0 and 1 and sound channels 2, 3 and 4.
	public class JobTests : IDisposable
	{
		readonly Speaker speaker = new Speaker ();
		readonly Sound sound = new Sound ();
		readonly Music music = new Music ();

		public JobTests ()
		{
			// The channel numbers and HSS_ERR_PLAY limits asserted below follow from these two
			// music and three sound channels.
			Assert.Equal (Const.HSS_OK, speaker.open (44100, 16, true, 2, 3));
		}

		public void Dispose ()
		{
			speaker.Dispose ();
			sound.Dispose ();
			music.Dispose ();
		}

		// A 16-bit mono WAV of that sample rate with that many bytes of silence.
		static byte[] wave (uint rate, uint bytes)
		{
			var stream = new MemoryStream ();
			var writer = new BinaryWriter (stream);
			// Writes a 44-byte PCM header. The RIFF size is 36 plus the data bytes, covering the
			// WAVE tag, the 24-byte fmt chunk and the 8-byte data header. Format 1 is PCM, the
			// byte rate is rate * 2, and block align is 2 for one 16-bit channel. The duration is
			// bytes / (rate * 2), so wave (8000, 1600) lasts 100 ms.
			writer.Write (Encoding.ASCII.GetBytes ("RIFF"));
			writer.Write (36 + bytes);
			writer.Write (Encoding.ASCII.GetBytes ("WAVEfmt "));
			writer.Write (16);
			writer.Write ((short) 1);
			writer.Write ((short) 1);
			writer.Write (rate);
			writer.Write (rate * 2);
			writer.Write ((short) 2);
			writer.Write ((short) 16);
			writer.Write (Encoding.ASCII.GetBytes ("data"));
			writer.Write (bytes);
			writer.Write (new byte [bytes]);
			return stream.ToArray ();
		}

		// A MOD whose song of that length plays that pattern, with all its patterns.
		static byte[] module (byte songLength, byte pattern)
		{
			// The 1084-byte header holds the song length at 950, the order table from 952 and the
			// M.K. tag at 1080. One 1024-byte pattern (64 rows x 4 channels x 4 bytes) follows for
			// each of patterns 0 through pattern. Other orders stay 0, so module (2, 1) plays
			// pattern 1 and then pattern 0.
			var data = new byte [1084 + 1024 * (pattern + 1)];
			data [950] = songLength;
			data [952] = pattern;
			Encoding.ASCII.GetBytes ("M.K.").CopyTo (data, 1080);
			return data;
		}

		/// <summary>
		/// Drops that many bytes from the end, so the data claims more than it holds.
		/// </summary>
		static byte[] cut (byte[] data, int bytes)
		{
			Array.Resize (ref data, data.Length - bytes);
			return data;
		}

		static int fromFile (byte[] data, Func<string, int> load)
		{
			// The temporary file is deleted whether load returns or throws.
			string path = Path.GetTempFileName ();
			File.WriteAllBytes (path, data);
			try {
				return load (path);
			} finally {
				File.Delete (path);
			}
		}

		static int fromMemory (byte[] data, Func<IntPtr, uint, int> load)
		{
			// The unmanaged buffer is freed as soon as load returns or throws.
			IntPtr buffer = Marshal.AllocHGlobal (data.Length);
			Marshal.Copy (data, 0, buffer, data.Length);
			try {
				return load (buffer, (uint) data.Length);
			} finally {
				Marshal.FreeHGlobal (buffer);
			}
		}

		[Fact]
		public void openTheAudioOutput ()
		{
			Assert.Equal (2u, speaker.maxChannelMusics ());
			Assert.Equal (3u, speaker.maxChannelSounds ());
			Assert.Equal (Const.HSS_OK, speaker.bufferLength (50));
			Assert.Equal (50, speaker.bufferLength ());

			// 160000 bytes at 8000 Hz last 10 s, so the sound is still playing through every
			// check.
			fromMemory (wave (8000, 160000), sound.load);
			Channel channel = speaker.channel (speaker.playSound (sound));
			Thread.Sleep (20);
			// While suspended the position must not move, and after resume it must advance again.
			speaker.suspend ();
			uint position = channel.position ();
			Thread.Sleep (50);
			Assert.Equal (position, channel.position ());
			speaker.resume ();
			Thread.Sleep (20);
			Assert.True (channel.position () > position);

			Assert.Equal (Const.HSS_OK, speaker.close ());
			// After close, no channel number resolves to a channel.
			Assert.Null (speaker.channel (0));
		}

		[Fact]
		public void openErrors ()
		{
			// The speaker was already opened by the constructor. A zero buffer length and 12-bit
			// output are both refused.
			Assert.Equal (Const.HSS_ERR_ALLOCATED, speaker.open (44100, 16, true, 2, 3));
			Assert.Equal (Const.HSS_ERR_BUFFERLENGTH, speaker.bufferLength (0));
			using (var other = new Speaker ())
				Assert.Equal (Const.HSS_ERR_OUTPUT_FORMAT, other.open (44100, 12, true, 1, 1));
		}

		[Fact]
		public void loadASoundEffect ()
		{
			Assert.Equal (Const.HSS_OK, fromFile (wave (22050, 4410), sound.load));
			Assert.Equal (22050u, sound.frequency ());
			Assert.Equal (Const.HSS_OK, fromMemory (wave (8000, 1600), sound.load));
			Assert.Equal (8000u, sound.frequency ());
		}

		[Fact]
		public void loadErrors ()
		{
			Assert.Equal (Const.HSS_ERR_FILE_NOTFOUND, sound.load ("/nonexistent/sound.wav"));
			// A MOD given to sound.load and a WAV given to music.load are the wrong format.
			// Truncated data of the right format is reported as bad: module (1, 2) needs three
			// patterns and loses one.
			Assert.Equal (Const.HSS_ERR_FILE_FORMAT, fromFile (module (1, 0), sound.load));
			Assert.Equal (Const.HSS_ERR_FILE_BAD, fromMemory (cut (wave (8000, 1600), 100), sound.load));
			Assert.Equal (Const.HSS_ERR_FILE_FORMAT, fromMemory (wave (8000, 1600), music.load));
			Assert.Equal (Const.HSS_ERR_FILE_BAD, fromMemory (cut (module (1, 2), 1024), music.load));
		}

		[Fact]
		public void loadAMusicModule ()
		{
			Assert.Equal (Const.HSS_OK, fromFile (module (1, 0), music.load));
			Assert.Equal (Const.HSS_OK, fromMemory (module (2, 1), music.load));
		}

		[Fact]
		public void playSoundEffects ()
		{
			fromMemory (wave (8000, 160000), sound.load);
			// Sound channels are handed out from 2 upward. The combined flag asks for channel 4
			// started paused. A fourth play then finds no free sound channel.
			Assert.Equal (2, speaker.playSound (sound));
			Assert.Equal (3, speaker.playSound (sound));
			Assert.Equal (2u, speaker.playingSoundInstances (sound));
			Assert.Equal (2u, speaker.playingChannelSounds ());
			Assert.Equal (4, speaker.playSound (sound, Const.HSS_PLAY_PAUSED | 4));
			Assert.True (speaker.channel (4).paused ());
			Assert.Equal (Const.HSS_ERR_PLAY, speaker.playSound (sound));

			speaker.pauseSounds ();
			Assert.True (speaker.channel (2).paused ());
			speaker.unpauseSounds ();
			Assert.False (speaker.channel (4).paused ());
			speaker.volumeSounds (100);
			Assert.Equal (100u, speaker.volumeSounds ());
			speaker.stopSounds ();
			Assert.Equal (0u, speaker.playingChannelSounds ());

			// With at most one playback of this sound allowed, the second play fails even though
			// channels 3 and 4 are free.
			sound.maxplaybacks (1);
			Assert.Equal (2, speaker.playSound (sound));
			Assert.Equal (Const.HSS_ERR_PLAY, speaker.playSound (sound));
		}

		[Fact]
		public void playMusic ()
		{
			fromMemory (module (2, 0), music.load);
			int number = speaker.playMusic (music);
			Assert.Equal (0, number);
			Assert.Equal (15360u, speaker.channel (number).length ()); // 2 orders x 64 rows x 6 ticks x 20 ms
			Assert.Equal (1u, speaker.playingMusicInstances (music));
			// Channel 2 lies outside music channels 0 and 1, and the request is refused.
			Assert.Equal (Const.HSS_ERR_PLAY, speaker.playMusic (music, 2));

			speaker.pauseMusics ();
			Assert.True (speaker.channel (number).paused ());
			speaker.unpauseMusics ();
			Assert.False (speaker.channel (number).paused ());
			speaker.volumeMusics (7);
			Assert.Equal (7u, speaker.volumeMusics ());
			speaker.stopMusics ();
			Assert.Equal (0u, speaker.playingChannelMusics ());
		}

		[Fact]
		public void controlOneChannel ()
		{
			// Volume and pan set on the sound carry over to the channel that plays it. Changing
			// the channel later leaves the sound's own values unchanged.
			sound.volume (200);
			sound.pan (10);
			fromMemory (wave (8000, 1600), sound.load);
			Channel channel = speaker.channel (speaker.playSound (sound));
			Assert.Equal (200u, channel.volume ());
			Assert.Equal (10u, channel.pan ());
			Assert.Equal (8000u, channel.frequency ());
			// 1600 bytes at 8000 Hz give 100 ms.
			Assert.Equal (100u, channel.length ());
			channel.volume (50);
			Assert.Equal (50u, channel.volume ());
			Assert.Equal (200u, sound.volume ());

			channel.pause ();
			channel.position (40);
			Assert.Equal (40u, channel.position ());
			Assert.True (channel.playing () && channel.paused ());
			channel.resume ();
			// From 40 ms only 60 ms remain, so 200 ms later the non-looping sound has ended.
			Thread.Sleep (200);
			Assert.False (channel.playing ());

			sound.loop (true);
			channel = speaker.channel (speaker.playSound (sound));
			// While looping, the sound still plays after 200 ms, and its position has wrapped
			// below the 100 ms length.
			Thread.Sleep (200);
			Assert.True (channel.playing ());
			Assert.True (channel.position () < 100);
			channel.stop ();
			Assert.False (channel.playing ());
			// Only channels 0 to 4 exist.
			Assert.Null (speaker.channel (5));
		}
	};
}

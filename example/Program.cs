/*
 * Opens the audio output, loads the WAV sound effect and MOD module named on the command line,
 * plays both, and prints each call's result code with the channel state before and after half a
 * second. The Speaker must be opened before anything plays. The using blocks dispose music, sound
 * and speaker in that reverse order.
 */
using System;
using System.Threading;
using hssNET;

namespace example
{
	// Plays a sound effect and a music module: dotnet run --project example -- SOUND.wav MUSIC.mod
	class Program
	{
		/// <summary>
		/// A play call returns either a channel number or an error code. When speaker.channel finds
		/// no channel for the value, it returns null, and the value is printed as the play result.
		/// </summary>
		static void show (Speaker speaker, string name, int number)
		{
			Channel channel = speaker.channel (number);
			if (channel == null)
				Console.WriteLine (name + ": play gave " + number);
			else
				Console.WriteLine (name + ": channel " + number + ", length " + channel.length () + " ms, position " + channel.position () + " ms, playing " + channel.playing ());
		}

		static void Main (string[] args)
		{
			if (args.Length != 2) {
				Console.WriteLine ("usage: example SOUND.wav MUSIC.mod");
				return;
			}
			using (var speaker = new Speaker ())
			using (var sound = new Sound ())
			using (var music = new Music ()) {
				// Four music channels and eight sound channels.
				Console.WriteLine ("open: " + speaker.open (44100, 16, true, 4, 8));
				Console.WriteLine ("load sound " + args [0] + ": " + sound.load (args [0]));
				Console.WriteLine ("load music " + args [1] + ": " + music.load (args [1]));

				int musicChannel = speaker.playMusic (music);
				int soundChannel = speaker.playSound (sound);
				show (speaker, "music", musicChannel);
				show (speaker, "sound", soundChannel);

				// The half second lets both positions advance before the second report.
				Thread.Sleep (500);
				speaker.pauseSounds ();
				speaker.unpauseSounds ();
				show (speaker, "music", musicChannel);
				show (speaker, "sound", soundChannel);

				speaker.stopSounds ();
				speaker.stopMusics ();
				Console.WriteLine ("close: " + speaker.close ());
			}
		}
	};
}

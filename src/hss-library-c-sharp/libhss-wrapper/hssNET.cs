/*
 * Binds the native library hss.dll to .NET through P/Invoke and wraps its opaque handles in small
 * classes. Wrapper declares the flat native functions, and each takes an IntPtr handle first.
 * Speaker, Sound and Music each create one native object in their constructor and pass it to the
 * matching destroy function in Dispose. Channel only borrows a handle that Speaker.channel
 * returns. A typical path is to create a Sound or Music, load it from a file or a memory buffer,
 * open a Speaker, then hand the object to playSound or playMusic, which read its handle through
 * unmanagedObject. Const supplies the status codes and the play and load flags.
 */
using System;
using System.Runtime.InteropServices;

namespace hssNET
{
	/// <summary>
	/// Every extern here uses the DllImport defaults. The library is loaded by name on the first
	/// call that needs it, strings are marshalled as ANSI, and bool is marshalled as a four-byte
	/// Win32 BOOL. No method checks the handle it receives; each passes it to native code
	/// unchanged.
	/// </summary>
	public class Wrapper
	{
		//"Music" methods
		[DllImport("hss.dll")] public static extern IntPtr hssMusic_create();
		/// <summary>
		/// Releases the object made by hssMusic_create; in this file only Music.Dispose calls it.
		/// </summary>
		[DllImport("hss.dll")] public static extern void hssMusic_destroy(IntPtr music);

		/// <summary>
		/// Getters and setters come in pairs over the same property: volume, frequency, speed and
		/// pan as uint, and loop as bool. The same shape repeats for Sound and Channel below.
		/// </summary>
		[DllImport("hss.dll")] public static extern void hssMusic_setVolume(IntPtr music, uint v);
		[DllImport("hss.dll")] public static extern uint hssMusic_getVolume(IntPtr music);
		[DllImport("hss.dll")] public static extern void hssMusic_setFrequency(IntPtr music, uint f);
		[DllImport("hss.dll")] public static extern uint hssMusic_getFrequency(IntPtr music);
		[DllImport("hss.dll")] public static extern void hssMusic_setSpeed(IntPtr music, uint s);
		[DllImport("hss.dll")] public static extern uint hssMusic_getSpeed(IntPtr music);
		/// <summary>
		/// With default marshalling this bool crosses the boundary as a four-byte value, both as an
		/// argument and as a return.
		/// </summary>
		[DllImport("hss.dll")] public static extern void hssMusic_setLoop(IntPtr music, bool l);
		[DllImport("hss.dll")] public static extern bool hssMusic_getLoop(IntPtr music);
		[DllImport("hss.dll")] public static extern void hssMusic_setPan(IntPtr music, uint p);
		[DllImport("hss.dll")] public static extern uint hssMusic_getPan(IntPtr music);

		/// <summary>
		/// The path string is converted to a null-terminated ANSI copy for the duration of the
		/// call, so characters outside the current ANSI code page may be replaced during
		/// conversion.
		/// </summary>
		[DllImport("hss.dll")] public static extern int hssMusic_loadFile(IntPtr music, string modname, uint flags);
		/// <summary>
		/// membuf is passed as a bare address with size next to it. Nothing here pins or copies the
		/// bytes it points to.
		/// </summary>
		[DllImport("hss.dll")] public static extern int hssMusic_loadMemory(IntPtr music, IntPtr membuf, uint size, uint flags);


		//"Sound" methods

		[DllImport("hss.dll")] public static extern IntPtr hssSound_create();
		[DllImport("hss.dll")] public static extern void hssSound_destroy(IntPtr sound);

		[DllImport("hss.dll")] public static extern void hssSound_setVolume(IntPtr sound, uint v);
		[DllImport("hss.dll")] public static extern uint hssSound_getVolume(IntPtr sound);
		[DllImport("hss.dll")] public static extern void hssSound_setFrequency(IntPtr sound, uint f);
		[DllImport("hss.dll")] public static extern uint hssSound_getFrequency(IntPtr sound);
		[DllImport("hss.dll")] public static extern void hssSound_setSpeed(IntPtr sound, uint s);
		[DllImport("hss.dll")] public static extern uint hssSound_getSpeed(IntPtr sound);
		[DllImport("hss.dll")] public static extern void hssSound_setLoop(IntPtr sound, bool l);
		[DllImport("hss.dll")] public static extern bool hssSound_getLoop(IntPtr sound);
		[DllImport("hss.dll")] public static extern void hssSound_setPan(IntPtr sound, uint p);
		[DllImport("hss.dll")] public static extern uint hssSound_getPan(IntPtr sound);
		/// <summary>
		/// Unlike the other Sound properties, maxplaybacks is a signed int in both directions.
		/// </summary>
		[DllImport("hss.dll")] public static extern void hssSound_setMaxplaybacks(IntPtr sound, int mpb);
		[DllImport("hss.dll")] public static extern int hssSound_getMaxplaybacks(IntPtr sound);

		[DllImport("hss.dll")] public static extern int hssSound_loadFile(IntPtr sound, string sndname, uint flags);
		[DllImport("hss.dll")] public static extern int hssSound_loadMemory(IntPtr sound, IntPtr membuf, uint size, uint flags);


		//"Channel" methods

		[DllImport("hss.dll")] public static extern void hssChannel_setVolume(IntPtr channel, uint v);
		[DllImport("hss.dll")] public static extern uint hssChannel_getVolume(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_setFrequency(IntPtr channel, uint f);
		[DllImport("hss.dll")] public static extern uint hssChannel_getFrequency(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_setSpeed(IntPtr channel, uint s);
		[DllImport("hss.dll")] public static extern uint hssChannel_getSpeed(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_setLoop(IntPtr channel, bool l);
		[DllImport("hss.dll")] public static extern bool hssChannel_getLoop(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_setPan(IntPtr channel, uint p);
		[DllImport("hss.dll")] public static extern uint hssChannel_getPan(IntPtr channel);
		/// <summary>
		/// position and length are plain uints. Channel.position and Channel.length return them
		/// without any unit conversion.
		/// </summary>
		[DllImport("hss.dll")] public static extern void hssChannel_setPosition(IntPtr channel, uint p);
		[DllImport("hss.dll")] public static extern uint hssChannel_getPosition(IntPtr channel);
		[DllImport("hss.dll")] public static extern uint hssChannel_length(IntPtr channel);

		[DllImport("hss.dll")] public static extern void hssChannel_stop(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_pause(IntPtr channel);
		[DllImport("hss.dll")] public static extern void hssChannel_resume(IntPtr channel);

		/// <summary>
		/// playing and paused are separate queries, so a caller can test each state on its own.
		/// </summary>
		[DllImport("hss.dll")] public static extern bool hssChannel_playing(IntPtr channel);
		[DllImport("hss.dll")] public static extern bool hssChannel_paused(IntPtr channel);


		//"Speaker" methods
		[DllImport("hss.dll")] public static extern IntPtr hssSpeaker_create();
		[DllImport("hss.dll")] public static extern void hssSpeaker_destroy(IntPtr speaker);

		[DllImport("hss.dll")] public static extern int hssSpeaker_setBufferLength(IntPtr speaker, int ms);
		[DllImport("hss.dll")] public static extern int hssSpeaker_getBufferLength(IntPtr speaker);


		/// <summary>
		/// Receives the five arguments of Speaker.open unchanged and returns its int result
		/// unchanged.
		/// </summary>
		[DllImport("hss.dll")] public static extern int hssSpeaker_open(IntPtr speaker, uint freqmix, uint bps, bool stereo, uint maxmodchannels, uint maxsfxchannels);
		[DllImport("hss.dll")] public static extern int hssSpeaker_close(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_suspend(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_resume(IntPtr speaker);

		/// <summary>
		/// Speaker.channel treats an IntPtr.Zero result as "no channel" and returns null for it.
		/// </summary>
		[DllImport("hss.dll")] public static extern IntPtr hssSpeaker_channel(IntPtr speaker, int chl);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_maxChannelMusics(IntPtr speaker);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_maxChannelSounds(IntPtr speaker);

		[DllImport("hss.dll")] public static extern uint hssSpeaker_playingChannelMusics(IntPtr speaker);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_playingChannelSounds(IntPtr speaker);
		/// <summary>
		/// The second argument is the handle read from Music.unmanagedObject, or from
		/// Sound.unmanagedObject in the next declaration.
		/// </summary>
		[DllImport("hss.dll")] public static extern uint hssSpeaker_playingMusicInstances(IntPtr speaker, IntPtr mod);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_playingSoundInstances(IntPtr speaker, IntPtr sndfx);

		/// <summary>
		/// channelAndFlags packs Const flag bits into one uint. HSS_PLAY_FREE is 0x10000000 and
		/// HSS_PLAY_PAUSED is 0x20000000, so OR-ing both gives 0x30000000 and leaves the lower 28
		/// bits unused by these two flags.
		/// </summary>
		[DllImport("hss.dll")] public static extern int hssSpeaker_playSound(IntPtr speaker, IntPtr sndfx, uint channelAndFlags);
		[DllImport("hss.dll")] public static extern void hssSpeaker_stopSounds(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_pauseSounds(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_unpauseSounds(IntPtr speaker);

		[DllImport("hss.dll")] public static extern int hssSpeaker_playMusic(IntPtr speaker, IntPtr mod, uint channelAndFlags);
		[DllImport("hss.dll")] public static extern void hssSpeaker_stopMusics(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_pauseMusics(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_unpauseMusics(IntPtr speaker);

		[DllImport("hss.dll")] public static extern void hssSpeaker_setVolumeSounds(IntPtr speaker, uint v);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_getVolumeSounds(IntPtr speaker);
		[DllImport("hss.dll")] public static extern void hssSpeaker_setVolumeMusics(IntPtr speaker, uint v);
		[DllImport("hss.dll")] public static extern uint hssSpeaker_getVolumeMusics(IntPtr speaker);

	};




	/// <summary>
	/// Holds one native speaker handle for its whole lifetime, and every method forwards to the
	/// matching hssSpeaker_ function with that handle first. No finalizer is declared, so the
	/// native speaker is destroyed only when Dispose runs, for example at the end of a using block.
	/// </summary>
	public class Speaker : IDisposable
	{
		private IntPtr uobj;


		/// <summary>
		/// Only creates the native object; open is a separate step that takes the output settings.
		/// </summary>
		public Speaker ()
		{
			uobj = Wrapper.hssSpeaker_create ();
		}

		/// <summary>
		/// Calls hssSpeaker_destroy directly without calling close first, so a caller that needs
		/// close's int result must call close before Dispose.
		/// </summary>
		public void Dispose ()
		{
			Wrapper.hssSpeaker_destroy (uobj);
		}



		/// <summary>
		/// The overload that takes ms sets the value and returns the native int result; the
		/// overload without arguments reads the value back.
		/// </summary>
		public int bufferLength(int ms)
		{
			return Wrapper.hssSpeaker_setBufferLength (uobj, ms);
		}

		public int bufferLength()
		{
			return Wrapper.hssSpeaker_getBufferLength (uobj);
		}

		public int open (uint freqmix, uint bps, bool stereo, uint maxmodchannels, uint maxsfxchannels)
		{
			return Wrapper.hssSpeaker_open (uobj, freqmix, bps, stereo, maxmodchannels, maxsfxchannels);
		}

		public int close ()
		{
			return Wrapper.hssSpeaker_close (uobj);
		}

		public void suspend ()
		{
			Wrapper.hssSpeaker_suspend (uobj);
		}

		public void resume ()
		{
			Wrapper.hssSpeaker_resume (uobj);
		}

		/// <summary>
		/// Builds a new Channel on every call, so two calls for the same chl give distinct Channel
		/// objects that share one native pointer. A zero pointer becomes null, so callers must
		/// null-check the result.
		/// </summary>
		public Channel channel (int chl)
		{
			IntPtr channelPtr = Wrapper.hssSpeaker_channel (uobj, chl);
			if (channelPtr == IntPtr.Zero)
				return null;
			else
				return new Channel (channelPtr);
		}

		public uint maxChannelMusics ()
		{
			return Wrapper.hssSpeaker_maxChannelMusics (uobj);
		}

		public uint maxChannelSounds ()
		{
			return Wrapper.hssSpeaker_maxChannelSounds (uobj);
		}

		public uint playingChannelMusics ()
		{
			return Wrapper.hssSpeaker_playingChannelMusics (uobj);
		}

		public uint playingChannelSounds ()
		{
			return Wrapper.hssSpeaker_playingChannelSounds (uobj);
		}

		/// <summary>
		/// mod.unmanagedObject() runs before the native call, so a null mod throws
		/// NullReferenceException in managed code. The same holds for every method below that takes
		/// a Sound or Music.
		/// </summary>
		public uint playingMusicInstances (Music mod)
		{
			return Wrapper.hssSpeaker_playingMusicInstances (uobj, mod.unmanagedObject ());
		}

		public uint playingSoundInstances (Sound sndfx)
		{
			return Wrapper.hssSpeaker_playingSoundInstances (uobj, sndfx.unmanagedObject ());
		}

		/// <summary>
		/// Without explicit flags, HSS_PLAY_FREE (0x10000000) is sent as channelAndFlags.
		/// </summary>
		public int playSound (Sound sndfx)
		{
			return Wrapper.hssSpeaker_playSound (uobj, sndfx.unmanagedObject (), Const.HSS_PLAY_FREE);
		}

		/// <summary>
		/// The caller's value is sent as is, so any flag combination must be ORed in beforehand.
		/// </summary>
		public int playSound (Sound sndfx, uint channelAndFlags)
		{
			return Wrapper.hssSpeaker_playSound (uobj, sndfx.unmanagedObject (), channelAndFlags);
		}

		public void stopSounds ()
		{
			Wrapper.hssSpeaker_stopSounds (uobj);
		}

		public void pauseSounds ()
		{
			Wrapper.hssSpeaker_pauseSounds (uobj);
		}

		public void unpauseSounds ()
		{
			Wrapper.hssSpeaker_unpauseSounds (uobj);
		}

		/// <summary>
		/// Mirrors playSound: the flagless overload sends HSS_PLAY_FREE.
		/// </summary>
		public int playMusic (Music mod)
		{
			return Wrapper.hssSpeaker_playMusic (uobj, mod.unmanagedObject (), Const.HSS_PLAY_FREE);
		}

		public int playMusic (Music mod, uint channelAndFlags)
		{
			return Wrapper.hssSpeaker_playMusic (uobj, mod.unmanagedObject (), channelAndFlags);
		}

		public void stopMusics ()
		{
			Wrapper.hssSpeaker_stopMusics (uobj);
		}

		public void pauseMusics ()
		{
			Wrapper.hssSpeaker_pauseMusics (uobj);
		}

		public void unpauseMusics ()
		{
			Wrapper.hssSpeaker_unpauseMusics (uobj);
		}

		/// <summary>
		/// volumeSounds and volumeMusics are overload pairs: the form that takes a uint sets the
		/// value, and the form without arguments returns it.
		/// </summary>
		public void volumeSounds (uint v)
		{
			Wrapper.hssSpeaker_setVolumeSounds (uobj, v);
		}

		public uint volumeSounds ()
		{
			return Wrapper.hssSpeaker_getVolumeSounds (uobj);
		}

		public void volumeMusics (uint v)
		{
			Wrapper.hssSpeaker_setVolumeMusics (uobj, v);
		}

		public uint volumeMusics ()
		{
			return Wrapper.hssSpeaker_getVolumeMusics (uobj);
		}
	};


	/// <summary>
	/// Owns one native sound handle, created in the constructor and released only by Dispose.
	/// Speaker reads the handle through unmanagedObject when playing the sound or counting its
	/// instances.
	/// </summary>
	public class Sound : IDisposable
	{
		private IntPtr uobj;

		/// <summary>
		/// Returns the raw handle, which this Sound still owns. Dispose destroys it, so a copy
		/// taken from here must not be used after Dispose.
		/// </summary>
		public IntPtr unmanagedObject ()
		{
			return uobj;
		}


		public Sound()
		{
			uobj = Wrapper.hssSound_create ();
		}

		public void Dispose()
		{
			Wrapper.hssSound_destroy (uobj);
		}

		public void volume (uint v)
		{
			Wrapper.hssSound_setVolume (uobj, v);
		}

		public uint volume ()
		{
			return Wrapper.hssSound_getVolume (uobj);
		}

		public void frequency (uint f)
		{
			Wrapper.hssSound_setFrequency (uobj, f);
		}

		public uint frequency ()
		{
			return Wrapper.hssSound_getFrequency (uobj);
		}

		public void speed (uint s)
		{
			Wrapper.hssSound_setSpeed (uobj, s);
		}

		public uint speed ()
		{
			return Wrapper.hssSound_getSpeed (uobj);
		}

		public void loop (bool l)
		{
			Wrapper.hssSound_setLoop (uobj, l);
		}

		public bool loop ()
		{
			return Wrapper.hssSound_getLoop (uobj);
		}

		public void pan (uint p)
		{
			Wrapper.hssSound_setPan (uobj, p);
		}

		public uint pan ()
		{
			return Wrapper.hssSound_getPan (uobj);
		}

		public void maxplaybacks (int mpb)
		{
			Wrapper.hssSound_setMaxplaybacks (uobj, mpb);
		}

		public int maxplaybacks ()
		{
			return Wrapper.hssSound_getMaxplaybacks (uobj);
		}

		/// <summary>
		/// The four load overloads form two pairs, path or memory buffer, each with or without
		/// flags. The flagless forms pass HSS_LOAD_DEFAULT, which is 0 and sets no flag bits.
		/// </summary>
		public int load (string sndname)
		{
			return Wrapper.hssSound_loadFile (uobj, sndname, Const.HSS_LOAD_DEFAULT);
		}

		public int load (string sndname, uint flags)
		{
			return Wrapper.hssSound_loadFile (uobj, sndname, flags);
		}

		/// <summary>
		/// membuf must point to memory the GC won't move during the call, such as memory from
		/// Marshal.AllocHGlobal or a pinned GCHandle.
		/// </summary>
		public int load (IntPtr membuf, uint size)
		{
			return Wrapper.hssSound_loadMemory (uobj, membuf, size, Const.HSS_LOAD_DEFAULT);
		}

		public int load (IntPtr membuf, uint size, uint flags)
		{
			return Wrapper.hssSound_loadMemory (uobj, membuf, size, flags);
		}
	};



	/// <summary>
	/// Mirrors Sound method for method, except that it has no maxplaybacks. Its handle reaches
	/// Speaker.playMusic and playingMusicInstances through unmanagedObject.
	/// </summary>
	public class Music : IDisposable
	{
		private IntPtr uobj;

		public IntPtr unmanagedObject ()
		{
			return uobj;
		}



		public Music()
		{
			uobj = Wrapper.hssMusic_create ();
		}

		/// <summary>
		/// Like Sound.Dispose, this is the only place the native music object is destroyed.
		/// </summary>
		public void Dispose()
		{
			Wrapper.hssMusic_destroy (uobj);
		}

		public void volume (uint v)
		{
			Wrapper.hssMusic_setVolume (uobj, v);
		}

		public uint volume ()
		{
			return Wrapper.hssMusic_getVolume (uobj);
		}

		public void frequency (uint f)
		{
			Wrapper.hssMusic_setFrequency (uobj, f);
		}

		public uint frequency ()
		{
			return Wrapper.hssMusic_getFrequency (uobj);
		}

		public void speed (uint s)
		{
			Wrapper.hssMusic_setSpeed (uobj, s);
		}

		public uint speed ()
		{
			return Wrapper.hssMusic_getSpeed (uobj);
		}

		public void loop (bool l)
		{
			Wrapper.hssMusic_setLoop (uobj, l);
		}

		public bool loop ()
		{
			return Wrapper.hssMusic_getLoop (uobj);
		}

		public void pan (uint p)
		{
			Wrapper.hssMusic_setPan (uobj, p);
		}

		public uint pan ()
		{
			return Wrapper.hssMusic_getPan (uobj);
		}

		/// <summary>
		/// Flagless overloads pass HSS_LOAD_DEFAULT, just as Sound.load does.
		/// </summary>
		public int load (string modname)
		{
			return Wrapper.hssMusic_loadFile (uobj, modname, Const.HSS_LOAD_DEFAULT);
		}

		public int load (string modname, uint flags)
		{
			return Wrapper.hssMusic_loadFile (uobj, modname, flags);
		}

		public int load (IntPtr membuf, uint size)
		{
			return Wrapper.hssMusic_loadMemory (uobj, membuf, size, Const.HSS_LOAD_DEFAULT);
		}

		public int load (IntPtr membuf, uint size, uint flags)
		{
			return Wrapper.hssMusic_loadMemory (uobj, membuf, size, flags);
		}
	};

	/// <summary>
	/// Holds the values passed to and from hss.dll. Status codes are ints, with HSS_OK at 0 and
	/// every error below 0. Play and load options are uint bit flags.
	/// </summary>
	public class Const
	{
		/// <summary>
		/// Each error value is distinct, from -1 down to -10000, so an int result can be matched to
		/// one of them by plain equality.
		/// </summary>
		public const int HSS_OK = 0;
		public const int HSS_ERR_OUTPUT_FORMAT = -1;
		public const int HSS_ERR_ALLOCATED = -2;
		public const int HSS_ERR_THREAD = -3;
		public const int HSS_ERR_DRIVER = -4;
		public const int HSS_ERR_MEMORY = -10;
		public const int HSS_ERR_FILE_FORMAT = -100;
		public const int HSS_ERR_FILE_NOTFOUND = -200;
		public const int HSS_ERR_FILE_BAD = -300;
		public const int HSS_ERR_PLAY = -1000;

		public const int HSS_ERR_BUFFERLENGTH = -10000;

		/// <summary>
		/// The two play flags occupy bits 28 and 29, which is why they can be ORed together without
		/// overlap.
		/// </summary>
		public const uint HSS_PLAY_FREE = 0x10000000;
		public const uint HSS_PLAY_PAUSED = 0x20000000;
		/// <summary>
		/// The load flags are bit values too. HSS_LOAD_DEFAULT is 0, and HSS_LOAD_COPYTOMEM |
		/// HSS_LOAD_DECODE gives 0x00000003.
		/// </summary>
		public const uint HSS_LOAD_DEFAULT = 0x00000000;
		public const uint HSS_LOAD_COPYTOMEM = 0x00000001;
		public const uint HSS_LOAD_DECODE = 0x00000002;
	};

	/// <summary>
	/// Borrows a channel handle instead of owning one. The class has no Dispose, and Wrapper
	/// declares no destroy function for channels.
	/// </summary>
	public class Channel
	{
		private IntPtr uobj;

		/// <summary>
		/// Stores the pointer as given. Speaker.channel only reaches this constructor with a
		/// nonzero pointer.
		/// </summary>
		public Channel (IntPtr iuobj)
		{
			uobj = iuobj;
		}

		public void volume (uint v)
		{
			Wrapper.hssChannel_setVolume (uobj, v);
		}

		public uint volume ()
		{
			return Wrapper.hssChannel_getVolume (uobj);
		}

		public void frequency (uint f)
		{
			Wrapper.hssChannel_setFrequency (uobj, f);
		}

		public uint frequency ()
		{
			return Wrapper.hssChannel_getFrequency (uobj);
		}

		public void speed (uint s)
		{
			Wrapper.hssChannel_setSpeed (uobj, s);
		}

		public uint speed ()
		{
			return Wrapper.hssChannel_getSpeed (uobj);
		}

		public void loop (bool l)
		{
			Wrapper.hssChannel_setLoop (uobj, l);
		}

		public bool loop ()
		{
			return Wrapper.hssChannel_getLoop (uobj);
		}

		public void pan (uint p)
		{
			Wrapper.hssChannel_setPan (uobj, p);
		}

		public uint pan ()
		{
			return Wrapper.hssChannel_getPan (uobj);
		}

		public void position (uint p)
		{
			Wrapper.hssChannel_setPosition (uobj, p);
		}

		public uint position ()
		{
			return Wrapper.hssChannel_getPosition (uobj);
		}

		/// <summary>
		/// length has only a getter; of these two values, only position can be set.
		/// </summary>
		public uint length ()
		{
			return Wrapper.hssChannel_length (uobj);
		}

		/// <summary>
		/// stop, pause and resume return nothing, so a caller checks their effect through playing
		/// and paused.
		/// </summary>
		public void stop ()
		{
			Wrapper.hssChannel_stop (uobj);
		}

		public void pause ()
		{
			Wrapper.hssChannel_pause (uobj);
		}

		public void resume ()
		{
			Wrapper.hssChannel_resume (uobj);
		}

		public bool playing ()
		{
			return Wrapper.hssChannel_playing (uobj);
		}

		public bool paused ()
		{
			return Wrapper.hssChannel_paused (uobj);
		}
	};
}

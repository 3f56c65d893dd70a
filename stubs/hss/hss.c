/*
 * Stand-in for hss.dll, the C library of the HSS sound engine, written from what hssNET's Wrapper declares.
 * It keeps state and computes what callers read from their own input (WAV and MOD headers, settings,
 * the monotonic clock); it opens no audio device and makes no sound. hss.targets builds it.
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { HSS_OK = 0, HSS_ERR_OUTPUT_FORMAT = -1, HSS_ERR_ALLOCATED = -2, HSS_ERR_FILE_FORMAT = -100,
	HSS_ERR_FILE_NOTFOUND = -200, HSS_ERR_FILE_BAD = -300, HSS_ERR_PLAY = -1000, HSS_ERR_BUFFERLENGTH = -10000 };
#define HSS_PLAY_FREE 0x10000000u
#define HSS_PLAY_PAUSED 0x20000000u

typedef struct { unsigned volume, frequency, speed, pan, length; int loop; } Settings;

/* A Sound or a Music: its settings and the length in ms of what it loaded. */
typedef struct { Settings set; int maxplaybacks, loaded; } Object;

typedef struct Speaker Speaker;

/* position is in ms, as it stood at the clock time since. */
typedef struct { Settings set; Speaker *speaker; Object *object; int playing, paused; double position, since; } Channel;

/* Music channels are numbered 0 .. musics - 1, sound channels after them. */
struct Speaker { int open, suspended, bufferLength; unsigned musics, sounds, volumeSounds, volumeMusics; Channel *channels; };

typedef int (*Parser) (Object *, const unsigned char *, unsigned);

static double now (void)
{
	struct timespec t;
	clock_gettime (CLOCK_MONOTONIC, &t);
	return t.tv_sec * 1000.0 + t.tv_nsec / 1e6;
}

/* Moves the position on by the time the channel played since it was last looked at; at its length it ends or wraps. */
static void advance (Channel *c)
{
	double t = now ();
	if (c->playing && !c->paused && !c->speaker->suspended)
		c->position += t - c->since;
	c->since = t;
	if (c->playing && c->position >= c->set.length) {
		if (c->set.loop && c->set.length)
			c->position = fmod (c->position, c->set.length);
		else {
			c->playing = c->paused = 0;
			c->position = c->set.length;
		}
	}
}

static unsigned le32 (const unsigned char *b)
{
	return b [0] | b [1] << 8 | b [2] << 16 | (unsigned) b [3] << 24;
}

/* RIFF/WAVE: the fmt chunk gives the sample rate and byte rate, the data chunk's size the length. */
static int parseWave (Object *o, const unsigned char *b, unsigned n)
{
	unsigned long long p = 12;
	unsigned rate = 0, byteRate = 0;
	if (n < 12 || memcmp (b, "RIFF", 4) || memcmp (b + 8, "WAVE", 4))
		return HSS_ERR_FILE_FORMAT;
	while (p + 8 <= n) {
		unsigned size = le32 (b + p + 4);
		if (size > n - p - 8)
			return HSS_ERR_FILE_BAD;
		if (!memcmp (b + p, "fmt ", 4) && size >= 16) {
			rate = le32 (b + p + 12);
			byteRate = le32 (b + p + 16);
		} else if (!memcmp (b + p, "data", 4) && byteRate) {
			o->set.frequency = rate;
			o->set.length = (unsigned) (size * 1000ull / byteRate);
			return HSS_OK;
		}
		p += 8 + size + (size & 1);
	}
	return HSS_ERR_FILE_BAD;
}

/* ProTracker MOD: tag M.K. at 1080, song length at 950, 128 orders at 952, 1,024 bytes a pattern from 1084. */
static int parseModule (Object *o, const unsigned char *b, unsigned n)
{
	unsigned patterns = 0, i;
	if (n < 1084 || memcmp (b + 1080, "M.K.", 4))
		return HSS_ERR_FILE_FORMAT;
	for (i = 0; i < 128; i++)
		if (b [952 + i] >= patterns)
			patterns = b [952 + i] + 1;
	if (n < 1084 + 1024 * patterns)
		return HSS_ERR_FILE_BAD;
	o->set.length = b [950] * 64 * 6 * 20;
	return HSS_OK;
}

static int loadMemory (Object *o, const void *b, unsigned n, Parser parse)
{
	int r = parse (o, b, n);
	if (r == HSS_OK)
		o->loaded = 1;
	return r;
}

static int loadFile (Object *o, const char *name, Parser parse)
{
	FILE *f = fopen (name, "rb");
	unsigned char *b;
	long n;
	int r;
	if (!f)
		return HSS_ERR_FILE_NOTFOUND;
	fseek (f, 0, SEEK_END);
	n = ftell (f);
	rewind (f);
	b = malloc (n > 0 ? n : 1);
	n = fread (b, 1, n > 0 ? n : 0, f);
	fclose (f);
	r = loadMemory (o, b, n, parse);
	free (b);
	return r;
}

static Object *object (void)
{
	Object *o = calloc (1, sizeof (Object));
	o->set = (Settings) { .volume = 255, .speed = 100, .pan = 128 };
	return o;
}

#define PROPERTY(prefix, Type, type, Name, field, before) \
	void prefix##_set##Name (Type *o, type v) { before; o->set.field = v; } \
	type prefix##_get##Name (Type *o) { before; return o->set.field; }

#define PROPERTIES(prefix, Type, before) \
	PROPERTY (prefix, Type, unsigned, Volume, volume, before) \
	PROPERTY (prefix, Type, unsigned, Frequency, frequency, before) \
	PROPERTY (prefix, Type, unsigned, Speed, speed, before) \
	PROPERTY (prefix, Type, int, Loop, loop, before) \
	PROPERTY (prefix, Type, unsigned, Pan, pan, before)

#define OBJECT(prefix, parse) \
	Object *prefix##_create (void) { return object (); } \
	void prefix##_destroy (Object *o) { free (o); } \
	int prefix##_loadFile (Object *o, const char *name, unsigned flags) { return loadFile (o, name, parse); } \
	int prefix##_loadMemory (Object *o, const void *b, unsigned n, unsigned flags) { return loadMemory (o, b, n, parse); } \
	PROPERTIES (prefix, Object, )

OBJECT (hssSound, parseWave)
OBJECT (hssMusic, parseModule)

void hssSound_setMaxplaybacks (Object *o, int mpb) { o->maxplaybacks = mpb; }
int hssSound_getMaxplaybacks (Object *o) { return o->maxplaybacks; }


PROPERTIES (hssChannel, Channel, advance (o))

void hssChannel_setPosition (Channel *c, unsigned p) { advance (c); c->position = p; }
unsigned hssChannel_getPosition (Channel *c) { advance (c); return (unsigned) c->position; }
unsigned hssChannel_length (Channel *c) { return c->set.length; }

void hssChannel_stop (Channel *c) { c->playing = c->paused = 0; }
void hssChannel_pause (Channel *c) { advance (c); c->paused = c->playing; }
void hssChannel_resume (Channel *c) { advance (c); c->paused = 0; }

int hssChannel_playing (Channel *c) { advance (c); return c->playing; }
int hssChannel_paused (Channel *c) { advance (c); return c->paused; }


Speaker *hssSpeaker_create (void)
{
	Speaker *s = calloc (1, sizeof (Speaker));
	s->bufferLength = 100;
	s->volumeSounds = s->volumeMusics = 255;
	return s;
}

int hssSpeaker_close (Speaker *s)
{
	free (s->channels);
	s->channels = NULL;
	s->open = s->musics = s->sounds = 0;
	return HSS_OK;
}

void hssSpeaker_destroy (Speaker *s)
{
	hssSpeaker_close (s);
	free (s);
}

int hssSpeaker_setBufferLength (Speaker *s, int ms)
{
	if (ms <= 0)
		return HSS_ERR_BUFFERLENGTH;
	s->bufferLength = ms;
	return HSS_OK;
}

int hssSpeaker_getBufferLength (Speaker *s) { return s->bufferLength; }

int hssSpeaker_open (Speaker *s, unsigned freqmix, unsigned bps, int stereo, unsigned maxmodchannels, unsigned maxsfxchannels)
{
	unsigned i;
	if ((bps != 8 && bps != 16) || !freqmix)
		return HSS_ERR_OUTPUT_FORMAT;
	if (s->open)
		return HSS_ERR_ALLOCATED;
	s->channels = calloc (maxmodchannels + maxsfxchannels + 1, sizeof (Channel));
	for (i = 0; i < maxmodchannels + maxsfxchannels; i++)
		s->channels [i].speaker = s;
	s->musics = maxmodchannels;
	s->sounds = maxsfxchannels;
	s->open = 1;
	return HSS_OK;
}

static void each (Speaker *s, unsigned first, unsigned n, void (*f) (Channel *))
{
	unsigned i;
	for (i = first; i < first + n; i++)
		f (&s->channels [i]);
}

/* Channels are brought up to now before the speaker stops or starts their clocks. */
void hssSpeaker_suspend (Speaker *s) { each (s, 0, s->musics + s->sounds, advance); s->suspended = 1; }
void hssSpeaker_resume (Speaker *s) { each (s, 0, s->musics + s->sounds, advance); s->suspended = 0; }

Channel *hssSpeaker_channel (Speaker *s, int chl)
{
	return chl >= 0 && (unsigned) chl < s->musics + s->sounds ? &s->channels [chl] : NULL;
}

/* Channels first .. first + n - 1 that play, and play o where o is given. */
static unsigned count (Speaker *s, unsigned first, unsigned n, Object *o)
{
	unsigned i, k = 0;
	for (i = first; i < first + n; i++)
		k += hssChannel_playing (&s->channels [i]) && (!o || s->channels [i].object == o);
	return k;
}

static int play (Speaker *s, Object *o, unsigned channelAndFlags, unsigned first, unsigned n)
{
	unsigned i = channelAndFlags & 0x0FFFFFFF;
	Channel *c;
	if (!s->open || !o->loaded || (o->maxplaybacks > 0 && count (s, first, n, o) >= (unsigned) o->maxplaybacks))
		return HSS_ERR_PLAY;
	if (channelAndFlags & HSS_PLAY_FREE)
		for (i = first; i < first + n && hssChannel_playing (&s->channels [i]); i++);
	if (i < first || i >= first + n)
		return HSS_ERR_PLAY;
	c = &s->channels [i];
	c->set = o->set;
	c->object = o;
	c->playing = 1;
	c->paused = (channelAndFlags & HSS_PLAY_PAUSED) != 0;
	c->position = 0;
	c->since = now ();
	return i;
}

#define KIND(Kind, first, n) \
	unsigned hssSpeaker_maxChannel##Kind##s (Speaker *s) { return n; } \
	unsigned hssSpeaker_playingChannel##Kind##s (Speaker *s) { return count (s, first, n, NULL); } \
	unsigned hssSpeaker_playing##Kind##Instances (Speaker *s, Object *o) { return count (s, first, n, o); } \
	int hssSpeaker_play##Kind (Speaker *s, Object *o, unsigned channelAndFlags) { return play (s, o, channelAndFlags, first, n); } \
	void hssSpeaker_stop##Kind##s (Speaker *s) { each (s, first, n, hssChannel_stop); } \
	void hssSpeaker_pause##Kind##s (Speaker *s) { each (s, first, n, hssChannel_pause); } \
	void hssSpeaker_unpause##Kind##s (Speaker *s) { each (s, first, n, hssChannel_resume); } \
	void hssSpeaker_setVolume##Kind##s (Speaker *s, unsigned v) { s->volume##Kind##s = v; } \
	unsigned hssSpeaker_getVolume##Kind##s (Speaker *s) { return s->volume##Kind##s; }

KIND (Music, 0, s->musics)
KIND (Sound, s->musics, s->sounds)

// Stand-in for Android.Media: sound is a device here; players keep their state (loaded, playing,
// looping) and write one line to the log, and no file is played.
using Android.Content;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    public class SoundPool : Java.Lang.Object
    {
        readonly Dictionary<int, int> loaded = new();

        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
        }

        /// <summary>The sound ids played, in order.</summary>
        public List<int> Played { get; } = new();

        public int Load(Context context, int resId, int priority)
        {
            int soundId = loaded.Count + 1;
            loaded[soundId] = resId;
            return soundId;
        }

        public int Play(int soundId, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (!loaded.ContainsKey(soundId))
            {
                return 0;
            }
            Played.Add(soundId);
            System.Console.WriteLine("SoundPool: play " + soundId + " volume " + leftVolume);
            return Played.Count;
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public int ResourceId { get; private set; }

        public bool IsPlaying { get; private set; }

        public bool Looping { get; set; }

        public bool Released { get; private set; }

        /// <summary>
        /// A player is always returned here, while Android's MediaPlayer.create gives null when the
        /// resource cannot be played.
        /// </summary>
        public static MediaPlayer Create(Context context, int resId) => new() { ResourceId = resId };

        public void Start()
        {
            // Starting a released player only logs here, where Android throws
            // IllegalStateException.
            IsPlaying = !Released && ResourceId != 0;
            System.Console.WriteLine("MediaPlayer: start " + ResourceId + (IsPlaying ? "" : " (nothing to play)"));
        }

        public void Pause()
        {
            IsPlaying = false;
            System.Console.WriteLine("MediaPlayer: pause " + ResourceId);
        }

        public void Stop()
        {
            IsPlaying = false;
            System.Console.WriteLine("MediaPlayer: stop " + ResourceId);
        }

        public void Release()
        {
            IsPlaying = false;
            Released = true;
        }
    }
}

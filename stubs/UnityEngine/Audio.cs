// Stand-in for Unity's AudioSource, AudioClip, TextAsset and Resources: not Unity's code. Nothing
// is heard: a source plays for its clip's length (until stopped when looping). Resources reads
// the Resources folder beside the program: .txt as TextAsset, .wav as AudioClip.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;

		bool _playing;
		double _end;

		public bool isPlaying
		{
			get { return _playing && (loop || Time.timeAsDouble < _end); }
		}

		public void Play()
		{
			PlayDelayed(0);
		}

		public void PlayDelayed(float delay)
		{
			_playing = clip != null;
			_end = Time.timeAsDouble + delay + (clip == null ? 0 : clip.length);
		}

		public void Stop()
		{
			_playing = false;
		}
	}

	public static class Resources
	{
		static string Folder(string path)
		{
			return Path.Combine(AppContext.BaseDirectory, "Resources", path);
		}

		/// <summary>
		/// The asset at the path, named without its extension; null when there is none.
		/// </summary>
		public static Object Load(string path)
		{
			string folder = Path.GetDirectoryName(Folder(path));
			if (!Directory.Exists(folder))
				return null;

			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : Read(file);
		}

		public static Object[] LoadAll(string path)
		{
			string folder = Folder(path);
			if (!Directory.Exists(folder))
				return new Object[0];

			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Read).Where(o => o != null).ToArray();
		}

		static Object Read(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt":
					return new TextAsset { name = name, text = File.ReadAllText(file) };
				case ".wav":
					return new AudioClip { name = name, length = WaveLength(file) };
				default:
					return null;
			}
		}

		/// <summary>
		/// Seconds of sound in a PCM wave file: the data chunk's size over the bytes a second
		/// that the fmt chunk gives.
		/// </summary>
		static float WaveLength(string file)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				reader.ReadBytes(12);
				int bytesPerSecond = 0;
				while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
				{
					string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
					int size = reader.ReadInt32();
					if (chunk == "data")
						return bytesPerSecond == 0 ? 0 : (float)size / bytesPerSecond;

					byte[] body = reader.ReadBytes(size + size % 2);
					if (chunk == "fmt ")
						bytesPerSecond = BitConverter.ToInt32(body, 8);
				}
				return 0;
			}
		}
	}
}

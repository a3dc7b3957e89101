// Stand-in for the Unity engine: animator, audio, camera, textures, sprites, WWW and the Android bridge.
// Nothing is drawn or heard: each records its state, and textures read and write real PNG files.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        internal string state = "";
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public class AudioClip : Object
    {
        internal byte[] data = new byte[0];
        public float length { get; internal set; }
    }

    /// <summary>Records what plays: a clip with a length stops playing once that time has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        bool playing;
        double startedAt;

        public bool isPlaying => playing && (loop || clip == null || clip.length == 0 || Engine.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
        }

        public void Pause() => playing = false;
    }

    public class Camera : Behaviour
    {
        public float aspect = 9f / 16f;
        public RenderTexture targetTexture;

        public static Camera main =>
            Engine.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A plain linear map: 100 screen pixels to a world unit, the screen's centre at the origin.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, 0f);

        public void Render() { }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes a PNG's size from its header; false for anything that isn't a PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        public void Apply() { }

        /// <summary>No renderer stands behind the screen, so the pixels read stay blank. As in Unity, the
        /// screen can be read only at the end of a drawn frame, unless a render texture is active.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (RenderTexture.active == null && !Engine.drawing)
                Debug.Log("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
        }

        /// <summary>A valid PNG of the texture's size: 8-bit RGB, blank.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new byte[(width * 3 + 1) * height];
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Fastest)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] buffer, int at, int value)
        {
            for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = type.Select(c => (byte)c).Concat(data).ToArray();
            var number = new byte[4];
            BigEndian(number, 0, data.Length);
            png.Write(number);
            png.Write(body);
            uint crc = 0xffffffff;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(number, 0, (int)~crc);
            png.Write(number);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    /// <summary>A real HTTP GET; the machine's proxy setting (http_proxy) applies.</summary>
    public class WWW
    {
        readonly Task<byte[]> request;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
            request = new HttpClient(handler).GetByteArrayAsync(url);
        }

        internal void Wait()
        {
            try { request.Wait(TimeSpan.FromSeconds(60)); }
            catch (AggregateException) { }
        }

        public byte[] bytes => request.IsCompletedSuccessfully ? request.Result : new byte[0];

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) => new AudioClip { data = bytes };
    }

    public class AndroidJavaObject
    {
        /// <summary>Calls a static Java method of the activity: printed as the device side would receive it.</summary>
        public void CallStatic(string methodName, params object[] args) => Android.Call(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => (T)Android.Call(methodName, args);

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            fieldName == "currentActivity" ? (T)Android.activity : throw new Exception("java.lang.NoSuchFieldError: " + fieldName);

        public override string ToString() => "activity";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer") throw new Exception("java.lang.ClassNotFoundException: " + className);
        }
    }

    /// <summary>The Android device side: prints each call; the photo pickers wait for the player's pick command.</summary>
    internal static class Android
    {
        internal static readonly AndroidJavaObject activity = new AndroidJavaObject();
        internal static bool pickerOpen;

        internal static object Call(string method, object[] args)
        {
            Engine.Print($"android: {method}({string.Join(", ", args)})");
            switch (method)
            {
                case "OpenCameraAct":
                case "OpenGellaryAct":
                    pickerOpen = true;
                    return null;
                case "MakeDirectoryFolder":
                    string folder = Path.Combine(Application.persistentDataPath, "Gallery") + Path.DirectorySeparatorChar;
                    Directory.CreateDirectory(folder);
                    return folder;
                default:
                    return null;
            }
        }
    }
}

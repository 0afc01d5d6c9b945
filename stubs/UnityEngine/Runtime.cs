// Stand-in for the Unity engine: time, logging, JSON, preferences, the network and web requests.
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds of game time since the world was cleared; the host's frames advance it.
        /// </summary>
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float _seconds)
        {
            this._seconds = _seconds;
        }//WaitForSeconds()
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }//Log()
    }

    /// <summary>
    /// Serialises public fields, as the engine does, through System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object _obj) => JsonSerializer.Serialize(_obj, _obj.GetType(), _options);

        public static T FromJson<T>(string _json) => JsonSerializer.Deserialize<T>(_json, _options);
    }

    /// <summary>
    /// Kept in memory; empty when the world is cleared.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        public static int GetInt(string _key, int _defaultValue = 0) => _values.GetValueOrDefault(_key, _defaultValue);

        public static void SetInt(string _key, int _value)
        {
            _values[_key] = _value;
        }//SetInt()
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        internal static NetworkReachability? _reachability;

        /// <summary>
        /// Reachable when a network interface other than loopback is up, unless a test set it.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get => _reachability ?? (NetworkInterface.GetAllNetworkInterfaces().Any(i =>
                i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => _reachability = value;
        }
    }

    /// <summary>
    /// A GET sent at once through HttpClient; a coroutine that yields it waits until it is done.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task _task;

        public string error { get; private set; }

        public string text { get; private set; }

        public bool isDone => _task.IsCompleted;

        public WWW(string _url)
        {
            _task = Fetch(_url);
        }//WWW()

        private async Task Fetch(string _url)
        {
            try
            {
                HttpResponseMessage l_response = await _client.GetAsync(_url);
                text = await l_response.Content.ReadAsStringAsync();
                error = l_response.IsSuccessStatusCode ? null : (int)l_response.StatusCode + " " + l_response.ReasonPhrase;
            }
            catch (Exception l_exception)
            {
                error = l_exception.Message;
            }
        }//Fetch()

        /// <summary>
        /// The stand-in holds no native request, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }//Dispose()
    }
}

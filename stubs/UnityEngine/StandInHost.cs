// Stand-in for the Unity engine: the host's part, which the engine does itself. Not an engine
// API: the start and the tests call it to run frames and to clear the world.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames: Start once, Update, the coroutines whose wait is over, then the due destroys.
    /// </summary>
    public static class StandInHost
    {
        /// <summary>
        /// A running coroutine: its nested routines and what its innermost one waits for.
        /// </summary>
        private class Routine
        {
            public MonoBehaviour _owner;
            public Stack<IEnumerator> _stack = new Stack<IEnumerator>();
            public int _frame;
            public float _until;
            public WWW _request;
        }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<(Object, float)> _destroys = new List<(Object, float)>();
        private static int _frameCount;

        /// <summary>
        /// Advances game time by _deltaTime and runs one frame.
        /// </summary>
        public static void RunFrame(float _deltaTime)
        {
            _frameCount++;
            Time.deltaTime = _deltaTime;
            Time.time += _deltaTime;
            List<MonoBehaviour> l_behaviours = _objects.Where(o => o && o.activeSelf)
                .SelectMany(o => o._components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour l_behaviour in l_behaviours.Where(b => !b._started && b.enabled))
            {
                l_behaviour._started = true;
                Send(l_behaviour, "Start");
            }
            foreach (MonoBehaviour l_behaviour in l_behaviours)
            {
                if (l_behaviour && l_behaviour.enabled && l_behaviour.gameObject.activeSelf)
                {
                    Send(l_behaviour, "Update");
                }
            }
            foreach (Routine l_routine in _routines.ToList())
            {
                if (!l_routine._owner || !l_routine._owner.gameObject.activeSelf)
                {
                    _routines.Remove(l_routine);
                }
                else if (l_routine._frame < _frameCount && Time.time >= l_routine._until
                    && (l_routine._request == null || l_routine._request.isDone) && Step(l_routine))
                {
                    _routines.Remove(l_routine);
                }
            }
            foreach ((Object, float) l_due in _destroys.Where(d => d.Item2 <= Time.time).ToList())
            {
                _destroys.Remove(l_due);
                DestroyNow(l_due.Item1);
            }
            _objects.RemoveAll(o => !o);
        }//RunFrame()

        /// <summary>
        /// Destroys every object and empties the time, the scenes and the stored preferences.
        /// </summary>
        public static void Clear()
        {
            _objects.ForEach(DestroyNow);
            _objects.Clear();
            _routines.Clear();
            _destroys.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            PlayerPrefs._values.Clear();
            Application._reachability = null;
            SceneManagement.SceneManager._loaded.Clear();
            SceneManagement.SceneManager._active = "";
        }//Clear()

        internal static void StartRoutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            Routine l_routine = new Routine { _owner = _owner };
            l_routine._stack.Push(_routine);
            if (!Step(l_routine))
            {
                _routines.Add(l_routine);
            }
        }//StartRoutine()

        /// <summary>
        /// Runs the routine to its next wait; true when it has ended.
        /// </summary>
        private static bool Step(Routine _routine)
        {
            while (_routine._stack.Count > 0)
            {
                IEnumerator l_top = _routine._stack.Peek();
                if (!l_top.MoveNext())
                {
                    _routine._stack.Pop();
                    continue;
                }
                if (l_top.Current is IEnumerator l_nested)
                {
                    _routine._stack.Push(l_nested);
                    continue;
                }
                _routine._frame = _frameCount;
                _routine._until = l_top.Current is WaitForSeconds l_wait ? Time.time + l_wait._seconds : 0;
                _routine._request = l_top.Current as WWW;
                return false;
            }
            return true;
        }//Step()

        internal static void ScheduleDestroy(Object _obj, float _time)
        {
            _destroys.Add((_obj, _time));
        }//ScheduleDestroy()

        internal static void DestroyNow(Object _obj)
        {
            if (_obj is GameObject l_gameObject)
            {
                l_gameObject._components.ForEach(c => c._destroyed = true);
            }
            _obj._destroyed = true;
        }//DestroyNow()

        /// <summary>
        /// Sends Awake the first time, then OnEnable when the behaviour is enabled.
        /// </summary>
        internal static void Wake(Component _component)
        {
            if (_component is Behaviour l_behaviour)
            {
                if (!l_behaviour._awoken)
                {
                    l_behaviour._awoken = true;
                    Send(l_behaviour, "Awake");
                }
                if (l_behaviour.enabled)
                {
                    Send(l_behaviour, "OnEnable");
                }
            }
        }//Wake()

        /// <summary>
        /// Calls the component's method of that name, whatever its access, when it has one.
        /// </summary>
        internal static void Send(Component _component, string _message)
        {
            MethodInfo l_method = _component.GetType().GetMethod(_message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            l_method?.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }//Send()
    }
}

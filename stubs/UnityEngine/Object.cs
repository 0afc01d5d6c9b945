// Stand-in for the Unity engine: objects, GameObjects and components, with the engine's
// null check for destroyed objects.
namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Destroys the object once _t seconds of game time have passed, at the end of a frame.
        /// </summary>
        public static void Destroy(Object _obj, float _t = 0)
        {
            StandInHost.ScheduleDestroy(_obj, Time.time + _t);
        }//Destroy()

        public static void DontDestroyOnLoad(Object _obj)
        {
            (_obj as GameObject ?? ((Component)_obj).gameObject)._keepOnLoad = true;
        }//DontDestroyOnLoad()

        public static bool operator ==(Object _a, Object _b)
        {
            bool l_aNull = _a is null || _a._destroyed;
            bool l_bNull = _b is null || _b._destroyed;
            return l_aNull || l_bNull ? l_aNull && l_bNull : ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b) => !(_a == _b);

        public static implicit operator bool(Object _obj) => _obj != null;

        public override bool Equals(object _other) => base.Equals(_other);

        public override int GetHashCode() => base.GetHashCode();
    }

    /// <summary>
    /// Holds components; new ones live in the current scene until it is replaced.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _keepOnLoad;
        private bool _active = true;

        public Transform transform { get; private set; }

        public bool activeSelf => _active;

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
            StandInHost._objects.Add(this);
        }//GameObject()

        /// <summary>
        /// Adds the component, then sends Awake and OnEnable when the object is active. A
        /// RectTransform takes the place of the Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T l_component = (T)Activator.CreateInstance(typeof(T), true);
            l_component.gameObject = this;
            _components.Add(l_component);
            if (l_component is Transform l_transform)
            {
                transform = l_transform;
            }
            if (_active)
            {
                StandInHost.Wake(l_component);
            }
            return l_component;
        }//AddComponent()

        /// <summary>
        /// Sends OnEnable or OnDisable to the enabled behaviours when the state changes.
        /// </summary>
        public void SetActive(bool _value)
        {
            if (_active == _value)
            {
                return;
            }
            _active = _value;
            foreach (Component l_component in _components.ToList())
            {
                if (_value)
                {
                    StandInHost.Wake(l_component);
                }
                else if (l_component is Behaviour l_behaviour && l_behaviour.enabled)
                {
                    StandInHost.Send(l_component, "OnDisable");
                }
            }
        }//SetActive()
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;

        /// <summary>
        /// Switching it on an active object sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                bool l_changed = _enabled != value;
                _enabled = value;
                if (l_changed && gameObject.activeSelf)
                {
                    StandInHost.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        /// <summary>
        /// Runs the routine up to its first yield now; the frames run the rest.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator _routine)
        {
            StandInHost.StartRoutine(this, _routine);
        }//StartCoroutine()
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

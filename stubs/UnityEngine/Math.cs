// Stand-in for the Unity engine: the vector and math types that the scripts use.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }//Vector3()

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static float Distance(Vector3 _a, Vector3 _b)
        {
            Vector3 l_d = _a - _b;
            return MathF.Sqrt(l_d.x * l_d.x + l_d.y * l_d.y + l_d.z * l_d.z);
        }//Distance()

        /// <summary>
        /// _t is clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Mathf.Clamp(_t, 0, 1);
            return _a + (_b - _a) * _t;
        }//Lerp()

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);

        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);

        public static Vector3 operator *(Vector3 _a, float _f) => new Vector3(_a.x * _f, _a.y * _f, _a.z * _f);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }//Vector2()

        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0);
    }

    public static class Mathf
    {
        public static float Exp(float _power) => MathF.Exp(_power);

        /// <summary>
        /// Math.Clamp throws an ArgumentException when _min is greater than _max. Unity's
        /// Mathf.Clamp never throws and returns a bound instead.
        /// </summary>
        public static float Clamp(float _value, float _min, float _max) => Math.Clamp(_value, _min, _max);
    }
}

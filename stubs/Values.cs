// Stand-in for the Unity engine's value types and transforms, since the engine can't be had here.
// A world position is the parent's position plus the local one; no rotation or scale is composed.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2( float _x, float _y) { x = _x; y = _y; }

        public static Vector2 zero { get { return new Vector2( 0f, 0f); } }
        public override string ToString() { return string.Format( "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3( float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3( 1f, 1f, 1f); } }

        public static Vector3 operator +( Vector3 _a, Vector3 _b) { return new Vector3( _a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -( Vector3 _a, Vector3 _b) { return new Vector3( _a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator *( Vector3 _a, float _d) { return new Vector3( _a.x * _d, _a.y * _d, _a.z * _d); }

        public static Vector3 Lerp( Vector3 _a, Vector3 _b, float _t) { return _a + ( _b - _a) * Math.Clamp( _t, 0f, 1f); }
        public override string ToString() { return string.Format( "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    // Holds its Euler angles, so a rotation and its angles are one value.
    public struct Quaternion {
        public Vector3 eulerAngles;
    }

    public struct Color {
        public float r, g, b, a;

        public Color( float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }

        public static Color white { get { return new Color( 1f, 1f, 1f, 1f); } }
        public override string ToString() { return string.Format( "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect( float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
    }

    public class Transform : Component {
        /// <summary>
        /// Assigning parent here is a plain field write, so the local position stays and the world
        /// position moves, whereas Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }
        /// <summary>
        /// Gives the local angles with no parent rotation added, whereas Unity's eulerAngles gives
        /// the world rotation.
        /// </summary>
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        public Quaternion localRotation {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { localEulerAngles = value.eulerAngles; }
        }
    }
}

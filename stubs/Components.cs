// Stand-in for the Unity engine's 2D physics, rendering, input, saving and scene parts, since the
// engine can't be had here. The parts hold their settings only: no physics is simulated and
// nothing is drawn; contacts come from the host through GameObject.SendMessage.
using System.Collections.Generic;

namespace UnityEngine {

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component {
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Collider2D : Behaviour {
    }

    public class BoxCollider2D : Collider2D {
    }

    public class CircleCollider2D : Collider2D {
    }

    public class Collision2D {
        public GameObject gameObject { get; }

        public Collision2D( GameObject _gameObject) { gameObject = _gameObject; }
    }

    public struct JointMotor2D {
        public float motorSpeed;
    }

    public class SliderJoint2D : Behaviour {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public struct LayerMask {
        internal static readonly Dictionary<string, int> m_Layers = new Dictionary<string, int>();

        // "Default" is 0; another name gets the next free layer from 8 on its first use.
        public static int NameToLayer( string _layerName) {
            if (_layerName == "Default") return 0;
            if (!m_Layers.TryGetValue( _layerName, out int layer)) {
                layer = 8 + m_Layers.Count;
                m_Layers[_layerName] = layer;
            }
            return layer;
        }
    }

    public static class Physics2D {
        public static Vector2 gravity = new Vector2( 0f, -9.81f);
    }

    public class ParticleSystem : Component {
        private float m_StartRotationMultiplier;
        private float m_GravityModifier;

        public MainModule main { get { return new MainModule( this); } }

        // Like the engine's, a copy of the module still sets its particle system.
        public struct MainModule {
            private readonly ParticleSystem m_System;

            internal MainModule( ParticleSystem _system) { m_System = _system; }

            public float startRotationMultiplier {
                get { return m_System.m_StartRotationMultiplier; }
                set { m_System.m_StartRotationMultiplier = value; }
            }
            public float gravityModifier {
                get { return m_System.m_GravityModifier; }
                set { m_System.m_GravityModifier = value; }
            }
        }
    }

    public class Texture2D : Object {
        public Texture2D( int _width, int _height) { }
    }

    public class Sprite : Object {
        public Rect textureRect { get; private set; }

        public static Sprite Create( Texture2D _texture, Rect _rect, Vector2 _pivot) {
            return new Sprite { textureRect = _rect };
        }
    }

    public class SpriteRenderer : Component {
        public Color color = Color.white;
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                GameObject camera = GameObject.FindWithTag( "MainCamera");
                return camera is null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input {
        public static bool GetKeyDown( KeyCode _key) { return Host.m_KeysDown.Contains( _key); }
    }

    // Keeps the saved strings in memory.
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public static bool HasKey( string _key) { return m_Values.ContainsKey( _key); }
        public static string GetString( string _key) { return m_Values.TryGetValue( _key, out string value) ? value : ""; }
        public static void SetString( string _key, string _value) { m_Values[_key] = _value; }
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement {

    // Scenes are not written, so loading one only records its name for the host.
    public static class SceneManager {
        public static void LoadScene( string _sceneName) { Host.loadedScene = _sceneName; }
    }
}

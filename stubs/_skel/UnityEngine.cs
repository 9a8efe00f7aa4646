// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Application
    {
        public static NetworkReachability internetReachability { get; set; }
        public static bool isEditor { get; set; }
        public static bool isPlaying { get; set; }
        public static RuntimePlatform platform { get; set; }
    }
    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
    public class Behaviour : Component
    {
        public bool enabled { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
    }
    public class Camera : Behaviour
    {
        public static Camera main { get; set; }
        public float nearClipPlane { get; set; }
        public float orthographicSize { get; set; }
        public Ray ScreenPointToRay(Vector3 position) { return default(Ray); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return default(Vector3); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return default(Vector3); }
    }
    public class Collider : Component
    {
    }
    public struct Color
    {
        public Color(float r, float g, float b, float a) { }
        public float a;
        public float b;
        public float g;
        public float r;
        public static Color white { get { return default(Color); }  }
    }
    public class Component : Object
    {
        public Camera camera { get; set; }
        public GameObject gameObject { get; set; }
        public T GetComponent<T>() { return default(T); }
        public Renderer renderer { get; set; }
        public string tag { get; set; }
        public Transform transform { get; set; }
    }
    public class Coroutine
    {
    }
    public class GameObject : Object
    {
        public bool activeSelf { get; set; }
        public T AddComponent<T>() where T : Component { return default(T); }
        public GameObject gameObject { get; set; }
        public T GetComponent<T>() { return default(T); }
        public void SetActive(bool value) { }
        public Transform transform { get; set; }
    }
    public enum HideFlags { None }
    public class HideInInspector : System.Attribute
    {
        public HideInInspector() { }
    }
    public class Input
    {
        public static bool anyKey { get; set; }
        public static bool anyKeyDown { get; set; }
        public static float GetAxisRaw(string axisName) { return default(float); }
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; }
    }
    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return default(int); }
    }
    public class Material : Object
    {
        public Material(Shader shader) { }
        public void SetFloat(string propertyName, float value) { }
        public Shader shader { get; set; }
    }
    public struct Mathf
    {
        public static float Abs(float f) { return default(float); }
        public static float Clamp(float value, float min, float max) { return default(float); }
        public static float Lerp(float a, float b, float t) { return default(float); }
        public static float MoveTowards(float current, float target, float maxDelta) { return default(float); }
        public static float Sign(float f) { return default(float); }
    }
    public class MonoBehaviour : Behaviour
    {
        public MonoBehaviour() { }
        public void CancelInvoke(string methodName) { }
        public void Invoke(string methodName, float time) { }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { }
        public Coroutine StartCoroutine(IEnumerator routine) { return default(Coroutine); }
    }
    public enum NetworkReachability { NotReachable }
    public class Object
    {
        public static void Destroy(Object obj) { }
        public static void DestroyImmediate(Object obj) { }
        public HideFlags hideFlags { get; set; }
        public string name { get; set; }
        public static bool operator ==(Object x, Object y) { return default(bool); }
        public static bool operator !=(Object x, Object y) { return default(bool); }
    }
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return default(bool); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return default(bool); }
    }
    public class PlayerPrefs
    {
        public static int GetInt(string key) { return default(int); }
        public static string GetString(string key) { return default(string); }
        public static void SetInt(string key, int value) { }
        public static void SetString(string key, string value) { }
    }
    public class PropertyAttribute : System.Attribute
    {
    }
    public struct Quaternion
    {
        public static Quaternion Euler(float x, float y, float z) { return default(Quaternion); }
        public static Quaternion Euler(Vector3 euler) { return default(Quaternion); }
        public Vector3 eulerAngles { get { return default(Vector3); } set { } }
        public static Quaternion identity { get { return default(Quaternion); }  }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return default(Quaternion); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { return default(Quaternion); }
    }
    public class Random
    {
        public static Vector3 onUnitSphere { get; set; }
        public static int Range(int min, int max) { return default(int); }
        public static float Range(float min, float max) { return default(float); }
    }
    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }
    public struct Ray
    {
    }
    public struct RaycastHit
    {
        public Collider collider { get { return default(Collider); }  }
        public Vector3 point { get { return default(Vector3); }  }
    }
    public class Renderer : Component
    {
        public Material material { get; set; }
        public Material sharedMaterial { get; set; }
    }
    public enum RuntimePlatform { Android, IPhonePlayer }
    public class Screen
    {
        public static int height { get; set; }
        public static int width { get; set; }
    }
    public class ScriptableObject : Object
    {
    }
    public class Shader : Object
    {
        public static Shader Find(string name) { return default(Shader); }
    }
    public class TextAsset : Object
    {
        public string text { get; set; }
    }
    public class Time
    {
        public static float deltaTime { get; set; }
        public static float time { get; set; }
    }
    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }
    public struct Touch
    {
        public Vector2 position { get { return default(Vector2); }  }
    }
    public class Transform : Component
    {
        public int childCount { get; set; }
        public Transform Find(string name) { return default(Transform); }
        public Transform FindChild(string name) { return default(Transform); }
        public Transform GetChild(int index) { return default(Transform); }
        public IEnumerator GetEnumerator() { return default(IEnumerator); }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Transform parent { get; set; }
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
    }
    public struct Vector2
    {
        public Vector2(float x, float y) { }
        public static implicit operator Vector2(Vector3 v) { return default(Vector2); }
        public static implicit operator Vector3(Vector2 v) { return default(Vector3); }
        public float x;
        public float y;
    }
    public struct Vector3
    {
        public Vector3(float x, float y) { }
        public Vector3(float x, float y, float z) { }
        public static float Distance(Vector3 a, Vector3 b) { return default(float); }
        public static Vector3 forward { get { return default(Vector3); }  }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return default(Vector3); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) { return default(Vector3); }
        public Vector3 normalized { get { return default(Vector3); }  }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return default(Vector3); }
        public static Vector3 operator /(Vector3 a, float d) { return default(Vector3); }
        public static bool operator ==(Vector3 a, Vector3 b) { return default(bool); }
        public static bool operator !=(Vector3 a, Vector3 b) { return default(bool); }
        public static Vector3 operator *(float d, Vector3 a) { return default(Vector3); }
        public static Vector3 operator *(Vector3 a, float d) { return default(Vector3); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return default(Vector3); }
        public static Vector3 right { get { return default(Vector3); }  }
        public void Set(float new_x, float new_y, float new_z) { }
        public static Vector3 up { get { return default(Vector3); }  }
        public float x;
        public float y;
        public float z;
        public static Vector3 zero { get { return default(Vector3); }  }
    }
    public struct Vector4
    {
        public Vector4(float x, float y, float z, float w) { }
        public float z;
    }
    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds) { }
    }
    public class WWW
    {
        public WWW(string url) { }
        public string error { get; set; }
        public static string EscapeURL(string s) { return default(string); }
        public bool isDone { get; set; }
        public string text { get; set; }
        public static string UnEscapeURL(string s) { return default(string); }
    }
    public class YieldInstruction
    {
    }
}
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Material material { get; set; }
    }
    public class Image : Graphic
    {
    }
}

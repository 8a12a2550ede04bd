// Stand-in of Unity's JsonUtility (public fields by name, as the scripts' [Serializable] classes
// declare them) and of GUIUtility's copy buffer, a string kept in memory.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }
}

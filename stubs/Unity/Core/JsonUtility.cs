// Stand-in for the Unity engine: JsonUtility, done with System.Text.Json nodes and reflection.
// Fields only: public ones and [SerializeField] non-public ones, nested classes, arrays and
// List<T>. As in Unity, a missing nested object comes back as a new instance, a missing array
// as an empty one, enums are numbers, and unknown keys are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Walks fields by reflection in both directions. ToJson builds a JsonObject through
    /// WriteObject and WriteValue. FromJson parses the text, makes an instance with NewInstance and
    /// fills it through ReadObject, ReadValue and ReadScalar. SerializedFields picks the fields for
    /// both directions, base classes first, and IsSupported decides which field types take part.
    /// Depth grows by one per nested object and per collection element; past MaxDepth a nested
    /// object is written as an empty object or left unread.
    /// </summary>
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            JsonObject node = WriteObject(obj, obj.GetType(), 0);
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.WriteIndented = prettyPrint;
            options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            return node.ToJsonString(options);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            JsonObject source = Parse(json);
            // A type derived from UnityEngine.Object is still built and filled here, while Unity's
            // FromJson throws an ArgumentException for MonoBehaviour and ScriptableObject types.
            object target = NewInstance(type);
            ReadObject(target, source, 0);
            return target;
        }

        private static JsonObject Parse(string json)
        {
            JsonNode node;
            try
            {
                node = JsonNode.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            JsonObject result = node as JsonObject;
            if (result == null)
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            return result;
        }

        // ---- which fields ----

        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (!IsSupported(f.FieldType))
                    {
                        continue;
                    }
                    fields.Add(f);
                }
            }
            return fields;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static Type ElementType(Type t)
        {
            return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        }

        private static bool IsCollection(Type t)
        {
            return (t.IsArray && t.GetArrayRank() == 1) || IsList(t);
        }

        private static bool IsScalar(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string);
        }

        private static bool IsPlainObject(Type t)
        {
            if (IsScalar(t) || t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer || t == typeof(object)
                || t == typeof(decimal) || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t))
            {
                return false;
            }
            if (typeof(IEnumerable).IsAssignableFrom(t))
            {
                return false;
            }
            // This takes any struct, or any class with a parameterless constructor of any access,
            // with or without [Serializable]; Unity leaves out a field whose custom class or
            // struct type lacks that attribute.
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static bool IsSupported(Type t)
        {
            if (IsScalar(t) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (IsCollection(t))
            {
                Type element = ElementType(t);
                return !IsCollection(element) && IsSupported(element);
            }
            return IsPlainObject(t);
        }

        private static object NewInstance(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- writing ----

        // As in Unity, a nested object is written with the fields of its declared type.
        private static JsonObject WriteObject(object obj, Type type, int depth)
        {
            JsonObject result = new JsonObject();
            if (depth > MaxDepth)
            {
                return result;
            }
            foreach (FieldInfo f in SerializedFields(type))
            {
                result[f.Name] = WriteValue(f.FieldType, f.GetValue(obj), depth);
            }
            return result;
        }

        private static JsonNode WriteValue(Type type, object value, int depth)
        {
            if (type == typeof(string))
            {
                return JsonValue.Create((string)value ?? string.Empty);
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(bool))
            {
                return JsonValue.Create((bool)value);
            }
            if (type == typeof(float))
            {
                return JsonValue.Create((float)value);
            }
            if (type == typeof(double))
            {
                return JsonValue.Create((double)value);
            }
            if (type.IsPrimitive)
            {
                return JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                JsonObject reference = new JsonObject();
                Object unityObject = value as Object;
                reference["instanceID"] = Object.IsNull(unityObject) ? 0 : unityObject.GetInstanceID();
                return reference;
            }
            if (IsCollection(type))
            {
                JsonArray array = new JsonArray();
                Type element = ElementType(type);
                IEnumerable items = value as IEnumerable;
                if (items != null)
                {
                    foreach (object item in items)
                    {
                        array.Add(WriteValue(element, item, depth + 1));
                    }
                }
                return array;
            }
            if (value == null)
            {
                value = depth + 1 > MaxDepth ? null : NewInstance(type);
                if (value == null)
                {
                    return new JsonObject();
                }
            }
            return WriteObject(value, type, depth + 1);
        }

        // ---- reading ----

        private static void ReadObject(object target, JsonObject source, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                JsonNode node;
                if (source.TryGetPropertyValue(f.Name, out node))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(target, ReadValue(f.FieldType, node, depth));
                }
                else if (f.GetValue(target) == null)
                {
                    object filler = MissingValue(f.FieldType, depth);
                    if (filler != null)
                    {
                        f.SetValue(target, filler);
                    }
                }
            }
        }

        // What Unity leaves in a field that the JSON does not hold and that is null.
        private static object MissingValue(Type type, int depth)
        {
            if (IsCollection(type))
            {
                return EmptyCollection(type);
            }
            if (IsPlainObject(type) && !type.IsValueType && depth < MaxDepth)
            {
                object instance = NewInstance(type);
                ReadObject(instance, new JsonObject(), depth + 1);
                return instance;
            }
            return null;
        }

        private static object EmptyCollection(Type type)
        {
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            return Activator.CreateInstance(type);
        }

        private static object ReadValue(Type type, JsonNode node, int depth)
        {
            if (type == typeof(string))
            {
                if (node == null)
                {
                    return null;
                }
                if (node.GetValueKind() == JsonValueKind.String)
                {
                    return node.GetValue<string>();
                }
                return node.ToJsonString();
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                return ReadScalar(type, node);
            }
            if (IsCollection(type))
            {
                JsonArray array = node as JsonArray;
                Type element = ElementType(type);
                if (array == null)
                {
                    return EmptyCollection(type);
                }
                if (type.IsArray)
                {
                    Array result = Array.CreateInstance(element, array.Count);
                    for (int i = 0; i < array.Count; i++)
                    {
                        result.SetValue(ReadElement(element, array[i], depth), i);
                    }
                    return result;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in array)
                {
                    list.Add(ReadElement(element, item, depth));
                }
                return list;
            }
            object instance = NewInstance(type);
            JsonObject source = node as JsonObject;
            if (depth < MaxDepth)
            {
                ReadObject(instance, source ?? new JsonObject(), depth + 1);
            }
            return instance;
        }

        private static object ReadElement(Type element, JsonNode node, int depth)
        {
            if (typeof(Object).IsAssignableFrom(element))
            {
                return null;
            }
            return ReadValue(element, node, depth + 1);
        }

        private static object ReadScalar(Type type, JsonNode node)
        {
            object fallback = Activator.CreateInstance(type);
            if (node == null)
            {
                return fallback;
            }
            JsonValueKind kind = node.GetValueKind();
            try
            {
                if (type == typeof(bool))
                {
                    if (kind == JsonValueKind.True || kind == JsonValueKind.False)
                    {
                        return node.GetValue<bool>();
                    }
                    if (kind == JsonValueKind.Number)
                    {
                        return node.GetValue<double>() != 0.0;
                    }
                    return fallback;
                }
                double number;
                if (kind == JsonValueKind.Number)
                {
                    number = node.GetValue<double>();
                }
                else if (kind == JsonValueKind.String)
                {
                    string text = node.GetValue<string>();
                    if (type.IsEnum && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return Enum.Parse(type, text, true);
                    }
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return fallback;
                    }
                }
                else
                {
                    return fallback;
                }
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, (long)number);
                }
                if (type == typeof(float) || type == typeof(double))
                {
                    return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(Math.Truncate(number), type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}

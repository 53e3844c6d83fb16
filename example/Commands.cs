/*
 * Turns one text line into an action on the running scene and returns a text answer. Execute
 * splits the line into words and branches on the first one. Object and component arguments go
 * through Find and Part, member paths through Member, Field and Property, and text values through
 * Parse into the target type. Results come back through Format. Reflection reaches private and
 * static members as well as public ones. Exceptions other than out-of-memory become an "error:"
 * answer rather than escaping, and only "quit" returns null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The host's typed commands, one a line: they do what the engine, a UI button, an animation event,
/// a trigger or a native kit would do, and answer with what was asked.
/// </summary>
public static class Commands
{
    /// <summary>One frame's length: the host runs frames of this fixed step.</summary>
    public const float Step = 1f / 30f;

    public const string Help =
        "run <seconds> | press <key> or press joystick button <n> | gamepad <name> or gamepad off\n" +
        "click <object> <Component> <method> [argument] | send <object> <message> [argument]\n" +
        "activate <object> | deactivate <object> | set <object> <Component> <member> <value>\n" +
        "show <object> <Component> <member> | show <Type> <static member> | show prefs | show objects\n" +
        "video finished|skipped|failed | quit";

    /// <summary>Runs one command and returns its answer; null means quit.</summary>
    public static string Execute(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless. A blank line gives zero words, which
        // the switch maps to "" and so to Help.
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing argument indexes past the word array; the resulting exception is caught
            // below and its message returned.
            switch (w.Length == 0 ? "" : w[0])
            {
                case "run":
                    // The seconds are parsed with the invariant culture, so "0.5" reads the same
                    // on any locale. Step is handed over as the frame length.
                    EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture), Step);
                    return string.Format(CultureInfo.InvariantCulture, "time {0:0.00} s, level {1} ({2})", Time.time, Application.loadedLevel, Application.loadedLevelName);
                case "press":
                    KeyCode key;
                    // A word naming a KeyCode member is pressed as a key. Anything else, such as
                    // "joystick button 0", goes whole to PressButton. Enum.TryParse also accepts a
                    // plain number as a KeyCode value.
                    if (Enum.TryParse(w[1], out key)) Input.PressKey(key);
                    else Input.PressButton(Rest(w, 1));
                    return "pressed " + Rest(w, 1);
                case "gamepad":
                    // The name is the rest of the line, so it may contain spaces; "off" passes
                    // null.
                    Input.SetJoystick(w[1] == "off" ? null : Rest(w, 1));
                    return "gamepads: [" + string.Join(", ", Input.GetJoystickNames()) + "]";
                case "click":
                    // The argument is every word after the method name, rejoined with single
                    // spaces, or null when there is none.
                    return Click(Part(w[1], w[2]), w[3], w.Length > 4 ? Rest(w, 4) : null);
                case "send":
                    Find(w[1]).SendMessage(w[2], w.Length > 3 ? Rest(w, 3) : null);
                    return "sent " + w[2];
                case "activate":
                case "deactivate":
                    Find(w[1]).SetActive(w[0] == "activate");
                    return w[1] + " active: " + Find(w[1]).activeSelf;
                case "set":
                    return Set(Part(w[1], w[2]), w[3], Rest(w, 4));
                case "show":
                    // These two words are checked before the member forms, so an object or type
                    // named "prefs" or "objects" cannot be shown.
                    if (w[1] == "prefs") return string.Join("\n", PlayerPrefs.Describe());
                    // Only objects active in the hierarchy are listed, each as its slash-separated
                    // path from the root.
                    if (w[1] == "objects") return string.Join("\n", EngineHost.SceneObjects().Where(g => g.activeInHierarchy).Select(Path));
                    // Three words read a static member of a type, such as "show Ads
                    // Instance.bannerShown". Four words read a member of an object's component.
                    return w.Length == 3 ? Format(Member(null, TypeNamed(w[1]), w[2])) : Format(Member(Part(w[1], w[2]), null, w[3]));
                case "video":
                    // The ShowResult name is parsed ignoring case, so "skipped" and "Skipped" both
                    // work.
                    Advertisement.End((ShowResult)Enum.Parse(typeof(ShowResult), w[1], true));
                    return "video ends: " + w[1];
                case "quit":
                    return null;
                default:
                    return Help;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // Invoke wraps what the called code throws, so the inner exception's message is the
            // useful one.
            return "error: " + (e.InnerException ?? e).Message;
        }
    }

    /// <summary>
    /// Rejoins the words from index from onward; runs of spaces in the input come back as single
    /// spaces.
    /// </summary>
    static string Rest(string[] w, int from) { return string.Join(" ", w.Skip(from)); }

    static GameObject Find(string name)
    {
        GameObject go = EngineHost.FindAny(name);
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    /// <summary>A component of the object by its type's name, or the object itself for "GameObject".</summary>
    static object Part(string objectName, string typeName)
    {
        GameObject go = Find(objectName);
        if (typeName == "GameObject") return go;
        // Matches the short type name without its namespace. If several components share that
        // name, the first in GetComponents order wins.
        object part = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName);
        if (part == null) throw new ArgumentException(objectName + " has no " + typeName);
        return part;
    }

    static Type TypeNamed(string name)
    {
        // Only the engine's assembly and the one holding LevelControl are searched; the first type
        // with that short name is used.
        Type t = new[] { typeof(GameObject).Assembly, typeof(LevelControl).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name);
        if (t == null) throw new ArgumentException("no type named " + name);
        return t;
    }

    /// <summary>As a UI button or an animation event: calls the public method; a coroutine is started.</summary>
    static string Click(object target, string methodName, string argument)
    {
        string[] words = argument == null ? new string[0] : argument.Split(' ');
        // Prefers an overload whose parameter count equals the word count; OrderBy is stable, so
        // ties keep GetMethods order. When no method has the name, First throws and the answer is
        // an error.
        MethodInfo m = target.GetType().GetMethods().Where(x => x.Name == methodName)
            .OrderBy(x => x.GetParameters().Length == words.Length ? 0 : 1).First();
        ParameterInfo[] ps = m.GetParameters();
        // A single-parameter method gets the whole argument as one string, so "hello world" stays
        // one value.
        if (ps.Length == 1 && argument != null) words = new[] { argument };
        // Parameters past the supplied words receive their declared DefaultValue.
        object[] args = ps.Select((p, i) => i < words.Length ? Parse(words[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = m.Invoke(target, args);
        // As with a button or animation event, an IEnumerator result is started as a coroutine on
        // the target, which must then be a MonoBehaviour.
        if (result is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
        return m.ReturnType == typeof(void) || result is IEnumerator ? "clicked " + methodName : Format(result);
    }

    static string Set(object target, string name, string text)
    {
        int dot = name.LastIndexOf('.');
        // For "stats.health", the value of stats is read through Member, and then health is
        // assigned on that object. Because the test is dot > 0, a leading dot is not split.
        if (dot > 0) { target = Member(target, null, name.Substring(0, dot)); name = name.Substring(dot + 1); }
        FieldInfo f = Field(target.GetType(), name);
        PropertyInfo p = Property(target.GetType(), name);
        // A field wins over a property of the same name. When neither exists, p is null and the
        // call throws, which comes back as an error.
        if (f != null) f.SetValue(target, Parse(text, f.FieldType));
        else p.SetValue(target, Parse(text, p.PropertyType));
        // The value is read back, so the answer shows what was actually stored.
        return name + " = " + Format(Member(target, null, name));
    }

    /// <summary>Reads a member path such as "cash" or "Instance.bannerShown", private members too.</summary>
    static object Member(object target, Type type, string path)
    {
        foreach (string name in path.Split('.'))
        {
            // A null value partway along the path leaves only the declared type from the previous
            // step, so only static members can follow it.
            type = target != null ? target.GetType() : type;
            FieldInfo f = Field(type, name);
            PropertyInfo p = f == null ? Property(type, name) : null;
            if (f == null && p == null) throw new ArgumentException(type.Name + " has no member " + name);
            target = f != null ? f.GetValue(target) : p.GetValue(target);
            type = f != null ? f.FieldType : p.PropertyType;
        }
        return target;
    }

    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            // DeclaredOnly on each base type in turn finds private fields declared in base
            // classes, which a single NonPublic lookup on the derived type does not return.
            FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    static PropertyInfo Property(Type type, string name)
    {
        // Taking the first property by name avoids the ambiguity a same-named property hidden with
        // new would cause for GetProperty.
        return type.GetProperties(All).FirstOrDefault(p => p.Name == name);
    }

    static object Parse(string text, Type t)
    {
        if (t == typeof(string)) return text;
        if (t.IsEnum) return Enum.Parse(t, text, true);
        if (t == typeof(bool)) return bool.Parse(text);
        if (t == typeof(Vector3))
        {
            // Written as "x,y,z", for example "0,1.5,30". Fewer than three numbers fails at v[2].
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (t == typeof(GameObject)) return Find(text);
        // The text names an object, and that object's component of the wanted type is used.
        if (typeof(Component).IsAssignableFrom(t)) return Find(text).GetComponent(t);
        return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
    }

    static string Format(object v)
    {
        UnityEngine.Object o = v as UnityEngine.Object;
        // Unity's truth test is false for a destroyed object even though the reference is not
        // null, so ReferenceEquals separates the two cases.
        if (!ReferenceEquals(o, null)) return o ? o.name : "null (destroyed)";
        if (v == null) return "null";
        // Strings are handled before IEnumerable, or they would print as a list of characters.
        if (v is string) return "\"" + v + "\"";
        if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
        if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
        // Serializable classes and structs print their public fields recursively; primitives and
        // enums carry the attribute too, so they are excluded.
        if (Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && !v.GetType().IsPrimitive && !v.GetType().IsEnum)
            return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(v)))) + "}";
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }
}

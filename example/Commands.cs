/*
 * Reads text commands and applies them to the running scene by reflection. Run splits a line into
 * words and Execute chooses the command from the first word and the word count. Find walks the
 * hierarchy from Host.Roots, Component and Call pick a component and a method by name, and Parse
 * turns each word into the type of the target field or parameter. Show and Format print state
 * back. A CommandException prints its message, exceptions thrown inside invoked game code go to
 * Host.Report, and values that cannot be read print one generic line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that Unity's editor and device play: the player's taps, contacts, frames and
/// what the inspector shows and sets, one command a line.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Public instance members declared on one type only; Show walks base types itself, so
    /// DeclaredOnly keeps inherited members from being listed once per level.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public static void Run(string line)
    {
        // A null separator array splits on any whitespace, and removing empty entries keeps runs
        // of spaces from adding words, so the word count that Execute matches on stays exact.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        try
        {
            Execute(words);
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps anything an invoked game method throws; the inner exception is the
            // one the game code threw.
            Host.Report(e.InnerException);
        }
        catch (CommandException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException
            || e is IndexOutOfRangeException)
        {
            // Conversion failures from Parse or FieldInfo.SetValue end here, as does a one-number
            // vector such as "1", which fails at v[1]. Any other exception type leaves Run.
            Console.WriteLine("cannot read a value of: " + line.Trim());
        }
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    static void Execute(string[] w)
    {
        // The key joins the command word and the word count, so "set Hud HudController.LifesLeft
        // x" is "set/4" and "set DataCentre.X 5" is "set/3". A wrong argument count matches no
        // case and ends as an unknown command.
        switch (w[0] + "/" + w.Length)
        {
            case "step/2":
                Host.Step(int.Parse(w[1]));
                return;
            case "open/2":
            case "close/2":
                // Only the object's own active flag changes; an object under an inactive parent
                // stays inactive in the hierarchy after open.
                Find(w[1]).SetActive(w[0] == "open");
                return;
            case "touch/3":
            case "part/3":
                Collider2D a = Collider(w[1]), b = Collider(w[2]);
                if (!(w[0] == "touch" ? Host.Touch(a, b) : Host.Part(a, b)))
                    Console.WriteLine(w[0] == "touch" ? "no new contact: one is off or they already touch" : "they do not touch");
                return;
            case "show/2":
                Show(Find(w[1]));
                return;
            case "data/1":
                foreach (FieldInfo f in typeof(DataCentre).GetFields())
                    Console.WriteLine("DataCentre." + f.Name + " = " + Format(f.GetValue(null)));
                return;
            case "net/2":
                Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return;
            case "set/4":
                Component target = Component(Find(w[1]), w[2], out string fieldName);
                // GetField finds only public fields, so naming a property gives the no-field
                // message.
                FieldInfo field = target.GetType().GetField(fieldName) ?? throw new CommandException("no field " + w[2]);
                field.SetValue(target, Parse(w[3], field.FieldType));
                return;
            case "set/3":
                // Substring(11) drops the 11 characters of "DataCentre.", so "DataCentre.X" looks
                // up X. A name without that prefix fails before any lookup.
                FieldInfo data = (w[1].StartsWith("DataCentre.") ? typeof(DataCentre).GetField(w[1].Substring(11)) : null)
                    ?? throw new CommandException("no field " + w[1]);
                data.SetValue(null, Parse(w[2], data.FieldType));
                return;
        }
        // call takes any number of arguments, so it is matched outside the fixed-count switch;
        // words after the third are the arguments.
        if (w[0] == "call" && w.Length >= 3)
        {
            Call(Component(Find(w[1]), w[2], out string method), method, w.Skip(3).ToArray());
            return;
        }
        throw new CommandException("unknown command: " + string.Join(" ", w));
    }

    /// <summary>An object's name, or a slash path of names from there down.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The first name is matched anywhere, taking the first hit in depth-first order. Each
        // later name is matched only among the direct children of the previous hit, so
        // "Level2/StartingPoint" reaches that level's StartingPoint even though other levels have
        // one of the same name.
        GameObject found = All().FirstOrDefault(g => g.name == names[0]);
        for (int i = 1; i < names.Length && found != null; i++)
            found = Children(found).FirstOrDefault(g => g.name == names[i]);
        if (found == null)
            throw new CommandException("nothing is named " + path);
        return found;
    }

    /// <summary>
    /// Transform children include inactive objects, so commands reach objects that start inactive.
    /// </summary>
    static IEnumerable<GameObject> Children(GameObject g)
    {
        for (int i = 0; i < g.transform.childCount; i++)
            yield return g.transform.GetChild(i).gameObject;
    }

    static IEnumerable<GameObject> All()
    {
        // Roots and each object's children are pushed in reverse, so they pop in their original
        // order: a parent, then its first child's whole subtree, then the next child. The
        // enumeration is lazy, so FirstOrDefault stops walking at the first match.
        Stack<GameObject> open = new Stack<GameObject>(Host.Roots.Reverse());
        while (open.Count > 0)
        {
            GameObject g = open.Pop();
            yield return g;
            foreach (GameObject child in Children(g).Reverse())
                open.Push(child);
        }
    }

    static Collider2D Collider(string path)
    {
        Collider2D c = Find(path).GetComponent<Collider2D>();
        if (c == null)
            throw new CommandException(path + " has no collider");
        return c;
    }

    // "Type.member" on the object: the component of that type, and the member's name.
    static Component Component(GameObject g, string typeAndMember, out string member)
    {
        // Splits at the last dot, so "BTLevel.TotalStarsToCollect" gives the type BTLevel and the
        // member TotalStarsToCollect. With no dot, dot is -1 and both type and member are the
        // whole text.
        int dot = typeAndMember.LastIndexOf('.');
        string type = dot < 0 ? typeAndMember : typeAndMember.Substring(0, dot);
        member = typeAndMember.Substring(dot + 1);
        // Matches the exact runtime type name, not a base class, and takes the first such
        // component.
        Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == type);
        if (c == null)
            throw new CommandException(g.name + " has no " + type);
        return c;
    }

    static void Call(Component target, string name, string[] args)
    {
        // Every public method with that name and argument count is a candidate. The first one
        // whose arguments all parse is invoked.
        foreach (MethodInfo m in target.GetType().GetMethods().Where(m => m.Name == name && m.GetParameters().Length == args.Length))
        {
            object[] values = new object[args.Length];
            ParameterInfo[] parameters = m.GetParameters();
            try
            {
                for (int i = 0; i < args.Length; i++)
                    values[i] = Parse(args[i], parameters[i].ParameterType);
            }
            catch (FormatException)
            {
                // Only a FormatException moves on to the next overload. Other failures, such as a
                // missing object from Find, end the call.
                continue;
            }
            m.Invoke(target, values);
            return;
        }
        throw new CommandException("no " + target.GetType().Name + "." + name + " taking " + args.Length + " arguments");
    }

    static object Parse(string text, Type type)
    {
        // Strings are taken verbatim and can never contain spaces, since Run splits on whitespace.
        if (type == typeof(string))
            return text;
        if (type.IsArray)
            return ToArray(text.Split(',').Select(s => Parse(s, type.GetElementType())), type.GetElementType());
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            // "1,2" gives (1, 2, 0), and a Vector2 target then drops z.
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Vector3 vector = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            return type == typeof(Vector2) ? (Vector2)vector : (object)vector;
        }
        if (type == typeof(GameObject))
            return Find(text);
        // Unlike Component, this takes the first component that is an instance of the type, so a
        // subclass matches too.
        if (typeof(Component).IsAssignableFrom(type))
            return Find(text).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? throw new CommandException(text + " has no " + type.Name);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static Array ToArray(IEnumerable<object> items, Type element)
    {
        object[] values = items.ToArray();
        // A typed array such as int[] is built because a field or parameter of that type would not
        // accept an object[].
        Array array = Array.CreateInstance(element, values.Length);
        for (int i = 0; i < values.Length; i++)
            array.SetValue(values[i], i);
        return array;
    }

    static void Show(GameObject g)
    {
        Rigidbody2D body = g.GetComponent<Rigidbody2D>();
        Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position
            + ", rotation " + g.transform.rotation + (body == null ? "" : ", velocity " + body.velocity));
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            List<string> values = new List<string>();
            if (c is Behaviour b)
                values.Add("enabled=" + b.enabled);
            // Walks from the component's own type upward and stops at Unity's base classes, so
            // members declared on game base classes are listed and Unity's own members are not.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                    values.Add(f.Name + "=" + Format(f.GetValue(c)));
                foreach (PropertyInfo p in t.GetProperties(Members).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                    values.Add(p.Name + "=" + Format(p.GetValue(c)));
            }
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", values));
        }
    }

    static string Format(object value)
    {
        // Unity objects are tested first because this == uses UnityEngine.Object's operator, which
        // is also true for a destroyed object. A live object prints its name.
        if (value is Object o)
            return o == null ? "null" : o.name;
        if (value == null)
            return "null";
        // Strings are checked before IEnumerable; a string is enumerable and would otherwise print
        // as a list of characters.
        if (value is string s)
            return "\"" + s + "\"";
        if (value is IEnumerable items)
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}

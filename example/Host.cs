// The example's commands: the on-screen buttons and axes, frames, what the animation controller or
// the inspector would set, and the values to show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;

public static class Host
{
   public const string Help =
      "press NAME | hold NAME | release NAME | axis NAME VALUE | frames N | move OBJECT X Y Z | " +
      "play OBJECT STATE LAYER | set OBJECT Component.field VALUE | click OBJECT Component.Method | show OBJECT | " +
      "show OBJECT Component.field | show prefs KEY";

   /// <summary>
   /// Execute splits the line into words and skips blank lines and lines whose first word starts
   /// with '#'. Any text that Run returns is written out. The listed exception types are caught and
   /// reported as "? message (Help)". For a TargetInvocationException the inner message is shown
   /// instead, so the invoked method's own error appears. Other exception types still propagate.
   /// </summary>
   public static void Execute(string line, TextWriter output)
   {
      var w = Words(line);
      if (w.Count == 0 || w[0].StartsWith("#")) return;
      try
      {
         string shown = Run(w);
         if (shown != null) output.WriteLine(shown);
      }
      catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException
         || e is TargetInvocationException)
      {
         output.WriteLine("? " + (e.InnerException ?? e).Message + " (" + Help + ")");
      }
   }

   static string Run(List<string> w)
   {
      // Parses word i with the invariant culture, so "0.5" works in any locale, while "0,5" throws
      // FormatException and is reported.
      float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
      // "show prefs KEY" gets its own case key. A missing word makes the List indexer throw
      // ArgumentOutOfRangeException, an ArgumentException, so it is reported rather than crashing.
      switch (w[0] + (w.Count > 1 && w[0] == "show" && w[1] == "prefs" ? " prefs" : ""))
      {
         case "press": CnInputManager.Press(w[1]); return null;
         case "hold": CnInputManager.Hold(w[1]); return null;
         case "release": CnInputManager.Release(w[1]); return null;
         case "axis": CnInputManager.SetAxis(w[1], F(2)); return null;
         case "frames": Engine.Frames(int.Parse(w[1])); return null;
         case "move": Object(w[1]).transform.position = new Vector3(F(2), F(3), F(4)); return null;
         case "play": Object(w[1]).GetComponent<Animator>().Play(w[2], int.Parse(w[3])); return null;
         case "set": Set(Object(w[1]), w[2], w[3]); return null;
         case "click": Click(Object(w[1]), w[2]); return null;
         case "show prefs":
            float f = PlayerPrefs.GetFloat(w[2]);
            // When GetFloat gives 0, the key is read again with GetInt and shown as an integer.
            return w[2] + " " + (f != 0 ? Format(f) : PlayerPrefs.GetInt(w[2]).ToString());
         case "show":
            GameObject g = Object(w[1]);
            // With no path, shows the object's name, world position and whether it is active in
            // the hierarchy.
            if (w.Count == 2) return $"{g.name} {g.transform.position} {(g.activeInHierarchy ? "active" : "inactive")}";
            return w[1] + " " + w[2] + " " + Format(Get(g, w[2]));
         default: throw new FormatException("unknown command " + w[0]);
      }
   }

   /// <summary>
   /// Splits on whitespace. A double-quoted run becomes one word without its quotes and may hold
   /// spaces, so `set Sign Text.text "Hello there"` gives four words. A quote inside a word is not
   /// special, and "" adds an empty word.
   /// </summary>
   static List<string> Words(string line)
   {
      var words = new List<string>();
      for (int i = 0; i < line.Length;)
      {
         if (char.IsWhiteSpace(line[i])) { i++; continue; }
         int end;
         if (line[i] == '"')
         {
            end = line.IndexOf('"', i + 1);
            if (end < 0) end = line.Length;
            words.Add(line.Substring(i + 1, end - i - 1));
            // Skips the closing quote; a character right after it starts a new word.
            i = end + 1;
            continue;
         }
         for (end = i; end < line.Length && !char.IsWhiteSpace(line[end]); end++) { }
         words.Add(line.Substring(i, end - i));
         i = end;
      }
      return words;
   }

   /// <summary>
   /// A missing object becomes an ArgumentException so Execute reports it.
   /// </summary>
   static GameObject Object(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

   // The UI's part: a button's click calls the public method its inspector names.
   static void Click(GameObject g, string path)
   {
      // GetMethod finds only public methods, and Invoke passes no arguments.
      object o = Target(g, path, out string method);
      (o.GetType().GetMethod(method) ?? throw new ArgumentException($"{o.GetType().Name} has no {method}")).Invoke(o, null);
   }

   // "Component.member.member": the first word names a component type on the object (or GameObject);
   // a number between the dots is an index into a list.
   static object Get(GameObject g, string path)
   {
      object o = Target(g, path, out string last);
      return Member(o, last, out _)(null);
   }

   static void Set(GameObject g, string path, string text)
   {
      object o = Target(g, path, out string last);
      // This first call only learns the member's declared type. The text is parsed as a Vector3,
      // an enum name, or through Convert.ChangeType, so "3" for an int field becomes 3.
      Member(o, last, out Type type);
      object value = type == typeof(Vector3) ? ParseVector(text)
         : type.IsEnum ? Enum.Parse(type, text)
         : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
      // A one-element array makes the accessor write instead of read.
      Member(o, last, out _)(new[] { value });
   }

   static object Target(GameObject g, string path, out string last)
   {
      // The type is looked up in the Game assembly, then in UnityEngine, then by simple name
      // across all loaded assemblies; First throws InvalidOperationException if none match. Middle
      // parts index a list or read a member. For "II_LUCHNIK.Arrovv.0.activeSelf", the path goes
      // from the component to its array, then to element 0, and returns "activeSelf" unread.
      var parts = path.Split('.');
      object o = parts[0] == "GameObject" ? g
         : g.GetComponent(Type.GetType(parts[0] + ", Game") ?? Type.GetType("UnityEngine." + parts[0] + ", UnityEngine")
            ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0]))
         ?? throw new ArgumentException($"{g.name} has no {parts[0]}");
      for (int i = 1; i < parts.Length - 1; i++)
         o = o is IList list && int.TryParse(parts[i], out int n) ? list[n] : Member(o, parts[i], out _)(null);
      last = parts[parts.Length - 1];
      return o;
   }

   // A getter (no argument) or setter (one argument) for a field or property, private ones too.
   static Func<object[], object> Member(object o, string name, out Type type)
   {
      const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
      // Walks from the runtime type up through its base types with DeclaredOnly, so private
      // members of base classes are found. At each level fields win over properties, and the
      // nearest declaration wins. The accessor captures o.
      for (Type t = o.GetType(); t != null; t = t.BaseType)
      {
         FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
         if (f != null)
         {
            type = f.FieldType;
            return a => { if (a == null) return f.GetValue(o); f.SetValue(o, a[0]); return null; };
         }
         PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
         if (p != null)
         {
            type = p.PropertyType;
            return a => { if (a == null) return p.GetValue(o); p.SetValue(o, a[0]); return null; };
         }
      }
      throw new ArgumentException($"{o.GetType().Name} has no {name}");
   }

   static Vector3 ParseVector(string text)
   {
      // Accepts "(1.5,0,-2)" or "1, 2, 3", since parentheses are trimmed only at the ends. Fewer
      // than three numbers throws IndexOutOfRangeException; extra numbers are ignored.
      var v = text.Trim('(', ')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
      return new Vector3(v[0], v[1], v[2]);
   }

   static string Format(object v)
   {
      // Case order matters. Unity objects come before IEnumerable, so an enumerable Transform
      // shows its name, and the implicit bool test prints destroyed objects as "null". String also
      // comes before IEnumerable so it is not split into chars. Lists are formatted recursively,
      // e.g. "[Arrow0, Arrow1]".
      switch (v)
      {
         case null: return "null";
         case UnityEngine.Object o: return o ? o.name : "null";
         case float f: return f.ToString(CultureInfo.InvariantCulture);
         case string s: return s;
         case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
         default: return Convert.ToString(v, CultureInfo.InvariantCulture);
      }
   }
}

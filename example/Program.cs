// The start: plays the game's scenes on the engine stand-in and takes one command a line from standard
// input: "Type.Method args", "Type.field.field = value", "wait S" or "show".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The game's assembly comes first, so FindType, which matches short names only, picks a game
    /// type over an engine type with the same name.
    /// </summary>
    private static readonly Type[] Types = typeof(UIManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();

    public static void Main()
    {
        GameScenes.Start();
        // Runs until standard input ends, when ReadLine returns null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                // A quoted run stays one word with its quotes removed. `MessageManager.ShowMessage
                // "Well done"` gives the words "MessageManager.ShowMessage" and "Well done".
                Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
            }
            catch (Exception e)
            {
                // Exceptions from invoked methods arrive wrapped in TargetInvocationException, so
                // the inner message is printed. The loop then goes on with the next line.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    private static void Run(string[] words)
    {
        if (words[0] == "show") Console.Write(EngineHost.Render());
        // Parsed with the invariant culture, so "wait 0.5" means half a second. A missing number
        // throws and is reported as an error.
        if (words[0] == "wait") EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        if (words[0] == "show" || words[0] == "wait") return;
        string[] path = words[0].Split('.');
        Type type = FindType(path[0]);
        object target = null;
        // Walks the middle names as fields. "UIManager.gameOverCanvasGroup.alpha" first reads
        // gameOverCanvasGroup from the live UIManager, then leaves alpha as the last name.
        foreach (string name in path.Skip(1).SkipLast(1))
        {
            // A null field value makes the next GetType throw, which is reported as an error.
            target = Field(type, ref target, name).GetValue(target);
            type = target.GetType();
        }
        // Only the exact form "path = value" assigns; any other word count is treated as a call.
        if (words.Length == 3 && words[1] == "=")
        {
            FieldInfo field = Field(type, ref target, path[^1]);
            field.SetValue(target, Convert(words[2], field.FieldType));
            return;
        }
        // By argument count, then the first overload whose arguments convert.
        foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == path[^1]))
        {
            // An extension method's first parameter is the extended MonoBehaviour. It is not taken
            // from the words; any live MonoBehaviour fills it in at the Invoke below.
            int skip = method.IsDefined(typeof(ExtensionAttribute)) ? 1 : 0;
            Type[] parameters = method.GetParameters().Skip(skip).Select(p => p.ParameterType).ToArray();
            // words[0] is the path, so the argument count is words.Length - 1.
            if (parameters.Length != words.Length - 1) continue;
            object[] values;
            try
            {
                // A word that does not convert makes this overload fail silently, and the next
                // overload with the same name is tried.
                values = parameters.Select((parameter, i) => Convert(words[i + 1], parameter)).ToArray();
            }
            catch (Exception)
            {
                continue;
            }
            // An instance method with no target from the path runs on the scene's live object of
            // that type.
            object result = method.Invoke(method.IsStatic ? null : target ?? Live(type), skip == 1 ? values.Prepend(Live(typeof(MonoBehaviour))).ToArray() : values);
            // Void methods return null, so they print nothing.
            if (result != null) Console.WriteLine("= " + result);
            return;
        }
        throw new ArgumentException("no " + path[^1] + " on " + type.Name + " takes those arguments");
    }

    private static Type FindType(string name) => Types.FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);

    private static FieldInfo Field(Type type, ref object target, string name)
    {
        // The default GetField binding finds only public fields, so private [SerializeField]
        // fields cannot be read or set from a command.
        FieldInfo field = type.GetField(name) ?? throw new ArgumentException("no field " + name + " on " + type.Name);
        // Static fields need no object. For instance fields, a missing target becomes the live
        // object of the type.
        if (target == null && !field.IsStatic) target = Live(type);
        return field;
    }

    private static object Live(Type type) => UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + type.Name);

    // An asset's path stands for the asset, a component type's name for the live object of that type.
    private static object Convert(string text, Type type)
    {
        // Resources is tried first, so a resource name wins over a component type with the same
        // name.
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Resources.Load<UnityEngine.Object>(text) ?? Live(FindType(text));
        // Enums are parsed by member name, for example "RefreshUICoins". Other types go through
        // ChangeType with the invariant culture, so "0.5" becomes a float and "true" a bool.
        return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

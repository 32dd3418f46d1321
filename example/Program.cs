// The start: plays the game's scenes on the engine stand-in and takes one command a line from standard
// input: "Type.Method args", "Type.member.field = value", "wait S" or "show".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    private static readonly Type[] Types = typeof(UIManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();

    public static void Main()
    {
        GameScenes.Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    private static void Run(string[] words)
    {
        if (words[0] == "show")
        {
            Console.Write(EngineHost.Render());
            return;
        }
        if (words[0] == "wait")
        {
            EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        string[] path = words[0].Split('.');
        Type type = FindType(path[0]);
        object target = null;
        foreach (string name in path.Skip(1).SkipLast(1))
        {
            target = Member(type, ref target, name).GetValue(target);
            type = target.GetType();
        }
        if (words.Length == 3 && words[1] == "=")
        {
            dynamic member = Member(type, ref target, path[^1]);
            member.SetValue(target, Convert(words[2], member is FieldInfo ? member.FieldType : member.PropertyType));
            return;
        }
        string[] args = words.Skip(1).ToArray();
        foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == path[^1]))
        {
            Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
            bool extension = method.IsDefined(typeof(ExtensionAttribute));
            if (parameters.Length - (extension ? 1 : 0) != args.Length) continue;
            object[] values;
            try
            {
                values = args.Select((arg, i) => Convert(arg, parameters[i + (extension ? 1 : 0)])).ToArray();
            }
            catch (Exception)
            {
                continue;
            }
            if (extension) values = values.Prepend(Live(typeof(MonoBehaviour))).ToArray();
            object result = method.Invoke(method.IsStatic ? null : target ?? Live(type), values);
            if (result != null) Console.WriteLine("= " + result);
            return;
        }
        throw new ArgumentException("no " + path[^1] + " on " + type.Name + " takes those arguments");
    }

    private static Type FindType(string name)
    {
        return Types.FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);
    }

    // A field or property; an instance one is read on the live object of the type.
    private static dynamic Member(Type type, ref object target, string name)
    {
        dynamic member = (MemberInfo)type.GetField(name) ?? type.GetProperty(name) ?? throw new ArgumentException("no " + name + " on " + type.Name);
        if (target == null && !(member is FieldInfo field ? field.IsStatic : member.GetMethod.IsStatic)) target = Live(type);
        return member;
    }

    private static object Live(Type type)
    {
        return UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + type.Name);
    }

    // An asset's path stands for the asset, a component type's name for the live object of that type.
    private static object Convert(string text, Type type)
    {
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Resources.Load<UnityEngine.Object>(text) ?? Live(FindType(text));
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// Runs the game as its start command does, typed commands in and printed lines out, each run in a
/// fresh load of the program so no static state is shared between runs.
/// </summary>
public static class Game
{
    public static string NewData() => Directory.CreateTempSubdirectory("td-").FullName;

    public static string Run(string data, string commands, Action<Assembly> before = null, params string[] args)
    {
        var context = new AssemblyLoadContext("game", true);
        try
        {
            Assembly game = context.LoadFromAssemblyPath(typeof(Program).Assembly.Location);
            before?.Invoke(game);
            var output = new StringWriter();
            game.GetType("Program").GetMethod("Run").Invoke(null, new object[] { new[] { "--data", data }.Concat(args).ToArray(), new StringReader(commands), output });
            return output.ToString();
        }
        finally { context.Unload(); }
    }

    /// <summary>The text of the shown label whose path ends with the name, in the last show.</summary>
    public static string Label(string output, string name)
    {
        string show = output.Substring(output.LastIndexOf("scene: "));
        string line = show.Split('\n').LastOrDefault(l => l.StartsWith("text ") && l.Replace("text ", "text /").Contains("/" + name + ": "));
        return line?.Substring(line.IndexOf(": ") + 2).TrimEnd('\r');
    }
}

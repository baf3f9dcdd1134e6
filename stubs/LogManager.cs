// Stand-in for the maker's VisionFramework.Log package (LogManager), which no registry serves:
// only the members the library calls, writing each line to standard error.
using Newtonsoft.Json;

namespace VisionFramework.Log
{
    public class Logger
    {
        private readonly string _name;

        public Logger(string name) { _name = name; }

        public Logger GetLogger(string name) => new Logger(name);

        public void Debug(string text) => Write("DEBUG", text, null, null);

        public void Error(string text, object data, Exception exception) => Write("ERROR", text, data, exception);

        private void Write(string level, string text, object data, Exception exception)
        {
            var line = $"{DateTime.Now:O} [{level}] {_name}: {text}";
            if (data != null) line += " " + JsonConvert.SerializeObject(data);
            if (exception != null) line += " " + exception;
            Console.Error.WriteLine(line);
        }
    }
}

namespace VisionFramework.Log.Manager
{
    public static class LogManager
    {
        public static Logger Log { get; } = new Logger("Default");
    }
}

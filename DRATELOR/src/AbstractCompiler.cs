using System;

namespace DRATELOR
{
    /// <summary>
    /// Base of the compilers: compiles a project and finds file and line in its messages.
    /// </summary>
    public abstract class AbstractCompiler
    {
        /// <summary>
        /// Compiler name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The manager that runs the compile (messages, command runner, configuration).
        /// </summary>
        public CompilerManager Manager { get; set; }

        /// <summary>
        /// File, kind ("error"/"warnning") and line of a compiler message, or null when the line is
        /// no such message.
        /// </summary>
        public abstract Tuple<string, string, int> GetMessageLocation(string srcMsg);

        /// <summary>
        /// Compiles the project.
        /// </summary>
        public abstract bool Compile(Project project);
    }

    /// <summary>
    /// Raised when a compile starts.
    /// </summary>
    public class CompileEventArgs : EventArgs
    {
        /// <summary>
        /// The project being compiled.
        /// </summary>
        public Project CompileProject { get; set; }

        /// <summary>
        /// The compiler used.
        /// </summary>
        public AbstractCompiler Compiler { get; set; }

        /// <summary>
        /// "Debug" or "Release".
        /// </summary>
        public string CompileConfiguration { get; set; }
    }

    /// <summary>
    /// A message of the compiler manager.
    /// </summary>
    public class CompileManagerMessageEventArgs : EventArgs
    {
        /// <summary>
        /// The message text.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Creates the event data for msg.
        /// </summary>
        public CompileManagerMessageEventArgs(string msg)
        {
            Message = msg;
        }
    }
}

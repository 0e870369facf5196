// Stand-in for torneTec.Common.MessageHandler, the maker's message library: only what the component calls.
// A submitted message is recorded in MessageHandlerFactory.Submitted and written to MessageHandlerFactory.Output.
namespace torneTec.Common.MessageHandler
{
    public enum Severity
    {
        Notice,
        Warning,
        Error,
    }

    public enum DialogFormat
    {
        None,
        Popup,
    }

    /// <summary>
    /// A message of a module: its numbers say which module sent it and which text it has.
    /// </summary>
    public abstract class BaseMessage(Severity severity)
    {
        public Severity Severity { get; } = severity;

        public string ModuleName { get; protected set; }

        public int MainModuleNumber { get; protected set; }

        public int SubModuleNumber { get; protected set; }

        public int MessageCode { get; protected set; }

        public DialogFormat DialogFormat { get; protected set; }

        public List<string> Parameters { get; } = [];

        protected void AddParameter(string parameter) => Parameters.Add(parameter);

        public override string ToString() =>
            $"{Severity} {ModuleName} {MainModuleNumber}.{SubModuleNumber}.{MessageCode} {GetType().Name}: {string.Join(" | ", Parameters)}";
    }

    public interface IMessageHandler
    {
        void SubmitMessage(BaseMessage message);
    }

    public static class MessageHandlerFactory
    {
        public static List<BaseMessage> Submitted { get; } = [];

        public static TextWriter Output { get; set; } = Console.Out;

        public static IMessageHandler CreateMessageHandler(int mainModuleNumber, int subModuleNumber, string moduleName) => new Handler();

        private sealed class Handler : IMessageHandler
        {
            public void SubmitMessage(BaseMessage message)
            {
                Submitted.Add(message);
                Output?.WriteLine(message);
            }
        }
    }
}

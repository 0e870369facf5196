// Stand-in for the maker's message handler library (torneTec.Common.MessageHandler): the messages a module submits
// to the message viewer. Submitted messages are kept in MessageHandlerFactory.SubmittedMessages.
namespace torneTec.Common.MessageHandler;

public enum Severity { Notice }

public enum DialogFormat { Popup }

/// <summary>A message of a module, with its code and parameters.</summary>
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
}

public interface IMessageHandler
{
    void SubmitMessage(BaseMessage message);
}

public static class MessageHandlerFactory
{
    public static List<BaseMessage> SubmittedMessages { get; } = [];

    public static IMessageHandler CreateMessageHandler(int mainModuleNumber, int subModuleNumber, string moduleName) => new MessageHandler();

    private sealed class MessageHandler : IMessageHandler
    {
        public void SubmitMessage(BaseMessage message) => SubmittedMessages.Add(message);
    }
}

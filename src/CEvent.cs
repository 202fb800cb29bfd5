/// <summary>
/// Handler for events that carry an event object with their data.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

/// <summary>
/// The event object a DataEventHandlerFunction receives.
/// </summary>
public class CEvent
{
}

using System.Collections.Generic;
using EnumUtil;

/// <summary>
/// The game's events, by type and name. UnSubscribe removes a handler equal to the one given, so a
/// new delegate of the same method removes it.
/// </summary>
public class EventManager
{
    public delegate void VoidEvents();

    Dictionary<KeyValuePair<EventTye, string>, VoidEvents> events = new Dictionary<KeyValuePair<EventTye, string>, VoidEvents>();

    public void Subscribe(EventTye type, string name, VoidEvents handler)
    {
        KeyValuePair<EventTye, string> key = new KeyValuePair<EventTye, string>(type, name);
        VoidEvents handlers;
        events.TryGetValue(key, out handlers);
        events[key] = handlers + handler;
    }

    public void UnSubscribe(EventTye type, string name, VoidEvents handler)
    {
        KeyValuePair<EventTye, string> key = new KeyValuePair<EventTye, string>(type, name);
        VoidEvents handlers;
        if (events.TryGetValue(key, out handlers))
        {
            events[key] = handlers - handler;
        }
    }

    /// <summary>
    /// Calls the handlers subscribed under that type and name; with none, nothing happens.
    /// </summary>
    public void Trigger(EventTye type, string name)
    {
        VoidEvents handlers;
        if (events.TryGetValue(new KeyValuePair<EventTye, string>(type, name), out handlers) && handlers != null)
        {
            handlers();
        }
    }
}

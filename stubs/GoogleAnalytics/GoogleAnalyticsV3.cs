// Stand-in for the Google Analytics plug-in: each event is logged as one line instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("Analytics: " + builder.category + " / " + builder.action + " / " + builder.label + " = " + builder.value);
    }
}

public class EventHitBuilder
{
    internal string category;
    internal string action;
    internal string label;
    internal long value;

    public EventHitBuilder SetEventCategory(string category)
    {
        this.category = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        this.action = action;
        return this;
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        this.label = label;
        return this;
    }

    public EventHitBuilder SetEventValue(long value)
    {
        this.value = value;
        return this;
    }
}

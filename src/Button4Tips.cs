using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press-and-hold tips: Util.AddClick4Tips sets onDown and onUp, fired by the pointer going down and
/// up.
/// </summary>
public class Button4Tips : EventTrigger
{
    public EventTriggerListener.VoidDelegate onDown;
    public EventTriggerListener.VoidDelegate onUp;

    /// <summary>
    /// As EventTriggerListener.Get: the one already on the object, or a new one.
    /// </summary>
    public static Button4Tips Get(GameObject go)
    {
        Button4Tips listener = go.GetComponent<Button4Tips>();
        if (listener == null)
        {
            listener = go.AddComponent<Button4Tips>();
        }
        return listener;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }
}

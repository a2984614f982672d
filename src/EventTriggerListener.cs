/*
 * Routes Unity EventSystem pointer, selection and drag callbacks to plain delegate fields that Lua
 * scripts can assign through xLua. Callers fetch or attach the component with Get and then set the
 * delegates. Each override invokes its delegate only when one is set. Pointer and selection
 * handlers pass the owning GameObject. Drag handlers pass the raw PointerEventData, so position
 * and delta stay available.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class EventTriggerListener : EventTrigger
{
    [XLua.CSharpCallLua]
    public delegate void VoidDelegate(GameObject go);

    [XLua.CSharpCallLua]
    public delegate void VoidPointerDelegate(PointerEventData eventData);

    /// <summary>
    /// These are plain fields, so assigning one replaces its handler instead of adding to it, and a
    /// null field turns the matching event into a no-op.
    /// </summary>
    public VoidDelegate onClick; // 单击
    public VoidDelegate onDown;  // 点击
    public VoidDelegate onEnter; // 悬浮
    public VoidDelegate onExit;  // 退出
    public VoidDelegate onUp;    // 抬起

    public VoidDelegate onSelect;       // 选中
    public VoidDelegate onUpdateSelect; // 值改变

    public VoidPointerDelegate onBeginDrag; //开始拖拽
    public VoidPointerDelegate onDrag; //拖拽中
    public VoidPointerDelegate onDrop; //拖放
    public VoidPointerDelegate onEndDrag; //拖拽完成


    /// <summary>
    /// Reuses a listener already on the object and adds one only when none exists. Repeated calls
    /// therefore return the same instance, and delegates set earlier stay attached.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null) onBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(eventData);
    }

    public override void OnDrop(PointerEventData eventData)
    {
        if(onDrop != null) onDrop(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(eventData);
    }

    /// <summary>
    /// Fires onUp whenever the application loses focus, whether or not a press is in progress, so
    /// handlers must tolerate an up without a matching down.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            if (onUp != null) onUp(gameObject);
        }
    }
}

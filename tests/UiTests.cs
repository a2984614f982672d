/*
 * Exercises the game's own UI components one at a time in the empty scene: progress bar, stepper,
 * radio group, tiled image, sound buttons, input placeholder, name-plate sizing, animated
 * selection rectangle and event trigger listener. Ui and UiChild add a RectTransform before any
 * other component so layout code finds one. Click raises a button's click with fresh pointer data.
 * Most tests call a component's methods directly and assert on the transforms, texts, colours and
 * flags those calls change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    private static GameObject Ui(string name, params System.Type[] components)
    {
        return new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
    }

    private static GameObject UiChild(GameObject parent, string name, params System.Type[] components)
    {
        return Child(parent, name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
    }

    private static void Click(GameObject go)
    {
        go.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    [Fact]
    public void ProgressBarNarrowsOrSlides()
    {
        var root = Ui("Progress");
        var mask = (RectTransform)UiChild(root, "Mask").transform;
        var bar = (RectTransform)UiChild(mask.gameObject, "Bar").transform;
        // The bar is 200 wide, so fractions scale against 200: 0.25 slides it to 50.
        bar.sizeDelta = new Vector2(200, 20);
        var progress = root.AddComponent<ProgressBar>();

        progress.SetPercent(0.25f);
        Assert.Equal(50, bar.anchoredPosition.x);
        progress.SetPercent(1, 0);
        Assert.Equal(0, bar.anchoredPosition.x);
        // With direction RL the bar slides left; 3 of 2 gives the full width, -200.
        progress.lrDirection = "RL";
        progress.SetPercent(3, 2);
        Assert.Equal(-200, bar.anchoredPosition.x);
        // Type 1 resizes the mask instead of sliding the bar. -1 gives width 0 and 1 of 4 gives
        // 0.25 * 200 = 50, while the bar keeps its last position.
        progress.Type = 1;
        progress.SetPercent(-1);
        Assert.Equal(0, mask.sizeDelta.x);
        progress.SetPercent(1, 4);
        Assert.Equal(50, mask.sizeDelta.x);
        Assert.Equal(-200, bar.anchoredPosition.x);
    }

    [Fact]
    public void StepperTurnsPages()
    {
        var root = Ui("Stepper");
        var txt = UiChild(root, "txt", typeof(Text)).GetComponent<Text>();
        var next = UiChild(root, "nextBtn", typeof(Button));
        var prev = UiChild(root, "prevBtn", typeof(Button));
        var stepper = root.AddComponent<Stepper>();
        Assert.Equal(txt.transform, root.transform.GetChild(2));
        var pages = new List<int>();
        stepper.Init(pages.Add);

        // Page 1 of 3 disables the previous button, and two next clicks reach 3/3 and disable
        // next. The third next click adds nothing, and one back click returns to 2. The leading 1
        // in pages comes from SetTotalValue itself.
        stepper.SetTotalValue(1, 3);
        Assert.False(prev.GetComponent<Button>().interactable);
        Click(next);
        Click(next);
        Assert.Equal("3/3", txt.text);
        Assert.False(next.GetComponent<Button>().interactable);
        Click(next);
        Click(prev);
        Assert.Equal(new[] { 1, 2, 3, 2 }, pages);
        // A current page above the total falls back to 1, and a total of 0 shows as 1/1.
        stepper.SetTotalValue(5, 3);
        Assert.Equal("1/3", txt.text);
        stepper.SetTotalValue(2, 0);
        Assert.Equal("1/1", txt.text);
    }

    [Fact]
    public void RadioButtonGroupSelectsOne()
    {
        var root = Ui("Tabs", typeof(ToggleGroup));
        var radio = root.AddComponent<RadioButtonGroup>();
        // The three toggles share the root's ToggleGroup, and each label carries an Outline for
        // the highlight colour.
        for (var i = 0; i < 3; i++)
        {
            var tab = UiChild(root, "tab" + i, typeof(Toggle));
            tab.GetComponent<Toggle>().group = root.GetComponent<ToggleGroup>();
            radio.toggleList.Add(tab.GetComponent<Toggle>());
            radio.textList.Add(UiChild(tab, "label", typeof(Text), typeof(Outline)).GetComponent<Text>());
        }
        radio.outline = true;
        radio.highlightOutlineColor = Color.red;
        // One frame runs before Init; nothing is selected yet, so the index is -1.
        Frames(1);
        var picks = new List<int>();
        radio.Init(picks.Add);
        Assert.Equal(-1, radio.GetSelectedIndex());

        // Indexes start at 1. OnSelect(2) turns on the second toggle and colours its text yellow
        // with a red outline, leaving the others white with black outlines.
        radio.OnSelect(2);
        Assert.Equal(new[] { false, true, false }, radio.toggleList.Select(t => t.isOn));
        Assert.Equal(new[] { Color.white, Color.yellow, Color.white }, radio.textList.Select(t => t.color));
        Assert.Equal(Color.red, radio.textList[1].GetComponent<Outline>().effectColor);
        Assert.Equal(Color.black, radio.textList[0].GetComponent<Outline>().effectColor);

        // Clicking the third toggle twice keeps it on, and the group reports 3 only once, so picks
        // ends as 2, 3.
        radio.toggleList[2].OnPointerClick(null);
        radio.toggleList[2].OnPointerClick(null);
        Assert.Equal(new[] { false, false, true }, radio.toggleList.Select(t => t.isOn));
        Assert.Equal(3, radio.GetSelectedIndex());
        Assert.Equal(new[] { 2, 3 }, picks);

        // ShowNum(2) shows only the first two toggles; -1 shows all of them.
        radio.ShowNum(2);
        Assert.Equal(new[] { true, true, false }, radio.toggleList.Select(t => t.gameObject.activeSelf));
        radio.ShowNum(-1);
        Assert.All(radio.toggleList, t => Assert.True(t.gameObject.activeSelf));
    }

    [Fact]
    public void TiledImageRepeatsItsTexture()
    {
        var tiled = Ui("Tiles").AddComponent<TiledImage>();
        // Without a texture the uvRect stays the unit rect.
        tiled.rectTransform.sizeDelta = new Vector2(10, 10);
        Assert.Equal(new Rect(0, 0, 1, 1), tiled.uvRect);
        tiled.texture = new Texture2D(64, 32);
        tiled.nativeSize = new Vector2(64, 32);
        // With a native size of 64 x 32, a 256 x 64 rect repeats the texture 256 / 64 = 4 times
        // across and 64 / 32 = 2 times down.
        tiled.rectTransform.sizeDelta = new Vector2(256, 64);
        Assert.Equal(new Rect(0, 0, 4, 2), tiled.uvRect);
        tiled.SetWidthMultiple(2);
        Assert.Equal(new Rect(0, 0, 2, 2), tiled.uvRect);
        tiled.SetHeightMultiple(3);
        Assert.Equal(new Rect(0, 0, 2, 3), tiled.uvRect);
        // Multiples set the size from the native size: 1.5 * 64 = 96 and 0.5 * 32 = 16.
        tiled.SetWidthAndHeightMultiple(1.5f, 0.5f);
        Assert.Equal(new Vector2(96, 16), tiled.rectTransform.sizeDelta);
    }

    [Fact]
    public void ExtentionButtonsPlayTheirClip()
    {
        var played = new List<string>();
        // The audio function is static on LuaManager; here it collects clip names for the
        // assertions.
        LuaManager.setPlayAudioFunc(clip => played.Add(clip.name));
        var button = Ui("Buy").AddComponent<ExtentionButton>();
        button.audioClip = new AudioClip { name = "coin" };
        Button engine = button;

        // With no callback set, a click only logs and plays nothing; once set, both click and
        // submit call it and play the clip.
        engine.OnPointerClick(null);
        Assert.Empty(played);
        Assert.True(Logged("onClick"));
        var clicks = 0;
        button.onClickCallback = () => clicks++;
        engine.OnPointerClick(null);
        engine.OnSubmit(null);
        Assert.Equal(2, clicks);
        Assert.Equal(new[] { "coin", "coin" }, played);

        var plain = Ui("Plain").AddComponent<ExtentionButtonClick>();
        // playAudio without a clip must do nothing, so this block adds one name, making three in
        // all.
        plain.playAudio();
        plain.audioClip = new AudioClip { name = "tap" };
        plain.playAudio();
        Assert.Equal("tap", played.Last());
        Assert.Equal(3, played.Count);
    }

    [Fact]
    public void PlaceholderHidesWhileTheFieldHasFocusAndIsEmpty()
    {
        var field = Ui("Name", typeof(InputField));
        var control = field.AddComponent<InputFieldPlaceHolderControl>();
        control.inputField = field.GetComponent<InputField>();
        control.placeholder = UiChild(field, "Placeholder", typeof(Text)).GetComponent<Text>();

        // Selecting hides the placeholder only while the field is empty, and deselecting shows it
        // again only when empty; a shown placeholder stays shown when the field has text.
        control.onSelected();
        Assert.False(control.placeholder.enabled);
        control.inputField.text = "Bob";
        control.onDeselected();
        Assert.False(control.placeholder.enabled);
        control.inputField.text = string.Empty;
        control.onDeselected();
        Assert.True(control.placeholder.enabled);
        control.inputField.text = "Bob";
        control.onSelected();
        Assert.True(control.placeholder.enabled);
    }

    private static TextMesh Label(GameObject parent, string name, float width)
    {
        var label = Child(parent, name, typeof(TextMesh), typeof(MeshRenderer));
        // The renderer bounds fix the measured text width and a height of 0.3.
        label.GetComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(width, 0.3f, 0));
        return label.GetComponent<TextMesh>();
    }

    [Fact]
    public void NamePlatesFitTheirText()
    {
        var sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        var plate = new GameObject("Plate", typeof(SpriteRenderer));
        // The plate is filled while inactive, so activating it sizes the sprite from texts already
        // set.
        plate.SetActive(false);
        plate.GetComponent<SpriteRenderer>().sprite = sprite;
        var fit = plate.AddComponent<AutoSpriteSizeByText>();
        fit.nameTxt = Label(plate, "name", 1.2f);
        fit.nameTrans = fit.nameTxt.transform;
        fit.nameTextMeshRender = fit.nameTxt.GetComponent<Renderer>();
        fit.lvTxt = Label(plate, "lv", 0.2f);
        fit.lvTrans = fit.lvTxt.transform;
        fit.nameTxt.text = "Bob";
        fit.lvTxt.text = "5";
        plate.SetActive(true);

        // The sprite is 0.06 larger than the name text each way: a width of 1.2 gives 1.26, a
        // height of 0.3 gives 0.36, and a later width of 2 gives 2.06.
        Assert.Equal(1.26f, plate.GetComponent<SpriteRenderer>().size.x, 4);
        Assert.Equal(0.36f, plate.GetComponent<SpriteRenderer>().size.y, 4);
        Assert.Equal(-0.47f, fit.lvTrans.localPosition.x, 4);
        fit.nameTextMeshRender.bounds = new Bounds(Vector3.zero, new Vector3(2, 0.3f, 0));
        fit.SetText("Alice", "6");
        Assert.Equal("6", fit.lvTxt.text);
        Assert.Equal(2.06f, plate.GetComponent<SpriteRenderer>().size.x, 4);

        var city = new GameObject("City", typeof(SpriteRenderer));
        city.GetComponent<SpriteRenderer>().sprite = sprite;
        var cityFit = city.AddComponent<AutoSpriteSizeByText_CityUI>();
        cityFit.nameTxt = Label(city, "name", 1.2f);
        cityFit.nameTrans = cityFit.nameTxt.transform;
        cityFit.nameTextMeshRender = cityFit.nameTxt.GetComponent<Renderer>();
        cityFit.flagBgRenderer = Child(city, "flagBg", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        cityFit.flagIconRenderer = Child(city, "flagIcon", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        cityFit.flagBgRenderer.gameObject.SetActive(false);

        // With the flag shown, SetText offsets the plate, places the icon and activates the flag
        // background; passing false centres the plate at 0 and hides the icon.
        cityFit.SetText("Town");
        Assert.Equal("Town", cityFit.nameTxt.text);
        Assert.Equal(0.16f, city.transform.localPosition.x, 4);
        Assert.Equal(-0.77f, cityFit.flagIconRenderer.transform.localPosition.x, 4);
        Assert.True(cityFit.flagBgRenderer.gameObject.activeSelf);
        cityFit.SetText("Town", false);
        Assert.Equal(0, city.transform.localPosition.x);
        Assert.False(cityFit.flagIconRenderer.gameObject.activeSelf);
        cityFit.SetText("Town");
        Assert.True(cityFit.flagIconRenderer.gameObject.activeSelf);
    }

    [Fact]
    public void AnimationRectLaysAndPushesOutItsLines()
    {
        var go = new GameObject("Rect");
        go.SetActive(false);
        var rect = go.AddComponent<AnimationRect>();
        for (var i = 0; i < 4; i++)
        {
            rect.lines.Add(Child(go, "line" + i, typeof(MeshRenderer)).transform);
        }
        go.SetActive(true);
        var texture = new Texture2D(2, 2);

        // For the 4 x 2 inner rect at the origin, the bottom line centres at x 2 and is turned 90
        // degrees about y, and the second line centres on the right edge at (4, 0, 1).
        rect.SetRect(new Rect(0, 0, 4, 2), new Rect(-1, -1, 6, 4), texture);
        var bottom = rect.lines[0];
        Assert.Equal(new Vector3(2, 0, 0), bottom.position);
        Assert.Equal(0.4f, bottom.localScale.z, 4);
        Assert.Equal(90, bottom.eulerAngles.y, 3);
        Assert.Equal(new Vector3(4, 0, 1), rect.lines[1].position);
        Assert.Same(texture, bottom.GetComponent<Renderer>().material.mainTexture);
        Assert.Equal(new Vector2(1, 8), bottom.GetComponent<Renderer>().material.mainTextureScale);

        // After 125 frames, about 4.2 s, the bottom line has moved out to z -0.5 with scale 0.5.
        // After 251 frames it is back near its start, and clearing move freezes it there.
        Frames(125);
        Assert.Equal(-0.5f, bottom.position.z, 3);
        Assert.Equal(0.5f, bottom.localScale.z, 3);
        Frames(125);
        Frames(1);
        Assert.Equal(-0.004f, bottom.position.z, 3);
        rect.move = false;
        Frames(10);
        Assert.Equal(-0.004f, bottom.position.z, 3);
    }

    [Fact]
    public void EventTriggerListenerHandsOnEachEvent()
    {
        var go = Ui("Panel");
        // Get returns the listener already on the object rather than adding a second one.
        var listener = EventTriggerListener.Get(go);
        Assert.Same(listener, EventTriggerListener.Get(go));
        var seen = new List<string>();
        var data = new PointerEventData(null);
        listener.onClick = g => seen.Add("click " + g.name);
        listener.onDown = g => seen.Add("down");
        listener.onEnter = g => seen.Add("enter");
        listener.onExit = g => seen.Add("exit");
        listener.onUp = g => seen.Add("up");
        listener.onSelect = g => seen.Add("select");
        listener.onUpdateSelect = g => seen.Add("update select");
        // The drag callbacks receive the event data itself, which must be the same instance that
        // was passed in.
        listener.onBeginDrag = d => seen.Add("begin drag " + (d == data));
        listener.onDrag = d => seen.Add("drag");
        listener.onDrop = d => seen.Add("drop");
        listener.onEndDrag = d => seen.Add("end drag");

        listener.OnPointerClick(data);
        listener.OnPointerDown(data);
        listener.OnPointerEnter(data);
        listener.OnPointerExit(data);
        listener.OnPointerUp(data);
        listener.OnSelect(data);
        listener.OnUpdateSelected(data);
        listener.OnBeginDrag(data);
        listener.OnDrag(data);
        listener.OnDrop(data);
        listener.OnEndDrag(data);
        // One of the two focus changes must end in a further onUp call, the last entry expected.
        EngineHost.SendApplicationFocus(true);
        EngineHost.SendApplicationFocus(false);

        Assert.Equal(new[] { "click Panel", "down", "enter", "exit", "up", "select", "update select", "begin drag True", "drag", "drop", "end drag", "up" }, seen);
    }
}

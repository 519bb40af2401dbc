/*
 * Drives the game from typed lines. Start makes parsing and formatting culture-independent, has
 * Scenes register its builders, loads the named scene and runs one frame. Command then turns each
 * line into engine input or a printed report. Input commands set the pointer, wheel or touches
 * through Engine and advance frames themselves. Control commands find objects by name with
 * Engine.FindAny and report a missing or hidden control through Engine.Print. World points are
 * turned into screen pixels through the main camera before they reach the pointer.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's typed commands (see README.md); points are world coordinates.</summary>
public static class Host
{
    /// <summary>
    /// Gives at most two decimals, with a dot whatever the culture, and drops trailing zeros:
    /// 3.14159 prints as 3.14 and 2.0 as 2.
    /// </summary>
    static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

    public static void Start(string scene)
    {
        // Both the current and the default thread culture are set, so float text in game code and
        // in this host reads and writes with a dot on any machine; int.Parse in the set command
        // depends on this as well.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Load runs the builder registered under the scene name, so Register has to come first.
        Scenes.Register();
        Engine.Load(scene);
        // This frame runs Start on the new scene's behaviours before the first command is read.
        Engine.Frame();
    }

    static Vector2 ToScreen(float x, float y)
    {
        Camera camera = Camera.main;
        // With no main camera, every point maps to the middle of the screen.
        return camera == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : (Vector2)camera.WorldToScreenPoint(new Vector3(x, y, 0f));
    }

    /// <summary>A control the player can reach: it is shown and enabled.</summary>
    static T Control<T>(string name) where T : Behaviour
    {
        // FindAny also sees hidden objects, so a control that exists but is inactive or disabled
        // is reported as not shown rather than as missing; both failures print one line and give
        // null.
        GameObject go = Engine.FindAny(name);
        T control = go == null ? null : go.GetComponent<T>();
        if (control == null) Engine.Print("no " + typeof(T).Name + " " + name);
        else if (!go.activeInHierarchy || !control.enabled) Engine.Print(name + " is not shown");
        else return control;
        return null;
    }

    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces never produce empty words.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The text after the first word with its inner spaces kept: "scene Sandbox Mode" gives
        // "Sandbox Mode". This works because the trimmed line begins with w[0].
        string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : "";
        // The text after the second word: "type SearchField apple pie" gives "apple pie".
        string last = w.Length > 2 ? rest.Substring(w[1].Length).Trim() : "";
        // A missing word throws IndexOutOfRangeException and a non-number throws FormatException;
        // neither is caught here.
        float N(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
        switch (w[0])
        {
            case "scene":
                UnityEngine.SceneManagement.SceneManager.LoadScene(rest);
                Engine.Frame();
                Engine.Frame();
                break;
            case "wait":
                // Runs round(seconds × 60) frames, so "wait 0.5" runs 30.
                Engine.Run(N(1));
                break;
            case "click":
                // A swipe of zero frames: a press and a release at the same point over two frames.
                Swipe(ToScreen(N(1), N(2)), ToScreen(N(1), N(2)), 0);
                break;
            case "swipe":
                // The duration defaults to 0.25 s, which is 15 frames; "swipe 0 0 5 0 1" moves
                // over 60 frames.
                Swipe(ToScreen(N(1), N(2)), ToScreen(N(3), N(4)), Mathf.RoundToInt((w.Length > 5 ? N(5) : 0.25f) * 60f));
                break;
            case "wheel":
                // The amount is split into steps of about 0.1, one frame each, with at least one
                // step: "wheel -0.3" gives three steps of -0.1, and "wheel 0.02" gives one step of
                // 0.02.
                int notches = Math.Max(1, Mathf.RoundToInt(Math.Abs(N(1)) / 0.1f));
                for (int i = 0; i < notches; i++)
                {
                    Engine.Wheel(N(1) / notches);
                    Engine.Frame();
                }
                break;
            case "pinch":
                Pinch(N(1), N(2));
                break;
            case "set":
                // The kind is chosen by the component the object has, found even when hidden, so
                // Control can then report a hidden slider instead of looking for a dropdown. A
                // slider takes a float; a dropdown takes an option index.
                if (Engine.FindAny(w[1])?.GetComponent<Slider>() != null) { Slider slider = Control<Slider>(w[1]); if (slider != null) slider.value = float.Parse(last, CultureInfo.InvariantCulture); }
                else { Dropdown dropdown = Control<Dropdown>(w[1]); if (dropdown != null) dropdown.value = int.Parse(last); }
                Engine.Frame();
                break;
            case "type":
                InputField field = Control<InputField>(w[1]);
                if (field != null) field.text = last;
                Engine.Frame();
                break;
            case "press":
                // The whole rest of the line is the name, so a name with spaces is pressed as
                // typed.
                Button button = Control<Button>(rest);
                // A button out in the world is reached through its collider.
                if (button != null && !(button.transform is RectTransform) && button.GetComponent<Collider2D>() == null) Engine.Print(rest + " can't be pressed");
                else button?.onClick.Invoke();
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "look":
                GameObject found = Engine.FindAny(rest);
                if (found == null) Engine.Print("no object " + rest);
                else Look(found);
                break;
            default:
                Engine.Print("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>Presses at a, moves to b over the given frames, and releases there.</summary>
    static void Swipe(Vector2 a, Vector2 b, int frames)
    {
        // The press frame comes first, then one held frame per step, then the release frame,
        // frames + 2 frames in all. From (0, 0) to (100, 0) over 4 frames the held points are x =
        // 25, 50, 75 and 100. With 0 frames the loop is skipped, so nothing divides by zero.
        Engine.Pointer(a, true, true, false);
        Engine.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Engine.Pointer(a + (b - a) * ((float)i / frames), false, true, false);
            Engine.Frame();
        }
        Engine.Pointer(b, false, false, true);
        Engine.Frame();
    }

    /// <summary>Two fingers about the screen's centre go from d1 to d2 pixels apart in a quarter second.</summary>
    static void Pinch(float d1, float d2)
    {
        // 15 frames make a quarter second at 60 frames a second. The fingers sit at ±now/2 on the
        // x axis, and each one's delta is half the change in their distance. From 100 to 250, step
        // 1 puts them 110 apart at ±55 with deltas of ±5.
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        float before = d1;
        for (int i = 1; i <= 15; i++)
        {
            float now = d1 + (d2 - d1) * i / 15f;
            var step = new Vector2((now - before) / 2f, 0f);
            Engine.Touches(new Touch { position = centre + new Vector2(now / 2f, 0f), deltaPosition = step },
                new Touch { position = centre - new Vector2(now / 2f, 0f), deltaPosition = -step });
            Engine.Frame();
            before = now;
        }
        // No touches for one more frame lifts both fingers.
        Engine.Touches();
        Engine.Frame();
    }

    static void Show()
    {
        // Prints the scene, then the camera's x, y, orthographic size and z angle, then each
        // active object's enabled Text (line breaks shown as |) and Dropdown (index and options),
        // then a count of active objects by name.
        Engine.Print("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Camera camera = Camera.main;
        if (camera != null)
            Engine.Print("camera: " + F(camera.transform.position.x) + " " + F(camera.transform.position.y) + " " + F(camera.orthographicSize) + " " + F(camera.transform.eulerAngles.z));
        foreach (GameObject go in Engine.SceneObjects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) Engine.Print("text " + go.name + ": " + text.text.Replace("\n", "|"));
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null) Engine.Print("dropdown " + go.name + ": " + dropdown.value + " of " + string.Join("|", dropdown.options.Select(o => o.text)));
        }
        // Ordinal order keeps the listing the same under any culture, for example "Brick 3, Crate
        // 2".
        Engine.Print("objects: " + string.Join(", ", Engine.SceneObjects.GroupBy(o => o.name).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Key + " " + g.Count())));
    }

    /// <summary>An object's pose, looks and flags, then its children's.</summary>
    static void Look(GameObject go)
    {
        Transform t = go.transform;
        // The position is in the world, the scale is local, and the angle is about z.
        string line = go.name + ": position " + F(t.position.x) + " " + F(t.position.y) + " angle " + F(t.eulerAngles.z) + " scale " + F(t.localScale.x) + " " + F(t.localScale.y) + " active " + go.activeInHierarchy;
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        Image image = go.GetComponent<Image>();
        // A SpriteRenderer wins over an Image. The colour falls back to any Graphic, so a Text
        // without an Image still reports one.
        Sprite sprite = renderer != null ? renderer.sprite : image?.sprite;
        Color? colour = renderer != null ? renderer.color : go.GetComponent<Graphic>()?.color;
        // "none" appears only for a renderer or image without a sprite; an object with neither
        // gets no sprite word.
        if (renderer != null || image != null) line += " sprite " + (sprite == null ? "none" : sprite.name);
        if (colour != null) line += " colour " + F(colour.Value.r) + " " + F(colour.Value.g) + " " + F(colour.Value.b) + " " + F(colour.Value.a);
        if (renderer != null) line += " layer " + renderer.sortingLayerName;
        Engine.Print(line);
        // Depth first, children in order, inactive ones included.
        for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i).gameObject);
    }
}

/*
 * Drives the game from text commands. Boot resets the Engine, registers the scenes once, loads
 * scene 0 and runs frames. Run splits each line into words and turns them into clicks, slider and
 * drag input, messages, waits and screen listings. Targets are found by reflection over the
 * components of Engine.Live(), by type name and field name. Every printed line, from a command or
 * from the engine through Engine.Output, goes through Write. Write prints it and also collects it
 * in a buffer that Boot and Run clear first, so each call returns only what it caused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the player: boots the game, runs frames and turns typed commands into
/// touches, messages and waits. Each command is echoed, then what it caused is printed.
/// </summary>
public class CommandRunner
{
    /// <summary>
    /// Fixed step given to Engine.Frame; "wait" turns seconds into frames with it.
    /// </summary>
    public const float FrameTime = 1f / 30;

    /// <summary>
    /// Static, so Scenes.Register runs once per process even across repeated Boot calls or several
    /// runners.
    /// </summary>
    static bool registered;
    readonly TextWriter output;
    readonly StringBuilder caused = new StringBuilder();

    public CommandRunner(TextWriter output)
    {
        this.output = output;
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>
    /// A fresh start: scene 0 loads, and its GameRoot loads the menu.
    /// </summary>
    public string Boot(int width, int height)
    {
        caused.Clear();
        Engine.Reset();
        // The engine's own lines go through Write too, so they are printed and collected like
        // command output.
        Engine.Output = Write;
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        Screen.SetResolution(width, height, true);
        SceneManager.LoadScene(0);
        // Three frames run after the load request, with no command echo; whatever prints meanwhile
        // is Boot's result.
        Frames(3);
        return caused.ToString();
    }

    /// <summary>
    /// Runs one command line and returns what it printed.
    /// </summary>
    public string Run(string line)
    {
        caused.Clear();
        // Any run of spaces splits words the same way. A blank line returns at once and prints
        // nothing, not even the echo.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // The echo is written to output only, not into caused, so the returned text holds just the
        // command's effects.
        output.WriteLine("> " + line.Trim());
        // A missing word indexes past the array, a bad number fails to parse, and a missing dot or
        // unknown target throws an ArgumentException (Substring's ArgumentOutOfRangeException
        // included). A field of another type fails its cast. Each of these ends the command with
        // the exception's message printed.
        try
        {
            Do(words);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            Write(e.Message);
        }
        return caused.ToString();
    }

    void Do(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "slide":
                // Sets the slider's value directly, then runs one frame, as every input command
                // here does.
                Field<Slider>(words[1]).value = float.Parse(words[2], CultureInfo.InvariantCulture);
                Frames(1);
                break;
            case "drag":
                Drag(Find(words[1]).gameObject, float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "send":
                Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "wait":
                // Seconds are rounded to whole frames at 30 per second: "wait 0.5" runs 15 frames,
                // while "wait 0.01" rounds to 0 and runs none.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
                break;
            case "show":
                Show();
                break;
            case "where":
                // Lists every live object with that name, active or not, with its path, world
                // position and Euler angles.
                foreach (GameObject go in Engine.Live().Where(g => g.name == words[1]))
                {
                    Write(Path(go) + " at " + go.transform.position + " turned " + go.transform.eulerAngles);
                }
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Write("commands: click Type[#n].field, slide Type.field value, drag Type dx, send Object Method [arg], wait seconds, show, where Object, quit");
                break;
        }
    }

    void Click(string target)
    {
        // Find hands back an inactive button only when no #n is given and none of that type is
        // active, which is how "not on screen" is reached.
        Button button = Field<Button>(target);
        if (!button.gameObject.activeInHierarchy)
        {
            Write(target + " is not on screen");
        }
        else if (!button.interactable)
        {
            Write(target + " is disabled");
        }
        else
        {
            // The listeners are invoked directly; no pointer events are sent.
            button.onClick.Invoke();
            Frames(1);
        }
    }

    /// <summary>
    /// Pointer down, a drag of dx pixels and up.
    /// </summary>
    void Drag(GameObject go, float dx)
    {
        // One event object serves down, drag and up. Its position is set to (dx, 0) only after
        // OnPointerDown, so OnDrag and OnPointerUp see dx. Only handlers on this object itself are
        // called.
        PointerEventData data = new PointerEventData();
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        data.position = new Vector2(dx, 0);
        foreach (IDragHandler handler in go.GetComponents<IDragHandler>())
        {
            handler.OnDrag(data);
        }
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        Frames(1);
    }

    /// <summary>
    /// GameObject.SendMessage, as the phone or a hit would; the argument takes the method's
    /// parameter type.
    /// </summary>
    void Send(string name, string method, string arg)
    {
        // Takes the first active object with that exact name; unlike "where", inactive ones are
        // skipped.
        GameObject go = Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (go == null)
        {
            Write("no " + name);
            return;
        }
        object value = null;
        if (arg != null)
        {
            // The argument type comes from the first component with an instance method of that
            // name, public or not, taking exactly one parameter. If none has one, the text is sent
            // as a string.
            Type type = go.GetComponents<Component>()
                .Select(c => c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                .Where(m => m != null && m.GetParameters().Length == 1)
                .Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault() ?? typeof(string);
            value = Convert(arg, type);
        }
        go.SendMessage(method, value);
        Frames(1);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(Vector3))
        {
            // "1,2,3" becomes (1, 2, 3), parsed with the invariant culture so '.' is the decimal
            // point; fewer than three parts index past the array.
            float[] v = arg.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        // Other types go through IConvertible, e.g. "0.5" to a float or "3" to an int.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What the screen shows: each active text, button, slider and image, by its path.
    /// </summary>
    void Show()
    {
        foreach (GameObject go in Engine.Live().Where(g => g.transform.parent == null))
        {
            Show(go.transform);
        }
    }

    void Show(Transform t)
    {
        // Checks activeSelf: the walk stops at the first inactive object, so anything printed is
        // active in the hierarchy.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        foreach (Component c in t.GetComponents<Component>())
        {
            string path = Path(t.gameObject);
            // Empty texts are skipped. One object can print several lines, one per matching
            // component, all with the same path.
            if (c is Text && !string.IsNullOrEmpty(((Text)c).text))
            {
                Write(path + " \"" + ((Text)c).text + "\"");
            }
            else if (c is Button)
            {
                Write(path + (((Button)c).interactable ? " [button]" : " [button, disabled]"));
            }
            else if (c is Slider)
            {
                Write(path + " slider " + ((Slider)c).value.ToString(CultureInfo.InvariantCulture));
            }
            else if (c is Image && (((Image)c).sprite != null || ((Image)c).fillAmount < 1))
            {
                // An image prints only with a sprite or a fill below 1, e.g. sprite "imgHp" at
                // fill 0.7 prints "<imgHp> fill 0.70". Its color follows unless it is white.
                Image image = (Image)c;
                Write(path + " <" + (image.sprite != null ? image.sprite.name : "") + ">"
                    + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                    + (image.color != Color.white ? " " + image.color : ""));
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i));
        }
    }

    /// <summary>
    /// Type.field or Type#n.field: that field of the live component of that type (#n: the n-th
    /// active one).
    /// </summary>
    T Field<T>(string target) where T : class
    {
        // Splits at the last dot: "GamePanel#1.txtWave" gives the component "GamePanel#1" and the
        // field "txtWave". With no dot, LastIndexOf is -1 and Substring throws.
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        FieldInfo field = c.GetType().GetField(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (field == null)
        {
            throw new ArgumentException(c.GetType().Name + " has no field " + target.Substring(dot + 1));
        }
        return (T)field.GetValue(c);
    }

    static Component Find(string type)
    {
        string[] parts = type.Split('#');
        // "#n" counts from zero among active matches, so "Type#1" is the second one. Names match
        // the class name without its namespace.
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        List<Component> found = Engine.Live().SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == parts[0]).ToList();
        List<Component> active = found.Where(c => c.gameObject.activeInHierarchy).ToList();
        // With no #n and nothing active, the first hidden match is returned so callers can report
        // it; with #n, only active ones count.
        if (parts.Length == 1 && active.Count == 0 && found.Count > 0)
        {
            return found[0];
        }
        if (n >= active.Count)
        {
            throw new ArgumentException("no " + type + " on screen");
        }
        return active[n];
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    public void Frames(int count)
    {
        // Stops once a quit is requested, so a long wait ends early after the game quits.
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    void Write(string line)
    {
        caused.AppendLine(line);
        output.WriteLine(line);
    }
}

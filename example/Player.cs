// The player's commands: what a person at the keyboard and mouse does, and what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PhotonChatUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The scene's NGUI button: a click sends OnClick to its object, then calls the method on its target.</summary>
public class NguiButton : MonoBehaviour
{
    /// <summary>
    /// Click calls the method with this name on target, and the same name is what a click command's
    /// text must equal to find this button.
    /// </summary>
    public MonoBehaviour target;
    public string method;
}

public class Player
{
    /// <summary>
    /// Frames last one sixtieth of a second, so "wait 0.5" runs Math.Round(0.5 / 0.01667) = 30
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    readonly TextWriter output;
    readonly bool realTime;

    /// <summary>In real time each frame takes its time; otherwise frames run as fast as they can.</summary>
    public Player(TextWriter output, bool realTime)
    {
        this.output = output;
        this.realTime = realTime;
    }

    /// <summary>Registers the scenes and content, and loads the first scene full screen.</summary>
    public void Start()
    {
        GameScenes.Register();
        Screen.fullScreen = true;
        Host.LoadScene("Splash");
    }

    public void Frame()
    {
        Host.RunFrame(FrameTime);
        // The sleep comes after the frame's own work, so a real-time frame lasts at least
        // FrameTime.
        if (realTime) Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The rest is everything after the command word, so "click Join Room 2" gives "Join Room
        // 2".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0; frames--) Frame();
                break;
            case "key":
                // Names must match KeyCode members. The keys are held for one frame, then released
                // for one frame, because GetKeyUp only sees a release during the frame that
                // follows it.
                KeyCode[] keys = words.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToArray();
                Host.Press(keys);
                Frame();
                Host.Release(keys);
                Frame();
                break;
            case "click":
                int n = 1;
                string text = rest;
                int space = rest.LastIndexOf(' ');
                // A trailing number picks the nth match: "Join Room 2" becomes text "Join Room"
                // with n 2. On a failed parse TryParse leaves n at 0, so the else branch puts it
                // back to 1.
                if (space > 0 && int.TryParse(rest.Substring(space + 1), out n)) text = rest.Substring(0, space);
                else n = 1;
                Click(text, n);
                break;
            case "type":
                // The label ends at its colon, as the lobby's labels do; the text follows it.
                int cut = rest.IndexOf(':') + 1;
                // "Name: Bob" gives the label "Name:" and the text "Bob". Without a colon, cut is
                // 0, so the label is empty and the whole rest is the text.
                Host.Type(rest.Substring(0, cut), rest.Substring(cut).Trim());
                Frame();
                break;
            case "focus":
                ChatUI chat = UnityEngine.Object.FindObjectOfType<ChatUI>();
                // With no name given, or no chat window in the scene, focus is cleared. No frame
                // runs.
                Host.Focus(rest.Length == 0 || chat == null ? null : chat.transform.Find(rest).GetComponent<InputField>());
                break;
            case "slide":
                Find<UIScrollBar>(c => c.name == words[1]).value = Number(words[2]);
                Frame();
                break;
            case "hit":
                Hit(Number(words[1]));
                Frame();
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static T Find<T>(Func<T, bool> match) where T : Component
    {
        // Matches are checked in creation order, and the result is null when none matches.
        return Host.LiveObjects().SelectMany(go => go.GetComponents<T>()).FirstOrDefault(match);
    }

    void Click(string text, int n)
    {
        // The GUI controls come first, counted in the last OnGUI pass. Host.Click only takes
        // effect in the next frame's OnGUI, so a frame runs right after it.
        if (Host.Controls.Count(c => (c.Kind == "button" || c.Kind == "toggle") && c.Text == text) >= n)
        {
            Host.Click(text, n);
            Frame();
            return;
        }
        // Otherwise the nth NGUI button whose method equals the text is used, in creation order.
        NguiButton button = Host.LiveObjects().SelectMany(go => go.GetComponents<NguiButton>()).Where(b => b.method == text).Skip(n - 1).FirstOrDefault();
        if (button == null)
        {
            output.WriteLine("no button: " + text);
            return;
        }
        // Every script on the button's object gets OnClick before the target's method runs, as a
        // scene button does.
        foreach (Component c in button.gameObject.GetComponents<MonoBehaviour>())
            Call(c, "OnClick");
        Call(button.target, button.method);
        Frame();
    }

    static void Call(object target, string method)
    {
        // The method is found at any access level and called with no arguments, and a name that is
        // not found is ignored.
        MethodInfo mi = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (mi != null) mi.Invoke(target, null);
    }

    /// <summary>A head-on collision at the front of the player's car, at this speed.</summary>
    static void Hit(float speed)
    {
        Mesh_Damage_RCC car = Find<Mesh_Damage_RCC>(c => c.GetComponent<PhotonView>().isMine);
        Transform t = car.transform;
        // With speed 10 the relative velocity is ten units against the car's forward. The contact
        // point is 0.5 up and 2 ahead in the car's own space.
        Host.Collide(car.gameObject, new Collision(t.forward * -speed, new ContactPoint(t.TransformPoint(new Vector3(0, 0.5f, 2f)), t.forward)));
    }

    /// <summary>Prints the last GUI pass, then every active object that shows something.</summary>
    void Show()
    {
        foreach (GuiControl c in Host.Controls)
            output.WriteLine("gui " + c);
        foreach (GameObject go in Host.LiveObjects())
        {
            string at = " at " + go.transform.position;
            foreach (Component c in go.GetComponents<Component>())
            {
                // UILabel is tested before UIWidget because a label is also a widget; the other
                // order would print labels as plain widgets.
                string what =
                    c is UILabel label ? "label \"" + label.text + "\"" :
                    c is UIWidget widget ? "widget alpha " + widget.alpha.ToString("F2", CultureInfo.InvariantCulture) :
                    c is Text uiText ? "text \"" + uiText.text + "\"" :
                    c is TextMesh mesh ? "text \"" + mesh.text + "\"" :
                    c is Renderer r && r.enabled ? "renderer " + r.material.color :
                    c is Camera cam && cam.enabled ? "camera" : null;
                if (what != null) output.WriteLine(go.name + ": " + what + at);
            }
        }
        // A blank line closes the screen.
        output.WriteLine();
        // Flushing lets whatever reads the output see the whole screen at once.
        output.Flush();
    }
}

// The host's part: it loads scene 0 and runs frames, and hands the scripts taps, contacts and animation events
// from the typed commands that the README lists.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into input, message sends or simulated contacts on the running scenes; the
/// commands that act then run frames through Engine.Frame, so the scripts have reacted before the
/// next line is read.
/// </summary>
public static class Host
{
    /// <summary>
    /// Fixed pointer position for every press; swipes start here and move sideways from it.
    /// </summary>
    static readonly Vector3 middle = new Vector3(540, 960, 0);

    /// <summary>
    /// Runs once before any Host member is used, so both scene builders are registered before Start
    /// loads scene 0, and the identifier is set before any script reads it.
    /// </summary>
    static Host()
    {
        Scenes.Register();
        Application.identifier = "com.example.bottleshooter";
    }

    /// <summary>
    /// Loads the game scene and runs one frame, so the scene has been through a frame before the
    /// first command arrives.
    /// </summary>
    public static void Start()
    {
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // A trailing integer is a repeat count. "hold 20" gives 20 and "hit bottle 3" gives 3,
        // while "show" or "send gun FireBig" gives 1 because the last word is missing or not a
        // number.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int count = words.Length > 1 && int.TryParse(words[^1], out int n) ? n : 1;
        switch (words.FirstOrDefault())
        {
            // A blank or all-space line splits into no words, so FirstOrDefault gives null and
            // nothing runs.
            case null:
                break;
            case "frames":
                Frames(count);
                break;
            // Presses at the middle for count frames, then releases and runs one more frame so the
            // release is seen.
            case "hold":
                Input.SetMouse(true, middle);
                Frames(count);
                Input.SetMouse(false, middle);
                Frames(1);
                break;
            // Needs an object and a method; an optional fourth word is typed by Argument.
            case "send" when words.Length > 2:
                Send(words[1], words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            // Each repeat is a separate contact followed by its own frame.
            case "hit" when words.Length > 1:
                for (int i = 0; i < count; i++)
                    Hit(words[1]);
                break;
            // Enum.Parse throws on a key name that KeyCode lacks.
            case "key" when words.Length > 1:
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Frames(1);
                break;
            // The pointer is held for three frames at offsets 0, 100 and 200 from the middle, to
            // the left for "left" and to the right for any other word, and is then released at the
            // middle.
            case "swipe" when words.Length > 1:
                for (int step = 0; step <= 2; step++)
                {
                    Input.SetMouse(true, middle + new Vector3((words[1] == "left" ? -100 : 100) * step, 0, 0));
                    Frames(1);
                }
                Input.SetMouse(false, middle);
                Frames(1);
                break;
            case "show":
                Show();
                break;
            // Guarded cases with too few words land here too, so "send gun" prints as unknown.
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// A count of zero or less runs no frame.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Tries int before bool, so "1" stays a number, and "true" or "false" becomes a bool; any
    /// other word passes as a string.
    /// </summary>
    static object Argument(string word)
    {
        if (int.TryParse(word, out int number))
            return number;
        if (bool.TryParse(word, out bool flag))
            return flag;
        return word;
    }

    // A button's click or an animation event: the message goes to the active object of that name, then one frame runs.
    static void Send(string objectName, string method, object argument)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
            Console.WriteLine("no active object " + objectName);
        else
            target.SendMessage(method, argument);
        // The frame runs even when no object was found.
        Frames(1);
    }

    // The physics' part: the oldest live projectile meets the target, then one frame runs.
    static void Hit(string what)
    {
        // Projectiles are searched for among the gun's children, taking the first in child order
        // tagged "bullet" or "Blast". With no gun object, the ?. gives null and the miss is
        // reported.
        GameObject shot = GameObject.Find("gun")?.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == "bullet" || g.tag == "Blast");
        GameObject target = Target(what);
        if (shot == null || target == null)
        {
            Console.WriteLine(shot == null ? "no live projectile" : "no " + what + " to hit");
            return;
        }
        // A trigger collider receives OnTriggerEnter with the collider itself, and a solid one
        // receives OnCollisionEnter with a Collision built for the target.
        Collider collider = target.GetComponent<Collider>();
        if (collider.isTrigger)
            shot.SendMessage("OnTriggerEnter", collider);
        else
            shot.SendMessage("OnCollisionEnter", new Collision(target));
        Frames(1);
    }

    /// <summary>
    /// Maps a word to an object in the current stage. It returns null outside the game scene, where
    /// GameScene is absent, and for an unknown word.
    /// </summary>
    static GameObject Target(string what)
    {
        GameScript game = GameObject.Find("GameScene")?.GetComponent<GameScript>();
        if (game == null)
            return null;
        GameManager state = GameManager.Instance;
        // The stage count is clamped, so stage 0 uses rod 0 and stage 1, 2 or any later one uses
        // rod 1.
        Transform rod = game.rod[Math.Min(state.stageCount, 1)].transform;
        switch (what)
        {
            case "bottle":
                // Takes the first bottle on the current platform whose collider is still enabled.
                return rod.GetChild(state.currentPlatform).Cast<Transform>().Select(t => t.gameObject)
                    .FirstOrDefault(b => b.tag == "bottle" && b.GetComponent<Collider>().enabled);
            case "boss":
                return state.stageCount == 0 ? game.BossBottle : game.BossBottle1;
            case "obstacle":
                return GameObject.FindGameObjectWithTag("Obstacle");
            case "pole":
                return rod.gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// Prints the scene name and the active UI tree, then the shooter objects present, the
    /// animators with a true bool, every public GameManager field read through reflection, and the
    /// saved preferences.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (Transform ui in GameObject.Find("Canvas").transform)
            ShowUI(ui.gameObject, "  ");
        if (GameObject.Find("GameScene") != null)
            Console.WriteLine("shooter: " + string.Join(", ", Scenes.ShooterNames.Where(n => GameObject.Find(n) != null)));
        // An animator is listed only when at least one of its parameters is true, and only the
        // true ones are named.
        foreach (Animator animator in new[] { "gun", "EncouragingTexts" }.Select(n => GameObject.Find(n)?.GetComponent<Animator>()).Where(a => a != null && a.parameters.ContainsValue(true)))
            Console.WriteLine("animator " + animator.name + ": " + string.Join(", ", animator.parameters.Where(p => p.Value).Select(p => p.Key)));
        Console.WriteLine("GameManager: " + string.Join(", ", typeof(GameManager).GetFields().Select(f => f.Name + " " + f.GetValue(GameManager.Instance))));
        // Keys that were never saved are left out, and the unlock keys follow ShooterNames.
        string[] keys = new[] { "LevelCount", "HighScore", "SoundsMute", "IsRated", "ratecount" }.Concat(Scenes.ShooterNames.Select(n => n + "UnlockStatus")).ToArray();
        Console.WriteLine("PlayerPrefs: SelectedShooter " + PlayerPrefs.GetString("SelectedShooter") + ", "
            + string.Join(", ", keys.Where(PlayerPrefs.HasKey).Select(k => k + " " + PlayerPrefs.GetInt(k))));
    }

    // An active UI object with its text, a button's interactable, an image's fill under 1, colour if not white, or "off".
    static void ShowUI(GameObject ui, string indent)
    {
        // Returning here also skips the whole subtree, because the recursion runs below.
        if (!ui.activeSelf)
            return;
        string line = indent + ui.name;
        // A legacy Text wins over a TextMeshProUGUI on the same object.
        string text = ui.GetComponent<Text>()?.text ?? ui.GetComponent<TextMeshProUGUI>()?.text;
        if (text != null)
            line += " \"" + text + "\"";
        if (ui.GetComponent<Button>() is Button button)
            line += " interactable " + button.interactable;
        if (ui.GetComponent<Image>() is Image image)
        {
            // Three decimals at most, so a fill of 0.5 prints as "fill 0.5".
            if (image.fillAmount < 1)
                line += " fill " + image.fillAmount.ToString("0.###");
            if (!image.color.Equals(Color.white))
                line += " colour " + image.color;
            if (image.sprite != null)
                line += " sprite " + image.sprite.name;
            if (!image.enabled)
                line += " off";
        }
        if (ui.GetComponent<Slider>() is Slider slider)
            line += " value " + slider.value.ToString("0.###");
        Console.WriteLine(line);
        foreach (Transform child in ui.transform)
            ShowUI(child.gameObject, indent + "  ");
    }
}

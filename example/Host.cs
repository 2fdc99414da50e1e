/*
 * Reads commands from standard input, one per line, and drives the stub engine with them.
 * Depending on the command, it advances frames, fakes a tap, calls a button method by reflection,
 * delivers a trigger or collision message involving the last thrown ball, switches network
 * reachability, or prints the active objects. Main sets the platform from the first argument,
 * registers the scenes, requests the menu and runs one frame, so the menu is laid out and started
 * before the first command. Commands that change state end with one frame so their effects run;
 * wait, screen and rejected commands run no extra frame.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: lays out the scenes, runs the frames, and passes on the touches, the last thrown ball's
/// contacts and the button presses that it reads from standard input, one command a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every frame lasts a sixtieth of a second, so "wait 1.5" runs Math.Round(90) = 90 frames.
    /// </summary>
    const float Frame = 1f / 60;

    // The ball that the last tap threw
    static GameObject lastBall;

    static void Main(string[] args)
    {
        // Enum.Parse throws on a name that is not a RuntimePlatform member; without an argument
        // the platform is Android.
        Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android;
        Scenes.Register();
        SceneManager.LoadScene("Main Scene");
        // LoadScene only records the index, so this frame is what lays out the menu and runs its
        // Start methods.
        Engine.Frame(Frame);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    // An object of the loaded scene, switched on or off
    public static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Run(string line)
    {
        // A count of 2 keeps everything after the first space as one argument: "enter Hoop" gives
        // "enter" and "Hoop".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // A wait whose number does not parse fails this guard and ends in the default branch
            // as an unknown command.
            case "wait" when float.TryParse(arg, out float seconds):
                for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame(Frame);
                return;
            case "tap":
                // The active balls are snapshotted first, so the ball that the tap's frame
                // switches on can be told apart from balls already in flight.
                GameObject[] before = Engine.objects.Where(o => o.tag == "bBall" && o.activeSelf).ToArray();
                Engine.Tap();
                Engine.Frame(Frame);
                // If the tap threw nothing, for example before the round starts, the previous ball
                // stays the target of later contacts.
                lastBall = Engine.objects.FirstOrDefault(o => o.tag == "bBall" && o.activeSelf && !before.Contains(o)) ?? lastBall;
                return;
            case "click":
                string[] names = arg.Split('.');
                // The component is matched by its type's short name, among active objects only,
                // and the first match wins.
                MonoBehaviour button = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
                    .FirstOrDefault(b => b.GetType().Name == names[0]);
                // GetMethod with no binding flags finds only public methods, and Invoke passes no
                // arguments, so the method must take none.
                MethodInfo method = names.Length < 2 ? null : button?.GetType().GetMethod(names[1]);
                if (method == null)
                {
                    Console.WriteLine("No button for " + arg + " here");
                    return;
                }
                method.Invoke(button, null);
                break;
            case "enter":
            case "exit":
            case "hit":
                GameObject target = Named(arg);
                // A scene load clears Engine.objects, so a ball from an earlier scene counts as no
                // ball thrown.
                if (target == null || lastBall == null || !Engine.objects.Contains(lastBall))
                {
                    Console.WriteLine(target == null ? "Nothing named " + arg + " here" : "No ball thrown yet");
                    return;
                }
                // For hit the ball receives the collision with the named object as the other side;
                // for enter and exit the named object receives the ball's Collider.
                if (words[0] == "hit") lastBall.SendMessage("OnCollisionEnter", new Collision(target));
                else target.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", lastBall.GetComponent<Collider>());
                break;
            case "offline":
            case "online":
                // InternetChecker reads this field in its Update, so the change is seen in the
                // frame that ends this command.
                Application.internetReachability = words[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "screen":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
                {
                    // A TextMeshPro text is preferred; UI Text is read only when there is no
                    // TextMeshProUGUI on the object.
                    string text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<Text>()?.text;
                    Console.WriteLine("  " + o.name + (text == null ? "" : ": " + text));
                }
                return;
            default:
                Console.WriteLine("Unknown command: " + line);
                return;
        }
        Engine.Frame(Frame);
    }
}

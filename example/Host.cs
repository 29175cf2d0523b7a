using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: builds the start scene and runs it on the stand-in engine, then reads one command a
/// line (wait, click, drag, hit, show, quit) and feeds it to the game as Unity would.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("StartScene");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0)
                continue;
            try
            {
                Console.Write(Command(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (args[0])
        {
            case "wait":
                Engine.Wait(Number(args[1]));
                return "";
            case "click":
                Click(string.Join(" ", args.Skip(1)));
                return "";
            case "drag":
                Drag(Number(args[1]), Number(args[2]), Number(args[3]), Number(args[4]));
                return "";
            case "hit":
                Hit(args[1], args[2]);
                return "";
            case "show":
                return Show();
            default:
                throw new ArgumentException("unknown command '" + args[0] + "'");
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>A tap on the object at the path: its Button's onClick, or its pointer-click handlers.</summary>
    public static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
            throw new ArgumentException("no active object at '" + path + "'");
        try
        {
            Button button = go.GetComponent<Button>();
            if (button != null)
                button.onClick.Invoke();
            else
                foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
                    handler.OnPointerClick(new PointerEventData());
        }
        catch (TargetInvocationException e)
        {
            Engine.Report(e.InnerException);
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
        Engine.Step();
    }

    /// <summary>Presses at (x1, y1), moves to (x2, y2) over a few frames and releases there.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int moves = 5;
        Engine.SetMouse(new Vector3(x1, y1, 0), true);
        Engine.Step();
        for (int i = 1; i <= moves; i++)
        {
            float t = (float)i / moves;
            Engine.SetMouse(new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0), true);
            Engine.Step();
        }
        Engine.SetMouse(new Vector3(x2, y2, 0), false);
        Engine.Step();
    }

    /// <summary>The ball of the player or the competitor touches the collider with the tag, as the physics engine would report it.</summary>
    public static void Hit(string who, string tag)
    {
        ShootorType type = who == "competitor" ? ShootorType.COMPETITOR : ShootorType.PLAYER;
        ShootBase shootor = Engine.FindObjectsOfType<ShootBase>().FirstOrDefault(s => s._shootorType == type);
        if (shootor == null || shootor._currentBall == null)
            throw new ArgumentException("no ball of the " + who);
        GameObject target = GameObject.FindGameObjectWithTag(tag);
        if (target == null)
            throw new ArgumentException("no collider tagged " + tag);
        Collider collider = target.GetComponent<Collider>();
        if (collider.isTrigger)
            shootor._currentBall.SendMessage("OnTriggerEnter", collider);
        else
            shootor._currentBall.SendMessage("OnCollisionEnter", new Collision(collider));
        Engine.Step();
    }

    /// <summary>The screen: the scene's name, every active Text and every active Button.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in Engine.Roots)
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                Text text = t.GetComponent<Text>();
                if (text != null && text.enabled)
                    sb.Append(PathOf(t)).Append(" = \"").Append(text.text).Append("\"\n");
                if (t.GetComponent<Button>() != null)
                    sb.Append('[').Append(PathOf(t)).Append("]\n");
            }
        return sb.ToString();
    }

    public static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}

using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the device's part: a small script of touches and tilts, one command a line, naming the objects
/// to touch. Commands: wait S | tap OBJ | drag OBJ OBJ2 [S] | hold OBJ S | circle OBJ S [RADIUS] |
/// swipe OBJ up|down|left|right [DISTANCE] | tilt X Y Z S. '#' starts a comment.
/// </summary>
public static class InputScript
{
    public const float FRAME = 1f / 30f;

    /// <summary>
    /// Runs every line of the script in order.
    /// </summary>
    public static void Run(string script)
    {
        foreach (string raw in script.Split('\n'))
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length > 0)
            {
                Debug.Log("> " + line);
                RunLine(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }

    private static void RunLine(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(Number(words, 1, 1f), FRAME);
                break;
            case "tap":
                Stroke(At(words[1]), At(words[1]), 0f);
                break;
            case "drag":
                Stroke(At(words[1]), At(words[2]), Number(words, 3, 0.5f));
                break;
            case "hold":
                Stroke(At(words[1]), At(words[1]), Number(words, 2, 1f));
                break;
            case "circle":
                Circle(At(words[1]), Number(words, 2, 2f), Number(words, 3, 60f));
                break;
            case "swipe":
                Vector2 start = At(words[1]);
                Stroke(start, start + Direction(words[2]) * Number(words, 3, 200f), 0.3f);
                break;
            case "tilt":
                Input.SetAcceleration(new Vector3(Number(words, 1, 0f), Number(words, 2, 0f), Number(words, 3, 0f)));
                EngineHost.Run(Number(words, 4, 1f), FRAME);
                Input.SetAcceleration(Vector3.zero);
                break;
            default:
                Debug.LogError("Unknown input command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// One finger down at the start, moving in a straight line to the end over the given seconds, then up.
    /// </summary>
    public static void Stroke(Vector2 from, Vector2 to, float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / FRAME));
        Touch(TouchPhase.Began, from, Vector2.zero);
        Vector2 last = from;
        for (int i = 1; i <= frames; i++)
        {
            Vector2 position = Vector2.Lerp(from, to, (float)i / frames);
            Touch(position == last ? TouchPhase.Stationary : TouchPhase.Moved, position, position - last);
            last = position;
        }
        Touch(TouchPhase.Ended, to, Vector2.zero);
        Input.SetTouches();
        EngineHost.Frame(FRAME);
    }

    private static void Circle(Vector2 centre, float seconds, float radius)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / FRAME));
        Vector2 last = centre + new Vector2(radius, 0f);
        Touch(TouchPhase.Began, last, Vector2.zero);
        for (int i = 1; i <= frames; i++)
        {
            // One turn a second.
            float angle = i * FRAME * 2f * Mathf.PI;
            Vector2 position = centre + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
            Touch(TouchPhase.Moved, position, position - last);
            last = position;
        }
        Touch(TouchPhase.Ended, last, Vector2.zero);
        Input.SetTouches();
        EngineHost.Frame(FRAME);
    }

    private static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
    {
        Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta });
        EngineHost.Frame(FRAME);
    }

    /// <summary>
    /// The screen position of an active object: the centre of its collider, else of its renderer, else its position.
    /// </summary>
    public static Vector2 At(string objectName)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            throw new ArgumentException("No active object named " + objectName);
        }

        Collider collider = target.GetComponentInChildren<Collider>();
        Renderer renderer = target.GetComponentInChildren<Renderer>();
        Vector3 world = collider != null ? collider.bounds.center : renderer != null ? renderer.bounds.center : target.transform.position;
        return Camera.main.WorldToScreenPoint(world);
    }

    private static Vector2 Direction(string name)
    {
        switch (name)
        {
            case "up": return new Vector2(0f, 1f);
            case "down": return new Vector2(0f, -1f);
            case "left": return new Vector2(-1f, 0f);
            default: return new Vector2(1f, 0f);
        }
    }

    private static float Number(string[] words, int index, float fallback)
    {
        return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : fallback;
    }
}

// The host example: does what the Unity player does for the game, driven by commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Printed for any line that no case matches, including an empty line, whose key is "/0".
    /// </summary>
    const string Commands = "commands: click NAME [N] | tap I J | hold I J | release | zoom D | wait SECONDS | show";

    static void Main(string[] args)
    {
        // The first argument, if given, names the picture; it is set before GameStart's Start
        // reads it.
        new GameObject("GameStart").AddComponent<GameStart>().imageID = args.Length > 0 ? args[0] : "heart";
        PlayerLoop.Run(Time.deltaTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            PlayerLoop.Run(Time.deltaTime);
            // Scroll is cleared after each step, so a zoom lasts one step, while mouseHeld carries
            // over.
            Input.mouseScrollDelta = Vector2.zero;
        }
    }

    #region Commands
    static void Run(string[] words)
    {
        // The key joins the first word with the word count, e.g. "tap 3 4" gives "tap/3", so a
        // wrong argument count shows the usage.
        switch (words.FirstOrDefault() + "/" + words.Length)
        {
            case "click/2":
            case "click/3":
                // N counts from 1 among buttons with that name; N of 0 or less takes the first,
                // since Skip ignores a negative count.
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == words[1]).Skip(n - 1).FirstOrDefault();
                if (button == null)
                    Console.WriteLine("no active button " + words[1] + " " + n);
                else
                    button.onClick.Invoke();
                break;
            case "tap/3":
                Point(words[1], words[2]);
                // One step with the button held so the press is seen; the release falls on the
                // step Main runs next, where CameraMove may paint.
                PlayerLoop.Run(Time.deltaTime);
                Input.mouseHeld = false;
                break;
            case "hold/3":
                // The button stays down until a release command; a missing cell leaves the pointer
                // state as it was.
                Point(words[1], words[2]);
                break;
            case "release/1":
                Input.mouseHeld = false;
                break;
            case "zoom/2":
                // Positive D zooms in: CameraMove takes 0.1 × D off the orthographic size, e.g.
                // zoom 2 takes off 0.2.
                Input.mouseScrollDelta = new Vector2(0, float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "wait/2":
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show/1":
                foreach (PanelLogic panel in UnityEngine.Object.FindObjectsOfType<PanelLogic>())
                    Show(panel.transform, "");
                ShowCells();
                break;
            default:
                Console.WriteLine(Commands);
                break;
        }
    }

    // The pointer goes down where the main camera shows the cell object "I,J".
    static void Point(string i, string j)
    {
        GameObject cell = GameObject.Find(i + "," + j);
        if (cell == null)
        {
            Console.WriteLine("no cell " + i + "," + j);
            return;
        }
        // The cell centre becomes screen pixels through the main camera, and CameraMove maps it
        // back on release.
        Input.mousePosition = GameObject.Find("MainCamera").GetComponent<Camera>().WorldToScreenPoint(cell.transform.position);
        Input.mouseHeld = true;
    }
    #endregion

    #region Show
    /// <summary>
    /// One line per active object, two more spaces per level; an inactive object hides its whole
    /// subtree.
    /// </summary>
    static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
            return;
        string line = indent + transform.gameObject.name;
        Text text = transform.GetComponent<Text>();
        if (text != null)
            line += " \"" + text.text + "\"" + NotWhite(text.color);
        Image image = transform.GetComponent<Image>();
        if (image != null)
            line += SpriteText(image.sprite) + NotWhite(image.color);
        RectTransform rect = transform as RectTransform;
        if (rect != null && (rect.sizeDelta.x != 0 || rect.sizeDelta.y != 0))
            line += " size " + Number(rect.sizeDelta.x) + "x" + Number(rect.sizeDelta.y);
        if (rect != null && (rect.anchoredPosition3D.x != 0 || rect.anchoredPosition3D.y != 0))
            line += " at " + Number(rect.anchoredPosition3D.x) + "," + Number(rect.anchoredPosition3D.y);
        Console.WriteLine(line);
        foreach (Transform child in transform)
            Show(child, indent + "  ");
    }

    static string SpriteText(Sprite sprite)
    {
        if (sprite == null)
            return "";
        if (sprite.texture == null)
            return " sprite " + sprite.name;
        Texture2D texture = sprite.texture;
        // Rows run from the top pixel row down, because texture y counts upward, joined by " /".
        string rows = string.Join(" /", Enumerable.Range(0, texture.height).Reverse()
            .Select(y => string.Concat(Enumerable.Range(0, texture.width).Select(x => " " + Hex(texture.GetPixel(x, y))))));
        return " sprite " + texture.width + "x" + texture.height + ":" + rows;
    }

    static void ShowCells()
    {
        var cells = UnityEngine.Object.FindObjectsOfType<ColorUnit>();
        // Grid rows from the highest j, the top, downward, each with its cells left to right as
        // hex colours.
        foreach (var row in cells.GroupBy(cell => cell.j).OrderByDescending(row => row.Key))
            Console.WriteLine("cells " + row.Key + ":" + string.Concat(row.OrderBy(cell => cell.i).Select(cell => " " + Hex(cell.GetComponent<SpriteRenderer>().color))));
    }

    static string NotWhite(Color color)
    {
        return color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? "" : " " + Hex(color);
    }

    static string Hex(Color color)
    {
        string hex = "#" + Byte(color.r) + Byte(color.g) + Byte(color.b);
        // Alpha is added only below 1, e.g. half-transparent red gives "#FF0000 0.5".
        return color.a < 1 ? hex + " " + Number(color.a) : hex;
    }

    static string Byte(float value)
    {
        // Scales 0–1 to 0–255, e.g. 0.5 gives 127.5, which rounds to even 128, written "80".
        return ((int)Math.Round(value * 255)).ToString("X2");
    }

    static string Number(float value)
    {
        return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
    }
    #endregion
}

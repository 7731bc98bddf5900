using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: loads MainMenu, then plays one input line at a time from standard input and prints a
/// status line, starting with "==", after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.Builder = Scenes.Build;
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("#")) continue;
            Play(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>An optional frame count, then buttons, Axis=value and click:Name tokens.</summary>
    public static void Play(string line)
    {
        List<string> tokens = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        int frames = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out frames)) tokens.RemoveAt(0);
        else frames = 1;
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
        List<string> buttons = new List<string>();
        foreach (string token in tokens)
        {
            if (token.StartsWith("click:")) GameObject.Find(token.Substring(6)).GetComponent<Button>().onClick.Invoke();
            else if (token.Contains("=")) Engine.SetAxis(token.Split('=')[0], float.Parse(token.Split('=')[1], CultureInfo.InvariantCulture));
            else buttons.Add(token);
        }
        Engine.Press(buttons.ToArray());
        Engine.Step(frames);
    }

    public static string Status()
    {
        string status = "== " + SceneManager.GetActiveScene().name + " frame " + Time.frameCount;
        GameObject player = GameObject.Find("Player");
        if (player != null) status += " player " + player.transform.position;
        status += " hearts " + GameObject.FindGameObjectsWithTag("HealthPoint").Length;
        status += " icons " + GameObject.FindGameObjectsWithTag("InventoryIcon").Length;
        foreach (Text text in Scenes.texts)
            if (text != null && text.gameObject.activeInHierarchy) status += " | " + text.name + ": " + text.text;
        return status;
    }
}

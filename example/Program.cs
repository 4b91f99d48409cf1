/*
 * Drives the game from console lines: after the scenes are registered and MainMenu is loaded with
 * one frame, each line is a command on the live objects, followed by one frame except for show. A
 * failing or unknown command prints a message and the loop reads on until input ends or
 * Engine.quit is set.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
SceneManager.LoadScene("MainMenu");
Engine.Frame();
while (!Engine.quit && Console.ReadLine() is string line)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words[0])
        {
            case "click":
                var target = words[1].Split('.');
                var component = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == target[0]);
                // A third word is parsed as an int and passed as the only argument, as in "click
                // MainMenu.PlayGame 5".
                component.GetType().GetMethod(target[1]).Invoke(component, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
                break;
            case "key":
                Input.pressed.Add(words[1]);
                break;
            case "axis":
                Input.axes[words[1]] = float.Parse(words[2]);
                break;
            case "slide":
                Object.FindObjectOfType<Slider>().value = float.Parse(words[1]);
                break;
            case "wait":
                // Counting from 1 runs one frame fewer than seconds times 60, so with the frame
                // after the switch "wait 1" runs 60 frames.
                for (int i = 1; i < float.Parse(words[1]) * 60; i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                continue;
            default:
                throw new FormatException();
        }
        Engine.Frame();
    }
    catch (Exception e)
    {
        Console.WriteLine($"cannot do \"{line}\": {e.GetBaseException().Message}");
    }
}

static void Show()
{
    Console.WriteLine($"{SceneManager.GetActiveScene().name}  time {Time.time:0.00}  timeScale {Time.timeScale}  volume {AudioListener.volume}");
    foreach (var obj in Engine.objects.Where(o => o.activeInHierarchy))
    {
        var p = obj.transform.position;
        Console.WriteLine($"  {obj.name} ({p.x:0.##}, {p.y:0.##}) {obj.GetComponent<Text>()?.text?.Replace("\n", " ")}{obj.GetComponent<Image>()?.sprite?.name}{obj.GetComponent<Slider>()?.value}");
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>What a built scene offers the runner: its buttons by name and the windows it names.</summary>
public class Scene
{
    readonly Dictionary<string, List<(GameObject on, Action<string> press)>> buttons = new Dictionary<string, List<(GameObject, Action<string>)>>();
    public readonly List<(string name, Func<bool> shown)> Windows = new List<(string, Func<bool>)>();

    /// <summary>
    /// A button named after the method it calls on target, as its onClick would: arg is the fixed argument
    /// the scene gives it, else the tapped text converted to the method's parameter; also runs after it.
    /// A button is pressed only while its window (on) is shown; where several share a name, the shown one.
    /// </summary>
    public void Button(string method, Component target, object arg = null, GameObject on = null, Action also = null) =>
        Button(method, on, text =>
        {
            var parameters = Engine.Method(target.GetType(), method).GetParameters();
            object[] args = arg != null ? new[] { arg }
                : parameters.Length == 0 ? new object[0]
                : new[] { text == null ? Empty(parameters[0].ParameterType) : Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            Engine.Call(target, method, args);
            also?.Invoke();
        });

    /// <summary>What a button left empty in the editor passes: an empty text, 0 or false.</summary>
    static object Empty(Type type) => type == typeof(string) ? "" : type.IsValueType ? Activator.CreateInstance(type) : null;

    public void Button(string name, GameObject on, Action<string> press)
    {
        if (!buttons.ContainsKey(name)) buttons[name] = new List<(GameObject, Action<string>)>();
        buttons[name].Add((on, press));
    }

    public void Window(GameObject window) => Window(window.name, () => window.activeSelf);
    public void Window(string name, Func<bool> shown) => Windows.Add((name, shown));

    public void Tap(string name, string arg)
    {
        if (!buttons.TryGetValue(name, out var all))
        {
            Console.WriteLine("no button " + name);
            return;
        }
        var button = all.FirstOrDefault(b => b.on == null || b.on.activeInHierarchy);
        if (button.press == null) Console.WriteLine(name + " is not on screen");
        else button.press(arg);
    }
}

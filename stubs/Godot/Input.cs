// Stands in for the Godot 3 engine: input state fed by the host, the window, and the trace that
// replaces what would be drawn or played.
using System;
using System.Collections.Generic;

namespace Godot
{
    public class InputEvent : Resource { }

    public class InputEventMouseMotion : InputEvent
    {
        public Vector2 Relative { get; set; }
    }

    public static class Input
    {
        /// <summary>
        /// Godot's MouseMode also has Hidden and Confined; this stub has only Visible and Captured.
        /// </summary>
        public enum MouseMode { Visible, Captured }

        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<string> justPressed = new HashSet<string>();
        private static List<InputEvent> events = new List<InputEvent>();
        private static MouseMode mouseMode = MouseMode.Visible;

        public static float GetActionStrength(string action) => pressed.Contains(action) ? 1 : 0;

        public static bool IsActionPressed(string action) => pressed.Contains(action);

        public static bool IsActionJustPressed(string action) => justPressed.Contains(action);

        public static void ActionPress(string action)
        {
            if (pressed.Add(action))
            {
                justPressed.Add(action);
            }
        }

        public static void ActionRelease(string action) => pressed.Remove(action);

        public static void ParseInputEvent(InputEvent @event) => events.Add(@event);

        public static void SetMouseMode(MouseMode mode)
        {
            if (mouseMode != mode)
            {
                mouseMode = mode;
                GD.Trace("mouse " + mode);
            }
        }

        public static MouseMode GetMouseMode() => mouseMode;

        internal static List<InputEvent> TakeEvents()
        {
            var taken = events;
            events = new List<InputEvent>();
            return taken;
        }

        internal static void EndFrame() => justPressed.Clear();
    }

    public static class OS
    {
        private static bool windowFullscreen;

        public static bool WindowFullscreen
        {
            get => windowFullscreen;
            set
            {
                if (windowFullscreen != value)
                {
                    windowFullscreen = value;
                    GD.Trace("fullscreen " + value);
                }
            }
        }

        /// <summary>No browser here: the address is traced.</summary>
        public static void ShellOpen(string uri) => GD.Trace("open " + uri);
    }

    public static class GD
    {
        public static void Print(params object[] what) => Trace(string.Concat(what));

        /// <summary>Each line starts with the game time.</summary>
        internal static void Trace(string line) => Console.WriteLine($"[{SceneTree.Current?.Time ?? 0,7:F2}] {line}");

        internal static void Trace(Node node, string what) => Trace(node.TracePath() + " " + what);

        /// <summary>Sets a node's visibility; a change is traced.</summary>
        internal static void TraceVisible(Node node, ref bool visible, bool value)
        {
            if (visible != value)
            {
                visible = value;
                Trace(node, value ? "shown" : "hidden");
            }
        }
    }
}

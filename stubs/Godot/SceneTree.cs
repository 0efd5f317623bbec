// Stands in for the Godot 3 engine: the scene tree, its frame, timers, scene changes and the trace.
using System;
using System.Collections.Generic;

namespace Godot
{
    public class Viewport : Node { }

    public class SceneTreeTimer : Object
    {
        public float TimeLeft { get; set; }
    }

    public class SceneTree : Object
    {
        internal static SceneTree Current;
        private readonly List<SceneTreeTimer> timers = new List<SceneTreeTimer>();
        private readonly List<Node> toFree = new List<Node>();
        private string nextScene;

        /// <summary>The host's table of scene builders, by scene path; ChangeScene builds from it.</summary>
        public readonly Dictionary<string, Func<Node>> SceneBuilders = new Dictionary<string, Func<Node>>();

        public Viewport Root { get; } = new Viewport { Name = "root" };
        public Node CurrentScene { get; private set; }
        /// <summary>Set by Quit; the host ends the run.</summary>
        public bool QuitRequested { get; private set; }
        internal float Time { get; private set; }
        internal float Delta { get; private set; }

        public SceneTree()
        {
            Current = this;
            Root.SetTree(this);
        }

        public SceneTreeTimer CreateTimer(float timeSec, bool pauseModeProcess = true)
        {
            var timer = new SceneTreeTimer { TimeLeft = timeSec };
            timers.Add(timer);
            return timer;
        }

        public void ChangeScene(string path) => nextScene = path;

        public void Quit()
        {
            QuitRequested = true;
            GD.Trace("quit");
        }

        internal void QueueFree(Node node) => toFree.Add(node);

        /// <summary>
        /// One frame: input, physics, timers, tweens and animations, process, then the queued frees
        /// and the scene change; "just pressed" is cleared last.
        /// </summary>
        public void Frame(float delta)
        {
            Delta = delta;
            Time += delta;
            foreach (var @event in Input.TakeEvents())
            {
                Each(node => node._Input(@event));
            }
            Each(node => node._PhysicsProcess(delta));
            foreach (var timer in timers.ToArray())
            {
                timer.TimeLeft -= delta;
                if (timer.TimeLeft < delta / 2)
                {
                    timers.Remove(timer);
                    timer.EmitSignal("timeout");
                }
            }
            Each(node => node.Advance(delta));
            Each(node => node._Process(delta));
            foreach (var node in toFree.ToArray())
            {
                node.Detach();
            }
            toFree.Clear();
            if (nextScene != null)
            {
                var path = nextScene;
                nextScene = null;
                CurrentScene?.Detach();
                CurrentScene = SceneBuilders[path]();
                GD.Trace("scene " + path);
                Root.AddChild(CurrentScene);
            }
            Input.EndFrame();
        }

        private void Each(Action<Node> call)
        {
            var nodes = new List<Node>();
            Root.Collect(nodes);
            foreach (var node in nodes)
            {
                if (node.IsInsideTree())
                {
                    call(node);
                }
            }
        }
    }
}

// Stands in for the Godot 3 engine: resources, sounds, animations and tweens. No sound is played:
// what would be heard is traced; an animation runs for one second.
using System.Globalization;
using System.Reflection;

namespace Godot
{
    public class Resource : Object
    {
        public string ResourcePath { get; set; } = "";
    }

    public class AudioStream : Resource { }

    public static class ResourceLoader
    {
        /// <summary>No file is read: the resource only knows its path.</summary>
        public static T Load<T>(string path) where T : Resource, new() => new T { ResourcePath = path };
    }

    public class AudioStreamPlayer : Node
    {
        public AudioStream Stream { get; set; }
        public float VolumeDb { get; set; }
        public bool Playing { get; private set; }

        public void Play()
        {
            Playing = true;
            GD.Trace(Stream.ResourcePath + " plays");
        }

        public void Stop()
        {
            if (Playing)
            {
                Playing = false;
                GD.Trace(Stream.ResourcePath + " stops");
            }
        }
    }

    public class AnimationPlayer : Node
    {
        private float elapsed;

        public string CurrentAnimation { get; private set; } = "";

        /// <summary>Runs for one second, then emits animation_finished; a new Play replaces it.</summary>
        public void Play(string name = "")
        {
            CurrentAnimation = name;
            elapsed = 0;
            GD.Trace(this, "plays " + name);
        }

        internal override void Advance(float delta)
        {
            if (CurrentAnimation != "" && (elapsed += delta) > 1 - delta / 2)
            {
                var name = CurrentAnimation;
                CurrentAnimation = "";
                EmitSignal("animation_finished", name);
            }
        }
    }

    public class Tween : Node
    {
        public enum TransitionType { Linear, Sine }

        private Object target;
        private NodePath key;
        private PropertyInfo property;
        private float from, to, duration, elapsed;
        private bool running;

        /// <summary>Moves the property (volume_db is VolumeDb) linearly from the first value to the last.</summary>
        public bool InterpolateProperty(Object @object, NodePath property, object initialVal, object finalVal, float duration, TransitionType transType = TransitionType.Linear)
        {
            // Only one interpolation is kept, and a later call replaces it, unlike Godot, where a
            // tween runs every interpolation it was given at once. transType is ignored, so Sine
            // also moves linearly.
            target = @object;
            key = property;
            var name = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(property.ToString().Replace('_', ' ')).Replace(" ", "");
            this.property = @object.GetType().GetProperty(name);
            from = System.Convert.ToSingle(initialVal);
            to = System.Convert.ToSingle(finalVal);
            this.duration = duration;
            elapsed = 0;
            return true;
        }

        public bool Start()
        {
            running = true;
            return true;
        }

        internal override void Advance(float delta)
        {
            if (!running)
            {
                return;
            }
            elapsed += delta;
            var done = elapsed > duration - delta / 2;
            property.SetValue(target, done ? to : from + (to - from) * elapsed / duration);
            if (done)
            {
                running = false;
                EmitSignal("tween_completed", target, key);
            }
        }
    }
}

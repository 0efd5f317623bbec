// Stands in for the Godot 3 engine: 3D nodes with transforms, the flat-floor slide and the aimed ray.
using System.Linq;

namespace Godot
{
    public class Spatial : Node
    {
        private bool visible = true;

        public bool Visible
        {
            get => visible;
            set => GD.TraceVisible(this, ref visible, value);
        }

        public void Show() => Visible = true;

        public void Hide() => Visible = false;

        public Transform Transform { get; set; } = Transform.Identity;

        public Vector3 Translation
        {
            get => Transform.origin;
            set => Transform = new Transform(Transform.basis, value);
        }

        /// <summary>YXZ Euler angles in degrees.</summary>
        public Vector3 RotationDegrees
        {
            get => Transform.basis.GetEuler() * (180 / Mathf.Pi);
            set => Transform = new Transform(new Basis(value * (Mathf.Pi / 180)), Transform.origin);
        }

        public Transform GlobalTransform
        {
            get => GetParent() is Spatial parent ? parent.GlobalTransform * Transform : Transform;
            set => Transform = GetParent() is Spatial parent ? parent.GlobalTransform.AffineInverse() * value : value;
        }

        public void RotateX(float angle) => Rotate(new Vector3(1, 0, 0), angle);

        public void RotateY(float angle) => Rotate(new Vector3(0, 1, 0), angle);

        private void Rotate(Vector3 axis, float angle) => Transform = new Transform(new Basis(axis, angle) * Transform.basis, Transform.origin);

        /// <summary>Turns the node so that its -Z points at the target.</summary>
        public void LookAt(Vector3 target, Vector3 up)
        {
            var origin = GlobalTransform.origin;
            var z = (origin - target).Normalized();
            var x = up.Cross(z).Normalized();
            GlobalTransform = new Transform(new Basis(x, z.Cross(x), z), origin);
        }
    }

    public class KinematicBody : Spatial
    {
        /// <summary>No level geometry: the body keeps its height and moves by x and z.</summary>
        public Vector3 MoveAndSlide(Vector3 linearVelocity, Vector3? upDirection = null, bool stopOnSlope = false, int maxSlides = 4, float floorMaxAngle = 0.785398f, bool infiniteInertia = true)
        {
            var flat = new Vector3(linearVelocity.x, 0, linearVelocity.z);
            var global = GlobalTransform;
            GlobalTransform = new Transform(global.basis, global.origin + flat * GetTree().Delta);
            return flat;
        }

        public Vector3 MoveAndSlideWithSnap(Vector3 linearVelocity, Vector3 snap, Vector3? upDirection = null, bool stopOnSlope = false, int maxSlides = 4, float floorMaxAngle = 0.785398f, bool infiniteInertia = true)
        {
            return MoveAndSlide(linearVelocity);
        }

        /// <summary>
        /// Always true here. Godot's IsOnFloor is true only when the last move touched a floor.
        /// </summary>
        public bool IsOnFloor() => true;

        public bool IsOnWall() => false;
    }

    public class Area : Spatial { }

    public class CollisionShape : Spatial
    {
        public bool Disabled { get; set; }
    }

    public class Camera : Spatial
    {
        public float Fov { get; set; } = 70;
    }

    public class OmniLight : Spatial { }

    public class RayCast : Spatial
    {
        /// <summary>What the host aims the ray at; not part of Godot's API.</summary>
        public Node AimedCollider { get; set; }

        public bool IsColliding()
        {
            // Godot 3's RayCast hits only while Enabled, which is off by default, and only what
            // physics finds. Here the aimed node counts unless one of its CollisionShape children
            // is disabled.
            return AimedCollider != null && AimedCollider.IsInsideTree()
                && !AimedCollider.Children.OfType<CollisionShape>().Any(shape => shape.Disabled);
        }

        public Object GetCollider() => IsColliding() ? AimedCollider : null;
    }

    public class AudioStreamPlayer3D : Spatial
    {
        public bool Playing { get; private set; }

        public void Play()
        {
            Playing = true;
            GD.Trace(this, "plays");
        }

        public void Stop()
        {
            if (Playing)
            {
                Playing = false;
                GD.Trace(this, "stops");
            }
        }
    }
}

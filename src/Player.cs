/*
 * First-person controller for a kinematic body. _Process samples the movement axes,
 * _PhysicsProcess walks or flies with them and raycasts for interactables, and _Input turns mouse
 * motion into body yaw and head pitch. StoryState's playerPaused suspends walking, looking and
 * interacting, while playerCanWalk only ignores walk input. Story points drive setHasHammer and
 * the ghost-attack pair, which shows a shaking armature on the head.
 */
using System;
using Godot;

public class Player : KinematicBody {
    // configs
    private bool sprintEnabled = true;

    private State state;

    // nodes
    private Spatial head;
    private Camera camera;
    private RayCast rayCast;
    private StoryState storyState;
    private Spatial hammer;
    private AudioManager audioManager;
    private Spatial ghostArmature;

    private Random random = new Random();

    // constants
    private const float FLOOR_MAX_ANGLE = 0.80285144f;
    private const float gravity = 30.0f;
    private const float walkSpeed = 6;
    private const float sprintSpeed = 16;
    /// <summary>
    /// Acceleration is used when input points along the current horizontal velocity, and
    /// deacceleration when it opposes it or is absent. Both are lerp rates per second, scaled by
    /// delta in walk.
    /// </summary>
    private const float acceleration = 8;
    private const float deacceleration = 15;
    /// <summary>
    /// Airborne multiplier: 8 becomes 2.4 and 15 becomes 4.5.
    /// </summary>
    private const float airControl = 0.3f;
    private const float jumpHeight = 10;
    private const float flySpeed = 10;
    private const float flyAcceleration = 4;
    private const float fov = 60;

    // variables
    private Vector2 mouseAxis;
    private Vector3 velocity = new Vector3();
    private Vector3 direction = new Vector3();
    private bool sprinting = false;
    private bool flying = false;
    private Vector2 moveAxis = new Vector2();
    private bool hasHammer = false;
    /// <summary>
    /// Seconds until another footstep sound may play; it only counts down inside walk, so it
    /// freezes while paused.
    /// </summary>
    private float walkTimer = 0;
    private Boolean doGhostAttack = false;

    public override void _Ready() {
        state = GetNode<State>("/root/State");
        storyState = GetNode<StoryState>("/root/StoryState");
        head = GetNode<Spatial>("./Head");
        camera = GetNode<Camera>("./Head/Camera");
        rayCast = GetNode<RayCast>("./Head/RayCast");
        hammer = GetNode<Spatial>("./Head/Hammer");
        ghostArmature = GetNode<Spatial>("./Head/Armature");

        // cameraRotation ignores mouse motion unless the cursor is captured.
        Input.SetMouseMode(Input.MouseMode.Captured);

        camera.Fov = fov;

        audioManager = GetNode<AudioManager>("/root/AudioManager");
        ghostArmature.Hide();
    }

    public void setHasHammer(Boolean hasHammer) {
        this.hasHammer = hasHammer;
        if (this.hasHammer) {
            hammer.Show();
        } else {
            hammer.Hide();
        }
    }

    public override void _Process(float delta) {
        // retrieve player inputs
        moveAxis.x = Input.GetActionStrength("forward") - Input.GetActionStrength("backward");
        moveAxis.y = Input.GetActionStrength("right") - Input.GetActionStrength("left");
    }

    public override void _PhysicsProcess(float delta) {
        if (flying) {
            // handle fly
            fly(delta);
        } else {
            // handle walk
            if (!storyState.playerPaused) {
                // While paused, walk is skipped entirely, so gravity and sliding stop as well as
                // input.
                walk(delta);
            }
        }

        // Skipping the raycast while paused leaves the prompt as last set; StoryState.pausePlayer
        // clears it when pausing.
        if (!storyState.playerPaused) {
            // handle looking
            handleLookRayCast();
        }

        if (Input.IsActionJustPressed("debug")) {
            GD.Print(Translation, " /// ", RotationDegrees);
        }

        // Shakes the ghost by up to 0.008 units per axis each physics frame; Next's upper bound is
        // exclusive, so steps run from -8 to 8 thousandths.
        if (doGhostAttack) {
            // Offsets add up across frames, so the armature drifts in a random walk;
            // stopGhostAttack hides it without resetting its position.
            ghostArmature.Translation += new Vector3(random.Next(-8, 9) * 0.001f, random.Next(-8, 9) * 0.001f, 0);
        }
    }

    public override void _Input(InputEvent @event) {
        if (@event is InputEventMouseMotion mouseMotion && !storyState.playerPaused) {
            // The pixel motion is applied at once and then cleared inside cameraRotation.
            mouseAxis = mouseMotion.Relative;
            cameraRotation();
        }
    }

    private void walk(float delta) {
        direction = new Vector3();
        var aim = GlobalTransform.basis;

        // With walking disabled, direction stays zero, so the body still falls and coasts to a
        // stop under the braking below.
        if (storyState.playerCanWalk) {
            var playWalkNoise = false;
            // Axes must reach half strength, so analog input acts as on/off. The basis's -Z is
            // forward, which is why forward subtracts aim.z.
            if (moveAxis.x >= 0.5f) {
                direction -= aim.z;
                playWalkNoise = true;
            }
            if (moveAxis.x <= -0.5f) {
                direction += aim.z;
                playWalkNoise = true;
            }
            if (moveAxis.y <= -0.5f) {
                direction -= aim.x;
                playWalkNoise = true;
            }
            if (moveAxis.y >= 0.5f) {
                direction += aim.x;
                playWalkNoise = true;
            }
            if (playWalkNoise && walkTimer <= 0) {
                walkTimer = .7f;
                // The two step sounds are picked with even odds, at most once every 0.7 seconds.
                if (random.Next(0, 100) < 50) {
                    audioManager.play("walk1");
                }
                else {
                    audioManager.play("walk2");
                }
            }
        }

        if (walkTimer > 0) {
            walkTimer -= delta;
        }

        // Flattening before normalizing keeps diagonal input at unit length: forward plus right is
        // about 1.41 long before and 1 after.
        direction.y = 0;
        direction = direction.Normalized();
        var snap = new Vector3();
        // Snapping down only while on the floor keeps the body on slopes without pulling it down
        // once airborne.
        if (IsOnFloor()) {
            snap = new Vector3(0, -1, 0);
        }

        // handle gravity
        velocity.y -= gravity * delta;

        // Sprinting needs the action held and the body on the floor; otherwise speed is 6.
        this.sprinting = Input.IsActionPressed("sprint") && canSprint();
        var speed = this.sprinting ? sprintSpeed : walkSpeed;

        camera.Fov = Mathf.Lerp(camera.Fov, fov, delta * 8);

        // accelerate speed in direction of movement
        var horizontalVelocity = velocity;
        horizontalVelocity.y = 0;
        var target = direction * speed;

        float decel;
        // A positive dot means input runs along current motion, so the rate is 8; otherwise the
        // body brakes at 15, and either rate is cut to 0.3 in the air.
        if (direction.Dot(horizontalVelocity) > 0) {
            decel = acceleration;
        } else {
            decel = deacceleration;
        }
        if (!IsOnFloor()) {
            decel *= airControl;
        }

        // interpolate
        horizontalVelocity = horizontalVelocity.LinearInterpolate(target, decel * delta);

        // The lerp closes decel*delta of the gap each tick: at 60 ticks a second on the floor with
        // rate 8, about 13% of the way to walk speed 6.
        velocity.x = horizontalVelocity.x;
        velocity.z = horizontalVelocity.z;

        // stop when below threshold
        if (direction.Dot(velocity) == 0) {
            // A zero dot holds whenever there is no input, and also when input is perpendicular to
            // velocity. Components under 0.25 snap to zero to end slow drift.
            var threshold = .25f;
            if (Mathf.Abs(velocity.x) < threshold) {
                velocity.x = 0;
            }
            if (Mathf.Abs(velocity.z) < threshold) {
                velocity.z = 0;
            }
        }

        var vel = MoveAndSlideWithSnap(velocity, snap: snap, upDirection: Vector3.Up, stopOnSlope: true, maxSlides: 4, floorMaxAngle: FLOOR_MAX_ANGLE, infiniteInertia: true);

        // Against a wall the returned velocity keeps the slide along it. Otherwise only the
        // vertical part is taken, so the interpolated horizontal speed carries over while a floor
        // contact removes the downward speed.
        if (IsOnWall()) {
            velocity = vel;
        } else {
            velocity.y = vel.y;
        }
    }


    private void fly(float delta) {
        direction = new Vector3();
        // Flying uses the head's basis, so pitch tilts travel, and there is no gravity or snap.
        var aim = head.GlobalTransform.basis;

        if (moveAxis.x >= 0.5) {
            direction -= aim.z;
        }

        if (moveAxis.x <= -0.5) {
            direction += aim.z;
        }

        if (moveAxis.y <= -0.5) {
            direction -= aim.x;
        }

        if (moveAxis.y >= 0.5) {
            direction += aim.x;
        }

        direction = direction.Normalized();

        var target = direction * flySpeed;
        velocity = velocity.LinearInterpolate(target, flyAcceleration * delta);
        velocity = MoveAndSlide(velocity);
    }

    private void cameraRotation() {
        if (Input.GetMouseMode() != Input.MouseMode.Captured) return;

        if (mouseAxis.Length() > 0) {
            // Sensitivity is in hundredths of a degree per pixel: the default 6 turns 10 pixels of
            // motion into 0.6 degrees.
            float horizontal = -mouseAxis.x * (state.mouseSensitivity / 100);
            float vertical = -mouseAxis.y * (state.mouseSensitivity / 100);

            mouseAxis = new Vector2();

            // Yaw turns the whole body so walk directions follow it; pitch turns only the head and
            // is then clamped to ±90 degrees.
            RotateY(Mathf.Deg2Rad(horizontal));
            head.RotateX(Mathf.Deg2Rad(vertical));


            // rotate only between -90 and 90 degrees
            var headRotation = head.RotationDegrees;
            headRotation.x = Mathf.Clamp(headRotation.x, -90, 90);
            head.RotationDegrees = headRotation;
        }
    }

    private Boolean canSprint() {
        return sprintEnabled && IsOnFloor();
    }

    private void handleLookRayCast() {
        // Only colliders whose parent is an Interactable count. Anything else, or no hit, clears
        // the prompt through StoryState, which emits only on change.
        if (rayCast.IsColliding() && rayCast.GetCollider() is Node collider) {
            // Exceptions from the interactable calls are printed so the physics step keeps
            // running.
            try {
                var interactable = collider.GetParentOrNull<Interactable>();
                if (interactable != null) {
                    interactable.onView();

                    if (Input.IsActionJustPressed("interact")) {
                        interactable.checkAndInteract();
                    }
                }
                else {
                    storyState.showInteractableMessage("");
                }
            }
            catch (Exception e) {
                GD.Print(e);
            }
        } else {
            storyState.showInteractableMessage("");
        }
    }

    /// <summary>
    /// Sets playerPaused directly rather than through StoryState.pausePlayer, so the interact
    /// prompt is left as it was.
    /// </summary>
    public void playGhostAttack() {
        ghostArmature.Show();
        audioManager.play("ghostAttack");
        doGhostAttack = true;
        setHasHammer(false);
        storyState.playerPaused = true;
    }

    /// <summary>
    /// Reverses playGhostAttack's visuals and sound and gives the hammer back, but leaves
    /// playerPaused unchanged.
    /// </summary>
    public void stopGhostAttack() {
        ghostArmature.Hide();
        audioManager.fadeOut("ghostAttack");
        doGhostAttack = false;
        setHasHammer(true);
        audioManager.play("postscare");
    }
}

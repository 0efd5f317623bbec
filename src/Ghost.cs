/*
 * Moves the ghost toward the player after startAttack and triggers the attack scare once it is
 * close or time runs out. Each physics frame while visible and attacking, it turns to face the
 * player, found through State's bedroom, and steps forward. Hiding the node disables its collision
 * shape.
 */
using Godot;

public class Ghost : KinematicBody
{
	CollisionShape collisionShape;
	float speed = .1f;
	bool attacking = false;
	AnimationPlayer animationPlayer;
	StoryState storyState;
	bool attackScare;
	Spatial armature;
	float attackTimer = 0f;
	public override void _Ready()
	{
		storyState = GetNode<StoryState>("/root/StoryState");
		animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
		collisionShape = GetNode<CollisionShape>("./CollisionShape");
		armature = GetNode<Spatial>("./Armature");
	}

	public override void _PhysicsProcess(float delta)
	{
		if (Visible)
		{
			if (attacking)
			{
				attackTimer += delta;
				LookAt(storyState.getState().bedroom.player.GlobalTransform.origin, Vector3.Up);
				var playerDistance = GlobalTransform.origin.DistanceTo(storyState.getState().bedroom.player.GlobalTransform.origin);
				speed += .005f;
				// Speed gains 0.005 each frame, plus 10 while within 15 units and under 20: from
				// 0.1 at 14 units it goes to 10.105, then 20.11, then grows only by 0.005.
				if (playerDistance < 15 && speed < 20)
				{
					speed += 10;
				}
				// LookAt points -Z at the player, so moving along -basis.z closes the distance;
				// movement stops within 3 units or after 3 seconds of attack.
				if (playerDistance > 3 && attackTimer <= 3)
				{
					GlobalTransform = new Transform(GlobalTransform.basis, (GlobalTransform.origin + (GlobalTransform.basis.z.Normalized() * -1 * speed * delta)));
				}
				else
				{
					// attackScare makes the scare fire only once, even if this branch is reached
					// again.
					if (!attackScare)
					{
						Hide();
						attackScare = true;
						startAttackScare();
					}
				}
			}
		}
		else
		{
			collisionShape.Disabled = true;
		}
	}

	public void startAttack()
	{
		armature.RotationDegrees = new Vector3(0, 90, 0);
		attacking = true;
		animationPlayer.Play("attack");
	}

	public void startAttackScare()
	{
		storyState.getState().bedroom.player.playGhostAttack();
		storyState.nextStory();
	}
}

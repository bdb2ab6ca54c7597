/*
 * Each ball is a node in a doubly linked chain that rolls along a ZumaPath. Every ball caches its
 * segment, offset and path distance from the last ShiftInfo. Push advances a ball, and MoveNext
 * then carries the motion to the next ball. Touching balls are flagged as linked and move
 * together. Across an unlinked gap, the ball ahead runs Shift(bool), which pulls it back when the
 * colours allow. A fired ball is spliced in by InsertNear and eased onto the path by repeated
 * Insert calls. Insert then runs CheckMatch, which reports runs of three or more to the level.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {
	/// <summary>
	/// Units per second squared. It is used both to speed up the backward pull and to brake a
	/// backward speed to zero. If fixedDeltaTime is 0.02, speed changes by 0.4 per step, so
	/// reaching MaxSpeed takes 25 steps.
	/// </summary>
	public const float Acceleration = 20;
	/// <summary>
	/// Added to insertProgress on each Insert call and clamped to 1. Fourteen calls reach 0.98, so
	/// insertion finishes on the 15th call.
	/// </summary>
	const float InsertSpeed = 0.07f;
	const float RotateSpeed = 5;
	/// <summary>
	/// Negative speed moves a ball backward along the path. MaxSpeed is the lowest speed allowed
	/// while pulling back, and SuckSpeed replaces the speed outright while the path is sucking
	/// back.
	/// </summary>
	const float MaxSpeed = -10;
	const float SuckSpeed = -5;
	
	static Color HighlightedColor = new Color(1, 1, 1, .2f);
	static Color NormalColor = new Color(0, 0, 0, 0);
	public bool isActive { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
	
	public bool Highlighted {
		get { return highlighted; }
		set {
			// Skips the material write when the state is unchanged.
			if (highlighted == value) return;
			highlighted = value;
			sprite.material.SetColor("_Tint", value ? HighlightedColor : NormalColor);
		}
	}
	
	public ColorKind color;
	public GameObject explosionPrefab;
	public GameObject obstacleExplosionPrefab;

	[HideInInspector] public Vector2 flyDirection;
	[HideInInspector] public Vector2 position;
	[HideInInspector] public bool isHidden;
	[HideInInspector] public bool metaBall;
	internal BallSpecial special;

	internal GameObject specialObject;

	/// <summary>
	/// A ball can keep prev or next while the matching Linked flag is false. That state means a gap
	/// remains that Shift(bool) or a collision in MoveNext will close.
	/// </summary>
	[HideInInspector] public Ball prev, next;
	[HideInInspector] public bool prevLinked;
	[HideInInspector] public bool nextLinked;

	[HideInInspector] public ZumaPath path;
	[HideInInspector] public float pathDistance;
	/// <summary>
	/// True from InsertNear until Insert reaches full progress. While it is set, ApplyShift leaves
	/// the transform alone and Insert positions the ball.
	/// </summary>
	[HideInInspector] public bool inserting;
	/// <summary>
	/// Only a negative value has an effect: Shift(bool) moves the ball only when speed is below
	/// zero.
	/// </summary>
	[HideInInspector] public float speed;

	public Transform target;
	public SpriteRenderer shadow;
	public SpriteRenderer glow;

	protected SpriteRenderer sprite;

	/// <summary>
	/// virtualPos is where the ball was drawn when it was spliced in, and touchPosDelta is its
	/// offset from the path point. Insert shrinks this offset to zero.
	/// </summary>
	Vector2 virtualPos;
	Vector2 touchPosDelta;
	float insertProgress;
	LevelConfig level;

	protected Transform theTransform;

	void Awake() {
		theTransform = transform;
		sprite = target.GetComponent<SpriteRenderer>();
		// theCollider must be cached here before any ApplyShift call, because ApplyShift toggles
		// it.
		theCollider = GetComponent<Collider2D>();
	}

	public void Init(LevelConfig level, ZumaPath path) {
		this.level = level;
		this.path = path;
		segment = 0;
		// Starts at segment 0, offset 0, then snaps both fields to the segment start point.
		ApplyShift(GetShift(0));
		position = transform.position = from;
	}

	/// <summary>
	/// Moves the ball step units along the path. If the path reports its end, the ball is
	/// destroyed, the level is told a ball was lost, and nothing else runs. The last ball in the
	/// chain reports its path completion to the finish hole; any other ball hands on to MoveNext.
	/// </summary>
	public void Push(float step) {
		Rotate();

		var t = GetShift(step);
		if (t.end) {
			DestroyBall();
			level.BallLost();
			return;
		}

		if (inserting) {
			ApplyShift(t, false);
			position = t.position;
			Insert();
		} else {
			ApplyShift(t);
		}

		if (next != null) {
			MoveNext();
		} else if (path.finishHole != null) {
			path.finishHole.SetValue(t.pathCompletion);
		}
	}

	/// <summary>
	/// Runs once per fixed step for a ball sitting ahead of an unlinked gap. Example without
	/// magnet: speed -0.2 at dt 0.02 becomes 0.2, which clamps to 0, so braking never reverses
	/// direction.
	/// </summary>
	void Shift(bool magneting) {
		float dt = Time.fixedDeltaTime;
		if (magneting) {
			speed -= dt * Acceleration;
			if (speed < MaxSpeed) speed = MaxSpeed;
		} else {
			if (path.suckingBack) {
				speed = SuckSpeed;
			} else if (speed < 0) {
				speed += dt * Acceleration;
				if (speed > 0) speed = 0;
			}
		}
		if (speed < 0) Shift(speed * dt);
		MoveNext();
	}

	/// <summary>
	/// Moves by step and drags every linked follower by the same step, one ball after another. A
	/// follower still inserting also gets an extra Insert call.
	/// </summary>
	void Shift(float step) {
		Rotate();
		ShiftInfo t = GetShift(step);
		if (inserting) {
			ApplyShift(t, false);
			position = t.position;
			Insert();
			MoveNext();
		} else {
			ApplyShift(t);
		}

		if (next == null) return;
		if (nextLinked) {
			next.Shift(step);
			// next is read again after the call, because that call can run Insert and CheckMatch,
			// which hand balls to the level.
			if (next != null && next.inserting) next.Insert();
		}
	}

	/// <summary>
	/// Cached from the last ShiftInfo. GetShift adds a step to distance within the current segment.
	/// </summary>
	int segment;
	Vector2 from, to;
	float distance;

	public void Insert() {
		insertProgress = Mathf.Clamp01(insertProgress + InsertSpeed);
		// Eases from the touch point toward the path point. At progress 0.07 the ball is drawn 93%
		// of the way back toward where it hit.
		Vector2 point = Vector2.Lerp(position + touchPosDelta, position, insertProgress);
		theTransform.position = virtualPos = (Vector3)point;
		if (insertProgress >= 1) {
			inserting = false;
			// A finished ball with nothing before it becomes the ball the path pushes.
			if (prev == null) path.pushBall = this;
			bool match = CheckMatch(true);
			if (!match) {
				level.InsertNoMatch();
			}
		}
	}

	protected virtual void ApplyShift(ShiftInfo shift, bool applyPosition = true) {
		segment = shift.segment;
		distance = shift.distance;
		pathDistance = shift.pathDistance;
		from = shift.from;
		to = shift.to;
		// Sorting orders come from the path layer. Layer 5 gives sprite 4, shadow 3, glow 5 and
		// special 6. A negative layer also marks the ball hidden.
		SetSortingLayers(shift.layer - 1, shift.layer - 2, shift.layer, shift.layer + 1);
		isHidden = shift.layer < 0;
		theCollider.enabled = !metaBall && !isHidden;
		if (applyPosition) {
			theTransform.position = position = shift.position;
			SetAngle(to - from);
		}
	}

	void SetSortingLayers(int spriteLayer, int shadowLayer, int glowLayer, int specialLayer) {
		if (specialSprite != null) specialSprite.sortingOrder = specialLayer;
		if (glow != null) glow.sortingOrder = glowLayer;
		if (shadow != null) shadow.sortingOrder = shadowLayer;
		if (sprite != null) sprite.sortingOrder = spriteLayer;
	}

	protected virtual void SetAngle(Vector2 value) {
		angle = value.LookRotation2D();
	}

	/// <summary>
	/// Keeps the next ball at the right spacing. A linked next ball is pushed so the gap becomes
	/// exactly 0.99. If the next ball has overlapped, the two collide and become linked. Otherwise
	/// the next ball runs its own speed step.
	/// </summary>
	void MoveNext() {
		Rotate();
		if (next == null) return;
		if (next.inserting) next.Insert();
		if (next == null) return;
		float dist = next.pathDistance - pathDistance - 0.99f;
		// While this ball is inserting, the spacing becomes insertProgress − 0.01. At progress
		// 0.07 the next ball sits 0.06 ahead, and the gap opens to 0.99 as insertion finishes.
		if (inserting) dist += 1 - insertProgress;
		if (nextLinked) {
			next.Push(-dist);
		} else if (dist < 0) {
			GameSounds.PlaySound(GameSounds.SoundType.BallRollBump);
			if (next.speed < 0) {
				// Half the backward speed of the ball that hit is handed to the first ball of this
				// ball's contiguous group.
				next.speed /= 2;
				AddSpeedToMostLeft(next.speed);
			}
			nextLinked = true;
			next.prevLinked = true;
			if (!inserting) {
				if (next.color == color || color == ColorKind.Rainbow || next.color == ColorKind.Rainbow) CheckMatch(false);
			}
		} else {
			// The pull needs both balls settled and a compatible colour pair, meaning the same
			// colour or either ball Rainbow. A metaBall always pulls.
			bool magneting = !inserting && !next.inserting && !nextLinked &&
				(next.color == color || metaBall || color == ColorKind.Rainbow || next.color == ColorKind.Rainbow);
			next.Shift(magneting);
		}
	}

	protected Quaternion angle;

	void Rotate() {
		// Eases toward the target angle. At dt 0.02 each step covers a tenth of the remaining
		// rotation.
		target.localRotation = Quaternion.Slerp(target.localRotation, angle, Time.fixedDeltaTime * RotateSpeed);
	}

	ShiftInfo GetShift(float p) {
		return path.GetShiftPosition(segment, distance + p);
	}

	/// <summary>
	/// Walks back over linked balls to the first ball of the group. If that ball is the path's push
	/// ball, the speed goes to the path; otherwise it goes to the ball.
	/// </summary>
	void AddSpeedToMostLeft(float speed) {
		Ball start = this;
		for (; start.prevLinked && start.prev != null; start = start.prev) {
		}
		if (start == path.pushBall) path.speed = speed;
		else start.speed = speed;
	}

	Collider2D theCollider;
	bool highlighted;

	/// <summary>
	/// Collects the linked run forward, then backward. Each pair of neighbours must share a colour
	/// or include Rainbow, and the walk stops at metaBalls; the backward walk also stops at
	/// inactive balls. Because each pair is tested separately, Red, Rainbow, Blue counts as a run
	/// of three.
	/// </summary>
	public bool CheckMatch(bool inserting) {
		var balls = new List<Ball>();
		Ball n = next;
		while (n != null && !n.metaBall && n.prevLinked && (n.color == n.prev.color || n.color == ColorKind.Rainbow || n.prev.color == ColorKind.Rainbow)) {
			balls.Add(n);
			n = n.next;
		}
		n = prev;
		while (n != null && !n.metaBall && n.isActive && n.nextLinked && (n.color == n.next.color || n.color == ColorKind.Rainbow || n.next.color == ColorKind.Rainbow)) {
			balls.Add(n);
			n = n.prev;
		}
		balls.Add(this);
		if (balls.Count >= 3) {
			level.BallsMatch(balls, inserting);
			return true;
		}
		return false;
	}

	internal void InsertNear(Ball other) {
		level = other.level;
		path = other.path;
		Vector3 diff = (other.theTransform.position - theTransform.position).normalized;
		Vector2 normal = (other.to - other.from).normalized;
		Vector2 normal2 = new Vector2(-normal.y, normal.x);
		// This value equals the dot product of diff with the path direction. Example: with the
		// path running along +x, this ball at x=5 and other at x=4, diff is (−1,0), the value is
		// −1, and this ball is placed after other.
		float cross = diff.x*normal2.y - diff.y*normal2.x;
		bool behind = (cross < 0);
		insertProgress = 0;
		inserting = true;
		// Going in front of other is rewritten as going after other's linked, active prev. It is
		// the same slot, so only the after-branch has to splice between two balls.
		if (!behind && other.prevLinked && other.prev != null && other.prev.isActive) {
			other = other.prev;
			behind = true;
		}
		ShiftInfo t;
		if (behind) {
			prev = other;
			next = other.next;
			other.next = this;
			other.nextLinked = true;
			prevLinked = true;
			nextLinked = false;
			if (next != null) {
				next.prev = this;
				next.prevLinked = false;
			}
			// The target point is one unit beyond other.
			t = other.GetShift(1);
		} else {
			nextLinked = true;
			prevLinked = false;
			next = other;
			prev = other.prev;
			other.prev = this;
			other.prevLinked = true;
			if (prev != null) {
				prev.next = this;
				prev.nextLinked = false;
			}
			// The target point is other's own point. The MoveNext spacing then moves other ahead
			// as insertion progresses.
			t = other.GetShift(0);
			if (other == path.pushBall) path.pushBall = this;
		}
		virtualPos = theTransform.position;
		position = t.position;
		// Keeps the hit point so Insert can start drawing from there.
		touchPosDelta = virtualPos - position;
		ApplyShift(t, false);
		// Lays out the new neighbour spacing straight away.
		if (prev != null) prev.MoveNext();
	}

	public void Explode() {
		if (explosionPrefab != null) Instantiate(explosionPrefab, position, Quaternion.identity);
		DestroyBall();
	}

	public void ObstacleHitEffect() {
		if (obstacleExplosionPrefab != null) Instantiate(obstacleExplosionPrefab, transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Joins prev and next directly but clears their link flags, so the gap closes through the pull
	/// or collision in MoveNext. If destroyGameObject is false, the object survives.
	/// </summary>
	public void DestroyBall(bool destroyGameObject = true) {
		inserting = false;
		if (prev != null) {
			prev.next = next;
			prev.nextLinked = false;
		}
		if (next != null) {
			next.prev = prev;
			next.prevLinked = false;
		}
		level.BallDestroyed(this);
		if (destroyGameObject) Destroy(gameObject);
	}

	public void BringOnTop() {
		// Fixed orders of 100 to 103 draw the ball above path balls.
		SetSortingLayers(101, 100, 103, 102);
	}

	public void Kick(Vector2 direction) {
		// The object is destroyed when the half-second move of 10 units finishes. Chain links are
		// left untouched.
		EventDelegate.Add(TweenPosition.Begin(gameObject, 0.5f, transform.position + (Vector3)direction.normalized * 10).onFinished, KickComplete);
		TweenScale.Begin(gameObject, 0.5f, Vector3.one * 5);
		if (sprite != null) TweenAlpha.Begin(sprite.gameObject, 0.5f, 0);
		if (shadow != null) TweenAlpha.Begin(shadow.gameObject, 0.5f, 0);
		if (specialSprite != null) TweenAlpha.Begin(specialSprite.gameObject, 0.5f, 0);
	}

	void KickComplete() {
		Destroy(gameObject);
	}

	SpriteRenderer specialSprite;

	internal void SetSpecial(BallSpecial value) {
		if (specialObject != null) Destroy(specialObject);
		special = value;
		var prefab = GamePrefabs.GetSpecialPrefab(value);
		// With no prefab, special is still recorded but no visual is attached.
		if (prefab == null) return;
		specialObject = Instantiate(prefab) as GameObject;
		specialObject.transform.parent = transform;
		specialObject.transform.localPosition = Vector3.zero;
		specialSprite = specialObject.GetComponent<SpriteRenderer>();
		if (specialSprite != null) specialSprite.sortingOrder = sprite.sortingOrder + 1;
	}

	/// <summary>
	/// Each colour is a separate prefab, so a change replaces the object. All state is copied, the
	/// neighbours and pushBall are rewired, and the old object is destroyed. The call returns this
	/// ball when the colour is unchanged and null when no prefab exists. Callers must keep the
	/// returned reference.
	/// </summary>
	public Ball ChangeColor(ColorKind value) {
		if (color == value) return this;
		var prefab = GamePrefabs.GetBallPrefab(value);
		if (prefab == null) return null;
		var newBall = Instantiate(prefab) as Ball;
		newBall.transform.parent = transform.parent;
		newBall.transform.position = transform.position;
		newBall.target.transform.rotation = target.transform.rotation;
		newBall.position = position;
		newBall.angle = angle;
		newBall.virtualPos = virtualPos;
		newBall.gameObject.layer = gameObject.layer;
		newBall.Highlighted = Highlighted;
		newBall.collider2D.enabled = collider2D.enabled;
		newBall.SetSortingLayers(
			sprite != null ? sprite.sortingOrder : 0,
			shadow != null ? shadow.sortingOrder : 0,
			glow != null ? glow.sortingOrder : 0,
			-1);
		newBall.level = level;
		newBall.path = path;
		newBall.speed = speed;
		newBall.next = next;
		newBall.nextLinked = nextLinked;
		newBall.prev = prev;
		newBall.prevLinked = prevLinked;
		newBall.isActive = isActive;
		newBall.isHidden = isHidden;
		newBall.metaBall = metaBall;
		newBall.from = from;
		newBall.to = to;
		newBall.pathDistance = pathDistance;
		newBall.segment = segment;
		newBall.distance = distance;
		newBall.insertProgress = insertProgress;
		newBall.inserting = inserting;
		newBall.touchPosDelta = touchPosDelta;
		newBall.name = name;
		if (prev != null) prev.next = newBall;
		if (next != null) next.prev = newBall;
		if (path != null && path.pushBall == this) path.pushBall = newBall;
		if (special != BallSpecial.None) newBall.SetSpecial(special);
		Destroy(gameObject);
		return newBall;
	}

	void _OnMouseUpAsButton() {
		ChangeColor(ColorKind.Rainbow);
	}

	public void DisableGlow() {
		if (glow != null) glow.enabled = false;
		if (shadow != null) shadow.enabled = false;
	}
	public void EnableGlow() {
		if (glow != null) glow.enabled = true;
		if (shadow != null) shadow.enabled = true;
	}
}

/*
 * Aims a 2D cannon at the pointer, or along a fixed direction in an arcade edge zone, holds a
 * loaded ball and a preview ball, and each frame turns mouse input into shots, swaps or sliding
 * the cannon along an edge. Init must run before Update, because aiming, positioning and ball
 * creation all read the LevelConfig passed to it. Update computes the aim, then ProcessInput
 * classifies the left button as tap or drag through GetInputState and picks the action. Shoot
 * checks the guards and plays a sound. With no Animator it calls ShootNow at once; otherwise it
 * only sets the shooting trigger and leaves the public ShootNow to be called from outside.
 * ShootNow hands the ball to the level, promotes the preview ball and requests a new one from
 * level.CreateBullet, where null means no ball is available.
 */
using System;
using System.Collections;
using UnityEngine;

public class Cannon : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots, and also the length of the emitter's slide-back tween in
    /// ShootNow.
    /// </summary>
    private const float ShootCooldown = 0.25f;
    public TargetRay targetRayPrefab;
    /// <summary>
    /// Instance created from the prefab in Awake; TargetEnabled shows or hides its GameObject.
    /// </summary>
    private TargetRay targetRay;
    public Transform nextBall;
    public Transform shootEmitter;
    public SpriteRenderer comboRenderer;
    /// <summary>
    /// Uniform scale of the ball in the barrel slot; the preview slot uses nextBallSize, and a
    /// fired ball is reset to scale 1.
    /// </summary>
    public float currentBallSize = 0.8f;
    public float nextBallSize = 0.5f;
    /// <summary>
    /// Written by GameLogic.Paused; while true, Update skips both aiming and input.
    /// </summary>
    public bool paused;
    public AudioClip shootSound;
    private Animator animator;
    private Vector3 startEmitterPos;
    /// <summary>
    /// Normalized aim stored by Shoot so that ShootNow, which may run later, fires along the
    /// direction chosen when the shot was requested.
    /// </summary>
    private Vector2 shootDirection;
    private LevelConfig level;
    /// <summary>
    /// The loaded ball sits under shootEmitter and the preview ball under nextBall; both keep their
    /// colliders disabled until fired.
    /// </summary>
    private Ball ball;
    private Ball next;
    /// <summary>
    /// A press held longer than this (0.15 s) is a drag; a release before it is a tap.
    /// </summary>
    private float dragTime = 0.15f;
    /// <summary>
    /// Time.time before which Shoot refuses to fire; only ShootNow sets it.
    /// </summary>
    private float canShootOn;
    /// <summary>
    /// Cleared by Disable; it blocks Shoot but not aiming, swapping or moving.
    /// </summary>
    internal bool cannonEnabled;
    /// <summary>
    /// Accumulated left-button hold time; it is reset on the first frame the button is up.
    /// </summary>
    private float mouseDownDuration;
    /// <summary>
    /// While the middle button is held, Shoot is attempted every frame and is limited only by the
    /// cooldown.
    /// </summary>
    private bool superShoot;

    /// <summary>
    /// Read live from the level, so when ProcessInput assigns level.ArcadeZone, the new zone takes
    /// effect at once.
    /// </summary>
    private ArcadeZone ArcadeZone
    {
        get { return level.ArcadeZone; }
    }

    public bool TargetEnabled
    {
        get { return targetRay.gameObject.activeSelf; }
        set { targetRay.gameObject.SetActive(value); }
    }

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Rest position the emitter tweens back to after each shot.
        startEmitterPos = shootEmitter.transform.localPosition;
        targetRay = Instantiate(targetRayPrefab) as TargetRay;
        // Parenting the ray to the emitter at local zero makes it follow the cannon's rotation and
        // the emitter's recoil.
        targetRay.transform.parent = shootEmitter.transform;
        targetRay.transform.localPosition = Vector3.zero;
        TargetEnabled = false;
        cannonEnabled = true;
    }

    private void Update()
    {
        if (paused)
        { 
            return; 
        }

        var p = Input.mousePosition;
        var worldAim = Camera.main.ScreenToWorldPoint(p);

        // In an arcade zone the aim is the zone's fixed direction. Otherwise it is the
        // cannon-to-pointer vector in world space, with z dropped.
        Vector2 aimDirection = ArcadeZoneHelper.IsArcade(ArcadeZone)
            ? ArcadeZoneHelper.Zone(ArcadeZone)
            : new Vector2(worldAim.x - transform.position.x, worldAim.y - transform.position.y);

        transform.LookTo2D(aimDirection);

        targetRay.direction = aimDirection;

        // Outside arcade zones the cannon is snapped to level.cannonPosition every frame, so a
        // position set anywhere else does not last.
        if (!ArcadeZoneHelper.IsArcade(ArcadeZone))
        {
            transform.position = level.cannonPosition.position;
        }

        // Input is ignored while the UI camera reports a hovered object, so clicks on UI do not
        // fire; aiming above still updates.
        if (UICamera.hoveredObject != null)
        {
            return;
        }
        ProcessInput(aimDirection);
    }

    /// <summary>
    /// Must be called once per frame, because it adds Time.deltaTime on each call. Held 0.1 s then
    /// released gives Tap on the release frame. Held 0.2 s gives Drag once the sum passes 0.15,
    /// then None on release. A total exactly equal to dragTime gives neither.
    /// </summary>
    private InputState GetInputState()
    {
        var result = InputState.None;
        if (Input.GetMouseButton(0))
        {
            mouseDownDuration += Time.deltaTime;
            if (mouseDownDuration > dragTime)
            {
                result = InputState.Drag;
            }
        }
        else
        {
            if (mouseDownDuration > 0 && mouseDownDuration < dragTime)
            {
                result = InputState.Tap;
            }
            mouseDownDuration = 0;
        }
        return result;
    }


    private void ProcessInput(Vector2 direction)
    {

        var inputState = GetInputState();

        // Any left-button release returns the animator to idle before shoot or swap handling runs.
        if (Input.GetMouseButtonUp(0) && animator != null)
        {
            animator.SetTrigger("idle");
        }

        var zone = MouseToZone();

        // Classic controls apply on non-arcade levels and in the Center zone of arcade levels. The
        // else-if chain handles at most one of left press, left release or right release per
        // frame.
        if (zone == ArcadeZone.Center || !level.ArcadeMode)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (animator != null)
                {
                    animator.SetTrigger("charging");
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Releasing over the cannon's own collider swaps balls instead of firing.
                if (CheckCollision())
                {
                    Swap();
                }
                else
                {
                    Shoot(direction);
                }
            }
            else if (Input.GetMouseButtonUp(1))
            {
                Swap();
            }

            // Middle-button handling is independent of the chain above, so it can fire in the same
            // frame as a left release.
            if (Input.GetMouseButtonDown(2))
            {
                superShoot = true;
            }

            if (Input.GetMouseButtonUp(2))
            {
                superShoot = false;
            }

            if (superShoot)
            {
                if (animator != null)
                {
                    animator.SetTrigger("charging");
                }

                Shoot(direction);
            }
        }

        // In the Center zone of an arcade level this runs in addition to the classic branch above.
        if (ArcadeZoneHelper.IsArcade(zone) && level.ArcadeMode)
        {
            // Holding left over a different allowed edge moves the cannon to that edge and forces
            // a drag. Setting mouseDownDuration to dragTime keeps the later release from counting
            // as a tap, since Tap requires strictly less than dragTime.
            if (zone != ArcadeZone && zone != ArcadeZone.Center && Input.GetMouseButton(0))
            {
                level.ArcadeZone = zone;
                mouseDownDuration = dragTime;
                inputState = InputState.Drag;
            }

            if (zone == ArcadeZone || zone == ArcadeZone.Center)
            {
                // A drag on the current edge, or any tap or drag in Center, slides the cannon
                // along its edge.
                if (inputState == InputState.Drag || ((zone == ArcadeZone.Center) && (inputState != InputState.None)))
                {
                    Vector3 pos;
                    // A zone with X of 0 is a top or bottom edge, so x follows the pointer and y
                    // is fixed. For example, with a work area x of 3, a pointer at world x 5 is
                    // clamped to 3. The sign of GetY picks +offset or -offset for y.
                    if (ArcadeZoneHelper.GetX(ArcadeZone) == 0)
                    {
                        pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0));
                        pos.x = Math.Max(-level.ArcadeCannonWorkArea.x, Math.Min(pos.x, level.ArcadeCannonWorkArea.x));
                        pos.y = ArcadeZoneHelper.GetY(ArcadeZone) < 0
                            ? level.ArcadeCannonOffset.y
                            : -level.ArcadeCannonOffset.y;
                    }
                    else
                    {
                        // Side edge: y follows the pointer clamped to ±ArcadeCannonWorkArea.y, and
                        // x is fixed at ±ArcadeCannonOffset.x by the sign of GetX.
                        pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y));
                        pos.y = Math.Max(-level.ArcadeCannonWorkArea.y, Math.Min(pos.y, level.ArcadeCannonWorkArea.y));
                        pos.x = ArcadeZoneHelper.GetX(ArcadeZone) < 0
                            ? level.ArcadeCannonOffset.x
                            : -level.ArcadeCannonOffset.x;
                    }


                    transform.position = new Vector3(pos.x, pos.y, transform.position.z);
                }
                else if ((inputState == InputState.Tap) && !Input.GetMouseButton(0) && zone == ArcadeZone)
                {
                    Swap();
                }
            }
        }
    }

    /// <summary>
    /// Beyond the work area the pointer gives x=1 (left), x=-1 (right) or y=1 (below). y=-1 can
    /// never be set because Up is never allowed. A corner with both offsets set collapses to (1,1).
    /// ArcadeZoneHelper.FromXY turns the offsets, together with the current zone, into the result.
    /// </summary>
    private ArcadeZone MouseToZone()
    {

        var mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        int x = 0;
        int y = 0;

        if (ZoneAllowed(ArcadeZone.Left) && mouseWorldPos.x < -level.ArcadeCannonWorkArea.x)
        {
            x = 1;
        }

        if (ZoneAllowed(ArcadeZone.Right) && mouseWorldPos.x > level.ArcadeCannonWorkArea.x)
        {
            x = -1;
        }

        if (ZoneAllowed(ArcadeZone.Down) && mouseWorldPos.y < -level.ArcadeCannonWorkArea.y)
        {
            y = 1;
        }

        if (ZoneAllowed(ArcadeZone.Up) && mouseWorldPos.y > level.ArcadeCannonWorkArea.y)
        {
            y = -1;
        }

        if (x != 0 && y != 0)
        {
            x = y = 1;
        }
        return ArcadeZoneHelper.FromXY(ArcadeZone, x, y);
    }

    /// <summary>
    /// Up is rejected unconditionally. Otherwise an empty ArcadeZones list allows every zone, and a
    /// non-empty one allows only the listed zones.
    /// </summary>
    private bool ZoneAllowed(ArcadeZone zone)
    {
        if (zone == ArcadeZone.Up)
        {
            return false;
        }
        return (level.ArcadeZones.Count == 0) || (level.ArcadeZones.Contains(zone));
    }
    
    private bool CheckCollision()
    {
        var mouse = Input.mousePosition;
        // Depth is zeroed before conversion; OverlapPoint only uses the resulting x and y.
        mouse.z = 0;
        var mouseWorld = Camera.main.ScreenToWorldPoint(mouse);
        var col = Physics2D.OverlapPoint(mouseWorld);
        return col == collider2D;
    }

    /// <summary>
    /// Because ShootNow sets the cooldown, the second shot is dropped after an immediate first shot
    /// when there is no Animator. With an Animator, the second call only sets the shooting trigger
    /// again.
    /// </summary>
    private IEnumerator ShootDouble(Vector2 direction)
    {
        Shoot(direction);
        yield return new WaitForSeconds(0.05f);
        Shoot(direction);
    }

    private void Shoot(Vector2 direction)
    {
        if (!cannonEnabled)
        {
            return;
        }
        if ((ball == null) || (Time.time < canShootOn))
            return;

        // Normalized once here; a zero vector stays zero.
        shootDirection = direction.normalized;
        // A shootSound assigned in the Inspector replaces the default shoot sound.
        if (shootSound == null)
        {
            GameSounds.PlaySound(GameSounds.SoundType.Shoot);
        }
        else
        {
            SoundUtils.PlaySound(shootSound, 1f);    
        }
        

        if (animator == null)
        {
            ShootNow();
        }
        else
        {
            animator.SetTrigger("shooting");
        }

    }

    public void ShootNow()
    {
        // The cooldown starts when the ball actually leaves, not when Shoot was requested.
        canShootOn = Time.time + ShootCooldown;
        if (ball != null)
        {
            // The fired ball gets glow, an active collider and scale 1 before the level takes it.
            ball.EnableGlow();
            ball.collider2D.enabled = true;
            ball.transform.localScale = Vector3.one;
            level.Shoot(ball, shootDirection);
        }
        else
        {
            // A missing ball is only logged; the emitter tween and SwitchBall still run.
            Debug.LogError("Ball is null!");
        }
        
        // The emitter jumps to the preview slot's position and tweens back over ShootCooldown. The
        // ball SwitchBall parents to it therefore starts at the preview position and moves into
        // the barrel.
        shootEmitter.localPosition = nextBall.localPosition;
        iTween.MoveTo(shootEmitter.gameObject, iTween.Hash(
            "isLocal", true,
            "x", startEmitterPos.x,
            "y", startEmitterPos.y,
            "time", ShootCooldown));

        // SwitchBall copies next into ball (or empties ball when there is no next) without clearing
        // next, so next must be reassigned right after.
        SwitchBall();

        // Null when the level has no more bullets. The shot after that leaves ball null, and Shoot
        // then does nothing.
        next = RequestNext();
    }

    /// <summary>
    /// Needs both balls. It exchanges the references, reparents and rescales each ball into its new
    /// slot, and recolors the ray to the new loaded ball. The booster button is refreshed because
    /// its availability depends on the loaded ball's special.
    /// </summary>
    private void Swap()
    {
        if (ball == null || next == null)
        {
            return;
        }

        var oldBall = ball;
        ball = next;
        next = oldBall;

        ball.transform.parent = shootEmitter;
        ball.transform.localPosition = Vector3.zero;
        ball.transform.localScale = new Vector3(currentBallSize, currentBallSize, currentBallSize);

        next.transform.parent = nextBall;
        next.transform.localPosition = Vector3.zero;
        next.transform.localScale = new Vector3(nextBallSize, nextBallSize, nextBallSize);

        SetRayColor();
        GameSounds.PlaySound(GameSounds.SoundType.CannonBallSwap);
        UpdateRandomBoosterButton();
    }

    /// <summary>
    /// Shows ColorKind.None when the barrel is empty.
    /// </summary>
    private void SetRayColor()
    {
        targetRay.SetCurrentColor(ball != null ? ball.color : ColorKind.None);
    }
    
    /// <summary>
    /// level must be set first, because InitPosition and both requests read it. The final
    /// SetRayColor is needed because the one inside RequestBall runs before its result is assigned
    /// to ball.
    /// </summary>
    internal void Init(LevelConfig level)
    {
        this.level = level;
        InitPosition();
        ball = RequestBall();
        next = RequestNext();
        SetRayColor();
    }

    /// <summary>
    /// Moves the preview ball into the barrel slot at barrel scale. The emptied preview reference
    /// is handled by the caller, as the comment in ShootNow describes.
    /// </summary>
    private void SwitchBall()
    {
        if (next == null)
        {
            ball = null;
            return;
        }
        ball = next;
        
        ball.transform.parent = shootEmitter;
        ball.transform.localPosition = Vector3.zero;
        ball.transform.localScale = new Vector3(currentBallSize, currentBallSize, currentBallSize);
        SetRayColor();
        UpdateRandomBoosterButton();
    }

    /// <summary>
    /// Returns null when CreateBullet does. Otherwise the ball is placed in the barrel with its
    /// collider off so it cannot collide before firing. Its SetRayColor still sees the previous
    /// ball, so callers recolor after assigning.
    /// </summary>
    private Ball RequestBall()
    {
        var bull = level.CreateBullet();
        if (bull == null)
        {
            return null;
        }

        bull.transform.parent = shootEmitter;
        bull.transform.localPosition = Vector3.zero;
        bull.transform.localRotation = Quaternion.identity;
        bull.transform.localScale = new Vector3(currentBallSize, currentBallSize, currentBallSize);
        bull.DisableGlow();
        bull.collider2D.enabled = false;
        SetRayColor();
        UpdateRandomBoosterButton();
        return bull;
    }

    /// <summary>
    /// Same as RequestBall but for the preview slot, without ray or booster-button updates.
    /// </summary>
    private Ball RequestNext()
    {
        var bull = level.CreateBullet();
        if (bull == null)
        {
            return null;
        }

        bull.transform.parent = nextBall;
        bull.transform.localPosition = Vector3.zero;
        bull.transform.localRotation = Quaternion.identity;
        bull.transform.localScale = new Vector3(nextBallSize, nextBallSize, nextBallSize);
        bull.DisableGlow();
        bull.collider2D.enabled = false;
        return bull;
    }

    /// <summary>
    /// After this, Shoot and Swap do nothing until balls are assigned again.
    /// </summary>
    internal void RemoveBalls()
    {
        if (ball != null)
        {
            Destroy(ball.gameObject);
            ball = null;
        }
        if (next != null)
        {
            Destroy(next.gameObject);
            next = null;
        }
        SetRayColor();
        UpdateRandomBoosterButton();
    }

    /// <summary>
    /// Nothing in this class sets cannonEnabled back to true except Awake.
    /// </summary>
    internal void Disable()
    {
        cannonEnabled = false;
    }

    /// <summary>
    /// Replaces a loaded or preview ball of the given color. The new ball is requested before the
    /// old one is destroyed, so if no replacement can be created, the old ball stays.
    /// </summary>
    internal void RemoveColor(ColorKind color)
    {
        if (ball != null && ball.color == color)
        {
            var newBall = RequestBall();
            if (newBall != null)
            {
                Destroy(ball.gameObject);
                ball = newBall;
                SetRayColor();
            }
        }
        if (next != null && next.color == color)
        {
            var newBall = RequestNext();
            if (newBall != null)
            {
                Destroy(next.gameObject);
                next = newBall;
            }
        }
        UpdateRandomBoosterButton();
    }
    internal void UseRandomBooster()
    {

        if (ball == null)
        {
            return;
        }

        // Random.Range with ints excludes its upper bound, so index 0, the lowest-valued member,
        // is never picked. With 6 members, the index is in 1..5.
        var arr = Enum.GetValues(typeof(BallSpecial));
        int index = UnityEngine.Random.Range(1, arr.Length);
        var special = (BallSpecial)arr.GetValue(index);
        if (special == BallSpecial.Rainbow)
        {
            // ChangeColor's return value replaces ball, so the reference and the ray color are
            // updated from it.
            ball = ball.ChangeColor(ColorKind.Rainbow);
            ball.special = BallSpecial.Rainbow;
            SetRayColor();
            GameSounds.PlaySound(GameSounds.SoundType.SpecialBallRainbow);
        }
        else if (special == BallSpecial.ColorSplash)
        {
            ball.SetSpecial(BallSpecial.ColorSplash);
            GameSounds.PlaySound(GameSounds.SoundType.SpecialBallSplash);
        }
        else if (special == BallSpecial.Bomb)
        {
            ball.SetSpecial(BallSpecial.Bomb);
            GameSounds.PlaySound(GameSounds.SoundType.SpecialBallBomb);
        }
        else if (special == BallSpecial.Cannon)
        {
            ball.SetSpecial(BallSpecial.Cannon);
            GameSounds.PlaySound(GameSounds.SoundType.SpecialBallCannon);
        }
        else if (special == BallSpecial.Slow)
        {
            ball.SetSpecial(BallSpecial.Slow);
            GameSounds.PlaySound(GameSounds.SoundType.SpecialBallSlow);
        }
        else
        {
            // Any other special is applied without a sound.
            ball.SetSpecial(special);
        }
        UpdateRandomBoosterButton();
    }

    /// <summary>
    /// Available only while a ball is loaded and has no special yet.
    /// </summary>
    public bool RandomBoosterAvailable()
    {
        return ball != null && ball.special == BallSpecial.None;
    }

    private void UpdateRandomBoosterButton()
    {
        BoosterButton.UpdateBoosterButton(SpellKind.Random);
    }

    /// <summary>
    /// Arcade levels only: places the cannon at the middle of its current edge with z set to 0. On
    /// other levels Update positions it instead.
    /// </summary>
    public void InitPosition()
    {
        if (level.ArcadeMode)
        {
        var pos = Vector3.zero;
            if (ArcadeZoneHelper.GetX(ArcadeZone) == 0)
            {
                pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f, 0));
                pos.y = ArcadeZoneHelper.GetY(ArcadeZone) < 0
                    ? level.ArcadeCannonOffset.y
                    : -level.ArcadeCannonOffset.y;
            }
            else
            {
                pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2f));
                pos.x = ArcadeZoneHelper.GetX(ArcadeZone) < 0
                    ? level.ArcadeCannonOffset.x
                    : -level.ArcadeCannonOffset.x;
            }

            pos.z = 0;
            transform.position = pos;

        }
    }
}

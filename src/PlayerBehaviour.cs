/*
 * Drives one of two player characters, Tally or Shorty, from input axes named per character.
 * FixedUpdate asks HorizontalMovement and VerticalMovement for a new velocity and writes it to the
 * Rigidbody2D; the two blend damping, a buffered jump press, a grace period after leaving ground,
 * and wall climbing. The public OnGround and OnPlayer setters switch gravity, animation and jump
 * sounds, and Shorty's OnGround setter calls SetShortysJumping on the partner so Tally can swap to
 * its catching animations. Start finds the partner by tag, caches default gravity and reads
 * ability unlocks, which the setters and physics steps rely on. Magnet toggles a field, mass and
 * Tally's extra gravity, and a pause flag from PauseManager stops both Update and FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Chooses which input axes are read, since "Horizontal" and "Vertical" are suffixed with this
    /// value, and which character-specific sounds, animations and ability unlock apply.
    /// </summary>
    public whichCharacter characterName;

    [SerializeField, Header("rychlost pohybu")] private float maxMovementSpeed = 3f;   // Movement speed
    [SerializeField, Header("cas do dopadu na zem pre opatovny skok")] private float setJumpMemory = 0.2f;   // Memory for Jump
    [SerializeField, Header("cas po akom este hrac skoci aj ked uz je mimo platformy")] private float setGroundMemory = 0.2f; // Memory for Ground
    [SerializeField, Header("rychlost skoku")] private float jumpVelocity = 5f;
    [SerializeField, Header("cas pre vysku skoku")] private float maxJumpTime = 0.5f;
    [SerializeField, Header("rychlost lezenia po stene")] private float climbingSpeed = 8f;

    /// <summary>
    /// Fraction of horizontal speed removed per tenth of a second with no horizontal input;
    /// HorizontalMovement applies it as a power of the step time.
    /// </summary>
    [SerializeField, Range(0f, 1f)] private float horizontalDampingStop = 0.5f;
    /// <summary>
    /// Same rule as the stop damping, used when input points against the current horizontal
    /// velocity.
    /// </summary>
    [SerializeField, Range(0f, 1f)] private float horizontalDampingTurn = 0.5f;

    /// <summary>
    /// Toggles Magnet; Update checks it alongside joystickMagnet, and only while canUseAbility is
    /// true.
    /// </summary>
    [SerializeField] private KeyCode magnet;
    [SerializeField] private KeyCode joystickMagnet;

    [HideInInspector]
    public Rigidbody2D myRigidbody;
    private Rigidbody2D otherPlayerRigidbody;
    /// <summary>
    /// Rigidbody of the last touched layer-11 object; kept Dynamic each physics step while
    /// isEffected, made Static again when contact ends.
    /// </summary>
    private Rigidbody2D boxForEffectRigidbody;

    public Animator myAnimator;

    /// <summary>
    /// Jump buffer: set to setJumpMemory on each step with up input and drained every physics step,
    /// so a press shortly before landing still starts a jump.
    /// </summary>
    private float jumpMemory;
    /// <summary>
    /// Grace timer refilled while on ground, player or wall and drained in the air, so a jump can
    /// still start shortly after leaving a ledge.
    /// </summary>
    private float groundMemory;

    /// <summary>
    /// Extra gravity scale for Tally: 2 while the magnet field is on, 0 otherwise.
    /// </summary>
    private float abilityForceAdjustment;

    private bool isFacingRight;
    private bool isJumping;
    /// <summary>
    /// Remaining rising time of the current jump, counting down from maxJumpTime while isJumping.
    /// </summary>
    private float jumpTime;

    [HideInInspector] public GameObject otherPlayer;
    [HideInInspector] public PlayerBehaviour otherPlayerBehaviour;
    /// <summary>
    /// While true, FixedUpdate copies this player's velocity onto the partner, and Tally uses
    /// catching animations.
    /// </summary>
    [HideInInspector] public bool isCaringPayer;
    [HideInInspector] public bool onWall;
    private bool onGround;
    private bool onPlayer;
    private bool pause;
    private bool canUseAbility;
    private bool deathIsPlaying;
    /// <summary>
    /// Set from outside and cleared by the partner's Magnet when its field turns off; while true,
    /// FixedUpdate keeps the touched box Dynamic.
    /// </summary>
    [HideInInspector] public bool isEffected;

    /// <summary>
    /// Written only through SetShortysJumping, which Shorty's OnGround setter calls.
    /// </summary>
    private bool shortyIsJumping;
    private bool shortyIsClose;

    [SerializeField, Header("minus magnet charakteru")]
    private MagnetTrigger magnetMinus;

    [SerializeField] private GameObject magnetField;


    #region Animations


    /// <summary>
    /// Last state passed to Animator.Play; lets ChangeAnimatorState skip repeats and lock after
    /// Death.
    /// </summary>
    string currentState;

    /// <summary>
    /// Gravity scale the Rigidbody had at Start, restored whenever the player leaves ground or the
    /// other player.
    /// </summary>
    private float defaultGravity;

    AnimatorClipInfo[] currentClipInfo;
    const string idle = "Idle";
    /// <summary>
    /// States ending in -B are catching variants; SetShortysJumping relies on these strings
    /// matching the clip names to swap between each pair.
    /// </summary>
    const string idleCatching = "Idle-B";
    const string run = "Run";
    const string runCatching = "Run-B";
    const string jumpUp = "Jump-Up";
    const string jumpDown = "Jump-Down";
    const string jumpUpCatching = "Jump-Up-B";
    const string jumpDownCatching = "Jump-Down-B";
    const string climb = "Climb";
    const string climbIdle = "Climb-Idle";
    const string death = "Death";

    #endregion

    /// <summary>
    /// Setter uses gravity 0.5 while grounded and defaultGravity in the air, and picks idle or
    /// jump-up animations and jump sounds. For Tally, VerticalMovement rewrites the gravity scale
    /// every physics step, so the 0.5 lasts only until the next FixedUpdate.
    /// </summary>
    public bool OnGround
    {
        get { return onGround; }
        set
        {
            onGround = value;
            if (onGround)
            {
                myRigidbody.gravityScale = 0.5f;
                // Animations
                if (characterName == whichCharacter.Tally && shortyIsJumping == true && shortyIsClose == true || characterName == whichCharacter.Tally && isCaringPayer == true)
                {
                    // Reached when Tally carries the partner, or when Shorty is jumping and close,
                    // because && binds tighter than || in the condition.
                    ChangeAnimatorState(idleCatching);
                }
                else
                {
                    ChangeAnimatorState(idle);
                }

                if (characterName == whichCharacter.Shorty)
                {
                    SoundsManager.soundsManager.ShortyJumping(false);
                }
                else
                {
                    SoundsManager.soundsManager.TallyJumping(false);
                }
            }
            else
            {
                myRigidbody.gravityScale = defaultGravity;
                // Animations
                if (characterName == whichCharacter.Tally && shortyIsJumping == true && shortyIsClose == true && onWall == false || characterName == whichCharacter.Tally && isCaringPayer == true && onWall == false)
                {
                    ChangeAnimatorState(jumpUpCatching);
                }
                else if (onWall == false)
                {
                    // No jump-up animation starts while on a wall, so climbing animations set by
                    // VerticalMovement are not replaced.
                    ChangeAnimatorState(jumpUp);
                }

                if (characterName == whichCharacter.Shorty)
                {
                    SoundsManager.soundsManager.ShortyJumping(true);
                }
                else
                {
                    SoundsManager.soundsManager.TallyJumping(true);
                }
            }

            // Shorty reports jumping (true) when it leaves the ground and landed (false) when it
            // touches down; this needs otherPlayerBehaviour, found in Start.
            if (characterName == whichCharacter.Shorty)
            {
                otherPlayerBehaviour.SetShortysJumping(!value);
            }


        }
    }

    /// <summary>
    /// Standing on the other player uses the same 0.5 gravity as ground but always shows plain idle
    /// and plays no sounds.
    /// </summary>
    public bool OnPlayer
    {
        get { return onPlayer; }
        set
        {
            onPlayer = value;
            if (onPlayer)
            {
                myRigidbody.gravityScale = 0.5f;
                // Animations
                ChangeAnimatorState(idle);
            }
            else
            {
                myRigidbody.gravityScale = defaultGravity;
            }
        }
    }

    public bool ShortyIsClose
    {
        get { return shortyIsClose; }
        set { shortyIsClose = value; }
    }

    public bool CanUseAbility
    {
        get { return canUseAbility; }
        set { canUseAbility = value; }
    }

    void Start()
    {
        PauseManager.onPause += OnPause;

        // Ziskam GameObject druheho playera
        foreach (var item in GameObject.FindGameObjectsWithTag("Player"))
        {
            // The partner is any other Player-tagged object at a different position; with several
            // candidates the last one found wins, and with identical positions otherPlayer stays
            // null.
            if (item.transform.position != this.transform.position)
            {
                otherPlayer = item;
            }
        }
        // Ziskam jeho rigidbody a PlayerBehaviour
        myRigidbody = GetComponent<Rigidbody2D>();

        Transform otherPlayerGroundCheck = null;
        if (otherPlayer != null)
        {
            otherPlayerRigidbody = otherPlayer.GetComponent<Rigidbody2D>();
            otherPlayerBehaviour = otherPlayer.GetComponent<PlayerBehaviour>();
            // Searches only direct children named GroundCheck, keeping the last match.
            for (int i = 0; i < otherPlayer.transform.childCount; i++)
            {
                if (otherPlayer.transform.GetChild(i).name == "GroundCheck")
                {
                    otherPlayerGroundCheck = otherPlayer.transform.GetChild(i).transform;
                }
            }
        }
        if (otherPlayerGroundCheck != null)
        {
            // Handed to magnetMinus only when found; otherwise its existing value is kept.
            magnetMinus.otherPlayerGroundCheckTransform = otherPlayerGroundCheck;
        }

        #region Nastavenie defaultnej gravitacie hrača

        // Read before anything here changes gravityScale, since it is the value restored on
        // leaving ground.
        defaultGravity = myRigidbody.gravityScale;

        #endregion

        #region Nastavenie defaultnich nastavení hodnot

        jumpMemory = groundMemory = jumpTime = 0;
        isFacingRight = true;
        onWall = onGround = onPlayer = isEffected = isCaringPayer = pause = shortyIsJumping = shortyIsClose = deathIsPlaying = false;
        // Field starts hidden, so the first Magnet call turns it on.
        magnetField.SetActive(false);

        if (characterName == whichCharacter.Shorty)
        {
            // Ability unlocks come from saved progress; for any other character value
            // canUseAbility keeps its default false.
            canUseAbility = Memory.memory.InGameProgress.shortyAbillity;
        }
        else if (characterName == whichCharacter.Tally)
        {
            canUseAbility = Memory.memory.InGameProgress.tallyAbillity;
        }
        #endregion
    }

    void Update()
    {
        if (pause) return;
        // GetKeyDown is true only on the frame of the press, so it is polled here per frame rather
        // than in FixedUpdate.
        if (Input.GetKeyDown(magnet) && canUseAbility ||
            Input.GetKeyDown(joystickMagnet) && canUseAbility)
        {
            Magnet();
        }
    }
    public void Magnet()
    {
        // Each call flips the field; the new state then drives the sound, mass and Tally's gravity
        // below.
        magnetField.SetActive(!magnetField.active);
        SoundsManager.soundsManager.Abillity(magnetField.active);

        // Any use of the ability hides both tutorial prompts.
        UIManager.uIManager.ShowShortyTut(false);
        UIManager.uIManager.ShowTallyTut(false);

        if (magnetField.active)
        {
            // Mass is 20 while the field is on and 1 when off.
            this.myRigidbody.mass = 20f;

            if (characterName == whichCharacter.Tally)
            {
                abilityForceAdjustment = 2f;
            }
        }
        else
        {
            this.myRigidbody.mass = 1f;
            if (otherPlayer != null)
            {
                // Turning the field off ends the partner's effect, so its FixedUpdate stops
                // keeping its box Dynamic.
                otherPlayer.GetComponent<PlayerBehaviour>().isEffected = false;
            }
            
            if (characterName == whichCharacter.Tally)
            {
                abilityForceAdjustment = 0f;
            }
        }
    }

    void FixedUpdate()
    {
        if (pause) return;
        // Both helpers read the current Rigidbody velocity, so they run before it is overwritten.
        float xForce = HorizontalMovement();
        float yForce = VerticalMovement();

        myRigidbody.velocity = new Vector2(xForce, yForce);
        // Carrying copies the full velocity to the partner, but only on steps where this player
        // moves.
        if (isCaringPayer && myRigidbody.velocity != Vector2.zero)
        {
            otherPlayerRigidbody.velocity = new Vector2(xForce, yForce);
        }
        if (isEffected && boxForEffectRigidbody != null)
        {
            boxForEffectRigidbody.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    private float HorizontalMovement()
    {
        // Starts from the current velocity plus raw input, so speed builds across steps instead of
        // being set directly.
        float xForce = myRigidbody.velocity.x;
        xForce += Input.GetAxisRaw("Horizontal" + characterName) * 1;
        // Facing follows the combined value, not the raw input, so sliding past ±0.1 also flips
        // the sprite.
        if (xForce >= 0.1 && !isFacingRight)
        {
            Flip();
        }
        else if (xForce < -0.1 && isFacingRight)
        {
            Flip();
        }
        // Korekce posunu hraca
        if (Mathf.Abs(Input.GetAxisRaw("Horizontal" + characterName)) < 0.1f)
        {
            // With no input, velocity decays by (1 - damping) per 0.1 s; damping 0.5 with a 0.02 s
            // step gives 0.5^0.2 ≈ 0.87, about 13% lost per step.
            xForce *= Mathf.Pow(1f - horizontalDampingStop, Time.fixedDeltaTime * 10);
        }
        else if (Mathf.Sign(Input.GetAxisRaw("Horizontal" + characterName)) != Mathf.Sign(myRigidbody.velocity.x))
        {
            // Input against the current velocity applies the turn damping the same way, so a
            // reversal brakes first.
            xForce *= Mathf.Pow(1f - horizontalDampingTurn, Time.fixedDeltaTime * 10);
        }
        else if (Mathf.Abs(myRigidbody.velocity.x) < maxMovementSpeed)
        {
            // Below max speed, fixedDeltaTime * 10 is added, 0.2 per step at a 0.02 s step.
            xForce += Time.fixedDeltaTime * 10;
        }
        else
        {
            // At or above maxMovementSpeed, the input added above is dropped and the current
            // velocity kept.
            xForce = myRigidbody.velocity.x;
        }

        // Run and idle animations and movement sounds change only on ground or on the other
        // player; in the air, VerticalMovement and the setters choose the animation.
        if (onGround || onPlayer)
        {
            // Animations
            if (Input.GetAxisRaw("Horizontal" + characterName) != 0)
            {
                if (characterName == whichCharacter.Tally && shortyIsJumping == true && shortyIsClose == true)
                {
                    ChangeAnimatorState(runCatching);

                }
                else
                {
                    ChangeAnimatorState(run);
                }

                if (characterName == whichCharacter.Tally)
                {
                    SoundsManager.soundsManager.TallyMoving(true);
                }
                else 
                {
                    SoundsManager.soundsManager.ShortyMoving(true);
                }
            }
            else
            {
                if (characterName == whichCharacter.Tally && shortyIsJumping == true && shortyIsClose == true)
                {
                    ChangeAnimatorState(idleCatching);

                }
                else
                {
                    ChangeAnimatorState(idle);
                }

                if (characterName == whichCharacter.Tally)
                {
                    SoundsManager.soundsManager.TallyMoving(false);
                }
                else
                {
                    SoundsManager.soundsManager.ShortyMoving(false);
                }
            }

        }

        return xForce;
    }

    private float VerticalMovement()
    {
        float yForce = myRigidbody.velocity.y;

        // Drained every step and refilled below whenever up is held.
        jumpMemory -= Time.fixedDeltaTime;
        bool Jump;
        if (Input.GetAxisRaw("Vertical" + characterName) > 0.1f)
        {
            Jump = true;
        }
        else
        {
            Jump = false;
        }

        if (Jump)
        {
            jumpMemory = setJumpMemory;
        }
        // A jump starts from a buffered press inside the grace window, or at once when up is
        // pressed on a wall; zeroing both timers makes one press give one jump.
        if ((jumpMemory > 0 && groundMemory > 0 && !isJumping)
            || (onWall && Jump && !isJumping))
        {
            isJumping = true;
            jumpTime = maxJumpTime;
            jumpMemory = 0;
            groundMemory = 0;
        }
        // Releasing up or running out of jumpTime ends the rise; yForce then stays at the current
        // velocity, and gravity takes over.
        if (!Jump || jumpTime < 0)
        {
            if (isJumping)
            {
                isJumping = false;
                // Animations
                if (characterName == whichCharacter.Tally && shortyIsJumping == true && shortyIsClose == true && onWall == false || characterName == whichCharacter.Tally && isCaringPayer == true && onWall == false)
                {
                    ChangeAnimatorState(jumpDownCatching);

                }
                else if (onWall == false)
                {
                    ChangeAnimatorState(jumpDown);
                }
            }
        }

        // Refilled after the jump check, so that check used the value left by the previous step.
        if (onGround || onPlayer || onWall)
        {
            groundMemory = setGroundMemory;
        }
        else
        {
            groundMemory -= Time.fixedDeltaTime;
        }
        // While rising, vertical speed is held at jumpVelocity; maxJumpTime 0.5 at a 0.02 s step
        // gives about 25 steps.
        if (isJumping)
        {
            jumpTime -= Time.fixedDeltaTime;
            yForce = jumpVelocity;
        }
        // Climbing needs horizontal input into the facing direction: up or down then sets
        // ±climbingSpeed, and no vertical input holds the player still.
        if (onWall)
        {
            bool vertUp = false;
            bool vertDown = false;
            bool horLeft = false;
            bool horRight = false;

            if (Input.GetAxisRaw("Vertical" + characterName) > 0.1f)
            {
                vertUp = true;
                vertDown = false;
            }
            else if (Input.GetAxisRaw("Vertical" + characterName) == 0)
            {
                vertUp = false;
                vertDown = false;
            }
            else
            {
                vertUp = false;
                vertDown = true;
            }
            if (Input.GetAxisRaw("Horizontal" + characterName) > 0.1f)
            {
                horRight = true;
                horLeft = false;
            }
            else if (Input.GetAxisRaw("Horizontal" + characterName) == 0)
            {
                horLeft = false;
                horRight = false;
            }
            else
            {
                horLeft = true;
                horRight = false;
            }

            if (isFacingRight)
            {
                if (horRight && vertUp)
                {
                    yForce = climbingSpeed;

                    ChangeAnimatorState(climb);
                }
                else if (horRight && vertDown)
                {
                    yForce = -(climbingSpeed);

                    ChangeAnimatorState(climb);
                }
                else if (horRight)
                {
                    yForce = 0;

                    ChangeAnimatorState(climbIdle);
                }
                else if (vertUp && horLeft)
                {
                    Jump = true;
                }
            }
            else
            {
                if (horLeft && vertUp)
                {
                    yForce = climbingSpeed;

                    ChangeAnimatorState(climb);
                }
                else if (horLeft && vertDown)
                {
                    yForce = -(climbingSpeed);

                    ChangeAnimatorState(climb);
                }
                else if (horLeft)
                {
                    yForce = 0;

                    ChangeAnimatorState(climbIdle);
                }
                else if (vertUp && horRight)
                {
                    Jump = true;
                }
            }
        }

        // Control double jump velocity
        if (characterName == whichCharacter.Tally)
        {
            // Runs every step for Tally, so the magnet's extra gravity applies at once and
            // replaces gravity set by the OnGround or OnPlayer setters.
            myRigidbody.gravityScale = defaultGravity + abilityForceAdjustment;
        }

        return yForce;
    }

    private void Flip()
    {
        // Switch direction
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y);

        isFacingRight = !isFacingRight;
    }
    #region Animations

    void ChangeAnimatorState(string newState)
    {
        // Poistim opakujuce sa stavy
        if (currentState == death) return;
        // Once Death is set nothing else can play, and skipping repeats avoids calling Play with
        // the same state every physics step.
        if (currentState == newState) return;
        // Spustim novu AnimaciaStateMachine
        myAnimator.Play(newState);

        // Zaznamenám zmenu v animaciach
        currentState = newState;
    }

    public void SetShortysJumping(bool isJumping)
    {
        shortyIsJumping = isJumping;
        // Reads the clip on layer 0, so at least one clip must be playing there.
        currentClipInfo = myAnimator.GetCurrentAnimatorClipInfo(0);

        // Only while Shorty is close: each call swaps the current clip to its counterpart, plain
        // to -B or back, so it toggles rather than following the argument; climb and death clips
        // are left alone.
        if (shortyIsClose == true)
        {
            switch (currentClipInfo[0].clip.name)
            {
                case idle:
                    ChangeAnimatorState(idleCatching);
                    break;

                case idleCatching:
                    ChangeAnimatorState(idle);
                    break;
                case run:
                    ChangeAnimatorState(runCatching);
                    break;
                case runCatching:
                    ChangeAnimatorState(run);
                    break;
                case jumpUp:
                    ChangeAnimatorState(jumpUpCatching);
                    break;
                case jumpUpCatching:
                    ChangeAnimatorState(jumpUp);
                    break;
                case jumpDown:
                    ChangeAnimatorState(jumpDownCatching);
                    break;
                case jumpDownCatching:
                    ChangeAnimatorState(jumpDown);
                    break;
            }
        }
    }

    public void SetDeathAnimation()
    {
        // After this, ChangeAnimatorState ignores every further request.
        ChangeAnimatorState(death);
        deathIsPlaying = true;
    }

    #endregion

    private void OnPause(bool obj)
    {
        // While true, Update and FixedUpdate return at once, leaving the Rigidbody to physics
        // alone.
        pause = obj;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only layer-11 objects are tracked, and the newest contact replaces any earlier one.
        if (collision.gameObject.layer == 11)
        {
            boxForEffectRigidbody = collision.gameObject.GetComponent<Rigidbody2D>();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 11)
        {
            Rigidbody2D boxRigidbody = collision.gameObject.GetComponent<Rigidbody2D>();
            // Any layer-11 body is made Static when contact ends, even one that is not the tracked
            // box.
            boxRigidbody.bodyType = RigidbodyType2D.Static;
            if (boxForEffectRigidbody == boxRigidbody)
            {
                boxForEffectRigidbody = null;
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes from the static pause event so it never calls into a destroyed object.
        PauseManager.onPause -= OnPause;
    }
}

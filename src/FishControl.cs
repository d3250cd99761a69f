/*
 * Moves one fish sprite around a screen-sized box. It swims at a random speed toward random
 * targets, turns and mirrors to face its course, and sometimes pauses on arrival. Setup computes
 * the movement bounds in Awake, then picks the first target, facing and speed in Start. Each
 * Update reloads the day or night settings when the period changes and checks for a left click
 * near the fish. It then either waits out a pause, picks a new target on arrival, runs a curved
 * three-second escape after a click, or steps toward the target. faceLeft and the sign of
 * localScale.x must change together, because Flip only toggles the scale.
 */
using System;
using UnityEngine;

public class FishControl : MonoBehaviour
{
    /// <summary>
    /// Pause lengths in seconds. DoFrozen adds Time.deltaTime to timer until it reaches the chosen
    /// value.
    /// </summary>
    private float[] DAY_FROZEN_TIMES = new float[]{ 5f, 10f, 15f, 20f };
    private float[] NIGHT_FROZEN_TIMES = new float[]{ 40f, 80f, 120f, 160f };

    private float DAY_MAX_SPEED = 0.3f;
    private float DAY_MIN_SPEED = 0.1f;
    /// <summary>
    /// PickFrozen draws 0 to 99 and pauses when the draw is at most this value, so 50 gives 51
    /// chances in 100.
    /// </summary>
    public int DAY_FROZEN_PROB = 50;

    private float NIGHT_MAX_SPEED = 0.3f;
    private float NIGHT_MIN_SPEED = 0.1f;
    public int NIGHT_FROZEN_PROB = 70;

    private float[] frozenTimes;
    private float maxSpeed;
    private float minSpeed;
    /// <summary>
    /// The pause chance currently in force, copied from the day or night value by
    /// ValueChangeWithTime.
    /// </summary>
    public int frozenProb;
    private Animator animator;
    private float xSlopeRange;
    private float ySlopeRange;
    /// <summary>
    /// Horizontal jump limits for the escape move, read from ScreenHelper in InitValue.
    /// </summary>
    private float x_shocked_max_slope_range;
    private float x_shocked_min_slope_range;
    private Transform fish;
    private Vector3 targetPos;
    private bool faceLeft;
    private float swimSpeed;
    [NonSerialized]
    public bool isFrozen;
    private float frozenPeriod;
    private float timer;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    /// <summary>
    /// Maximum world distance between a click and the fish that counts as a hit.
    /// </summary>
    private float shockDetectDistance;
    private Vector3 startPos;
    private Vector3 clikedPos;
    private bool isShocked;
    private float shockTimer;
    /// <summary>
    /// Maps escape progress from 0 to 1 onto the interpolation factor, which gives the escape its
    /// speed profile.
    /// </summary>
    [SerializeField]
    private AnimationCurve curve;
    private DateTime currentTime;
    private int hour;

    /// <summary>
    /// InitValue has to run first, because the random spawn position uses the bounds it computes.
    /// </summary>
    private void Awake()
    {
        this.animator = base.GetComponent<Animator>();
        this.fish = base.transform;
        this.InitValue();
        this.fish.position = new Vector3(UnityEngine.Random.Range(this.minX, this.maxX), UnityEngine.Random.Range(this.minY, this.maxY), 0f);
    }

    /// <summary>
    /// Sets the swimming box from the camera-derived screen size. The lower limit depends on the
    /// sorting layer: with a screen height of 10, ratio -3.2 gives minY -3.2 and -2.4 gives minY
    /// -2.4. Layers not listed keep -2.4.
    /// </summary>
    private void InitValue()
    {
        SpriteRenderer spriteRenderer = this.fish.GetComponent<SpriteRenderer>();

        // modify default fish screen ratio
        float ratio = -2.4f;
        if (spriteRenderer.sortingLayerName == "GreyFish" || spriteRenderer.sortingLayerName == "SnowFish" || spriteRenderer.sortingLayerName == "PurpleFish")
        {
            ratio = -2.4f;
        }
        if (spriteRenderer.sortingLayerName == "OrangeFish" || spriteRenderer.sortingLayerName == "GoldFish" || spriteRenderer.sortingLayerName == "Cranberry")
        {
            ratio = -3.2f;
        }

        // The margin is 8% of the screen height. On a 10 by 17.78 screen this is 0.8, so minX is
        // -8.09, maxX is 8.09 and maxY is 4.2.
        float margin = ScreenHelper.GetScreenHight() * 0.08f;
        this.minX = -1f * (ScreenHelper.GetScreenWidth() / 2f) + margin;
        this.maxX = (ScreenHelper.GetScreenWidth() / 2f) - margin;
        this.minY = ScreenHelper.GetScreenHight() * (ratio / 10f);
        this.maxY = (ScreenHelper.GetScreenHight() / 2f) - margin;

        this.xSlopeRange = ScreenHelper.GetXSlopeRange();
        this.ySlopeRange = ScreenHelper.GetYSlopeRange();
        this.x_shocked_max_slope_range = ScreenHelper.GetXShockedMaxSlopeRange();
        this.x_shocked_min_slope_range = ScreenHelper.GetXShockedMinSlopeRange();
        ScreenHelper.GetObjectScale();
        // Scales one unit of the 16:9 reference width to the actual width, so a 17.78-wide screen
        // gives a hit radius of 1.
        this.shockDetectDistance = 1f / ScreenHelper.originWidth * ScreenHelper.GetScreenWidth();
    }

    /// <summary>
    /// PickDestination must run before DealFirstFlip and ChangeAngle, because both read targetPos.
    /// </summary>
    private void Start()
    {
        this.hour = System.DateTime.Now.Hour;
        this.ValueChangeWithTime();
        this.PickDestination();
        this.DealFirstFlip();
        this.ChangeAngle();
        this.PickSpeed();
    }

    /// <summary>
    /// A click is handled before any other step, and that frame returns early whether or not it
    /// hit, so the fish does not move on a click frame.
    /// </summary>
    private void Update()
    {
        this.currentTime = System.DateTime.Now;
        this.hour = this.currentTime.Hour;
        // Reloads the settings only when the pause lengths in force are not the current
        // period's.
        if (TimerHelper.IsNightTime(hour) && frozenTimes != NIGHT_FROZEN_TIMES)
        {
            this.ValueChangeWithTime();
        }
        else if (TimerHelper.IsDayTime(hour) && frozenTimes != DAY_FROZEN_TIMES)
        {
            this.ValueChangeWithTime();
        }

        this.animator.SetBool("isFrozen", this.isFrozen);
        if (Input.GetMouseButtonDown(0) && !this.isShocked)
        {
            this.startPos = this.fish.position;
            // The mouse position is converted to world space, and z is zeroed on both points so
            // the hit test is purely 2D.
            this.clikedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 position = this.fish.position;
            this.shockTimer = 0f;
            position.z = 0f;
            this.clikedPos.z = 0f;
            float clickDistance = Vector3.Distance(position, this.clikedPos);
            // Only a click within shockDetectDistance starts the escape. Once isShocked is set,
            // further clicks are ignored until the fish arrives.
            if (clickDistance <= this.shockDetectDistance)
            {
                this.isShocked = true;
                this.DoShockedMove();
            }
            return;
        }
        if (this.isFrozen)
        {
            this.DoFrozen();
            return;
        }
        // Vector3 equality is approximate, and MoveTowards lands exactly on the target, so this
        // fires on the frame the fish arrives.
        if (this.fish.position == this.targetPos)
        {
            this.isShocked = false;
            this.shockTimer = 0f;
            this.PickDestination();
            this.PickSpeed();
            // A pause is only considered when the fish keeps its facing and the new target is not
            // lower than its current position. Turning around never leads straight into a pause.
            bool targetIsLeft = this.targetPos.x - this.fish.position.x < 0f;
            if (targetIsLeft != this.faceLeft)
            {
                this.faceLeft = targetIsLeft;
                this.Flip();
            }
            else if (this.targetPos.y - this.fish.position.y >= 0f)
            {
                this.PickFrozen();
            }
            this.ChangeAngle();
            return;
        }
        // The escape eases from startPos to the target over 3 seconds. After 1.5 s, t is 0.5 and
        // the curve's value at 0.5 sets the position.
        if (this.isShocked)
        {
            this.shockTimer += Time.deltaTime;
            float shockDuration = 3f;
            float t = this.shockTimer / shockDuration;
            this.fish.position = Vector3.Lerp(this.startPos, this.targetPos, this.curve.Evaluate(t));
            return;
        }
        // Normal swimming moves at a constant swimSpeed units per second and never overshoots the
        // target.
        this.fish.position = Vector3.MoveTowards(base.transform.position, this.targetPos, this.swimSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Called from Update on a hit. It ends any pause, picks an escape target, then faces and tilts
    /// toward it. The Lerp in Update then drives the movement.
    /// </summary>
    private void DoShockedMove()
    {
        if (this.isFrozen)
        {
            this.isFrozen = false;
            // Counts the pause as served, so UnDoFrozen resets both counters for the next one.
            this.timer = this.frozenPeriod;
            this.UnDoFrozen();
        }
        this.PickDestinationAfterShocked();
        bool targetIsLeft = this.targetPos.x - this.fish.position.x < 0f;
        if (targetIsLeft != this.faceLeft)
        {
            this.faceLeft = targetIsLeft;
            this.Flip();
        }
        this.ChangeAngle();
    }

    /// <summary>
    /// Counts paused time and lets UnDoFrozen decide when the pause ends.
    /// </summary>
    private void DoFrozen()
    {
        this.timer += Time.deltaTime;
        this.UnDoFrozen();
    }

    /// <summary>
    /// Once timer reaches frozenPeriod, the pause ends and both counters are reset for the next
    /// pause.
    /// </summary>
    private void UnDoFrozen()
    {
        if (this.timer >= this.frozenPeriod)
        {
            this.isFrozen = false;
            this.frozenPeriod = 0f;
            this.timer = 0f;
        }
    }

    /// <summary>
    /// Jumps 4 to 6 units sideways toward a random side. If the far end of the jump would pass the
    /// edge on that side, it jumps the other way. Vertically it moves up to ySlopeRange up or down,
    /// with the same fallback near the top and bottom limits.
    /// </summary>
    private void PickDestinationAfterShocked()
    {
        bool goRight = UnityEngine.Random.Range(0, 2) == 1;
        bool goUp = UnityEngine.Random.Range(0, 2) == 1;
        if (goRight)
        {
            if (this.fish.position.x + this.x_shocked_max_slope_range < this.maxX)
            {
                this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x + this.x_shocked_min_slope_range, this.fish.position.x + this.x_shocked_max_slope_range);
            }
            else
            {
                this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x - this.x_shocked_min_slope_range, this.fish.position.x - this.x_shocked_max_slope_range);
            }
        }
        else if (this.fish.position.x - this.x_shocked_max_slope_range > this.minX)
        {
            this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x - this.x_shocked_min_slope_range, this.fish.position.x - this.x_shocked_max_slope_range);
        }
        else
        {
            this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x + this.x_shocked_min_slope_range, this.fish.position.x + this.x_shocked_max_slope_range);
        }
        if (goUp)
        {
            if (this.fish.position.y + this.ySlopeRange < this.maxY)
            {
                this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y, this.fish.position.y + this.ySlopeRange);
                return;
            }
            this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y - this.ySlopeRange, this.fish.position.y);
            return;
        }
        else
        {
            if (this.fish.position.y - this.ySlopeRange > this.minY)
            {
                this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y - this.ySlopeRange, this.fish.position.y);
                return;
            }
            this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y, this.fish.position.y + this.ySlopeRange);
            return;
        }
    }

    /// <summary>
    /// Chooses a horizontal target at least xSlopeRange away, anywhere up to the edge on a random
    /// side, and switches sides if there is no room. With xSlopeRange 3 and maxX 8.09, a fish at
    /// x=6 trying to go right picks from -8.09 to 3 instead. Vertically the target stays within
    /// ySlopeRange of the current height.
    /// </summary>
    private void PickDestination()
    {
        bool goRight = UnityEngine.Random.Range(0, 2) == 1;
        bool goUp = UnityEngine.Random.Range(0, 2) == 1;
        if (goRight)
        {
            if (this.fish.position.x + this.xSlopeRange < this.maxX)
            {
                this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x + this.xSlopeRange, this.maxX);
            }
            else
            {
                this.targetPos.x = UnityEngine.Random.Range(this.minX, this.fish.position.x - this.xSlopeRange);
            }
        }
        else if (this.fish.position.x - this.xSlopeRange > this.minX)
        {
            this.targetPos.x = UnityEngine.Random.Range(this.minX, this.fish.position.x - this.xSlopeRange);
        }
        else
        {
            this.targetPos.x = UnityEngine.Random.Range(this.fish.position.x + this.xSlopeRange, this.maxX);
        }
        if (goUp)
        {
            if (this.fish.position.y + this.ySlopeRange < this.maxY)
            {
                this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y, this.fish.position.y + this.ySlopeRange);
                return;
            }
            this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y - this.ySlopeRange, this.fish.position.y);
            return;
        }
        else
        {
            if (this.fish.position.y - this.ySlopeRange > this.minY)
            {
                this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y - this.ySlopeRange, this.fish.position.y);
                return;
            }
            this.targetPos.y = UnityEngine.Random.Range(this.fish.position.y, this.fish.position.y + this.ySlopeRange);
            return;
        }
    }

    /// <summary>
    /// Uses the range loaded by ValueChangeWithTime, so day and night speeds differ only through
    /// those constants.
    /// </summary>
    private void PickSpeed()
    {
        this.swimSpeed = UnityEngine.Random.Range(this.minSpeed, this.maxSpeed);
    }

    /// <summary>
    /// The pause length is drawn even when no pause is chosen. It only takes effect while isFrozen
    /// is true.
    /// </summary>
    private void PickFrozen()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        this.isFrozen = (roll <= this.frozenProb);
        this.frozenPeriod = this.frozenTimes[UnityEngine.Random.Range(0, this.frozenTimes.Length)];
    }

    /// <summary>
    /// Treats the unflipped sprite as facing left, so it mirrors once only when the first target
    /// lies to the right.
    /// </summary>
    private void DealFirstFlip()
    {
        this.faceLeft = (this.targetPos.x - this.fish.position.x < 0f);
        if (!this.faceLeft)
        {
            this.Flip();
        }
    }

    /// <summary>
    /// A target exactly at the origin is skipped and leaves the rotation unchanged.
    /// </summary>
    private void ChangeAngle()
    {
        if (this.targetPos != Vector3.zero)
        {
            Vector3 direction = this.targetPos - this.fish.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Keeps the tilt within ±90 degrees, because left and right are handled by mirroring.
            // A target up and to the left at 135 degrees becomes -45, which on the mirrored sprite
            // points up-left.
            if (Mathf.Abs(angle) > 90f)
            {
                angle -= 180f;
            }
            this.fish.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating its x scale. Callers update faceLeft alongside it.
    /// </summary>
    private void Flip()
    {
        Vector3 localScale = this.fish.localScale;
        localScale.x *= -1f;
        this.fish.localScale = localScale;
    }

    public bool IsFrozen()
    {
        return this.isFrozen;
    }

    /// <summary>
    /// Starts from the day values and then applies day or night by the hour, so an hour that
    /// TimerHelper counts as neither keeps the day settings.
    /// </summary>
    private void ValueChangeWithTime()
    {
        this.maxSpeed = this.DAY_MAX_SPEED;
        this.minSpeed = this.DAY_MIN_SPEED;
        this.frozenTimes = this.DAY_FROZEN_TIMES;
        this.frozenProb = this.DAY_FROZEN_PROB;
        if (TimerHelper.IsDayTime(hour))
        {
            this.maxSpeed = this.DAY_MAX_SPEED;
            this.minSpeed = this.DAY_MIN_SPEED;
            this.frozenTimes = this.DAY_FROZEN_TIMES;
            this.frozenProb = this.DAY_FROZEN_PROB;
        }
        if (TimerHelper.IsNightTime(hour))
        {
            this.maxSpeed = this.NIGHT_MAX_SPEED;
            this.minSpeed = this.NIGHT_MIN_SPEED;
            this.frozenTimes = this.NIGHT_FROZEN_TIMES;
            this.frozenProb = this.NIGHT_FROZEN_PROB;
        }
    }
}

/*
 * Moves a block sideways along x between walls, and each frame handles landing, jump start,
 * power-up pickup and squash or stretch. Update scales the block from curves over animationTime
 * and casts one power-up ray and two wall rays. It then either snaps to the wall and stands, or
 * moves by JumpSpeed. A change between Jumping and Standing resets animationTime and plays sound,
 * sparks and glow. ChangeDirection flips dir only while touching a wall.
 */
#region Using Directives

using UnityEngine;

#endregion

public class Jumper : MonoBehaviour
{
    #region Fields

    public LayerMask HitMask;
    public LayerMask HitMaskPowerup;
    public JumpState State;
    public AnimationCurve StretchLength;
    public AnimationCurve StretchWidth;
    public AnimationCurve SquashLength;
    public AnimationCurve SquashWidth;
    public ParticleSystem Sparks;
    public Transform FrictionGlow;
    public float JumpSpeed = 50;
    public float Size = 0.5f;
    public float AnimationSpeed = 5;
    private float jumpSpeedMul = 1;

    private bool wasHit;
    private float animationTime;
    /// <summary>
    /// A value of 1 moves toward positive x and -1 toward negative x.
    /// </summary>
    private float dir = 1;
    private FxManager fxManager;
    private AudioPlayer audioPlayer;

    #endregion

    #region Methods

    private void Start()
    {
        fxManager = Dependencies.Get<FxManager>();
        audioPlayer = Dependencies.Get<AudioPlayer>();
    }

    /// <summary>
    /// wasHit comes from the last Update, so a tap in mid-air does not reverse direction.
    /// </summary>
    public void ChangeDirection()
    {
        if (wasHit)
        {
            // change jump dir
            dir = -dir;
        }
    }

    private void Update()
    {
        animationTime += Time.deltaTime;
        // f reaches 1 after 1/AnimationSpeed seconds, 0.2 s by default, and the curves then hold
        // their end value.
        float f = Mathf.Clamp01(animationTime * AnimationSpeed);

        Vector3 scale = new Vector3(1, 1, 1);
        if (State == JumpState.Standing)
        {
            scale.x = SquashLength.Evaluate(f);
            scale.y = scale.z = SquashWidth.Evaluate(f);
        }
        else
            if (State == JumpState.Jumping)
            {
                scale.x = StretchLength.Evaluate(f);
                scale.y = scale.z = StretchWidth.Evaluate(f);
            }
        transform.localScale = scale;

        // Half the block's length along x after squash or stretch; for example, Size 0.5 at scale
        // 1.2 gives 0.6.
        var halfExtent = Size * scale.x;
        var pos = transform.position;
        var movement = JumpSpeed * jumpSpeedMul * Time.deltaTime;

        // powerup raycast
        var ray1 = new Ray(pos - Vector3.right * dir, Vector3.right * dir);
        RaycastHit puHit;
        if (Physics.Raycast(ray1, out puHit, (movement + halfExtent) * 2, HitMaskPowerup))
        {
            var go = puHit.collider.gameObject;
            var powerup = go.GetComponent<PowerUp>();
            powerup.Collect();
        }
        Debug.DrawRay(ray1.origin, ray1.direction, Color.red);
        Debug.DrawRay(ray1.origin, Vector3.up, Color.yellow);

        // wall raycast
        RaycastHit hit1;
        // Two rays offset ±Size on z, each reaching this frame's movement plus half-extent, so a
        // wall touched by only one side still stops the block.
        var ray2 = new Ray(pos + Vector3.forward * Size, Vector3.right * dir);
        RaycastHit hit2;
        var ray3 = new Ray(pos - Vector3.forward * Size, Vector3.right * dir);
        Debug.DrawRay(ray2.origin, ray2.direction);

        RaycastHit finalHit = new RaycastHit();
        bool r1 = Physics.Raycast(ray2, out hit1, movement + halfExtent, HitMask);
        if (r1)
        {
            finalHit = hit1;
        }
        // When both rays hit, the second ray's point is used.
        bool r2 = Physics.Raycast(ray3, out hit2, movement + halfExtent, HitMask);
        if (r2)
        {
            finalHit = hit2;
        }
        wasHit = r1 || r2;
        if (wasHit)
        {
            var p = transform.position;
            // Rests the block's face on the wall; for example, a wall at x=5 with halfExtent 0.6
            // and dir 1 gives x=4.4.
            p.x = finalHit.point.x - halfExtent*dir;
            transform.position = p;
            // Landing effects run only on the frame the state changes to Standing.
            if (State != JumpState.Standing)
            {
                animationTime = 0;
                audioPlayer.Play(AudioPlayer.ID.JumpEnd);
                var spawnPos = transform.position;
                // Scaling toward x=0 puts the effect just inside the wall.
                spawnPos.x = finalHit.point.x*0.99f;
                // The impact spawns only when both rays hit.
                if (r1 && r2)
                    fxManager.SpawnImpact(spawnPos);
                Sparks.Play();
    
                // setup friction wheel sparks
				var sparksLocal = Sparks.transform.localPosition;
                // Sparks sit on the wall-facing side, and the glow sits at 95% of that offset.
                sparksLocal.x = Size*dir;
                Sparks.transform.localPosition = sparksLocal;

				var glowLocal = FrictionGlow.localPosition;
				glowLocal.x = Size * dir * 0.95f;
				FrictionGlow.localPosition = glowLocal;

                FrictionGlow.gameObject.SetActive(true);
            }
            State = JumpState.Standing;
        }
        else
        {
            transform.position += Vector3.right*movement*dir;
            // Jump-start effects run only on the frame the block leaves the wall.
            if (State != JumpState.Jumping)
            {
                animationTime = 0;
                audioPlayer.Play(AudioPlayer.ID.JumpStart);
                Sparks.Stop();
                FrictionGlow.gameObject.SetActive(false);
            }
            State = JumpState.Jumping;
        }
    }

    #endregion

    #region Nested Types

    public enum JumpState
    {
        Jumping,
        Standing
    }

    #endregion
}

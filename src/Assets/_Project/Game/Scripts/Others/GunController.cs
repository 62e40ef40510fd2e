/*
 * Aims a gun at the mouse and fires charged bursts of waves. Holding the left button charges
 * Character.Instance.Power and fills the PowerFill UI image. Releasing the button, or
 * overcharging, turns the charge into a wave count. Update then spawns the waves through a
 * WaveManager at the first child's position about every 0.2 s while cycling the push sprites.
 * After the last wave, the sprite and the charge reset. Each frame, rotation and input run before
 * the wave countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunController : MonoBehaviour {

    private WaveManager waveManager;

    private Transform waveSpawnTransform;

    private Image powerFill;
    
    private float waveDelay;
    private int wavesRemaining = 0;

    private SpriteRenderer gunSprite;
    
    private Sprite[] sprites;
    private int spriteId;

    private float animateDelay;

    private Character GetCharacter
    {
        get { return Character.Instance; }
    }

    float GetAngleBetweenTwoPoints(Vector3 a, Vector3 b)
    {
        // Measures from b to a and subtracts 180. A mouse straight to the right of the gun gives
        // atan2(0, negative) = 180, and 180 − 180 = 0 degrees.
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg - 180.0f;
    }
    
    private float GetPowerFill {
        get{
            // Five units of charge fill the bar: a charge of 2.5 gives 0.5, and the result is
            // clamped to the range 0 to 1.
            var powerFill = GetCharacter.Power.ChargedPower/5.0f;
            if (powerFill >= 1)
            {
                return 1;
            }else if (powerFill <= 0)
            {
                return 0;
            }
            return powerFill;

        }
    }

    private void Start()
    {
        waveManager = new WaveManager();
        powerFill = GameObject.Find("PowerFill").GetComponent<Image>();
        waveSpawnTransform = transform.GetChild(0);
        gunSprite = GetComponent<SpriteRenderer>();
        sprites = Resources.LoadAll<Sprite>("Sprites/push");
        
    }

    private void Update()
    {
        var deltaTime = Time.deltaTime;

        UpdateRotation();
        UpdatePush();


        if (wavesRemaining > 0)
        {
            waveDelay += deltaTime;
            
            animateDelay += deltaTime;
            if(animateDelay > 0) {
                animateDelay = 0;
                gunSprite.sprite = sprites[spriteId];
            
                if (spriteId == sprites.Length-1)
                {
                    spriteId = 0;
                }
                else
                {
                    spriteId++;
                }
            }

            if (waveDelay > 0.2f)
            {
                PushWave();

                waveDelay = 0;
            }

            if (wavesRemaining <= 0)
            {
                EndWave();
            }
        }
    }

    void UpdateRotation()
    {
        Vector2 gunViewPos = Camera.main.WorldToViewportPoint(transform.position);
        Vector2 mouseViewPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

        var angle = GetAngleBetweenTwoPoints(gunViewPos, mouseViewPos);

        // The gun only turns while the mouse is on the side the character faces; otherwise it
        // keeps its last rotation. When facing left, the extra −180 maps a mouse straight to the
        // left (angle −180) to 0.
        if (GetCharacter.IsFacingRight)
        {
            if(gunViewPos.x < mouseViewPos.x)
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        else
        {
            if(gunViewPos.x > mouseViewPos.x)
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle-180));
        }
    }

    void UpdatePush()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // No charge is added on the press frame; holding the button adds deltaTime on the
            // frames after it.
            GetCharacter.Power.IsCharging = true;
        }
        else if (GetCharacter.Power.IsCharging)
        {
            if (GetCharacter.Power.HasOverCharged)
            {
                StartWave();
            }
            else
            {
                if (Input.GetMouseButton(0))
                {
                    GetCharacter.Power.ChargedPower += Time.deltaTime;
                    powerFill.fillAmount = GetPowerFill;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    StartWave();
                }
            }
        }
    }

    void StartWave()
    {
        powerFill.fillAmount = 0;
        GetCharacter.Power.IsCharging = false;
        // Two waves per unit of charge, truncated: a charge of 1.3 gives 2 waves, and anything
        // below 0.5 gives 0, which ends the burst at once.
        wavesRemaining = (int) (GetCharacter.Power.ChargedPower*2);
        if (wavesRemaining <= 0) EndWave();
    }

    void EndWave()
    {
        gunSprite.sprite = sprites[0];
        GetCharacter.Power.ResetCharge();
    }

    void PushWave()
    {
        wavesRemaining--;
        Quaternion rotation = transform.rotation;
        if (Character.Instance.IsFacingRight)
        {
        }
        else
        {
            // Turned 180 degrees when facing left, undoing the −180 offset that UpdateRotation put
            // on the gun.
            rotation *= Quaternion.Euler(0,0,180);
        }
        
        waveManager.CreateWave(waveSpawnTransform.position, rotation);
    }
}

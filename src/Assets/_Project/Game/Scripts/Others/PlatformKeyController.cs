/*
 * Opens a WallController while an object tagged Box sits in this trigger and closes it when the
 * Box leaves. The key sprite is hidden with alpha 0 while pressed and shown again with alpha 1. It
 * animates with the doorKey sprite sheet loaded from Resources in Start.
 */
using UnityEngine;

public class PlatformKeyController : MonoBehaviour
{
    
    public WallController platformController;

    private float animateDelay;

    private SpriteRenderer spriteRenderer;
    private Sprite[] sprites;
    private int spriteId = 0;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Box"))
        {
            platformController.Open();
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0f);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Box"))
        {
            platformController.Close();
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
        }
    }

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        sprites = Resources.LoadAll<Sprite>("Sprites/doorKey");
    }
    
    private void Update()
    {
        animateDelay += Time.deltaTime;
        // deltaTime is added before this check and the delay is zeroed after it, so one sprite is
        // shown per frame whenever deltaTime is positive. The index wraps to 0 after the last
        // sprite.
        if(animateDelay > 0) {
            animateDelay = 0;

            spriteRenderer.sprite = sprites[spriteId];
            
            if (spriteId == sprites.Length-1)
            {
                spriteId = 0;
            }
            else
            {
                spriteId++;
            }
        }
    }
    
}

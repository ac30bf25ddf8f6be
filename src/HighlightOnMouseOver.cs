/*
 * Swaps to a highlighted sprite while the mouse is over the object and back on exit, but not while
 * time is paused.
 */
using UnityEngine;

public class HighlightOnMouseOver : MonoBehaviour
{
    public Sprite highlightedSprite;
    private Sprite originalSprite;
    private SpriteRenderer spriteRenderer;

    private bool isTimeStopped;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalSprite = spriteRenderer.sprite;
    }

    private void Update()
    {
        // Paused means timeScale is exactly 0, as Chest.ChestOn sets it.
        isTimeStopped = Time.timeScale == 0;
    }

    public void OnMouseEnter()
    {
        if (!isTimeStopped && highlightedSprite != null)
        {
            spriteRenderer.sprite = highlightedSprite;
        }
    }

    public void OnMouseExit()
    {
        if (!isTimeStopped && originalSprite != null)
        {
            spriteRenderer.sprite = originalSprite;
        }
    }

    /// <summary>
    /// Restores the original sprite whatever the time scale.
    /// </summary>
    public void OnExit()
    {
        spriteRenderer.sprite = originalSprite;
    }
}

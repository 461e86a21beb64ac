/*
 * Sets outline values on the sprite's shader through a MaterialPropertyBlock: on when enabled and
 * again every frame, even in the editor, and off when disabled.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {
    private SpriteRenderer spriteRenderer;
    public Color color = Color.white;
     
    void OnEnable () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateOutline(true);
    }
     
    void OnDisable () {
        UpdateOutline(false);
    }
     
    void Update () {
        UpdateOutline(true);
    }
     
    void UpdateOutline (bool outline) {
        // The existing block is read first, so other per-renderer values survive and no material
        // instance is created.
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        spriteRenderer.GetPropertyBlock(mpb);
        mpb.SetFloat("_Outline", outline ? 1f : 0);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}

/*
 * Sets the _Tiling vector on this object's renderer through a MaterialPropertyBlock so texture
 * tiling follows the object's scale, once in Start and every frame when alwaysUpdate is set.
 */
using UnityEngine;

public class ScaleTiling : MonoBehaviour
{
    [SerializeField]
    private bool alwaysUpdate = false;
    /// <summary>
    /// When set, scale is read from localScale; otherwise from lossyScale, which includes parent
    /// scaling.
    /// </summary>
    [SerializeField]
    private bool useLocalScale = false;
    [SerializeField]
    private bool scaleY = false;

    private Renderer _renderer;
    private Transform _transform;
    private MaterialPropertyBlock _block;


    private void Start()
    {
        this._block = new MaterialPropertyBlock();
        this._renderer = this.GetComponent<Renderer>();
        this._transform = this.GetComponent<Transform>();

        this.SetScale();
    }
    private void Update()
    {
        if (this.alwaysUpdate)
        {
            this.SetScale();
        }
    }
    private void SetScale()
    {
        // With scaleY the tiling is (1, y scale); otherwise (x / y, 1), so a scale of (4, 2) gives
        // (2, 1).
        if (this.useLocalScale)
        {
            if (this.scaleY)
            {
                this._block.SetVector("_Tiling", new Vector2(1f, this._transform.localScale.y));
            }
            else
            {
                this._block.SetVector("_Tiling", new Vector2(this._transform.localScale.x / this._transform.localScale.y, 1f));
            }
        }
        else
        {
            if (this.scaleY)
            {
                this._block.SetVector("_Tiling", new Vector2(1f, this._transform.lossyScale.y));
            }
            else
            {
                this._block.SetVector("_Tiling", new Vector2(this._transform.lossyScale.x / this._transform.lossyScale.y, 1f));
            }
        }
        // A property block changes only this renderer's values, leaving the material asset
        // untouched.
        this._renderer.SetPropertyBlock(this._block);
    }
}

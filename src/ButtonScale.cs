/*
 * Scales a content sprite while the pointer holds the button: Awake records its starting scale, a
 * press multiplies that by scaleTo, and a release sets the scale to one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScale : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler
{
	private void Awake()
	{
		this.start_scale = this.content_sprite.transform.localScale;
	}

	public virtual void OnPointerDown(PointerEventData eventData)
	{
		this.OnHold();
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		this.OnRelease();
	}

	private GameObject getContentSprite()
	{
		return this.content_sprite;
	}

	protected virtual void OnHold()
	{
		// For example, a start scale of (2,2,2) with scaleTo 0.9 gives (1.8,1.8,1.8).
		this.getContentSprite().transform.localScale = this.start_scale * this.scaleTo;
	}

	protected virtual void OnRelease()
	{
		this.getContentSprite().transform.localScale = Vector3.one;
	}

	private Vector3 start_scale;

	public GameObject content_sprite;

	public float scaleTo;
}

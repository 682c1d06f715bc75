/*
 * Lets a UI Image take raycasts only where the sprite pixel under the pointer has alpha above
 * zero, so transparent areas let clicks pass through. The screen point is mapped to a texture
 * pixel, accounting for sliced borders, and then read from the texture.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CustomRaycast : MonoBehaviour, ICanvasRaycastFilter {
	
	Sprite _sprite;
	Image _image;
	
	void Start()
	{
		if (_sprite == null || _image == null) {
			_sprite = GetComponent<Image> ().sprite;
			_image = GetComponent<Image> ();
		}
	}


	void Update()
	{

	}

	public bool IsRaycastLocationValid( Vector2 sp, Camera eventCamera)
	{
		_sprite = _image.sprite;
		// Convert the localPoint to texture coordinate, considering the type of image and how it's drawn
		RectTransform r = (RectTransform)transform;
		Vector2 vRes;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(r, sp, eventCamera, out vRes);

		// Moves the origin from the pivot to the rect's bottom-left corner to match texture
		// coordinates: pivot 0.5 and width 100 turn local x -50 into 0.
		Vector2 localPoint = new Vector2(vRes.x + r.pivot.x * r.rect.width, vRes.y + r.pivot.y * r.rect.height);

		Rect rect = _sprite.textureRect;
		Rect drawingRect = r.rect;
		int x = 0, y = 0;
		switch (_image.type)
		{
		case Image.Type.Sliced:
			// Sliced
			Vector4 border = _sprite.border;
			// Inside a border, pixels map one to one from the matching texture edge. The centre
			// span is rescaled from the drawn size minus both borders to the texture size minus
			// both borders.
			if (localPoint.x < border.x)
				x = Mathf.FloorToInt(rect.x + localPoint.x); // Left
			else if (localPoint.x > drawingRect.width - border.z)
				x = Mathf.FloorToInt(rect.x + rect.width - (drawingRect.width - localPoint.x)); // Right
			else
				x = Mathf.FloorToInt(rect.x + border.x + ((localPoint.x - border.x) / (drawingRect.width - border.x - border.z) * (rect.width - border.x - border.z))); // Center
			if (localPoint.y < border.y)
				y = Mathf.FloorToInt(rect.y + localPoint.y); // Bottom
			else if (localPoint.y > drawingRect.height - border.w)
				y = Mathf.FloorToInt(rect.y + rect.height - (drawingRect.height - localPoint.y)); // Top
			else
				y = Mathf.FloorToInt(rect.y + border.y + ((localPoint.y - border.y) / (drawingRect.height - border.y - border.w) * (rect.height - border.y - border.w))); // Center
			break;
		// Any other image type is scaled proportionally: x 25 in a 100-wide rect over a 64-wide
		// texture region gives pixel rect.x + 16.
		default:
			// Simple
			x = Mathf.FloorToInt(rect.x + rect.width * localPoint.x / drawingRect.width);
			y = Mathf.FloorToInt(rect.y + rect.height * localPoint.y / drawingRect.height);
			break;
		}

		// GetPixel throws when the texture is not readable; the component then removes itself and
		// reports this point as not hittable.
		try
		{
			Color col = _sprite.texture.GetPixel(x, y);
			return col.a > 0.0f;
		}
		catch(UnityException e)
		{
			Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'" + e.Message);
			Destroy(this);
			return false; // Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'
		}
	}
}

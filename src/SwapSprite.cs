/*
 * Swaps a UISprite to another sprite on Pressed and restores the original name and size on
 * Released. Both are message names that GuiButton broadcasts to its children.
 */
using UnityEngine;

public class SwapSprite : MonoBehaviour
{
	public string swapSpriteName;
	public bool makePixelPerfect = true;
	public Vector2 manualDimensions;

	UISprite _sprite;
	string _originalSprite;
	Vector2 _originalDimensions;

		void Awake ()
		{
				// grab and cache our UISprite
				_sprite = GetComponent<UISprite>();
				if(_sprite == null)
				{
						Debug.LogError( "A UISprite is required for SwapSprite!" );
						// Only this component is removed, and the GameObject stays.
						Destroy ( this );
						return;
				}

				// cache our original sprite
				_originalSprite = _sprite.spriteName;
				// The size is saved here so that Released can undo any resizing that Pressed did.
				_originalDimensions = _sprite.localSize;
		}

		public void Pressed()
		{
				// swap to our new sprite
				_sprite.spriteName = swapSpriteName;
				// Pixel-perfect sizing wins; manualDimensions applies only when this is off.
				if( makePixelPerfect )
				{
						_sprite.MakePixelPerfect();
				}
				else if( manualDimensions != Vector2.zero )
				{
						_sprite.width = (int)manualDimensions.x;
						_sprite.height = (int)manualDimensions.y;
				}
		}

		public void Released()
		{
				// change back to our original sprite
				_sprite.spriteName = _originalSprite;
				// Size is restored as whole pixels; the fractions are dropped by the int cast.
				_sprite.width = (int)_originalDimensions.x;
				_sprite.height = (int)_originalDimensions.y;
		}

}

/*
 * A tweener for NGUI that animates the fill amount of a filled UISprite from one value to another.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Fill")]
public class TweenFill : UITweener
{
	public float fill { get{ return sprite.fillAmount; } set{ sprite.fillAmount = value; } }
	
	[Range(0f,1f)]
		public float	from = 1f;

	[Range(0f,1f)]
		public float	to = 1f;


	UISprite		sprite;
	Transform		mTrans;


		void Awake ()
		{
				sprite = GetComponent<UISprite>();

				// The component removes itself unless the sprite is of the Filled type.
				if( sprite == null || sprite.type != UISprite.Type.Filled)
				{
						Debug.LogError( "TweenFill only runs on filled sprites!" );
						Destroy ( this );
				}
		}

		/// <summary>
		/// A factor of 0.5 with from 1 and to 0 gives a fill of 0.5.
		/// </summary>
		override protected void OnUpdate ( float factor, bool isFinished ) { fill = Mathf.Lerp( from, to, factor ); }


		// Start the tweening operation
		static public TweenFill Begin ( GameObject go, float duration, float fill )
		{
				TweenFill comp = UITweener.Begin<TweenFill>( go, duration );
				// The tween starts from the sprite's current fill, not from the from value set in
				// the inspector.
				comp.from = comp.fill;
				comp.to = fill;

				// With a zero or negative duration, the end value is applied at once and the tween
				// is switched off.
				if ( duration <= 0f )
				{
						comp.Sample( 1f, true );
						comp.enabled = false;
				}
			return comp;
		}
}

using UnityEngine;
using System;

public class GuiButton : MonoBehaviour
{
	#region Public Events
		public event Action<GuiButton> OnPressed;
		public event Action<GuiButton> OnReleased;

		public event Action<GuiButton> OnClicked;
		public event Action<GuiButton, bool> OnToggled;

		#endregion

	public static	string  defaultSoundID = "DefaultClick";

	public int		index;
	public string	data;

	public bool		fireOnce;

	public string	pressedSound;
	public string	releasedSound;
	public bool		mute;

	public bool     isToggle;

	[HideInInspector]
		public bool		audioCapable;

		private bool	_toggled;

		Collider		_collider;
		UITweener[]		tweens;

		public bool IsInteractive{ get{ return GetComponent<Collider>().enabled; } set{ GetComponent<Collider>().enabled = value; } }

		void Awake ()
		{ 
				// look for a collider
				_collider = collider;
				if( _collider == null )
				{
						_collider = NGUITools.AddWidgetCollider( gameObject );
				}

				// look for tweens on ourselves and our children
				tweens = GetComponentsInChildren<UITweener>( true );

				// disable all our tweens. We will enable the ones we need when we need them
				for( int i = 0; i < tweens.Length; i++ )
				{
						tweens[i].enabled = false;

						// check if this tween belongs to a GuiButton child. If so, remove it from our list of tweens to deal with
						if( tweens[i].GetComponent<GuiButton>() != null && tweens[i].gameObject != gameObject )
								tweens[i] = null;
				}
		}

		void LateUpdate()
		{
				// reset our audioCapable so it will only play once per frame if there is a lot of clicks all at the time same
				audioCapable = false;
		}
		
		private void OnPress ( bool isDown )
		{
				// Forward the OnPress to all the child components that may need it
				foreach( Transform child in transform )
						child.BroadcastMessage( "OnPress", isDown, SendMessageOptions.DontRequireReceiver ); // bool, not a string

				if( isDown )
				{
						if( isToggle )
						{
								_toggled = !_toggled;
								foreach( var tween in tweens )
								{
										if( tween != null )
												tween.Play( _toggled );
								}

								if( _toggled ) 	BroadcastMessage( "Pressed", SendMessageOptions.DontRequireReceiver );
								else 			BroadcastMessage( "Released", SendMessageOptions.DontRequireReceiver );

								if( OnToggled != null )
										OnToggled( this, _toggled );

						}
						else
						{
								BroadcastMessage( "Pressed", SendMessageOptions.DontRequireReceiver );

								foreach( var tween in tweens )
								{
										if( tween != null)
										{
												if( tween.tweenGroup == 1 )
														tween.Reset();

												if( tween.tweenGroup <= 1 )	// 0 AND 1
														tween.Play( true );
										}
								}

								if( OnPressed != null )
										OnPressed( this );
						}
				}
				else
				{
						if( isToggle )
								return;
						
						BroadcastMessage( "Released", SendMessageOptions.DontRequireReceiver );

						foreach( var tween in tweens )
						{
								if( tween != null && tween.tweenGroup == 0 )
										tween.Play( false );
						}
						
						if( OnReleased != null )
								OnReleased( this );
				}
		}

		private void OnClick()
		{
				// Forward the OnClick to all the child components that may need it
				foreach( Transform child in transform )
						child.BroadcastMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

				if( isToggle  )
						return;

				if(OnClicked != null )
						OnClicked( this );

				if( fireOnce )
						IsInteractive = false;
		}

		public void SetActive( bool value )
		{
				gameObject.SetActive( value );
		}

}

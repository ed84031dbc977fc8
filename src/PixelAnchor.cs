/*
 * Places this object at a screen corner, edge midpoint or centre in pixel units, with y growing
 * downward as negative values. It runs on Awake and every tenth frame, in the editor too, so it
 * follows screen size changes. Its size comes from local scale or from manualSize.
 */
using UnityEngine;

[AddComponentMenu( "Pixelplacement/PixelAnchor" )]
[ExecuteInEditMode]
public class PixelAnchor : MonoBehaviour
{
		public TextAnchor anchor;
		public Vector3 manualSize;
		public bool sizeFromScale = true;

		void Awake()
		{
				Calculate();
		}

		void Update()
		{
				// Only every tenth frame, so a screen resize is picked up within 10 frames.
				if( Time.frameCount % 10 != 0 )
						return;

				Calculate();
		}

		void Calculate ()
		{
				// The z position is kept, and only x and y are set.
				float z = transform.localPosition.z;

				var size = sizeFromScale ? transform.localScale : manualSize;
				// Any anchor not listed below falls back to the upper left.
				Vector3 newPosition = new Vector3( 0, 0, z );
				switch( anchor )
				{
						case TextAnchor.UpperLeft:
								newPosition = new Vector3( 0, 0, z );
								break;
						case TextAnchor.UpperCenter:
								newPosition = new Vector3( ( Screen.width / 2 ) - ( size.x / 2 ), 0, z );
								break;
						case TextAnchor.UpperRight:
								newPosition = new Vector3( ( Screen.width - ( size.x ) ), 0, z );
								break;
						case TextAnchor.MiddleLeft:
								// Negated because the layout puts the top of the screen at y 0 and
								// runs down into negative y.
								newPosition = new Vector3( 0, ( ( Screen.height / 2 ) - ( size.y / 2 ) ) * -1, z );
								break;
						case TextAnchor.MiddleCenter:
								// Screen.width/2 is integer division. On 800x600 with size 100x50
								// this gives (350, -275).
								newPosition = new Vector3( ( Screen.width / 2 ) - ( size.x / 2 ), ( ( Screen.height / 2 ) - ( size.y / 2 ) ) * -1, z );
								break;
						case TextAnchor.MiddleRight:
								newPosition = new Vector3( ( Screen.width - ( size.x ) ), ( ( Screen.height / 2 ) - ( size.y / 2 ) ) * -1, z );
								break;
						case TextAnchor.LowerLeft:
								// On a 600 high screen with height 50, y is -550, so the bottom
								// edge sits on the screen edge.
								newPosition = new Vector3( 0, ( Screen.height - ( size.y ) ) * -1, z );
								break;
						case TextAnchor.LowerCenter:
								newPosition = new Vector3( ( Screen.width / 2 ) - ( size.x / 2 ), ( Screen.height - ( size.y ) ) * -1, z );
								break;
						case TextAnchor.LowerRight:
								newPosition = new Vector3( ( Screen.width - ( size.x ) ), ( Screen.height - ( size.y ) ) * -1, z );
								break;
				}

				transform.localPosition = newPosition;
		}
}

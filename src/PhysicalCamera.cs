using System.Collections;
using System.Linq;
using UnityEngine;

public class PhysicalCamera : MonoBehaviour
{
	public Camera[] 		cameras;
		public bool 			startOnAwake;																// start as soon as we load, or wait for someone to run Begin()
		public float 			gyroSmoothingAmount = 1000f;												// Smoothing for LERP used with UseGyro
		public float 			compassSmoothingAmount = 7f;												// Smoothing for LERP used with UseCompass
		public float 			maxVerticalTilt = 90;														// Max vertical aiming angle.
		public Vector3			directionalVelocity;														// Our camera's velocity projected out or 1 meter in the direction the camera is aimed. (for target aiming prediction, etc);

		private RotationDirection _direction;																// what way are we rotating on our z axis based on our current heading.
		private Vector3 	_targetForward;																	// Point our camera should aim towards.
		private Transform[] _transforms;																	// Transforms of the camera. Also possibly its target.
		private Vector3 	_baseForward;																	// The camera's starting aiming direction
		private bool 		_hasGyro;																		// Our device supports gyro
		private Quaternion 	_previousRotation;																// The camera's rotation from the previous frame
		private Vector3		_previousHeadingPoint;															// Our cameraaim point's position in the previous frame;

		void Awake()
		{
				// we should have cameras at least!
				if( cameras.Length == 0 )
				{
						Debug.LogError( "PhysicalCamera requires at lease one camera target!" );
						Destroy( gameObject );
						return;
				}

				// grab ond cache our camera transforms
				_transforms = new Transform[cameras.Length];

				for( int i = 0; i < cameras.Length; i++ )
				{
						_transforms[i] = cameras[i].transform;
				}

				if( startOnAwake )
						Begin();
		}

		public void Reset ()
		{
				StartCoroutine( "ResetHeading" );
		}

		public void Begin ()
		{
				if( SystemInfo.supportsGyroscope )
						StartCoroutine( "UseGyro" );
				else
						StartCoroutine( "UseCompass" );
		}

		public void Stop()
		{
				StopAllCoroutines();
		}

		void LateUpdate()
		{
				// Calculate our directional velocity
				var t = _transforms[0];
				directionalVelocity = Vector3.Lerp( directionalVelocity, t.position + t.forward - _previousHeadingPoint, Time.deltaTime * 5f );
				_previousHeadingPoint = t.position + t.forward;
		}



		IEnumerator ResetHeading()
		{
				Input.gyro.enabled = false;
				yield return new WaitForEndOfFrame();
				Input.gyro.enabled = true;
		}

		IEnumerator UseKeys()
		{
				while( true )
				{
						// Use the keys to move the camera instead
						foreach( Transform t in _transforms )
						{
								t.Rotate( new Vector3( -Input.GetAxis( "Vertical" ) * ( Time.deltaTime * 100f ), Input.GetAxis( "Horizontal" ) * ( Time.deltaTime * 100f ), 0f ) );
								Vector3 currentCameraRotation = t.eulerAngles;
								currentCameraRotation.z = 0;
								t.eulerAngles = currentCameraRotation;
								EnforceLimits( t );
						}
						yield return null;
				}
		}

		IEnumerator UseGyro()
		{
				var unity4Fix = Quaternion.Euler( new Vector3( 0, 0, 90 ) );

				Input.gyro.enabled = true;

				Quaternion rotationBase;
				Quaternion rotationFix;

				if( Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight )
				{
						rotationBase = new Quaternion( .5f, .5f, -.5f, .5f );
						rotationFix = new Quaternion( 0f, 0, .7f, .7f );
				}
				else
				{
						rotationBase = new Quaternion( 0f, .7f, -.7f, 0f );
						rotationFix = new Quaternion( 0f, 0f, 1f, 0f );
				}

				while( true )
				{
						foreach( Transform t in _transforms )
						{
								t.localRotation = Quaternion.Slerp( t.localRotation, rotationBase * Input.gyro.attitude * rotationFix * unity4Fix, Time.deltaTime * gyroSmoothingAmount );
						}
						yield return null;
				}
		}

		IEnumerator UseCompass()
		{
				var compass = Input.compass;
				compass.enabled = true;

				float tiltTarget = 0f;

				while( true )
				{
						Vector3 currentAcceleration = Input.acceleration;

						if( currentAcceleration.magnitude > 1f )
								currentAcceleration.Normalize();

						tiltTarget = Mathf.Lerp( tiltTarget, -currentAcceleration.z * 90f, Time.deltaTime * 3f );

						foreach( var t in _transforms )
						{
								t.localRotation = Quaternion.Lerp(
									t.localRotation,
									Quaternion.Euler( new Vector3( tiltTarget, compass.magneticHeading, 0 ) ),
									Time.deltaTime * compassSmoothingAmount
								);

								EnforceLimits( t );
						}
						yield return null;
				}
		}


		void EnforceLimits( Transform item )
		{

				var temp = item.eulerAngles;
				// Here we re-enforce our camera limits so that we're not rotating over the top of the bowl, or down past the edge of the bowl
				if( temp.x < 90 && temp.x > maxVerticalTilt )
				{
						temp.x = maxVerticalTilt;
				}
				else if( temp.x > 270 && temp.x < ( 360 - maxVerticalTilt ) )
				{
						temp.x = ( 360 - maxVerticalTilt );
				}

				item.eulerAngles = temp;
		}
}

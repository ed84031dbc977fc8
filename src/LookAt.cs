/*
 * Turns this object to face a target every frame, or every frameSkip frames, and it also runs in
 * the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour
{
		public Transform	target;
		public int			frameSkip;

		private Transform 	_transform;

		void Awake()
		{
				_transform = transform;

				// With no target set, the main camera is used; this needs a camera tagged
				// MainCamera.
				if( target == null )
						target = Camera.main.transform;

		}

		void LateUpdate()
		{
				// Only update every X frame if requested
				if( frameSkip > 0 && Time.frameCount % frameSkip != 0 )
						return;

				_transform.LookAt( target );
		}

}

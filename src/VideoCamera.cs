using UnityEngine;
using System.Collections;

//grab the device cam and set it to render as a live video feed:
public class VideoCamera : MonoBehaviour
{
    #region Public Variables
    [HideInInspector]
    public WebCamTexture texture;
    public bool playOnStart = false;
    #endregion

    #region Private Variables
    private Vector3 uvPosition;
    private Vector3 uvRotation;
    private Vector3 uvScale;
    private ScreenOrientation previousOrientation;
    int frameRate = 24;
    #endregion

    #region Events
    public event System.Action OnTextureReady;
    public event System.Action OnVideoFrameUpdated;
    #endregion

    #region Init
    //testing starter, set to on to run in editor:
	void Start ()
    {
        if (playOnStart)
            Play();
	}

    void OnDisable()
    {
        // Subscribers are dropped when disabled and must subscribe again after re-enabling.
        OnTextureReady = null;
        OnVideoFrameUpdated = null;
        Stop();
    }
    #endregion

    #region Control Methods
    public void Play()
    {
        // Init and the loops it starts all run as coroutines on this component, so Stop ends them.
        StartCoroutine("Init");
    }

    public void Stop()
    {
        StopAllCoroutines();

        if (texture != null)
            texture.Stop();
        texture = null;
    }
    #endregion

    #region Maths
    //create a camera based on screen ratio:
    WebCamTexture CreateCamera()
    {
        //we're not going to run this alot so we should get as high quality as we can:
        int width = 0;
        int height = 0;

        //get the screen ratio:
        float screenRatio = (float)Screen.width / Screen.height;

        //predefined ratios of its primary cameras on aspects 4:3, 9:16 (or as close as it can possibly get to)
        //these are the only sizes that actually give us the correct ratio on iphone 4/4s, dynamic loading of sizes didn't work for us:
        float ratio4_3 = 1.4f;
        float screenRatio4_3 = 0.75f;

        float ratio9_16 = 1.7f;
        float screenRatio9_16 = 0.5625f;

        // For landscape screens, the closer of the 1.4 and 1.7 reference ratios wins, e.g. 1.5 is
        // 0.1 from 1.4 and 0.2 from 1.7, so it gets 640x480.
        if(screenRatio > 1)
        {
            if(Mathf.Abs(screenRatio- ratio4_3) < Mathf.Abs(screenRatio- ratio9_16))
            {
                width = 640;
                height = 480;
            }
            else
            {
                width = 720;
                height = 480;
            }
        }
        else
        {
            // For portrait screens, compare with 0.75 and 0.5625, e.g. 0.6 is nearer 0.5625, so it
            // gets 480x720.
            if(Mathf.Abs(screenRatio - screenRatio4_3) < Mathf.Abs(screenRatio - screenRatio9_16))
            {
                width = 480;
                height = 640;
            }
            else
            {
                width = 480;
                height = 720;
            }
        }

        // The size and frame rate are requests; the real size is read from the texture after its
        // first frame.
        return new WebCamTexture(width, height, frameRate);
    }

    //make the UV easily vizualizable in the editor for testing:
    void EditorMode()
    {
        float videoRatio = (float)texture.width/texture.height;
        uvPosition = new Vector3(0, 0, 0);
        uvRotation = new Vector3(0, 0, 0);
        uvScale = new Vector3(1, videoRatio, 0);
        Matrix4x4 TRS = Matrix4x4.TRS(uvPosition, Quaternion.Euler(uvRotation), uvScale);
        renderer.material.SetMatrix("_Matrix", TRS);
    }

    //assume orientation is portrait and set uvs appropriatly:
    void SetUVs()
    {
        float videoRatio = (float)texture.width/texture.height;
        // Any orientation other than these four reuses the last values stored.
        switch(previousOrientation)
        {
            case ScreenOrientation.LandscapeRight:
                uvPosition = new Vector3(0, 0, 0);
                uvRotation = new Vector3(0, 0, -180);
                uvScale = new Vector3(1, videoRatio, 0);
            break;

            case ScreenOrientation.LandscapeLeft:
                uvPosition = new Vector3(0, 0, 0);
                uvRotation = new Vector3(0, 0, 0);
                uvScale = new Vector3(1, videoRatio, 0);
            break;

            case ScreenOrientation.Portrait:
                uvPosition = new Vector3(0, 0, 0);
                uvRotation = new Vector3(0, 0, 90);
                uvScale = new Vector3(videoRatio, 1, 0);
            break;

            case ScreenOrientation.PortraitUpsideDown:
                uvPosition = new Vector3(0, 0, 0);
                uvRotation = new Vector3(0, 0, -90);
                uvScale = new Vector3(videoRatio, 1, 0);
            break;
        }

        Matrix4x4 TRS = Matrix4x4.TRS(uvPosition, Quaternion.Euler(uvRotation), uvScale);
        renderer.material.SetMatrix("_Matrix", TRS);
    }
    #endregion

    #region Loader
    IEnumerator Init()
    {
        // AutoRotation is pinned to Portrait before the camera starts.
        if (Screen.orientation == ScreenOrientation.AutoRotation)
            Screen.orientation = ScreenOrientation.Portrait;
       
        texture = CreateCamera();
        renderer.material.mainTexture = texture;
        texture.Play();

        while (true)
        {
            // The texture size is only used once a frame has arrived; until then this waits one
            // frame per loop.
            if (texture.didUpdateThisFrame)
            {
                //scale our geo accordingly:
                float aspectRatio = (float)texture.width / texture.height;
                float shortestSide = Mathf.Min(Screen.height, Screen.width);
                // Both axes use the video aspect, so the quad is square, e.g. 640x480 video on a
                // 1024x768 screen gives 768 * 1.333 = 1024 on each axis.
                transform.localScale = new Vector3(shortestSide * aspectRatio, shortestSide * aspectRatio, 1);

                //fill screen width:
                if (transform.localScale.x < Screen.width)
                {
                    // Grow uniformly until the width matches the screen, e.g. 800 on a 1024-wide
                    // screen is multiplied by 1.28.
                    float diff = Screen.width/transform.localScale.x;
                    transform.localScale *= diff;
                }

                // Centers horizontally, and the vertical position depends on the new height.
                transform.localPosition = new Vector3((Screen.width / 2) - (transform.localScale.x / 2), transform.localScale.y - Screen.height, transform.localPosition.z);
         
                //we have video:
                if(OnTextureReady != null)
                    OnTextureReady();
                
                //also update per orientation:
                StartCoroutine("OrientationResponse");

                StartCoroutine("VideoUpdateTick");
                // Setup happens once; after starting the two per-frame loops, Init ends.
                break;
            }
            else
            {
                yield return null;
            }
        }
    }
    #endregion
    #region Screen Response
    IEnumerator OrientationResponse()
    {
        while (true)
        {
            // previousOrientation starts at the enum default, so the first differing orientation
            // applies UVs on the first pass.
            if (previousOrientation != Screen.orientation)
            {
                previousOrientation = Screen.orientation;
                SetUVs();             
            }
            yield return null;
        }
    }
    #endregion

    #region Video Tick
    IEnumerator VideoUpdateTick()
    {
        while(true)
        {
            // Fires every frame once video has started, not only when the camera delivers a new
            // frame.
            if (OnVideoFrameUpdated != null)
                OnVideoFrameUpdated();
            yield return null;
        }
    }
    #endregion
}

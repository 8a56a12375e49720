/*
 * Animates a popup's entrance and exit and registers it with ScreenManager. Start runs the
 * optional dim-layer fade, slide-in and scale-in, then pushes the screen. Close runs at most once:
 * it optionally fades and slides out, then calls the caller's callback, raises onClose, destroys
 * the object and raises onFinishSlideOut. Each event keeps a private backing delegate so that
 * OnDestroy can drop every subscriber.
 */
using UnityEngine;

namespace MelriRia
{
[RequireComponent(typeof(BoxCollider))]
public class Screen : MonoBehaviour {
	public float fadeAmount = 0.5f;
	public float fadeDuration = 0.5f;
	
	// slide in
	public bool slidesIn;
	public Vector3 slideInMovement;
	
	// slide out
	public bool slidesOut;
	public GoEaseType slideOutEase;
	public Vector3 slideOutMovement;
	
	// scale in
	public bool scalesIn;
	
	// fade layer
	public SpriteRenderer fadeLayer;
	
	// objectToAnimate -- when this is set, slide in and sliding out animation is performed on it.  If it's not set, it uses the self GameObject
	public GameObject objectToAnimate;



    public bool isTopScreen;
	
	public delegate void CloseDelegate(Screen screen);
	private CloseDelegate m_onCloseDelegate;
	public event CloseDelegate onClose {
		add {
			m_onCloseDelegate += value;
		}
		remove {
			m_onCloseDelegate -= value;
		}
	}
	
	public delegate void FinishSlideIn();
	private FinishSlideIn m_onFinishSlideIn;
	public event FinishSlideIn onFinishSlideIn {
		add {
			m_onFinishSlideIn += value;
		}
		remove {
			m_onFinishSlideIn -= value;
		}
	}
	
	public delegate void FinishSlideOut();
	private FinishSlideOut m_onFinishSlideOut;
	public event FinishSlideOut onFinishSlideOut {
		add {
			m_onFinishSlideOut += value;
		}
		remove {
			m_onFinishSlideOut -= value;
		}
	}
	
	// Is it closing??
	private bool m_isClosing;
	public bool isClosing {
		get { return m_isClosing; }
		private set {
			m_isClosing = value;
		}
	}

	private void OnDestroy()
	{
		m_onCloseDelegate = null;
		m_onFinishSlideIn = null;
		m_onFinishSlideOut = null;
		
		fadeLayer = null;;
		objectToAnimate = null;
	}

	// Use this for initialization
	public void Start () {
		isClosing = false;
		
		if (objectToAnimate == null)
			objectToAnimate = this.gameObject;
		
		if (fadeLayer != null) {
			// The dim layer starts transparent and tweens up to fadeAmount; with the defaults that
			// is alpha 0 to 0.5 over 0.5 s.
			fadeLayer.color = new Color(fadeLayer.color.r, fadeLayer.color.g, fadeLayer.color.b, 0f);
			Fade(fadeLayer, fadeDuration, fadeAmount, delegate() {
				
			});
		}
		
		if (slidesIn) {
			// Shifting back by the movement and then tweening relatively by the same vector ends
			// at the original spot; movement (0, 10, 0) starts 10 lower and rises back.
			objectToAnimate.transform.position = objectToAnimate.transform.position + -slideInMovement;
			
			GoTweenConfig config = new GoTweenConfig();
			PositionTweenProperty prop = new PositionTweenProperty(slideInMovement, true, true);
			config.addTweenProperty(prop);
			config.setEaseType (GoEaseType.ExpoOut);
			
			GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, delegate(AbstractGoTween obj) {
				if (m_onFinishSlideIn != null)
					m_onFinishSlideIn();
			});
			Go.addTween(tween);				
		}
		
		if (scalesIn) {
			GoTweenConfig config = new GoTweenConfig();
			// The target is read before the object shrinks to 0.2, so the tween grows back to the
			// original scale; it comes from this transform even when objectToAnimate is another
			// object.
			ScaleTweenProperty prop = new ScaleTweenProperty(this.transform.localScale, false);
			config.addTweenProperty(prop);
			config.setEaseType (GoEaseType.ExpoIn);
			
			GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, delegate (AbstractGoTween tween2) {
			});
			Go.addTween (tween);			
			objectToAnimate.transform.localScale = new Vector3(0.2f, 0.2f, 0f);
		}
		
		ScreenManager.sharedManager().pushScreen(this);
	}

    /// <summary>
    ///     Closes the screen.
    /// </summary>
    /// <param name="onAnimationComplete">Gets called before any events are issued.</param>
    public void Close(System.Action onAnimationComplete)
    {
        if (isClosing)
            return;
		
		// don't perform close a second time
		isClosing = true;
		
		if (slidesOut) {
			if (fadeLayer != null) {
				Fade(fadeLayer, fadeDuration, 0f, delegate() {
					
				});
			}
		
			GoTweenConfig config = new GoTweenConfig();
			PositionTweenProperty prop = new PositionTweenProperty(slideOutMovement, true, true);
			config.addTweenProperty(prop);
            config.setEaseType(slideOutEase);
			
			// The order is caller callback, then onClose, then Destroy. Unity defers Destroy to
			// the end of the frame, so the slide-out event still fires.
			GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, delegate (AbstractGoTween tween2) {
				onAnimationComplete();
				m_onCloseDelegate(this);
				Destroy(this.gameObject);
				if (m_onFinishSlideOut != null)
					m_onFinishSlideOut();
			});
			Go.addTween(tween);
		} else {
			// Without a slide-out everything happens at once, and onFinishSlideOut is not raised.
			onAnimationComplete();
			m_onCloseDelegate(this);
			Destroy(this.gameObject);
		}
	}

    private void Fade(SpriteRenderer target, float duration, float newAlpha, System.Action onCompletion) {
        GoTweenConfig config = new GoTweenConfig();
        config.setEaseType(GoEaseType.SineIn);
        // Only alpha changes; the color's RGB is kept.
        ColorTweenProperty prop = new ColorTweenProperty("color", new Color(target.color.r, target.color.g, target.color.b, newAlpha), false);
        config.addTweenProperty(prop);

        GoTween tween = new GoTween(target, duration, config, delegate(AbstractGoTween obj) {
	        onCompletion();
        });
        Go.addTween(tween);
    }

    
    /// <summary>
	/// Close this instance.
	/// </summary>
	public void Close() {
		// An empty callback is passed because the other overload invokes it without a null check.
		Close(delegate() {
			
		});
	}
	
}
}

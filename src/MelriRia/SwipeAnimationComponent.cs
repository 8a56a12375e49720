/*
 * Cycles a set of pages with a slide animation, advancing after each display interval and on
 * swipes from the required SwipeDetection. Awake subscribes to the swipe events, loads the pages
 * through setContent and picks the automatic direction from the sign of m_SWIPE_OFFSET. Every page
 * change goes through swipeAnimation, whose completion hides the old page, updates currentPage and
 * clears swiping. swiping blocks overlapping changes, and each page's canBeSkipped can hold it on
 * screen. Every page needs a component implementing ISwipeableAnimationObject, because it is read
 * without a null check.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia {

[RequireComponent(typeof(SwipeDetection))]
public class SwipeAnimationComponent : MonoBehaviour {

	public GameObject[] m_SwipePages;
	public float m_SWIPE_DURATION;
	public float m_PAGE_DISPALY_DURATION;
	public float m_SWIPE_OFFSET;

	private int currentPage;
	private bool swiping;
	private SwipeDirection defaultSwipeDirection;
	private IEnumerator swipeCoroutine;
	private ISwipeableAnimationObject[] swipeObjectContent;
	private AbstractGoTween swipeTween;
	private bool animating;

	IEnumerator slideAnimation() {
		while (true) {
			yield return new WaitForSeconds(m_PAGE_DISPALY_DURATION);
			bool canSwipe = swipeObjectContent[currentPage].canBeSkipped();
			if (!swiping  && m_SwipePages.Length > 1 && canSwipe) {
				swiping = true;
				// Wraps forward; for example, with 3 pages, page 2 goes to page 0.
				int nextPage = (currentPage + 1) % m_SwipePages.Length;
				swipeAnimation(defaultSwipeDirection, nextPage, () => {
					m_SwipePages[currentPage].SetActive(false);
					currentPage = nextPage;
					swiping = false;
				});
			}
		}
	}

	public void OnSwipeLeft()
	{
		bool canSwipe = swipeObjectContent[currentPage].canBeSkipped();
		if (!swiping  && m_SwipePages.Length > 1 && canSwipe) {
			swiping = true;
			int nextPage = (currentPage + 1) % m_SwipePages.Length;
			// Stops the automatic timer during a manual swipe; a new one is started on completion
			// so the next page gets a full display interval.
			StopCoroutine (swipeCoroutine);
			swipeAnimation(SwipeDirection.Right, nextPage, () => {
				m_SwipePages[currentPage].SetActive(false);
				currentPage = nextPage;
				swiping = false;
				swipeCoroutine = slideAnimation();
				StartCoroutine(swipeCoroutine);
			});
		}
	}

	public void OnSwipeRight()
	{
		bool canSwipe = swipeObjectContent[currentPage].canBeSkipped();
		if (!swiping  && m_SwipePages.Length > 1 && canSwipe) {
			swiping = true;
			int nextPage;
			// Wraps backward, so page 0 goes to the last page.
			if(currentPage > 0) {
				nextPage = currentPage - 1;
			}
			else {
				nextPage = m_SwipePages.Length - 1;
			}
			StopCoroutine (swipeCoroutine);
			swipeAnimation(SwipeDirection.Left, nextPage, () => {
				m_SwipePages[currentPage].SetActive(false);
				currentPage = nextPage;
				swiping = false;
				swipeCoroutine = slideAnimation();
				StartCoroutine(swipeCoroutine);
			});
		}
	}

	private void swipeAnimation(SwipeDirection swipeDirection, int nextPage, System.Action onComplete)
	{
		int directionMultiplier;
		if (swipeDirection == SwipeDirection.Right) {
			directionMultiplier = 1;
		} else {
			directionMultiplier = -1;
		}
		
		m_SwipePages [nextPage].SetActive (true);
		// The next page starts one offset away on the side opposite the movement. With offset 10
		// and Right, current at x 0 puts the next page at -10; both then move +10, ending at 10
		// and 0.
		m_SwipePages [nextPage].transform.localPosition = m_SwipePages [currentPage].transform.localPosition - new Vector3(directionMultiplier * m_SWIPE_OFFSET, 0, 0);
	
		Vector3 currPosition = new Vector3 (m_SwipePages [currentPage].transform.localPosition.x + directionMultiplier * m_SWIPE_OFFSET, 
			m_SwipePages [currentPage].transform.localPosition.y, 
			m_SwipePages [currentPage].transform.localPosition.z);

		Vector3 nextPositoin = new Vector3 (m_SwipePages [nextPage].transform.localPosition.x + directionMultiplier * m_SWIPE_OFFSET, 
			m_SwipePages [nextPage].transform.localPosition.y, 
			m_SwipePages [nextPage].transform.localPosition.z);
		
		GoTween tweenPage1 = Go.to(m_SwipePages[currentPage].transform, m_SWIPE_DURATION, new GoTweenConfig().localPosition(currPosition,false));
		GoTween tweenPage2 = Go.to(m_SwipePages[nextPage].transform, m_SWIPE_DURATION, new GoTweenConfig().localPosition(nextPositoin,false));

		GoTweenFlow flow = new GoTweenFlow ();
		// Both tweens start at time 0 so the pages move together, and the completion handler runs
		// when the flow ends.
		flow.insert (0, tweenPage1).insert(0, tweenPage2);
		flow.setOnCompleteHandler ((x) =>{onComplete();});

		// Kept so StopAnimation can complete an in-flight swipe.
		this.swipeTween = flow;

		flow.play();
	}

	void Start () {

	}

	void Awake() {
		SwipeDetection swipeDetection = GetComponent<SwipeDetection>();
		swipeDetection.OnSwipeLeft += OnSwipeLeft;
		swipeDetection.OnSwipeRight += OnSwipeRight;

		if (null != m_SwipePages && m_SwipePages.Length >= 0) {
			setContent(m_SwipePages);
		}

		//derive default swipe direction
		if (this.m_SWIPE_OFFSET > 0) {
			this.defaultSwipeDirection = SwipeDirection.Left;
		}
		else {
			this.defaultSwipeDirection = SwipeDirection.Right;
		}
		
		currentPage = 0;
	}

	/**
	 * Sets the game object pages as the content of this object
	 */ 
	public void setContent(GameObject[] contents)
	{
		// Stopping first and then clearing swipeCoroutine makes StartAnimating build a new
		// iterator for the new pages.
		StopAnimation ();
		swipeCoroutine = null;
		currentPage = 0;

		//Reinitialize and reset members. This is in order to be able to use an object in the Pool multiple times.
		this.m_SwipePages = contents;
		
		//Reinitialize swipe content array.
		this.swipeObjectContent = new ISwipeableAnimationObject[contents.Length];

		//attach pages to parent
		for (int i = 0; i < m_SwipePages.Length; i++) {
			m_SwipePages[i].transform.SetParent(this.transform, false);
		
			//init swipeable
			swipeObjectContent[i] = (ISwipeableAnimationObject) m_SwipePages[i].GetComponent(typeof(ISwipeableAnimationObject));

			// Only the first page starts visible, matching currentPage 0.
			if ( i > 0 ) {
				m_SwipePages [i].SetActive (false);
			} else {
				m_SwipePages [i].SetActive (true);
			}
		}

		// While inactive, OnEnable starts the animation later.
		if ( gameObject.activeInHierarchy ) {
			StartAnimating();
		}
	}

	public void clearContent()
	{
		foreach (GameObject page in m_SwipePages)
		{				
			GameObject.Destroy(page);
		}
	}

	void OnEnable ()
	{
		StartAnimating();
	}

	void OnDisable()
	{
		StopAnimation ();
	}

	private void StopAnimation() {
		if ( null != swipeTween ) {
			swipeTween.complete();
		}
		StopAllCoroutines();
		// Clearing animating lets the next OnEnable or setContent start it again.
		animating = false;
	}

	private void StartAnimating() {
		if (!animating && null != m_SwipePages && m_SwipePages.Length > 0) {
			animating = true;
			// An existing iterator is reused, and a new one is created only when none exists.
			if(swipeCoroutine == null) {
				swipeCoroutine = slideAnimation();
			}
			Coroutine c = StartCoroutine(swipeCoroutine);
		}
	}

}

}

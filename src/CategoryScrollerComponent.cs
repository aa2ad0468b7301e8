/*
 * Snaps a horizontal ScrollRect to one child page at a time. On the first drag or auto step it
 * counts the pages as the content's anchorMax.x minus one and caches the content's children as
 * pages. OnDrag keeps the page index nearest the scroll position, rounded in the drag direction.
 * OnEndDrag moves one page in the swipe direction, or snaps back when that page is out of range.
 * Each move tweens the content with iTween, and valid moves also store the index under
 * STATE_CATEGORY. Drag input is ignored while a tween runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class CategoryScrollerComponent : MonoBehaviour, IBeginDragHandler,IEventSystemHandler, IDragHandler, IEndDragHandler {
	public ScrollRect rect;
	public RectTransform transform;

	private List<GameObject> views = new List<GameObject>();
	private int direction;
	/// <summary>
	/// -10 marks "not measured yet"; the first drag or auto transition replaces it with the real
	/// page count.
	/// </summary>
	private int no_items = -10;
	private int category = -1;
	private int current_position = -1;
	private float width;
	private bool active = true;

	public void setActive(bool active) {
		this.active = active;
	}

	public void onAutoTransition() {
		if(no_items == -10) {
			// Example: anchorMax.x of 4 gives no_items 3 and width 1/3, while every child of the
			// content is cached as a page.
			no_items = ( int )transform.anchorMax.x - 1;
			width = 1f / no_items;
			for( int a = transform.childCount, i = 0; i < a; i++ ) {
				views.Add( transform.GetChild(i).gameObject );
			}
		}

		StartCoroutine(_animateAuto());
	}

	public void OnBeginDrag(PointerEventData data) {
		if(active && no_items == -10) {
			no_items = ( int )transform.anchorMax.x - 1;
			width = 1f / no_items;

			for( int a = transform.childCount, i = 0; i < a; i++ ) {
				views.Add( transform.GetChild(i).gameObject );
			}
		}
	}

	public void OnDrag(PointerEventData data) {
		if(active) {
			if( data.delta.x < 0 ) {
				direction = -1;
			} else {
				direction = 1;
			}

			// Clamps a negative rounded position to 0, so drags past the left edge still map to
			// the first page.
			current_position = _getCurrentPosition( direction ) < 0 ? 0 : _getCurrentPosition( direction );
		}
	}

	public void OnEndDrag(PointerEventData data) {
		if(active) {
			int index = -1;

			// The direction comes from the last frame's delta only, not from the whole drag.
			if( data.delta.x < 0 ) {
				direction = -1;
			} else {
				direction = 1;
			}

			// A leftward swipe (negative delta) moves to the next page and a rightward one to the
			// previous page.
			if( direction == -1 ) {
				index = current_position + 1;
			} else {
				index = current_position - 1;
			}

			_animate( index );
		}
	}

	/// <summary>
	/// Also re-reads no_items from anchorMax.x on every call.
	/// </summary>
	public int _getCurrentPosition( int direction ) {
		float position = rect.horizontalNormalizedPosition;
		no_items = ( int )transform.anchorMax.x - 1;

		if( direction == -1 ) {
			// Example: position 0.5 with no_items 3 gives 1.5, which becomes 1 when dragging left
			// and 2 when dragging right.
			return Mathf.FloorToInt( position * no_items );
		} else {
			return Mathf.CeilToInt( position * no_items );
		}
	}

	public void setPosition(Category category, int no_items) {
		// Uses the parameter no_items, not the field: with 4 pages, width is 1/3 and category 2
		// scrolls to about 0.667.
		width = (1f / (no_items - 1));
		current_position = (int)category;
		rect.horizontalNormalizedPosition = current_position * width;

		UserProgressManager progress = UserProgressManager.Instance;
		// STATE_CATEGORY holds the shown category index, which _onLevelLocked also uses to pick the
		// colour theme.
		progress.getState().updateState( ProgressState.STATE_CATEGORY, current_position );
	}

	private void _animate( int index ) {
		// Blocks drag handling until iTween calls _onComplete by name on this object.
		active = false;

		// An out-of-range target tweens back to the current page and leaves current_position and
		// the stored state unchanged.
		if( index < 0 || index > no_items) {
			iTween.MoveTo(
				gameObject.GetComponent<ScrollRect>().content.gameObject, 
				iTween.Hash(
					"x", -views[current_position].GetComponent<RectTransform>().localPosition.x,
					"islocal", true,
					"time", 0.5f,
					"easeType", "easeInOutQuad",
					"oncompletetarget", gameObject,
					"oncomplete", "_onComplete"
				)
			);
		} else {
			current_position = index;
			UserProgressManager progress = UserProgressManager.Instance;
			progress.getState().updateState( ProgressState.STATE_CATEGORY, current_position );

			iTween.MoveTo(
				gameObject.GetComponent<ScrollRect>().content.gameObject, 
				iTween.Hash(
					"x", -views[index].GetComponent<RectTransform>().localPosition.x,
					"islocal", true,
					"time", 0.5f,
					"easeType", "easeInOutQuad",
					"oncompletetarget", gameObject,
					"oncomplete", "_onComplete"
				)
			);
		}
	}

	public IEnumerator _animateAuto() {
		// Waits 0.8 s, then steps forward one page; past the last page it stops without moving.
		yield return new WaitForSeconds(0.8f);
		int position = current_position + 1;

		if( position < 0 || position > no_items) {
			yield break;
		}

		current_position = position;
		UserProgressManager progress = UserProgressManager.Instance;
		progress.getState().updateState( ProgressState.STATE_CATEGORY, current_position );

		iTween.MoveTo(
			gameObject.GetComponent<ScrollRect>().content.gameObject, 
			iTween.Hash(
				"x", -views[current_position].GetComponent<RectTransform>().localPosition.x,
				"islocal", true,
				"time", 0.5f,
				"easeType", "easeInOutQuad",
				"oncompletetarget", gameObject,
				"oncomplete", "_onComplete"
			)
		);
	}

	/// <summary>
	/// The iTween oncomplete callback; it re-enables drag input once the tween finishes.
	/// </summary>
	public void _onComplete() {
		active = true;
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Game_ClockParts : Page_Base
{
	private const float MIN_DROP_DISTANCE = 40f;
	private const float TIME_CLOCKPARTS_RESTING = 1.2f;

	private Dictionary<Transform, OriginAndTarget> _clockPartPositionsByTransform = null;
	private float _speedFactor = 0.05f;
	private Camera _mainCamera = null;
	private Transform _draggingObject = null;
	private DigitPosition _digitPosition;
	private Vector3 _mouseObjectDelta = Vector3.zero;
	private int _correctPlacements = 0;
	private bool _normalGameplay = false;

	public override void Initialize ()
	{
		//Utilities I need to find
		Transform clockPartsPositions = transform.Find("ClockParts_Positions");
		_mouseObjectDelta = Vector3.zero;
		_mainCamera = transform.root.Find("Camera").GetComponent<Camera>();

		//Utilities
		_clockPartPositionsByTransform = new Dictionary<Transform, OriginAndTarget>();

		//Find target positions
		Transform theClock = this.transform.Find("Clock");

		_digitPosition = theClock.GetComponentInChildren<DigitPosition>();
		// Digits must be arranged before their local positions are read as origins below.
		_digitPosition.ArrangeDigits();

		string curObjectName = "HourHand";
		Transform curObject = theClock.Find(curObjectName);
		Transform curPosition = clockPartsPositions.Find(curObjectName);
		// Children of the position marker move under the part while keeping their local offsets,
		// so the marker's visuals travel with it.
		ApplyChildren(curPosition, curObject);
		// The hands' origin is the clock centre, at (0,0), while each digit's origin is its
		// arranged spot on the dial.
		_clockPartPositionsByTransform.Add(curObject, new OriginAndTarget(new Vector2(0f, 0f), curPosition.localPosition));
		
		curObjectName = "MinuteHand";
		curObject = theClock.Find(curObjectName);
		curPosition = clockPartsPositions.Find(curObjectName);
		ApplyChildren(curPosition, curObject);
		_clockPartPositionsByTransform.Add(curObject, new OriginAndTarget(new Vector2(0f, 0f), curPosition.localPosition));
		
		for(int i=0; i<DigitPosition.AMOUNT_DIGITS; i++) {
			curObjectName = (i+1).ToString();
			curObject = _digitPosition.DigitObjects[i];
			curPosition = clockPartsPositions.Find(curObjectName);
			ApplyChildren(curPosition, curObject);
			_clockPartPositionsByTransform.Add(curObject, new OriginAndTarget(_digitPosition.DigitObjects[i].localPosition, curPosition.localPosition));
		}

		ResetClockParts();

		//Set starting positions of all the clock objects
		foreach(KeyValuePair<Transform, OriginAndTarget> entry in _clockPartPositionsByTransform)
			entry.Key.localPosition = entry.Value.Origin;

		//Normal gameplay is not on; we have to wait first.
		_normalGameplay = false;

		//Intiialize correct navigation elements
		Navigation.Main.InitializeClock(false, false, false, false);
		Navigation.Main.ShowInfoButton(false);

		//Help button comes here after a delay
		StartCoroutine("DelayHelpButton", AudioSystem.PlaySound("Exercise2", false, null, false, AudioSystem.NarratorDelay) + AudioSystem.NarratorDelay + 1f);

		//clockPartsResting co-routine to wait before making normal gameplay on
		StartCoroutine("ClockPartsResting");
	}

	public override void OnContinue()
	{
		Navigation.Main.ShowInfoButton(false);
	}

	public override void OnExit()
	{
		Navigation.Main.ShowHelpButton(false);
		Navigation.Main.ShowInfoButton(true);
	}

	private IEnumerator DelayHelpButton(float delay)
	{
		yield return new WaitForSeconds(delay);
		Navigation.Main.ShowHelpButton(true);
	}

	private void Update()
	{
		if(_normalGameplay)
			UpdateNormalGameplay();
	}

	private void FixedUpdate()
	{
		if(!_normalGameplay)
			return;

		foreach(KeyValuePair<Transform, OriginAndTarget> entry in _clockPartPositionsByTransform)
		{
			//The dragged object follows the mouse instead
			if(entry.Key == _draggingObject)
				continue;

			//Move objects
			Vector2 goalPosition = entry.Value.Locked ? entry.Value.Origin : entry.Value.Target;
			
			// Only x and y are compared, so a difference in z alone never triggers movement.
			if((Vector2)entry.Key.localPosition != goalPosition)
			{
				entry.Key.localPosition = Vector3.Lerp(entry.Key.localPosition, goalPosition, _speedFactor);
				// Snapping happens within one unit, because Lerp at a fixed factor only approaches
				// the goal and never reaches it exactly.
				if(entry.Value.Locked && Vector2.Distance(entry.Key.localPosition, goalPosition) < 1.0f)
				{
					entry.Key.localPosition = goalPosition;
					AudioSystem.PlaySound("click", false, null, true, 0f);

					_correctPlacements++;

					// The congratulation popup fires once every part has locked, because the count
					// only rises when a locked part snaps to its origin.
					if(_correctPlacements >= _clockPartPositionsByTransform.Count)
						Popup.Congrats.ShowPopup(AudioSystem.PlaySound(AudioSystem.GetRandomFinishForExercise(2)), null, Navigation.Main.ButtonClockParts);
				}
			}
		}
	}

	private void ApplyChildren(Transform from, Transform to)
	{
		foreach(Transform child in from)
		{
			Vector3 temp = child.localPosition;
			child.parent = to;
			child.localPosition = temp;
		}
	}

	private void ResetClockParts()
	{
		//Reset all clock parts
		foreach(KeyValuePair<Transform, OriginAndTarget> entry in _clockPartPositionsByTransform)
		{
			entry.Value.Locked = false;
			//Set position
			entry.Key.localPosition = entry.Value.Target;

			//Add collider to all objects
			NGUITools.AddMissingComponent<BoxCollider>(entry.Key.gameObject);

			//be sure that they'll have one
			BoxCollider collider = entry.Key.GetComponent<BoxCollider>();

			//collider should be enabled
			if(!collider.enabled)
				collider.enabled = true;

			//Arrange collider sizes
			//All children get a widget
			UIWidget widget = entry.Key.GetChild(0).GetComponent<UIWidget>();
			// Twice the widget bounds' max gives a box centred on the pivot that covers the whole
			// widget.
			collider.size = widget.CalculateBounds().max * 2f;

			//For clock hands, the points are relative to the lower big circle
			if(entry.Key.name.EndsWith("Hand"))
			{
				// Hands pivot at the clock centre, so the collider keeps half the height and
				// shifts up to cover only the hand side.
				collider.size = new Vector3(collider.size.x, collider.size.y*0.5f, collider.size.z);
				collider.center = new Vector3(collider.center.x, collider.size.y*0.5f, collider.center.z);
			}
			//Digits
			else
			{
				collider.center = widget.transform.localPosition;
			}
		}

		// The count is reset together with the Locked flags, so the win check starts from zero.
		_correctPlacements = 0;
	}

	private IEnumerator ClockPartsResting()
	{
		// Gameplay stays off for TIME_CLOCKPARTS_RESTING seconds, so no dragging or movement
		// happens before then.
		yield return new WaitForSeconds(TIME_CLOCKPARTS_RESTING);

		_normalGameplay = true;
	}

	private void UpdateNormalGameplay()
	{
		//Click
		if(Input.GetMouseButtonDown(0))
		{
			foreach(KeyValuePair<Transform, OriginAndTarget> entry in _clockPartPositionsByTransform)
			{
				// The first part whose collider the mouse ray hits is picked; locked parts have
				// their colliders disabled and are skipped.
				if(entry.Key.GetComponent<Collider>().bounds.IntersectRay(_mainCamera.ScreenPointToRay(Input.mousePosition)))
				{
					_draggingObject = entry.Key;

					//Create delta for smooth dragging
					_mouseObjectDelta = _draggingObject.position - _mainCamera.ScreenToWorldPoint(Input.mousePosition);

					//Stop searching after finding a match
					break;
				}
			}
		}

		//Nothing we can do here anyway
		if(_draggingObject == null)
			return;

		//Drag
		if(Input.GetMouseButton(0))
		{
			_draggingObject.position = _mainCamera.ScreenToWorldPoint(Input.mousePosition) + _mouseObjectDelta;
		}
		
		//Drop
		else if(Input.GetMouseButtonUp(0))
		{
			//Close enough to origin to be locked there
			if(Vector2.Distance(_draggingObject.localPosition, _clockPartPositionsByTransform[_draggingObject].Origin) <= MIN_DROP_DISTANCE)
			{
				_clockPartPositionsByTransform[_draggingObject].Locked = true;
				//No more collisions
				_draggingObject.GetComponent<Collider>().enabled = false;
			}

			//Released the grip
			_draggingObject = null;
		}
	}
}

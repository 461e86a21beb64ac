/*
 * Makes the player that is not AI push on a press, and shows the push delay on the fill Image of
 * this object's first child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
 
public class PushButton : EventTrigger {
	private CharacterController characterController;
	private Image pushFill;
 
	void Awake()
	{
		pushFill = transform.GetChild(0).GetComponent<Image>();

		// The player is found once in Awake, so a Player-tagged object with a CharacterController
		// must already exist then.
		List<GameObject> players = new List<GameObject>();
		players.AddRange(GameObject.FindGameObjectsWithTag("Player"));

        GameObject player = players.Find(x => x.GetComponent<CharacterController>().isAI == false);

		characterController = player.GetComponent<CharacterController>();
	}

    public void Update()
    {
        // The delay is halved for display, so 1 gives a half-filled bar.
        pushFill.fillAmount = characterController.pushDelay / 2;
    }

	public override void OnPointerDown (PointerEventData eventData)
    {
        characterController.Push();
	}
}

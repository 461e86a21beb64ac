/*
 * Makes the player that is not AI jump when this UI element is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
 
public class JumpButton : EventTrigger {
	private EventTrigger button;
	private CharacterController characterController;


    public override void OnPointerDown(PointerEventData eventData)
    {
        // The player is looked up once, on the first press, and then cached; each Player-tagged
        // object it checks must have a CharacterController.
        if (characterController == null)
        {
            List<GameObject> players = new List<GameObject>();
            players.AddRange(GameObject.FindGameObjectsWithTag("Player"));

            GameObject player = players.Find(x => x.GetComponent<CharacterController>().isAI == false);

            characterController = player.GetComponent<CharacterController>();
        }

        characterController.DelayJump();
    }
}

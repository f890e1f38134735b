/*
 * Forwards every pointer press on this UI object to PlayerMovement.Jump.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerJump : MonoBehaviour,IPointerDownHandler {
	public PlayerMovement player;

    public void OnPointerDown(PointerEventData eventData)
    {
        player.Jump();
    }   
}

/*
 * Fires an Idle or Shoot animator trigger each time waitTime elapses, rerolling waitTime to two to
 * three seconds, and spins go about its up axis as the pointer drags sideways.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchMenu : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {

	public Animator animator;

	private Vector3 lastPos;

	public GameObject go;

	private float timer;

	public float waitTime;
	

	private void OnEnable(){

	}

	private void Update(){

		timer += Time.deltaTime;

		if(timer >= waitTime){

			timer = 0;

			PlayAni();
		}

	}

	private void PlayAni(){

		waitTime = Random.Range(2f,3f);

		var i = Random.Range(0,2);

		// Picks a state at random, but triggers the other one when layer 0 is already in it.
		if(i == 0){
			
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
		
				animator.SetTrigger("Idle");

			}else{
				
				animator.SetTrigger("Shoot");
			}

		}else{

			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot")){

				animator.SetTrigger("Shoot");

			}else{
				
				animator.SetTrigger("Idle");
			}

		}

	}

	public void OnDrag(PointerEventData eventData)
	{
		var _x = eventData.position.x - lastPos.x;

		// A 10-pixel drag right gives a -10 degree yaw.
		go.transform.Rotate(-Vector3.up * _x);

		lastPos = eventData.position;

		
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Resets the reference so a new drag measures from this touch point.
		lastPos = eventData.position;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		
	}
}

/*
 * Turns the player toward each clicked point. A release of the left mouse button casts a ray up to
 * 100 units, aims guide at the hit point, and Update then blends player's rotation toward guide's
 * over one second.
 */
using UnityEngine;

public class TestGameMgr : MonoBehaviour {

	private RaycastHit hitInfo;

	public Transform guide;
	public Transform player;

	private Vector3 lPosition;

	private float playerY;

	private bool isMoving;

	private float val;

	void Awake(){
		playerY = guide.position.y;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Ray fireRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(fireRay, out hitInfo, 100f)){
				Debug.Log("hit point : "+hitInfo.point);

				// The target uses guide's starting height, so guide turns only about the vertical
				// axis.
				lPosition = new Vector3(hitInfo.point.x,playerY,hitInfo.point.z);

				guide.transform.LookAt(lPosition);

				isMoving = true;

				val = 0;
			}
		}

		if(isMoving.Equals(true)){
			val += Time.deltaTime;
			// Lerping from the current rotation with a growing t converges fast; at t = 0.5 half
			// of the remaining angle is covered.
			player.localRotation = Quaternion.Lerp(player.localRotation,guide.localRotation,val);
			if(val >= 1){
				val = 0;
				isMoving = false;
			}
		}
	}
}

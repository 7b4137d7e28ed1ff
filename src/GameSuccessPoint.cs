/*
 * A trigger zone: when a collider tagged ObjTag enters, it swaps to the point camera, shows the
 * optional success particles and raises GlobalConstant.isGameSuccess.
 */
using UnityEngine;

public class GameSuccessPoint : MonoBehaviour {
	public GameObject MainCamera;
	public GameObject PointCamera;
	public GameObject successPartcile;
	public string ObjTag = "vehicle_collider";

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag (ObjTag)) {
			MainCamera.SetActive (false);
			PointCamera.SetActive (true);
			if (successPartcile != null) {
				successPartcile.SetActive (true);
			}
			GameSuccessCall ();
		}
	}

	void GameSuccessCall() {
		GlobalConstant.isGameSuccess = true;
	}
}

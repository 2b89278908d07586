/*
 * Links a wall collider to the WallCellRootScript it belongs to.
 */
using UnityEngine;

public class SucceedWallColliderScript : MonoBehaviour {

	public WallCellRootScript parentObj;

}

/*
 * Handles landing on a block. When a collider tagged "BlockStand" enters this trigger while
 * blocks.isCreate and this block's own test flag are both false, the block retags itself, adds a
 * point to the saved score, plays a sound and a brief effect, and sets blocks.isCreate. It then
 * schedules jump_pl after 0.1 s. If the block is nearly level, jump_pl plays the jump animation
 * and sets jump, so LateUpdate pulls the player above the block. After 0.4 s, timerLast pins the
 * player to the block with its FixedJoint2D and plays the stand animation.
 */
using UnityEngine;
using DragonBones;

public class blocksStand : MonoBehaviour
{

		public static int cold = 1;
		public static bool testJump = true;
		bool test;
		public GameObject[] colds;
		int repeat;
		public GameObject player;
		public GameObject effect;
		UnityArmatureComponent playerB;
		bool testExit = true;
		bool jump;
		float timer;
		GameObject thisGm;

		void Start ()
		{
				jump = false;
		}

		void Update ()
		{

		}

		void OnTriggerEnter2D (Collider2D col)
		{
				// test is set once below, so each block reacts only to its first landing.
				if (col.tag == "BlockStand" && !blocks.isCreate && !test) {
						// gameplay.repeat is incremented before testCold runs a second later. With
						// repeat 0, colds[1] is the one frozen.
						if (cold == 3) {
								Debug.Log ("cold");
								colds = GameObject.FindGameObjectsWithTag ("BlockStand");
								Invoke ("testCold", 1f);
								++gameplay.repeat;
						}
						test = true;
						testJump = true;
						testExit = false;
						gameObject.tag = "BlockStand";
						PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + 1);
						skills.sounds.transform.GetChild (5).GetComponent<AudioSource> ().Play ();
						GameObject cloneEffect = Instantiate (effect, 
								                         new Vector3 (gameObject.transform.position.x,
				                                				gameObject.transform.position.y - 0.25f,
				                                				gameObject.transform.position.z),
								                         gameObject.transform.rotation);
						cloneEffect.SetActive (true);
						Destroy (cloneEffect, 0.4f);
						thisGm = gameObject;
						Invoke ("jump_pl", 0.1f);
						blocks.isCreate = true;		
				}
		}

		void jump_pl ()
		{
				if (testJump)
						if (Mathf.DeltaAngle (0f, gameObject.transform.rotation.eulerAngles.z) <= 2 &&
						    Mathf.DeltaAngle (0f, gameObject.transform.rotation.eulerAngles.z) >= -2) {
								blocks.isCamera = true;
								// The saved typePlayer is used as a child index to choose which
								// character's armature is animated.
								playerB = player.transform.GetChild (PlayerPrefs.GetInt ("typePlayer")).gameObject.GetComponent<UnityArmatureComponent> ();
								if (PlayerPrefs.GetInt ("typeCostume") == 0) {
										playerB.animation.Play ("jump", 1);
								}
								if (PlayerPrefs.GetInt ("typeCostume") == 1) {
										playerB.animation.Play ("jump_br_1", 1);
								}
								if (PlayerPrefs.GetInt ("typeCostume") == 2) {
										playerB.animation.Play ("jump_br_2", 1);
								}
								if (PlayerPrefs.GetInt ("typeCostume") == 3) {
										playerB.animation.Play ("jump_br_3", 1);
								}
								// Costume 4 loops its clip (-1), while costumes 0–3 play once.
								// typePlayer 3 gets the _br_ex variant.
								if (PlayerPrefs.GetInt ("typeCostume") == 4 
										&& PlayerPrefs.GetInt ("typePlayer") != 3) {
										playerB.GetComponent<UnityArmatureComponent> ().animation.Play ("jump_ex", -1);
								} else	if (PlayerPrefs.GetInt ("typeCostume") == 4 
										&& PlayerPrefs.GetInt ("typePlayer") == 3) {
										playerB.GetComponent<UnityArmatureComponent> ().animation.Play ("jump_br_ex", -1);
								}			
								jump = true;
								Invoke ("timerLast", 0.4f);								
						}
				Debug.Log (gameObject.transform.rotation.eulerAngles.z);
		}

		void timerLast ()
		{
				player.transform.rotation = Quaternion.Euler (
						player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 
						gameObject.transform.rotation.eulerAngles.z);				
				FixedJoint2D plFixedJoint2D = player.GetComponent<FixedJoint2D> ();
				plFixedJoint2D.connectedBody = null;
				plFixedJoint2D.connectedBody = gameObject.GetComponent<Rigidbody2D> ();
				// playerB was assigned in jump_pl. If it is not a live component, the joint is
				// left unconnected.
				if (playerB) {
						if (PlayerPrefs.GetInt ("typeCostume") == 0) {
								playerB.animation.Play ("stand", -1);
						}
						if (PlayerPrefs.GetInt ("typeCostume") == 1) {
								playerB.animation.Play ("stand_br_1", -1);
						}
						if (PlayerPrefs.GetInt ("typeCostume") == 2) {
								playerB.animation.Play ("stand_br_2", -1);
						}
						if (PlayerPrefs.GetInt ("typeCostume") == 3) {
								playerB.animation.Play ("stand_br_3", -1);
						}
						if (PlayerPrefs.GetInt ("typeCostume") == 4
								&& PlayerPrefs.GetInt ("typePlayer") != 3) {
								playerB.GetComponent<UnityArmatureComponent> ().animation.Play ("stand_ex", -1);
						}	else
						if (PlayerPrefs.GetInt ("typeCostume") == 4
								&& PlayerPrefs.GetInt ("typePlayer") == 3) {
								playerB.GetComponent<UnityArmatureComponent> ().animation.Play ("stand_br_ex", -1);
						}
				} else {
						plFixedJoint2D.connectedBody = null;
				}
				jump = false;
		}

		void LateUpdate ()
		{
				if (jump) {
						// Each frame moves 1/8 of the remaining gap. Starting from y 0 with a
						// target of 0.8, the first frame gives 0.1. The start height is read from
						// playerB, but the result is written to player, with x snapped to the
						// block.
						float toY = (thisGm.transform.position.y + 0.8f);
						float y = Mathf.Lerp (playerB.transform.position.y, toY, 0.125f);
						player.transform.position = new Vector3 (gameObject.transform.position.x, y, player.transform.position.z);
				}
				if (playerB)
						if (timer <= 0.05f && timer >= 0) {
								playerB.transform.rotation = gameObject.transform.rotation;
						}
		}

		void toStand ()
		{
				playerB.animation.Play ("stand", -1);
		}

		void testCold ()
		{
				// The index is the already-incremented gameplay.repeat, and it must be within the
				// colds array found when the landing happened.
				colds [gameplay.repeat].GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;
		}
}

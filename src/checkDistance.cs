/*
 * Runs the stop sequence at a parking point. Once hitAllPoints is set and the player's car is
 * within 1.5 units and roughly aligned or reversed, a bar fills, and the stop is then resolved
 * through play.playScript. StartFading clears the bar and calls CheckForAnimation, which shows the
 * parking-point children chosen by rr. On the first stop (int_Counter 0) it schedules
 * BackToControlles, which moves the point to a drop slot and advances the counter. On the second
 * stop it schedules RideComplete, which adds the tk2dcam count to the saved Points and resets ride
 * state before FalseCash requests the next ride.
 */
using UnityEngine;

public class checkDistance : MonoBehaviour {

	public GameObject bar;
	public GameObject filling;
	/// <summary>
	/// Fill rate per second: at 0.7 the bar fills from empty in about 1/0.7 ≈ 1.43 s of holding
	/// position.
	/// </summary>
	public float speed = 0.7f;
	/// <summary>
	/// Fill progress, copied into the clip width; it resets to 0 whenever the car leaves range or
	/// alignment, so the hold must be unbroken.
	/// </summary>
	float increse = 0;
	float increse2;
	float xDist;
	float zDist;
	int rp;
	float y_euler;
	/// <summary>
	/// Latches true when the bar completes, so Update stops filling; only BackToControlles and
	/// RideComplete clear it.
	/// </summary>
	public bool once = false;
	/// <summary>
	/// Update does nothing until this is true; BackToControlles and RideComplete clear it, so it
	/// must be set again for each stop.
	/// </summary>
	public bool hitAllPoints = false;

	/// <summary>
	/// Resetting the public flags here means values serialized in the Inspector do not carry into
	/// play.
	/// </summary>
	void Start () {
		once = false;
		hitAllPoints = false;
	}

	void Update () {
		if (once == false) {
			if (hitAllPoints == true) {

				zDist  = Vector3.Distance (play.playScript.mainPlayer.transform.position, this.gameObject.transform.position);
				// Yaw difference in degrees, between -360 and 360 because each eulerAngles.y lies
				// in [0, 360); the 176 to 184 band accepts the car facing the opposite way.
				y_euler = play.playScript.mainPlayer.transform.eulerAngles.y - this.gameObject.transform.eulerAngles.y;

				if (zDist >= -1.5f && zDist <= 1.5f) {
					// The middle range, 356 to 364, is the wrap-around of the first: the car's yaw
					// just below 360 and the point's just above 0.
					if ((y_euler >= -4f && y_euler <= 4f) || (y_euler >= 356f && y_euler <= 364f) || (y_euler >= 176f && y_euler <= 184f)) {
						// Pause is disabled while the bar fills; the reset branches,
						// BackToControlles and RideComplete turn it back on.
						GameObject.Find ("pause_button").GetComponent<tk2dButton> ().enabled = false;
						bar.SetActive (true);
						// The compound assignment advances increse and sets the clip width in one
						// step; the last step can overshoot, e.g. 0.99 + 0.02 = 1.01, and the
						// width >= 1 check below still catches it.
						if (increse < 1) {
							filling.GetComponent<tk2dClippedSprite> ().ClipRect = 
								new Rect (0, 0, increse += Time.deltaTime * speed, 1);
						}

						// Fires at most once per stop: once is set before StartFading, and the car
						// is made kinematic so it holds still while the follow-up runs.
						if (bar.activeSelf && !once) {
							if (filling.GetComponent<tk2dClippedSprite> ().ClipRect.width >= 1) {
									once = true;
									StartFading ();
									play.playScript.mainPlayer.GetComponent<Rigidbody> ().isKinematic = true;
								}
						}

					} else {
						// In range but misaligned, or out of range in the branch below: the bar is
						// hidden and progress restarts from zero.
						GameObject.Find ("pause_button").GetComponent<tk2dButton> ().enabled = true;
						bar.SetActive (false);
						increse = 0;
					}
				} else {
					GameObject.Find ("pause_button").GetComponent<tk2dButton> ().enabled = true;
					bar.SetActive (false);
					increse = 0;
				}
			
			}
		}
	}

	void StartFading () {
		// Hides the six single-digit children of the parking point and empties the bar, so the
		// next stop starts from zero progress.
		play.playScript.parkingPoint.transform.Find ("G1").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("G2").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P1").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P2").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P3").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P4").gameObject.SetActive (false);
		bar.SetActive (false);
		filling.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect (0, 0, 0, 1);
		increse = 0;
		CheckForAnimation ();
	}

	void CheckForAnimation () {
		// picked is cleared here; BackToControlles sets it again after the first stop, and
		// RideComplete leaves it false.
		play.playScript.picked = false;
		// rr chooses which parking-point children to show: rr 0 and 5 show P11, rr 4 shows G11 and
		// P33, and rr 7 shows G22 and P22; values outside 0 to 9 show none.
		if (play.playScript.rr == 0) {
			play.playScript.parkingPoint.transform.Find ("P11").gameObject.SetActive (true);
		} else if (play.playScript.rr == 1) {
			play.playScript.parkingPoint.transform.Find ("P22").gameObject.SetActive (true);
		} else if (play.playScript.rr == 2) {
			play.playScript.parkingPoint.transform.Find ("P44").gameObject.SetActive (true);
		} else if (play.playScript.rr == 3) {
			play.playScript.parkingPoint.transform.Find ("G22").gameObject.SetActive (true);
		} else if (play.playScript.rr == 4) {
			play.playScript.parkingPoint.transform.Find ("G11").gameObject.SetActive (true);
			play.playScript.parkingPoint.transform.Find ("P33").gameObject.SetActive (true);
		} else if (play.playScript.rr == 5) {
			play.playScript.parkingPoint.transform.Find ("P11").gameObject.SetActive (true);
		} else if (play.playScript.rr == 6) {
			play.playScript.parkingPoint.transform.Find ("G11").gameObject.SetActive (true);
		} else if (play.playScript.rr == 7) {
			play.playScript.parkingPoint.transform.Find ("G22").gameObject.SetActive (true);
			play.playScript.parkingPoint.transform.Find ("P22").gameObject.SetActive (true);
		} else if (play.playScript.rr == 8) {
			play.playScript.parkingPoint.transform.Find ("P44").gameObject.SetActive (true);
		} else if (play.playScript.rr == 9) {
			play.playScript.parkingPoint.transform.Find ("P33").gameObject.SetActive (true);
		}

		// Only counters 0 and 1 schedule a follow-up; any other value leaves once true, so Update
		// stays idle for this point.
		if (play.playScript.int_Counter == 0) {
			// First stop: the horn plays and control returns after 4.6 s.
			GameObject.Find ("CarHornSound").GetComponent<AudioSource> ().Play();
			Invoke ("BackToControlles", 4.6f);
		} else if (play.playScript.int_Counter == 1) {
			// Second stop: for CurrentCar 3 or 6, the Body child matching the shown parking child
			// is hidden; its name is the parking name with one digit dropped, e.g. rr 4 hides G1
			// and P3 while G11 and P33 show.
			if (play.playScript.rr == 0) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P1").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 1) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P2").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 2) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P4").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 3) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G2").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 4) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G1").gameObject.SetActive (false);
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P3").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 5) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P1").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 6) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G1").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 7) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G2").gameObject.SetActive (false);
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P2").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 8) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P4").gameObject.SetActive (false);
				}
			} else if (play.playScript.rr == 9) {
				if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
					play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P3").gameObject.SetActive (false);
				}
			}
			// Payout follows 6 s later, whatever the car.
			Invoke ("RideComplete", 6f);
		}
	}

	/// <summary>
	/// Sets the GameManager singleton's levelComplete flag before calling
	/// play.playScript.LevelComplete.
	/// </summary>
	void CallLevelComplete () {
		GameManager.Instance.levelComplete = true;
		play.playScript.LevelComplete ();
	}

	void BackToControlles () {
		// Undoes the freeze from Update and the pause lock, then hides every double-digit parking
		// child that CheckForAnimation may have shown.
		play.playScript.mainPlayer.GetComponent<Rigidbody> ().isKinematic = false;
		GameObject.Find ("pause_button").GetComponent<tk2dButton> ().enabled = true;
		play.playScript.parkingPoint.transform.Find ("G11").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("G22").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P11").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P22").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P33").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P44").gameObject.SetActive (false);
		// For CurrentCar 3 or 6, activates the same Body children that the second stop hides. The
		// parking point moves to drop slot rr % 4, e.g. rr 6 uses dropPos[2] and only the Y of
		// dropRot[2], so both arrays need at least four entries.
		if (play.playScript.rr == 0) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P1").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [0];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [0].y, 0);	
		} else if (play.playScript.rr == 1) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P2").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [1];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [1].y, 0);

		} else if (play.playScript.rr == 2) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P4").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [2];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [2].y, 0);

		} else if (play.playScript.rr == 3) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G2").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [3];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [3].y, 0);
		} else if (play.playScript.rr == 4) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G1").gameObject.SetActive (true);
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P3").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [0];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [0].y, 0);
		} else if (play.playScript.rr == 5) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P1").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [1];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [1].y, 0);
		} else if (play.playScript.rr == 6) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G1").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [2];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [2].y, 0);
		} else if (play.playScript.rr == 7) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("G2").gameObject.SetActive (true);
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P2").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [3];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [3].y, 0);
		} else if (play.playScript.rr == 8) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P4").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [0];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [0].y, 0);
		} else if (play.playScript.rr == 9) {
			if (PlayerPrefs.GetInt ("CurrentCar") == 3 || PlayerPrefs.GetInt ("CurrentCar") == 6) {
				play.playScript.mainPlayer.transform.Find ("Body").transform.Find ("P3").gameObject.SetActive (true);
			}
			play.playScript.parkingPoint.transform.position = play.playScript.dropPos [1];
			play.playScript.parkingPoint.transform.rotation = Quaternion.Euler (0, play.playScript.dropRot [1].y, 0);
		}
		// Moving int_Counter from 0 to 1 sends the next completed stop into the second-stop
		// branch; hitAllPoints is cleared, so Update waits for it to be set again.
		play.playScript.PassengersDropPos ();
		once = false;
		play.playScript.int_Counter = play.playScript.int_Counter + 1;
		play.playScript.picked = true;
		hitAllPoints = false;
	}

	void RideComplete () {
		// Deactivates the parking point and its double-digit children, then resets picked,
		// levelStarted, int_Counter and both flags so the next ride starts in the first-stop
		// branch.
		play.playScript.parkingPoint.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("G11").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("G22").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P11").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P22").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P33").gameObject.SetActive (false);
		play.playScript.parkingPoint.transform.Find ("P44").gameObject.SetActive (false);
		play.playScript.picked = false;
		play.playScript.levelStarted = false;
		once = false;
		play.playScript.int_Counter = 0;
		hitAllPoints = false;
		play.playScript.destIcon2.GetComponent<KGFMapIcon> ().SetVisibility (false);
		// Turning the map off and on runs its components' OnDisable and OnEnable again.
		play.playScript.map.SetActive (false);
		play.playScript.map.SetActive (true);
		// The count is read before it is zeroed below: count 35 with 100 saved Points shows 35 and
		// stores 135, and PlayerPrefs.GetInt gives 0 when Points is unset.
		int amount = GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count;
		GameObject.Find ("RecievedAmount").GetComponent<tk2dTextMesh> ().text = amount.ToString ();
		iTween.ScaleTo (GameObject.Find ("CashRecieved"), iTween.Hash ("x", 1f, "y", 1f, "z", 1.0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + amount);
		GameObject.Find ("PointsText").GetComponent<tk2dTextMesh> ().text = PlayerPrefs.GetInt ("Points").ToString ();
		// Zeroes the count and writes that 0 to its timer text.
		GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 0;
		GameObject.Find ("tk2dCamera").GetComponent<tk2dcam>().timer.text = GameObject.Find ("tk2dCamera").GetComponent<tk2dcam>().count.ToString ();
		GameObject.Find ("CashSound").GetComponent<AudioSource> ().Play ();
		// Unfreezes the car; FalseCash shrinks the cash panel 3.5 s later.
		play.playScript.mainPlayer.GetComponent<Rigidbody> ().isKinematic = false;
		GameObject.Find ("pause_button").GetComponent<tk2dButton> ().enabled = true;
		Invoke ("FalseCash", 3.5f);
	}

	void FalseCash () {
		// Scales the cash panel to zero over 0.2 s, then asks play.playScript for the next ride
		// through CallForRide.
		iTween.ScaleTo (GameObject.Find ("CashRecieved"), iTween.Hash ("x", 0f, "y", 0f, "z", 0f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		play.playScript.CallForRide ();
	}

}

using UnityEngine;
using System.Collections;

public class GameBall : MonoBehaviour {
	float ballVelocity = 0f;
	PlayerAI lastParent;
	bool isBallPause = false;
	bool isParenting = false;
	string lastParentTag = "User";
	Vector3 lastShootPosition = Vector3.zero;
	bool canParent = true;
	
	public bool ShowDebugText = true;
	
	void Start () {
		
	}
	
	
	void FixedUpdate () {
		// Stores the squared speed, so the receiving threshold it is compared with must be squared
		// too.
		ballVelocity = GetComponent<Rigidbody>().velocity.sqrMagnitude;
	}
	
	void Update () {
		
		
		// When player (parent) moves, the ball is not stationary
		// example - Player gets ball, player jumps, ball not with him, because player jump moves ball
		if (transform.parent != null) {
			// Keeps the ball glued to its holder while it is parented.
			transform.localPosition = Vector3.zero;
		}
		
		
		//Placing ball at default position when it falls
		if (transform.position.y < -5) {
			Vector3 p = transform.position;
			// A ball below -5 has fallen through the pitch and is put back at height 4.
			p.y = 4;
			transform.position = p;
		}
	}
	
	public void SetBallPosition (Vector3 pos) {
		// Ignored during the few frames right after a player receives the ball.
		if (isParenting) {
			return;
		}
		
		FreeBall();
		
		pos.y = 0f;
		transform.position = pos;
	}
	
	public void PauseBall (bool isPause) {
		GetComponent<Rigidbody>().isKinematic = isPause;
		
		if (isPause) {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		
		isBallPause = isPause;
	}
	
	public bool SetParent (Transform p) {
		if (p != null) {
			//Send request to parenting team
			Transform ballHolder = p.GetComponent<PlayerAI>().GetBallHolder();
			// An already held ball is only confirmed for its current holder; anyone else is
			// refused.
			if (transform.parent != null) {
				//check if he wants to set as the wrong parent
				if (transform.parent == ballHolder) {
					//its already been set or something
					return true;
				} else {
					//no no
					return false;
				}
			}
			
			//If not parenting anybody
			if (!canParent) {
				// cant be parented
				return false;
			}

			// A ball moving too fast cannot be received.
			if (ballVelocity > StaticData.minimumBallRecevingVelocity) {
				return false;
			}

			p.GetComponent<MovementControler>().RecieveBall();
			p.GetComponent<PlayerAI>().myTeam.SetTeamBallAvialability(true);
			p.GetComponent<PlayerAI>().myTeam.SetActivePlayer(p.GetComponent<PlayerAI>());
			lastParent = p.GetComponent<PlayerAI>();
			lastParentTag = lastParent.myTeam.teamTag;
			
			//give him a few secs time to act
			StopCoroutine("ParentingResetter");
			StartCoroutine("ParentingResetter");
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Blocks repositioning, bouncing and shooting for three frames after a catch.
	/// </summary>
	IEnumerator ParentingResetter() {
		isParenting = true;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		isParenting = false;
	}
	
	public void StopParenting () {
		StopCoroutine("IEStopParenting");
		StartCoroutine("IEStopParenting");
	}
	
	/// <summary>
	/// Stops anyone from receiving the ball for one second.
	/// </summary>
	IEnumerator IEStopParenting () { 
		canParent = false;
		yield return new WaitForSeconds(1.0f);
		canParent = true;
	}
	
	public string GetLastParentTag () {
		return lastParentTag;
	}
	
	public PlayerAI GetLastParent() {
		return lastParent;
	}
	
	public float GetBallVelocity() {
		return ballVelocity;
	}
	
	public Vector3 GetLastShootPosition () {
		return lastShootPosition;
	}
	
	
	//Method to unattach ball to the player
	public void FreeBall () {
		if (transform.parent != null) {
			// Assumes the root of the holder carries PlayerAI.
			PlayerAI p = transform.root.gameObject.GetComponent<PlayerAI>();
			p.ChangePlayerCircleColor(false);
			lastParentTag = p.gameObject.tag;
			
		}
		transform.parent = null;
		GetComponent<Rigidbody>().isKinematic = false;
		// Detaching keeps the world scale, so the ball scale is reset here.
		transform.localScale = new Vector3(0.1f,0.1f,0.1f);
	}

	//Apply a very minima force for this
	public void BallHardTackled(Vector3 dir) {
		if (isBallPause) {
			return;
		}
		
		if (transform.parent != null) {
			MovementControler m = transform.root.gameObject.GetComponent<MovementControler>();
			m.PlayerGotHardTackled();
		}
		
		FreeBall();
		
		if (!isParenting) {
			StartCoroutine(AddHardTAckleForce(dir, 200f));
		}
	}
	
	//Overloaded Shoot method for causing delay for actual shoot
	public void Shoot(Vector3 dir, float power = 200f) {
		StartCoroutine(ShootBall(dir, power));
	}
	
	public bool IsBallParentless () {
		if (transform.parent != null) {
			return false;
		}
		return true;
	}
		
	//pop up
	public void BounceBall (Vector3 dir, float power) {
		if (isParenting) {
			return;
		}
		
		FreeBall();
		
		// Direction is scaled by a tenth of power with a fixed upward push of 2.
		dir = dir * power * 0.1f;
		dir.y = 2;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().AddForce(dir);
	}
	
	
	IEnumerator AddHardTAckleForce(Vector3 dir, float power) {
		
		if (!canParent) {
			//cant be parented
			yield break;
		}
		
		canParent = false;
		FreeBall();
		
		dir = dir * power * 0.1f;
		dir.y = 2;
		
		
		GetComponent<Rigidbody>().AddForce(dir);
		
		yield return new WaitForSeconds(0.5f);
		
		canParent = true;
	}
	

	
	//Actual Shoot Coroutine
	IEnumerator ShootBall(Vector3 dir, float power = 200f) {
		
		// Refuses to shoot while a previous shot or tackle is still in its half second lockout, so
		// no second force is added.
		if (!canParent) {
			//cant be parented
			yield break;
		}
		
		if (isBallPause) {
			//can't do it is its paused
			yield break;
		}
		
		if (isParenting) {
			//cant do it is parenting
			yield break;
		}
		
		if (transform.parent == null) {
			//ball is already free
			yield break;
		}
		
		transform.root.GetComponent<PlayerAI>().hasBall = false;
		
		canParent = false;
		FreeBall();
		
		//Hard Scaling up the power here
		dir = dir * power * 0.1f;
		
		
		// 60 percent of shots stay low with lift 5; the rest lift with 16.
		if (ProbablityChance.IsSuccess(60)) {
			dir.y = 5;
		}
		else {
			dir.y = 16;
		}
		
		lastShootPosition = transform.position;
		
		GetComponent<Rigidbody>().AddForce(dir);
		
		
		// The half second lockout lets the ball leave the shooter before anyone can catch it.
		yield return new WaitForSeconds(0.5f);
		
		canParent = true;
	}
	
	
	void OnGUI () {
	}
}

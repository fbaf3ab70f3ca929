/*
 * Every StaticData.updateRate seconds, finds the team player nearest the ball and gives it,
 * together with the team's ball availability, to the TeamManager on the same GameObject. The same
 * pass also picks the active player. An AI team always controls its nearest player. A user team
 * first tries the nearest player with lower z than the ball, then falls back to the nearest player
 * overall. It switches only when the current player is far from the ball and the new one is not
 * right beside it.
 */
using UnityEngine;

public class PlayerSwitch : MonoBehaviour
{
	private PlayerAI minDistanceTeamPlayer;

	private float allowableMinDistance;

	private float nextUpdate;

	private float allowableMaxFrontDistance = 5f;

	private float allowableMaxSwitchingDistanceWithBall = 5f;

	private float minDistance = float.MaxValue;

	private float disallowSwitchInternalDistanceWithPlayer = 1f;

	private float internalDistance;

	private TeamManager thisTeam;

	private void Start()
	{
		this.thisTeam = base.GetComponent<TeamManager>();
		this.allowableMinDistance = this.thisTeam.allowableMinDistance;
		this.nextUpdate = StaticData.updateRate;
	}

	private void Update()
	{
		this.SwitchPlayer();
	}

	private void SwitchPlayer()
	{
		// Counts down between passes, so the first pass runs one full interval after Start.
		if (this.nextUpdate > 0f)
		{
			this.nextUpdate -= Time.deltaTime;
			return;
		}
		this.nextUpdate = StaticData.updateRate;
		this.minDistance = float.MaxValue;
		for (int i = 0; i < this.thisTeam.teamPlayers.Length; i++)
		{
			if (this.thisTeam.teamPlayers[i].distanceFromBall < this.minDistance)
			{
				this.minDistance = this.thisTeam.teamPlayers[i].distanceFromBall;
				this.minDistanceTeamPlayer = this.thisTeam.teamPlayers[i];
			}
		}
		this.thisTeam.minDistanceTeamPlayer = this.minDistanceTeamPlayer;
		// The ball counts as available only when some player is close enough and the ball's root
		// object carries this team's tag.
		if (this.minDistance < StaticData.minimumBallDistance)
		{
			if (ObjectReferenceList.instance.theBall.transform.root.tag == this.thisTeam.teamTag)
			{
				this.thisTeam.SetTeamBallAvialability(true);
			}
			else
			{
				this.thisTeam.SetTeamBallAvialability(false);
			}
		}
		else
		{
			this.thisTeam.SetTeamBallAvialability(false);
		}
		if (this.thisTeam.isUserTeam)
		{
			float num = float.MinValue;
			PlayerAI playerAI = null;
			for (int j = 0; j < this.thisTeam.teamPlayers.Length; j++)
			{
				float num2 = this.thisTeam.teamPlayers[j].transform.position.z - ObjectReferenceList.instance.theBall.transform.position.z;
				// Players at or past the ball's z get a positive value and are skipped. The others
				// get their negated ball distance, so the largest negative value marks the closest
				// one. Example: players 3 and 7 behind give -3 and -7, and -3 wins.
				num2 = ((num2 >= 0f) ? this.thisTeam.teamPlayers[j].distanceFromBall : (this.thisTeam.teamPlayers[j].distanceFromBall * -1f));
				if (num2 < 0f)
				{
					if (num2 > num)
					{
						num = num2;
						playerAI = this.thisTeam.teamPlayers[j];
						// Keeps the distance of the last accepted candidate, which is the chosen
						// one when the loop ends.
						this.internalDistance = RelativePosition.Find2dDistance(playerAI.transform.position, this.thisTeam.activePlayer.transform.position);
					}
				}
			}
			if (playerAI != null && Mathf.Abs(num) < this.allowableMaxFrontDistance && this.thisTeam.activePlayer.distanceFromBall > this.allowableMinDistance && this.internalDistance > this.disallowSwitchInternalDistanceWithPlayer)
			{
				// Control is released on the old player before reassigning, then granted to the
				// new one.
				this.thisTeam.activePlayer.ChangePlayerControl(false);
				this.thisTeam.activePlayer = playerAI;
				this.thisTeam.activePlayer.ChangePlayerControl(true);
			}
			else if (this.minDistanceTeamPlayer != this.thisTeam.activePlayer && this.thisTeam.activePlayer.distanceFromBall > this.allowableMinDistance)
			{
				this.internalDistance = RelativePosition.Find2dDistance(this.minDistanceTeamPlayer.transform.position, this.thisTeam.activePlayer.transform.position);
				if (this.internalDistance > this.disallowSwitchInternalDistanceWithPlayer && this.minDistanceTeamPlayer.distanceFromBall <= this.allowableMaxSwitchingDistanceWithBall)
				{
					this.thisTeam.activePlayer.ChangePlayerControl(false);
					this.thisTeam.activePlayer = this.minDistanceTeamPlayer;
					this.thisTeam.activePlayer.ChangePlayerControl(true);
				}
			}
		}
		else
		{
			// The AI team always switches to the nearest player, with no distance checks.
			this.thisTeam.activePlayer = this.minDistanceTeamPlayer;
		}
	}
}

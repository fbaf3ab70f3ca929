/*
 * Each frame, sets the active player's circle colour by whether that player has the ball. It uses
 * the TeamManager on the same GameObject, fetched in Start.
 */
using UnityEngine;

public class PlayerSelectorUpdater : MonoBehaviour
{
	private TeamManager tmManager;

	private float updateTime;

	private float updateRate = 2f;

	private void Start()
	{
		this.tmManager = base.GetComponent<TeamManager>();
	}

	private void Update()
	{
		updateTime += Time.deltaTime;
		updateTime = 0f;
		if (tmManager.activePlayer != null)
		{
			if (tmManager.activePlayer.hasBall)
			{
				tmManager.activePlayer.ChangePlayerCircleColor(true);
			}
			else
			{
				tmManager.activePlayer.ChangePlayerCircleColor(false);
			}
		}
	}
}

/*
 * A tool for recording where players stand for each grid cell the ball carrier can occupy. The
 * field between two corner transforms is split into h_nos by v_nos cells, and posMatrix keeps one
 * block of players.Length grid numbers per cell. Next, Previous and MoveToPos first store the
 * current layout through AddData, then move the carrier and place players from the block of the
 * new cell. Save writes the matrix to a file named after grid type and formation, and
 * LoadFormation reads it back. Start must run first, since it builds field and allocates
 * posMatrix.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using UnityEngine.UI;

public class GridBuilder : MonoBehaviour
{

	public TeamFormation formation;
	public Transform topRightCorner;
	public Transform bottomLeftCorner;
	internal FieldRect field;
	public Transform[] players;
	public Transform playerWithBall;
	public GridType gridType;
	public Text title;
	public Text msg;

	/// <summary>
	/// The block for 1-based cell g starts at (g-1)*players.Length; with 3 players, cell 4 uses
	/// indices 9 to 11.
	/// </summary>
	int[] posMatrix;
	int total;

	public static GridBuilder instance;

	public GameObject gridElement;

	string textmsg;

	/// <summary>
	/// Start index of the block shown before the last navigation step; at -1, PickPrevious does
	/// nothing.
	/// </summary>
	public int prevIndex = -1;

	void Awake ()
	{
		instance = this;
	}

	public void ShowMessage (string m)
	{
		// Stopping by name before starting restarts the 2 s display, so an older coroutine can't
		// hide the new message early.
		StopCoroutine ("IEShowMessage");
		textmsg = m;
		StartCoroutine ("IEShowMessage");
	}

	public enum GridType
	{
		Attack,
		Defence}
	;

	public IEnumerator IEShowMessage ()
	{
		msg.gameObject.SetActive (true);
		msg.text = textmsg;
		yield return new WaitForSeconds (2.0f);
		msg.gameObject.SetActive (false);
	}
 
	public void PickPrevious ()
	{
		if (prevIndex == -1) {
			return;
		}
        
		int startVal = prevIndex;
		for (int i = 0; i < players.Length; i++) {
			// Reapplies the block at prevIndex to the players without moving the ball carrier.
			players [i].position = field.GetCoOrdinateFromPoint (posMatrix [startVal + i], players [i].position.y);
		}
	}
 
	public void AddData ()
	{
		// Overwrites the block for the carrier's current cell with each player's current cell
		// number.
		int startVal = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;
		for (int i = 0; i < players.Length; i++) {

			posMatrix [startVal + i] = field.GetGridNo (players [i].position);
		}

		ShowMessage ("Position added");
	}

	public void Save ()
	{
		AddData ();
		print (string.Format ("Grid Type : {0}, Formation : {1}", gridType.ToString (), formation.ToString ()));

		// linearData is one comma-separated line with a trailing comma, and it is what
		// LoadFormation parses; output is a braced layout with one row per cell block.
		string output = "{";
		string linearData = string.Empty;
		for (int i = 0; i < posMatrix.Length; i++) {
			linearData += posMatrix [i] + ",";

			output += posMatrix [i] + ", ";
			if ((i + 1) % (players.Length) == 0)
				output += "\n";
		}
		output += "}";
		print (output);

		string ffs = Path.Combine (Application.persistentDataPath, string.Format ("{0}-{1}.txt", gridType.ToString (), formation.ToString ()));
		File.WriteAllText (ffs, output);

		// WriteAllLines replaces what the previous line wrote, so the file ends up with linearData
		// on its first line and output after it.
		File.WriteAllLines (ffs, new string[]{linearData, output});

		ShowMessage ("File saved at " + ffs);
	}

	public void MoveToPos (Vector3 pos)
	{
		if (!field.Contains (pos))
			return;
		// prevIndex records the block of the cell being left. AddData then stores that cell's
		// layout before the carrier moves.
		prevIndex = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;

		AddData ();
		pos.y = playerWithBall.position.y;
		playerWithBall.position = pos;
		int startVal = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;
		for (int i = 0; i < players.Length; i++) {
			players [i].position = field.GetCoOrdinateFromPoint (posMatrix [startVal + i], players [i].position.y);
		}

	}

	public void Next ()
	{
		prevIndex = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;

		AddData ();
		// Because GetGridNo is 1-based, g*players.Length is the start of the following cell's
		// block. Past the last block it wraps to 0: with 20 cells and 3 players, total is 60, and
		// on cell 20 startVal is 60 > 57, so it becomes 0.
		int startVal = field.GetGridNo (playerWithBall.position) * players.Length;
		if (startVal > total - players.Length)
			startVal = 0;
		for (int i = 0; i < players.Length; i++) {
			players [i].position = field.GetCoOrdinateFromPoint (posMatrix [startVal + i], players [i].position.y);
		}
		// When the index wraps, the carrier goes to cell 1 to match block 0; otherwise it goes to
		// the next grid number.
		if (startVal == 0)
			playerWithBall.position = field.GetCoOrdinateFromPoint (1, playerWithBall.position.y);
		else
			playerWithBall.position = field.GetCoOrdinateFromPoint (field.GetGridNo (playerWithBall.position) + 1, playerWithBall.position.y);

		prevIndex = startVal;
	}

	public void Previous ()
	{
		prevIndex = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;

		AddData ();
		// (g-2)*n is the block of cell g-1. From cell 1 it is negative, so it wraps to the last
		// block, and the carrier goes to the last cell, h_nos*v_nos.
		int startVal = (field.GetGridNo (playerWithBall.position) - 2) * players.Length;
		if (startVal < 0)
			startVal = total - players.Length;
		for (int i = 0; i < players.Length; i++) {
			players [i].position = field.GetCoOrdinateFromPoint (posMatrix [startVal + i], players [i].position.y);
		}

		if (startVal == total - players.Length)
			playerWithBall.position = field.GetCoOrdinateFromPoint (StaticData.h_nos * StaticData.v_nos, playerWithBall.position.y);
		else
			playerWithBall.position = field.GetCoOrdinateFromPoint (field.GetGridNo (playerWithBall.position) - 1, playerWithBall.position.y);



		prevIndex = startVal;
	}

	public void Refresh ()
	{
		// Resets the players to the stored block for the carrier's current cell, so moves not yet
		// stored are lost.
		int startVal = (field.GetGridNo (playerWithBall.position) - 1) * players.Length;
		int[] tempPlaceHolder = new int[players.Length];
		for (int i = 0; i < tempPlaceHolder.Length; i++) {
			tempPlaceHolder [i] = posMatrix [startVal + i];
			players [i].position = field.GetCoOrdinateFromPoint (tempPlaceHolder [i], players [i].position.y);
		}
	}

	public void ChangeFormation ()
	{
		// The current formation is saved before switching. The index then cycles through enum
		// values 0, 1 and 2 and returns to 0.
		Save ();

		int formIndex = ((int)formation);
		formIndex++;

		if (formIndex > 2)
			formIndex = 0;
		formation = ((TeamFormation)formIndex);

		LoadFormation ();
	}

	void LoadFormation ()
	{
		string jsonPath = Path.Combine (Application.persistentDataPath, string.Format ("{0}-{1}.txt", gridType.ToString (), formation.ToString ()));
		if (File.Exists (jsonPath)) {
			string[] content = File.ReadAllLines (jsonPath);
			// Only the first line, the comma-separated form, is parsed, with one value per
			// posMatrix slot.
			string[] oneDimCollection = content [0].Split (new char[]{ ',' });
			for (int i = 0; i < posMatrix.Length; i++) {

				posMatrix [i] = int.Parse (oneDimCollection [i]);

			}
		}
		else{
			// Without a file every slot gets the same grid number, so all players start in one
			// cell.
			for (int jj = 0; jj < total; jj++) {
				
				posMatrix [jj] = 20;
				
			}
		}

		title.text = string.Format ("{0} : {1}", gridType.ToString (), formation.ToString ());

		// After loading, players take block 0 and the carrier is put on cell 1, the cell that
		// block belongs to.
		int startVal = 0;
		int[] tempPlaceHolder = new int[players.Length];
		for (int i = 0; i < tempPlaceHolder.Length; i++) {
			tempPlaceHolder [i] = posMatrix [startVal + i];
			players [i].position = field.GetCoOrdinateFromPoint (tempPlaceHolder [i], players [i].position.y);
		}
		playerWithBall.position = field.GetCoOrdinateFromPoint (1, playerWithBall.position.y);
	}

	// Use this for initialization
	void Start ()
	{
		// Attack expects 3 players and Defence expects 4; a mismatch is only logged, and setup
		// continues.
		if (gridType == GridType.Attack && players.Length != 3) {
			Debug.LogError ("Invalid Parameter Input");
		}
		if (gridType == GridType.Defence && players.Length != 4) {
			Debug.LogError ("Invalid Parameter Input");
		}

		// The field spans x and z between the corners; height is ignored.
		field = new FieldRect ();
		field.width = topRightCorner.position.x - bottomLeftCorner.position.x;
		field.height = topRightCorner.position.z - bottomLeftCorner.position.z;
		field.corner = new Vector2 (bottomLeftCorner.position.x, bottomLeftCorner.position.z);
		field.BuildGrid (StaticData.h_nos, StaticData.v_nos);

		DrawgameViewGrid ();

		// Cells times players: for example 4x5 cells with 3 players give 60 slots.
		total = StaticData.h_nos * StaticData.v_nos * players.Length;

		posMatrix = new int[total];
		LoadFormation ();
	}

	void DrawGrid (FieldRect r, int horizontal_no, int vertical_no)
	{
		float hStep = r.width / horizontal_no;
		float vStep = r.height / vertical_no;
		// These are Debug lines for the Scene view. Update redraws them every frame.
		for (int i =0; i <= horizontal_no; i++) {
			for (int j = 0; j <= vertical_no; j++) {
				Vector3 from = new Vector3 (r.corner.x, 1, r.corner.y + (vStep * j));
				Vector3 to = new Vector3 (r.corner.x + r.width, 1, r.corner.y + (vStep * j));
				Debug.DrawLine (from, to, Color.red);
			}
			Vector3 from_h = new Vector3 (r.corner.x + (hStep * i), 1, r.corner.y);
			Vector3 to_h = new Vector3 (r.corner.x + (hStep * i), 1, r.corner.y + r.height);
			Debug.DrawLine (from_h, to_h, Color.red);

		}
	}

	void DrawgameViewGrid ()
	{
		// Clones gridElement as one strip per line: v_nos+1 strips as wide as the field, stepped
		// along z, then h_nos+1 strips turned 90 degrees, stepped along x.
		for (int j = 0; j <= StaticData.v_nos; j++) {
			GameObject v = GameObject.Instantiate (gridElement, gridElement.transform.position, 
			                           gridElement.transform.rotation) as GameObject;
			v.transform.localScale = new Vector3 (field.width, v.transform.localScale.y, 0.4f);
			Vector3 pos = new Vector3 ();
			pos.x = field.GetCenterInSpaceV2 ().x;
			pos.z = bottomLeftCorner.transform.position.z + field.GetVerticalSpacing () * j;
			pos.y = v.transform.position.y;
			v.transform.position = pos;
		}

		for (int j = 0; j <= StaticData.h_nos; j++) {
			GameObject v = GameObject.Instantiate (gridElement, gridElement.transform.position, 
			                           gridElement.transform.rotation) as GameObject;
			v.transform.localScale = new Vector3 (field.height, v.transform.localScale.y, 0.4f);
			v.transform.Rotate (0, 90, 0);
			Vector3 pos = new Vector3 ();
			pos.z = field.GetCenterInSpaceV2 ().y;
			pos.x = bottomLeftCorner.transform.position.x + field.GetHorizontalSpacing () * j;
			pos.y = v.transform.position.y;
			v.transform.position = pos;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		DrawGrid (field, StaticData.h_nos, StaticData.v_nos);
	}
}
